// Stands in for the Google Play Games sign-in and leaderboard (not on these machines), reached through
// UnityEngine.Social: there is no sign-in service, so sign-in and score reports answer false.
using System;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static bool DebugLogEnabled;

        public static void Activate()
        {
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public class LocalUser
    {
        public void Authenticate(Action<bool> callback) => callback(false);
    }
}

namespace UnityEngine
{
    public static class Social
    {
        public static readonly SocialPlatforms.LocalUser localUser = new SocialPlatforms.LocalUser();

        public static void ReportScore(long score, string board, Action<bool> callback) => callback(false);

        public static void ShowLeaderboardUI() => Debug.Log("no leaderboard can be shown: no sign-in service");
    }
}
