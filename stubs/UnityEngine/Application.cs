// Stand-in for Unity's engine (UnityEngine.Application, SystemInfo, SystemLanguage, Debug):
// the device's language (English unless a test sets it) and system (the machine's), opened URLs and quitting (printed), logs (dropped; errors to stderr).
namespace UnityEngine
{
    public enum SystemLanguage { Chinese, English, French, German, Italian, Japanese, Korean, Portuguese, Spanish }

    public static class Application
    {
        public static SystemLanguage systemLanguage { get; set; }
        public static int targetFrameRate { get; set; }

        static Application() => Reset();

        public static void OpenURL(string url) => StubHost.Print("URL: " + url);

        public static void Quit()
        {
            StubHost.Print("quit");
            StubHost.QuitRequested = true;
        }

        internal static void Reset()
        {
            systemLanguage = SystemLanguage.English;
            targetFrameRate = 0;
        }
    }

    public static class SystemInfo
    {
        // The host's own system.
        public static string operatingSystem { get; private set; }

        static SystemInfo() => Reset();

        internal static void Reset() => operatingSystem = System.Runtime.InteropServices.RuntimeInformation.OSDescription;
    }

    public static class Debug
    {
        public static bool isDebugBuild => false;

        public static void Log(object message) { }

        public static void LogError(object message) => System.Console.Error.WriteLine(message);
    }
}
