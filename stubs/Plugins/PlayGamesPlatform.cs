// Stand-in for the Google Play Games plugin (the sign-in and leaderboard/achievement service is not
// rebuilt): an in-memory platform. Sign-in gives the local user an id; reported scores and achievement
// progress are kept and come back from LoadScores and LoadAchievements.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();
        private readonly Dictionary<string, Achievement> _aAchievements = new Dictionary<string, Achievement>();
        private readonly Dictionary<string, Score> _aScores = new Dictionary<string, Score>();

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        /// <summary>Forgets the user, scores and achievements (a new install).</summary>
        public void Reset()
        {
            id = null;
            _aAchievements.Clear();
            _aScores.Clear();
        }

        public ILocalUser localUser => this;
        public string id { get; private set; }
        public bool authenticated => id != null;

        public void Authenticate(Action<bool> callback)
        {
            // Sign-in always succeeds here with no account prompt, and a repeat keeps the first
            // id.
            id = id ?? "player-" + Environment.UserName;
            callback(true);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            _aAchievements[achievementID] = new Achievement { id = achievementID, percentCompleted = progress, lastReportedDate = DateTime.Now };
            callback(true);
        }

        public void LoadAchievements(Action<IAchievement[]> callback) => callback(_aAchievements.Values.ToArray<IAchievement>());

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            // One score is kept per board and the last report wins even when it is lower, whereas
            // a Play Games leaderboard keeps the player's best.
            _aScores[board] = new Score { userID = id, value = score };
            callback(true);
        }

        public ILeaderboard CreateLeaderboard() => new Leaderboard { oPlatform = this };

        public void ShowAchievementsUI()
        {
            foreach (Achievement a in _aAchievements.Values) Debug.Log($"[achievement] {a.id} {a.percentCompleted}%");
        }

        private class Achievement : IAchievement
        {
            public string id { get; set; }
            public double percentCompleted { get; set; }
            public bool completed => percentCompleted >= 100;
            public DateTime lastReportedDate { get; set; }
        }

        private class Score : IScore
        {
            public string userID { get; set; }
            public long value { get; set; }
        }

        private class Leaderboard : ILeaderboard
        {
            public PlayGamesPlatform oPlatform;
            public string id { get; set; }
            public UserScope userScope { get; set; }
            public IScore localUserScore { get; private set; }

            public void LoadScores(Action<bool> callback)
            {
                localUserScore = oPlatform._aScores.TryGetValue(id, out Score s) ? s : null;
                callback(true);
            }
        }
    }
}
