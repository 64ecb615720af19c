// TEMPORARY shells (title/plugins helper replaces these)
public class GooglePurchase{} public class GoogleSkuInfo{} public enum MNDialogResult{}
namespace UnityEngine.SocialPlatforms { public interface ILocalUser { } }
namespace UnityEngine.Advertisements { public static class Advertisement { } }
namespace GooglePlayGames { public class PlayGamesPlatform { } }
