// Stand-in for the AppLovin ads SDK (AppLovin): no interstitial is ever loaded (a look for one is told to the host).
public static class AppLovin
{
    public static void InitializeSdk()
    {
    }

    public static void SetUnityAdListener(string gameObjectName)
    {
    }

    // No ad network here: nothing is loaded.
    public static void LoadRewardedInterstitial()
    {
    }

    public static bool HasPreloadedInterstitial()
    {
        UnityEngine.StubHost.Print("ad: no AppLovin interstitial loaded");
        return false;
    }

    // Never loaded, so nothing to show.
    public static void ShowInterstitial()
    {
    }
}
