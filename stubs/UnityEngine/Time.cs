// Part of the UnityEngine stand-in: Time, read from the simulated clock that EngineLoop advances
// (nothing here reads the wall clock; realtimeSinceStartup is the unscaled simulated time).
namespace UnityEngine
{
    public sealed class Time
    {
        internal static double scaledTime, fixedTimeD, unscaledTimeD;
        internal static float scaledDelta, unscaledDelta, fixedDelta = 0.02f, scale = 1f;
        internal static int frames;
        internal static bool inFixedStep;

        /// <summary>Scaled game time at the start of this frame (fixed time inside FixedUpdate).</summary>
        public static float time { get { return (float)(inFixedStep ? fixedTimeD : scaledTime); } }
        public static float deltaTime { get { return inFixedStep ? fixedDelta : scaledDelta; } }
        public static float fixedTime { get { return (float)fixedTimeD; } }
        public static float fixedDeltaTime { get { return fixedDelta; } set { fixedDelta = value > 0.0001f ? value : 0.0001f; } }
        public static float unscaledDeltaTime { get { return unscaledDelta; } }
        public static float unscaledTime { get { return (float)unscaledTimeD; } }
        public static float realtimeSinceStartup { get { return (float)unscaledTimeD; } }
        public static float timeScale { get { return scale; } set { scale = value < 0f ? 0f : value; } }
        public static int frameCount { get { return frames; } }

        internal static void ResetClock()
        {
            scaledTime = fixedTimeD = unscaledTimeD = 0;
            scaledDelta = unscaledDelta = 0f; fixedDelta = 0.02f; scale = 1f; frames = 0; inFixedStep = false;
        }
    }
}
