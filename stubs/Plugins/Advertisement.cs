// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements.Advertisement): no ad is ever ready.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static string gameId { get; private set; }

        public static void Initialize(string appId, bool testMode)
        {
            gameId = appId;
        }

        public static bool isReady()
        {
            return false;
        }

        // Never ready, so nothing to show.
        public static void Show()
        {
        }
    }
}
