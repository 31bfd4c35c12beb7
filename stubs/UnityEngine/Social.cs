// Stand-in for the Unity engine's Social API over a sign-in service: no player is ever signed in,
// so every report answers false. Each call prints one line with what it was given.
using System;

namespace UnityEngine
{
    public static class Social
    {
        public static readonly LocalUser localUser = new LocalUser();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Console.WriteLine("Social: score " + score + " for " + board + " not reported, no player signed in");
            callback(false);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Console.WriteLine("Social: achievement " + achievementID + " at " + progress + "% not reported, no player signed in");
            callback(false);
        }

        public static void ShowLeaderboardUI()
        {
            Console.WriteLine("Social: no leaderboard to show, no player signed in");
        }
    }
}
