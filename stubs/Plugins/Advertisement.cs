// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements.Advertisement): no ad is ever ready (a look for one is told to the host).
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static void Initialize(string appId, bool testMode)
        {
        }

        public static bool isReady()
        {
            StubHost.Print("ad: no Unity ad ready");
            return false;
        }

        // Never ready, so nothing to show.
        public static void Show()
        {
        }
    }
}
