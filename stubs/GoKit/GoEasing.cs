// Stand-in for GoKit's easing classes: the usual easing equations with the signature
// (time, begin, change, duration), and the map from GoEaseType to them.
using System;

public static class GoEaseLinear
{
	public static float EaseNone(float t, float b, float c, float d) { return c * t / d + b; }
}

public static class GoEaseSinusoidal
{
	public static float EaseIn(float t, float b, float c, float d) { return -c * (float)Math.Cos(t / d * (Math.PI / 2)) + c + b; }
	public static float EaseOut(float t, float b, float c, float d) { return c * (float)Math.Sin(t / d * (Math.PI / 2)) + b; }
	public static float EaseInOut(float t, float b, float c, float d) { return -c / 2 * ((float)Math.Cos(Math.PI * t / d) - 1) + b; }
}

public static class GoEaseQuadratic
{
	public static float EaseIn(float t, float b, float c, float d) { t /= d; return c * t * t + b; }
	public static float EaseOut(float t, float b, float c, float d) { t /= d; return -c * t * (t - 2) + b; }
	public static float EaseInOut(float t, float b, float c, float d)
	{
		t /= d / 2;
		if (t < 1) return c / 2 * t * t + b;
		t--;
		return -c / 2 * (t * (t - 2) - 1) + b;
	}
}

public static class GoEaseCubic
{
	public static float EaseIn(float t, float b, float c, float d) { t /= d; return c * t * t * t + b; }
	public static float EaseOut(float t, float b, float c, float d) { t = t / d - 1; return c * (t * t * t + 1) + b; }
	public static float EaseInOut(float t, float b, float c, float d)
	{
		t /= d / 2;
		if (t < 1) return c / 2 * t * t * t + b;
		t -= 2;
		return c / 2 * (t * t * t + 2) + b;
	}
}

public static class GoEaseQuartic
{
	public static float EaseIn(float t, float b, float c, float d) { t /= d; return c * t * t * t * t + b; }
	public static float EaseOut(float t, float b, float c, float d) { t = t / d - 1; return -c * (t * t * t * t - 1) + b; }
	public static float EaseInOut(float t, float b, float c, float d)
	{
		t /= d / 2;
		if (t < 1) return c / 2 * t * t * t * t + b;
		t -= 2;
		return -c / 2 * (t * t * t * t - 2) + b;
	}
}

public static class GoEaseQuintic
{
	public static float EaseIn(float t, float b, float c, float d) { t /= d; return c * t * t * t * t * t + b; }
	public static float EaseOut(float t, float b, float c, float d) { t = t / d - 1; return c * (t * t * t * t * t + 1) + b; }
	public static float EaseInOut(float t, float b, float c, float d)
	{
		t /= d / 2;
		if (t < 1) return c / 2 * t * t * t * t * t + b;
		t -= 2;
		return c / 2 * (t * t * t * t * t + 2) + b;
	}
}

public static class GoEaseExponential
{
	public static float EaseIn(float t, float b, float c, float d) { return t == 0 ? b : c * (float)Math.Pow(2, 10 * (t / d - 1)) + b; }
	public static float EaseOut(float t, float b, float c, float d) { return t == d ? b + c : c * (-(float)Math.Pow(2, -10 * t / d) + 1) + b; }
	public static float EaseInOut(float t, float b, float c, float d)
	{
		if (t == 0) return b;
		if (t == d) return b + c;
		t /= d / 2;
		if (t < 1) return c / 2 * (float)Math.Pow(2, 10 * (t - 1)) + b;
		t--;
		return c / 2 * (-(float)Math.Pow(2, -10 * t) + 2) + b;
	}
}

/// <summary>
/// Unlike GoKit, which takes these square roots unclamped and so returns NaN when a time outside
/// the duration makes the argument negative, this stub floors that argument at zero.
/// </summary>
public static class GoEaseCircular
{
	public static float EaseIn(float t, float b, float c, float d) { t /= d; return -c * ((float)Math.Sqrt(Math.Max(0f, 1 - t * t)) - 1) + b; }
	public static float EaseOut(float t, float b, float c, float d) { t = t / d - 1; return c * (float)Math.Sqrt(Math.Max(0f, 1 - t * t)) + b; }
	public static float EaseInOut(float t, float b, float c, float d)
	{
		t /= d / 2;
		if (t < 1) return -c / 2 * ((float)Math.Sqrt(Math.Max(0f, 1 - t * t)) - 1) + b;
		t -= 2;
		return c / 2 * ((float)Math.Sqrt(Math.Max(0f, 1 - t * t)) + 1) + b;
	}
}

public static class GoEaseElastic
{
	const double TwoPi = Math.PI * 2;

	public static float EaseIn(float t, float b, float c, float d)
	{
		if (t == 0) return b;
		t /= d;
		if (t == 1) return b + c;
		float p = d * .3f, s = p / 4;
		t -= 1;
		return -(c * (float)(Math.Pow(2, 10 * t) * Math.Sin((t * d - s) * TwoPi / p))) + b;
	}

	public static float EaseOut(float t, float b, float c, float d)
	{
		if (t == 0) return b;
		t /= d;
		if (t == 1) return b + c;
		float p = d * .3f, s = p / 4;
		return c * (float)(Math.Pow(2, -10 * t) * Math.Sin((t * d - s) * TwoPi / p)) + c + b;
	}

