// Part of the NGUI replacement: stands in for NGUI's RealTime (time that ignores Time.timeScale).
using UnityEngine;

public class RealTime : MonoBehaviour
{
	static int mFrame = -1;
	static float mLast;
	static float mDelta;

	/// <summary>Seconds since start-up on the simulated clock, ignoring timeScale.</summary>
	public static float time { get { return Time.realtimeSinceStartup; } }

	/// <summary>Unscaled seconds of the current frame.</summary>
	public static float deltaTime
	{
		get
		{
			int f = Time.frameCount;
			if (f != mFrame)
			{
				float now = Time.realtimeSinceStartup;
				// Frames in which nobody asked are spread evenly, so a late first reader does not
				// receive the whole gap as one frame.
				mDelta = (mFrame < 0 || f <= mFrame) ? 0f : Mathf.Max(0f, (now - mLast) / (f - mFrame));
				mLast = now;
				mFrame = f;
			}
			return mDelta;
		}
	}
}
