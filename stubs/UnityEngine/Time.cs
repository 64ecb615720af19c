// Stand-in for Unity's engine (UnityEngine.Time): simulated time, advanced by the frame loop (StubHost.Frame), not the wall clock.
namespace UnityEngine
{
    public static class Time
    {
        static double s_time;
        internal static int frameCount;

        public static float time => (float)s_time;
        public static float deltaTime { get; private set; }
        public static float realtimeSinceStartup => (float)s_time;

        internal static void Advance(float dt)
        {
            frameCount++;
            deltaTime = dt;
            s_time += dt;
        }

        internal static void Reset()
        {
            frameCount = 0;
            deltaTime = 0f;
            s_time = 0;
        }
    }
}
