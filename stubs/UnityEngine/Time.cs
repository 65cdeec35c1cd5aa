// Stand-in for Unity's Time: values follow the frame loop's fixed step, scaled by timeScale.
namespace UnityEngine
{
    public static class Time
    {
        static float s_FixedAccumulator;

        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        /// <summary>
        /// Follows the stepped unscaled time, unlike Unity, which reads the real clock.
        /// </summary>
        public static float realtimeSinceStartup => unscaledTime;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }

        internal static void Advance(float step)
        {
            frameCount++;
            unscaledDeltaTime = step;
            unscaledTime += step;
            deltaTime = step * timeScale;
            time += deltaTime;
            s_FixedAccumulator += deltaTime;
        }

        internal static bool ConsumeFixedStep()
        {
            if (fixedDeltaTime <= 0f || s_FixedAccumulator + 1e-6f < fixedDeltaTime) return false;
            s_FixedAccumulator -= fixedDeltaTime;
            return true;
        }

        internal static void Reset()
        {
            time = deltaTime = unscaledTime = unscaledDeltaTime = s_FixedAccumulator = 0f;
            frameCount = 0;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
        }
    }
}
