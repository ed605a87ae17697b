/// <summary>
/// Overlay indices of the skill buttons (NGUIExtraIconButton.overLayers): the state icon (stun,
/// weakness), the MP fill, the skill picture and the picture shown while the special skill is
/// ready.
/// </summary>
public partial class NGUIExtraControl
{
	public static class OverLayer
	{
		public const int ICON = 0;
		public const int MP_BAR = 1;
		public const int SKILL_PIC = 2;
		public const int CD_PIC = 3;
	}
}
