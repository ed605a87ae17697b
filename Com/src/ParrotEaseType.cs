/// <summary>
/// Easing of a floating damage text; ParrotUtil.getEaseFunc maps each value to its GoKit easing
/// function.
/// </summary>
public enum ParrotEaseType
{
	ET_LINEAR,
	ET_SINE_IN,
	ET_SINE_OUT,
	ET_SINE_INOUT,
	ET_QUAD_IN,
	ET_QUAD_OUT,
	ET_QUAD_INOUT,
	ET_CUBIC_IN,
	ET_CUBIC_OUT,
	ET_CUBIC_INOUT,
	ET_QUART_IN,
	ET_QUART_OUT,
	ET_QUART_INOUT,
	ET_EXPO_IN,
	ET_EXPO_OUT,
	ET_EXPO_INOUT,
	ET_CIRC_IN,
	ET_CIRC_OUT,
	ET_CIRC_INOUT,
	ET_ELASTIC_IN,
	ET_ELASTIC_OUT,
	ET_ELASTIC_INOUT,
	ET_BACK_IN,
	ET_BACK_OUT,
	ET_BACK_INOUT,
	ET_BOUNCE_IN,
	ET_BOUNCE_OUT,
	ET_BOUNCE_INOUT,
}
