// Stand-in for the Google Play Games plugin (GooglePlayGames.PlayGamesPlatform), the engine Social platform it provides.
// No service here: the user is never signed in, a score report fails, the leaderboard shows nothing.
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : Local
    {
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

        // Makes it the engine's active social platform (Social.Active).
        public static void Activate()
        {
            Social.Active = Instance;
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            StubHost.Print("leaderboard " + leaderboardId + ": not signed in, nothing shown");
        }
    }
}