	public static float EaseInOut(float t, float b, float c, float d)
	{
		if (t == 0) return b;
		t /= d / 2;
		if (t == 2) return b + c;
		float p = d * (.3f * 1.5f), s = p / 4;
		t -= 1;
		if (t < 0) return -.5f * (c * (float)(Math.Pow(2, 10 * t) * Math.Sin((t * d - s) * TwoPi / p))) + b;
		return c * (float)(Math.Pow(2, -10 * t) * Math.Sin((t * d - s) * TwoPi / p)) * .5f + c + b;
	}
}

public static class GoEaseBack
{
	const float S = 1.70158f;

	public static float EaseIn(float t, float b, float c, float d) { t /= d; return c * t * t * ((S + 1) * t - S) + b; }
	public static float EaseOut(float t, float b, float c, float d) { t = t / d - 1; return c * (t * t * ((S + 1) * t + S) + 1) + b; }
	public static float EaseInOut(float t, float b, float c, float d)
	{
		float s = S * 1.525f;
		t /= d / 2;
		if (t < 1) return c / 2 * (t * t * ((s + 1) * t - s)) + b;
		t -= 2;
		return c / 2 * (t * t * ((s + 1) * t + s) + 2) + b;
	}
}

public static class GoEaseBounce
{
	public static float EaseOut(float t, float b, float c, float d)
	{
		t /= d;
		if (t < 1 / 2.75f) return c * (7.5625f * t * t) + b;
		if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return c * (7.5625f * t * t + .75f) + b; }
		if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return c * (7.5625f * t * t + .9375f) + b; }
		t -= 2.625f / 2.75f;
		return c * (7.5625f * t * t + .984375f) + b;
	}

	public static float EaseIn(float t, float b, float c, float d) { return c - EaseOut(d - t, 0, c, d) + b; }

	public static float EaseInOut(float t, float b, float c, float d)
	{
		if (t < d / 2) return EaseIn(t * 2, 0, c, d) * .5f + b;
		return EaseOut(t * 2 - d, 0, c, d) * .5f + c * .5f + b;
	}
}

static class GoEasing
{
	/// <summary>Goes out towards the change and swings back to the start, fading out.</summary>
	static float punch(float t, float b, float c, float d)
	{
		if (t <= 0 || t >= d) return b;
		float s = t / d;
		return b + c * (float)(Math.Sin(s * Math.PI * 3) * (1 - s));
	}

	static float clampedLinear(float t, float b, float c, float d) { return c * Math.Min(1f, Math.Max(0f, t / d)) + b; }

	internal static Func<float, float, float, float, float> get(GoEaseType type)
	{
		switch (type)
		{
			case GoEaseType.SineIn: return GoEaseSinusoidal.EaseIn;
			case GoEaseType.SineOut: return GoEaseSinusoidal.EaseOut;
			case GoEaseType.SineInOut: return GoEaseSinusoidal.EaseInOut;
			case GoEaseType.QuadIn: return GoEaseQuadratic.EaseIn;
			case GoEaseType.QuadOut: return GoEaseQuadratic.EaseOut;
			case GoEaseType.QuadInOut: return GoEaseQuadratic.EaseInOut;
			case GoEaseType.CubicIn: return GoEaseCubic.EaseIn;
			case GoEaseType.CubicOut: case GoEaseType.OutCubic: return GoEaseCubic.EaseOut;
			case GoEaseType.CubicInOut: return GoEaseCubic.EaseInOut;
			case GoEaseType.QuartIn: return GoEaseQuartic.EaseIn;
			case GoEaseType.QuartOut: return GoEaseQuartic.EaseOut;
			case GoEaseType.QuartInOut: return GoEaseQuartic.EaseInOut;
			case GoEaseType.QuintIn: return GoEaseQuintic.EaseIn;
			case GoEaseType.QuintOut: return GoEaseQuintic.EaseOut;
			case GoEaseType.QuintInOut: return GoEaseQuintic.EaseInOut;
			case GoEaseType.ExpoIn: return GoEaseExponential.EaseIn;
			case GoEaseType.ExpoOut: return GoEaseExponential.EaseOut;
			case GoEaseType.ExpoInOut: return GoEaseExponential.EaseInOut;
			case GoEaseType.CircIn: return GoEaseCircular.EaseIn;
			case GoEaseType.CircOut: return GoEaseCircular.EaseOut;
			case GoEaseType.CircInOut: return GoEaseCircular.EaseInOut;
			case GoEaseType.ElasticIn: return GoEaseElastic.EaseIn;
			case GoEaseType.ElasticOut: return GoEaseElastic.EaseOut;
			case GoEaseType.ElasticInOut: return GoEaseElastic.EaseInOut;
			case GoEaseType.BackIn: return GoEaseBack.EaseIn;
			case GoEaseType.BackOut: return GoEaseBack.EaseOut;
			case GoEaseType.BackInOut: return GoEaseBack.EaseInOut;
			case GoEaseType.BounceIn: return GoEaseBounce.EaseIn;
			case GoEaseType.BounceOut: return GoEaseBounce.EaseOut;
			case GoEaseType.BounceInOut: return GoEaseBounce.EaseInOut;
			case GoEaseType.Punch: return punch;
			case GoEaseType.ClampedLinear: return clampedLinear;
			default: return GoEaseLinear.EaseNone;
		}
	}
}
