// Stand-in for the platform's social sign-in (UnityEngine.Social, UnityEngine.SocialPlatforms) and Google Play Games
// (GooglePlayGames): there is no service here. PlayGamesPlatform.Activate makes the stand-in the active platform.
// Sign-in answers from a flag, signed in unless a test sets it or the example runs with SIGN_IN_FAILS=1; reports made
// while signed in are kept and printed, and the board prints the scores reported.
using System;
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        string userName { get; }
        string id { get; }
        bool underage { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ShowLeaderboardUI();
        void ShowAchievementsUI();
    }
}

namespace UnityEngine
{
    public static class Social
    {
        /// <summary>
        /// Null until PlayGamesPlatform.Activate runs in this stub, unlike Unity, whose
        /// Social.Active falls back to its own local platform when none is set.
        /// </summary>
        public static ISocialPlatform Active;

        public static ILocalUser localUser => Active.localUser;

        public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) =>
            Active.ReportProgress(achievementID, progress, callback);
        public static void ShowLeaderboardUI() => Active.ShowLeaderboardUI();
        public static void ShowAchievementsUI() => Active.ShowAchievementsUI();
    }
}

namespace GooglePlayGames.BasicApi
{
    public class LocalUser : ILocalUser
    {
        internal bool authenticated;

        public string userName => "Player";
        public string id => "local-player";
        public bool underage => false;

        public void Authenticate(Action<bool> callback)
        {
            // Answers at once from the static flag, with no service or sign-in screen, unlike Play
            // Games, which signs in asynchronously.
            authenticated = PlayGamesPlatform.signInWorks;
            callback(authenticated);
        }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        public static bool signInWorks = Environment.GetEnvironmentVariable("SIGN_IN_FAILS") != "1";
        public static readonly PlayGamesPlatform Instance = new PlayGamesPlatform();

        readonly LocalUser user = new LocalUser();
        public readonly Dictionary<string, long> scores = new Dictionary<string, long>();
        public readonly List<string> achievements = new List<string>();

        public static void Activate() => Social.Active = Instance;

        public ILocalUser localUser => user;

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (user.authenticated)
            {
                scores[board] = Math.Max(score, scores.GetValueOrDefault(board));
                Debug.Log("[Play Games] score " + score + " reported on " + board);
            }
            callback(user.authenticated);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (user.authenticated && !achievements.Contains(achievementID))
            {
                achievements.Add(achievementID);
                Debug.Log("[Play Games] achievement " + achievementID + " unlocked");
            }
            callback(user.authenticated);
        }

        /// <summary>
        /// Only logs the best score kept for each board, where the real platform opens its
        /// leaderboard screen.
        /// </summary>
        public void ShowLeaderboardUI() =>
            Debug.Log("[Play Games] leaderboard: " + string.Join(", ", scores.Select(s => s.Key + " " + s.Value)));

        public void ShowAchievementsUI() =>
            Debug.Log("[Play Games] achievements: " + string.Join(", ", achievements));
    }
}
