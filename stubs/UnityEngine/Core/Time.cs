// Stand-in for UnityEngine's Time (engine not available here): reads the simulated clock, which only the
// frames run by Engine.Frame advance.
namespace UnityEngine
{
    internal static class Clock
    {
        internal static double time;
        internal static double unscaledTime;
        internal static float deltaTime;
        internal static float unscaledDeltaTime;
        internal static float timeScale = 1f;
        internal static int frameCount;

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            unscaledTime += dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
        }

        // A moment on the scaled clock has come (with room for float rounding).
        internal static bool Reached(double moment)
        {
            return time + 1e-6 >= moment;
        }
    }

    public static class Time
    {
        public static float time { get { return (float)Clock.time; } }
        public static float deltaTime { get { return Clock.deltaTime; } }
        public static float unscaledTime { get { return (float)Clock.unscaledTime; } }
        public static float unscaledDeltaTime { get { return Clock.unscaledDeltaTime; } }
        public static float realtimeSinceStartup { get { return (float)Clock.unscaledTime; } }
        public static int frameCount { get { return Clock.frameCount; } }

        public static float timeScale
        {
            get { return Clock.timeScale; }
            set { Clock.timeScale = value; }
        }
    }
}
