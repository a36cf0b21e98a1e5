// Stand-in for UnityEngine.Time (Unity engine).
namespace UnityEngine
{
    public static class Time
    {
        internal static double timeValue;
        internal static double unscaledValue;
        internal static double realtimeValue;
        static float scale = 1f;

        /// <summary>
        /// Fixed frame step times timeScale, not measured frame time as in Unity.
        /// </summary>
        public static float deltaTime { get; private set; } = EngineLoop.FrameTime;

        public static float unscaledDeltaTime { get; private set; } = EngineLoop.FrameTime;

        public static float time
        {
            get { return (float)timeValue; }
        }

        public static float unscaledTime
        {
            get { return (float)unscaledValue; }
        }

        public static float realtimeSinceStartup
        {
            // Grows by the fixed frame step, not by Unity's real clock.
            get { return (float)realtimeValue; }
        }

        public static int frameCount { get; private set; }

        public static float timeScale
        {
            get { return scale; }
            set { scale = value < 0f ? 0f : value; }
        }

        public static float fixedDeltaTime { get; set; } = 0.02f;

        internal static void Advance()
        {
            frameCount++;
            unscaledDeltaTime = EngineLoop.FrameTime;
            deltaTime = EngineLoop.FrameTime * scale;
            timeValue += deltaTime;
            unscaledValue += EngineLoop.FrameTime;
            realtimeValue += EngineLoop.FrameTime;
        }

        internal static void Reset()
        {
            timeValue = 0;
            unscaledValue = 0;
            realtimeValue = 0;
            scale = 1f;
            frameCount = 0;
            deltaTime = EngineLoop.FrameTime;
            unscaledDeltaTime = EngineLoop.FrameTime;
            fixedDeltaTime = 0.02f;
        }
    }
}
