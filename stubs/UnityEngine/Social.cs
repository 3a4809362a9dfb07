// Stand-in for Unity's Social API and its UnityEngine.SocialPlatforms interfaces: Social hands every
// call to the active platform (GooglePlayGames.PlayGamesPlatform once it is activated).
using System;

namespace UnityEngine.SocialPlatforms
{
    public enum UserScope { Global, FriendsOnly }

    public interface ILocalUser
    {
        string id { get; }
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface IAchievement
    {
        string id { get; }
        double percentCompleted { get; }
        bool completed { get; }
        DateTime lastReportedDate { get; }
    }

    public interface IScore
    {
        string userID { get; }
        long value { get; }
    }

    public interface ILeaderboard
    {
        string id { get; set; }
        UserScope userScope { get; set; }
        IScore localUserScore { get; }
        void LoadScores(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void LoadAchievements(Action<IAchievement[]> callback);
        void ReportScore(long score, string board, Action<bool> callback);
        ILeaderboard CreateLeaderboard();
        void ShowAchievementsUI();
    }
}

namespace UnityEngine
{
    using UnityEngine.SocialPlatforms;

    public static class Social
    {
        /// <summary>
        /// Null until assigned, so every Social call here throws a NullReferenceException before a
        /// platform is set; Unity's Social.Active instead falls back to a default platform.
        /// </summary>
        public static ISocialPlatform Active { get; set; }
        public static ILocalUser localUser => Active.localUser;
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) => Active.ReportProgress(achievementID, progress, callback);
        public static void LoadAchievements(Action<IAchievement[]> callback) => Active.LoadAchievements(callback);
        public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
        public static ILeaderboard CreateLeaderboard() => Active.CreateLeaderboard();
        public static void ShowAchievementsUI() => Active.ShowAchievementsUI();
    }
}
