// Stand-in for Unity's Social API (a sign-in service, UnityEngine.Social and
// UnityEngine.SocialPlatforms): Authenticate succeeds for a local player; ReportScore and
// ReportProgress record and succeed; ShowLeaderboardUI and ShowAchievementsUI print what was
// recorded.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
    public class GameCenterPlatform { }
}

namespace UnityEngine
{
    public static class Social
    {
        class LocalUser : ILocalUser
        {
            public string userName => "LocalPlayer";
            public void Authenticate(Action<bool> callback)
            {
                Engine.Print("Social: signed in as " + userName);
                callback?.Invoke(true);
            }
        }

        static LocalUser user = new LocalUser();
        static readonly Dictionary<string, long> scores = new Dictionary<string, long>();
        static readonly Dictionary<string, double> progress = new Dictionary<string, double>();

        public static ILocalUser localUser => user;

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            scores[board] = score;
            Engine.Print("Social: score " + score + " on " + board);
            callback?.Invoke(true);
        }

        public static void ReportProgress(string achievement, double percent, Action<bool> callback)
        {
            progress[achievement] = percent;
            Engine.Print("Social: achievement " + achievement + " " + percent + "%");
            callback?.Invoke(true);
        }

        /// <summary>
        /// Prints the scores that ReportScore recorded, as " | board score" per board. Unity
        /// instead hands the call to the active social platform, which shows its own leaderboard
        /// screen.
        /// </summary>
        public static void ShowLeaderboardUI() =>
            Engine.Print("Social: leaderboards" + string.Concat(scores.Select(s => " | " + s.Key + " " + s.Value)));

        public static void ShowAchievementsUI() =>
            Engine.Print("Social: achievements" + string.Concat(progress.Select(p => " | " + p.Key + " " + p.Value + "%")));

        internal static void Reset() { user = new LocalUser(); scores.Clear(); progress.Clear(); }
    }
}
