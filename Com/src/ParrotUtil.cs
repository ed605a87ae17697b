/*
 * Maps each ParrotEaseType value to an easing function from the GoEase classes. ParrotDamageText
 * calls the result with elapsed time, 0, 1 and the duration to get eased progress. The lookup has
 * no state, and ParrotDamageText caches the result.
 */
using UnityEngine;

public static class ParrotUtil
{
	/// <summary>
	/// The returned delegate takes four floats, matching ParrotDamageText's call (elapsed time,
	/// start 0, change 1, duration), and ParrotDamageText stores it in its easeFunc field.
	/// </summary>
	public static System.Func< float, float, float, float, float > getEaseFunc( ParrotEaseType easeType )
	{
		switch( easeType )
		{
		// ET_LINEAR still maps to a function, so linear texts also take the eased path in
		// ParrotDamageText, which passes unclamped elapsed time.
		case ParrotEaseType.ET_LINEAR:		return GoEaseLinear.EaseNone;
		case ParrotEaseType.ET_SINE_IN:		return GoEaseSinusoidal.EaseIn;
		case ParrotEaseType.ET_SINE_OUT:	return GoEaseSinusoidal.EaseOut;
		case ParrotEaseType.ET_SINE_INOUT:	return GoEaseSinusoidal.EaseInOut;
		case ParrotEaseType.ET_QUAD_IN:		return GoEaseQuadratic.EaseIn;
		case ParrotEaseType.ET_QUAD_OUT:	return GoEaseQuadratic.EaseOut;
		case ParrotEaseType.ET_QUAD_INOUT:	return GoEaseQuadratic.EaseInOut;
		case ParrotEaseType.ET_CUBIC_IN:	return GoEaseCubic.EaseIn;
		case ParrotEaseType.ET_CUBIC_OUT:	return GoEaseCubic.EaseOut;
		case ParrotEaseType.ET_CUBIC_INOUT:	return GoEaseCubic.EaseInOut;
		case ParrotEaseType.ET_QUART_IN:	return GoEaseQuartic.EaseIn;
		case ParrotEaseType.ET_QUART_OUT:	return GoEaseQuartic.EaseOut;
		case ParrotEaseType.ET_QUART_INOUT:	return GoEaseQuartic.EaseInOut;
		case ParrotEaseType.ET_EXPO_IN:		return GoEaseExponential.EaseIn;
		case ParrotEaseType.ET_EXPO_OUT:	return GoEaseExponential.EaseOut;
		case ParrotEaseType.ET_EXPO_INOUT:	return GoEaseExponential.EaseInOut;
		case ParrotEaseType.ET_CIRC_IN:		return GoEaseCircular.EaseIn;
		case ParrotEaseType.ET_CIRC_OUT:	return GoEaseCircular.EaseOut;
		case ParrotEaseType.ET_CIRC_INOUT:	return GoEaseCircular.EaseInOut;
		case ParrotEaseType.ET_ELASTIC_IN:	return GoEaseElastic.EaseIn;
		case ParrotEaseType.ET_ELASTIC_OUT:	return GoEaseElastic.EaseOut;
		case ParrotEaseType.ET_ELASTIC_INOUT:return GoEaseElastic.EaseInOut;
		case ParrotEaseType.ET_BACK_IN:		return GoEaseBack.EaseIn;
		case ParrotEaseType.ET_BACK_OUT:	return GoEaseBack.EaseOut;
		case ParrotEaseType.ET_BACK_INOUT:	return GoEaseBack.EaseInOut;
		case ParrotEaseType.ET_BOUNCE_IN:	return GoEaseBounce.EaseIn;
		case ParrotEaseType.ET_BOUNCE_OUT:	return GoEaseBounce.EaseOut;
		case ParrotEaseType.ET_BOUNCE_INOUT:return GoEaseBounce.EaseInOut;
		}
		
		// This is reached for any enum value not listed above; the null return makes
		// ParrotDamageText fall back to its clamped percent.
		return null;
	}
}
