// Stand-in for Unity's engine (UnityEngine.Screen): the screen's size and density, set by the host.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; set; }
        public static int height { get; set; }
        public static float dpi { get; set; }
        public static bool showCursor { get; set; }
        public static bool lockCursor { get; set; }

        static Screen() => Reset();

        // A phone in landscape: 480 x 320 at 160 dpi.
        internal static void Reset()
        {
            width = 480;
            height = 320;
            dpi = 160f;
            showCursor = true;
            lockCursor = false;
        }
    }
}
