// Stand-in for the engine's social API (UnityEngine.Social, UnityEngine.SocialPlatforms) that Google Play Games plugs into.
// Its own platform (Local) has no service behind it: not signed in, a score report fails (told to the host).
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
    }

    public class Local : ISocialPlatform, ILocalUser
    {
        public ILocalUser localUser { get { return this; } }

        public void Authenticate(Action<bool> callback) { callback(false); }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            StubHost.Print("leaderboard " + board + ": score " + score + " not reported (not signed in)");
            callback(false);
        }
    }
}

namespace UnityEngine
{
    using UnityEngine.SocialPlatforms;

    public static class Social
    {
        public static ISocialPlatform Active { get; set; } = new Local();

        public static ILocalUser localUser { get { return Active.localUser; } }

        public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
    }
}
