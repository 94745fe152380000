using System;
using System.Collections.Generic;
using GameState = SteamStatsAndAchievements.EClientGameState;

namespace Assets.Scripts.Controllers.Game.AchievementController
{
    /// <summary>
    /// Keeps the progress of the achievements from the game states that the game reports: each
    /// report adds its value to the state's count, and ResetAchievement starts a count again. The
    /// two level achievements (CompleteLevelWithoutAlarm, PassLevelWithoutTraps) are reported with
    /// -1 when something in a level spoils them; ProcessAchievementFinishLevel counts one for each
    /// that the finished level did not spoil, and the next level starts clean.
    /// </summary>
    public class AchievementController
    {
        private static readonly GameState[] LevelAchievements =
        {
            GameState.CompleteLevelWithoutAlarm,
            GameState.PassLevelWithoutTraps
        };

        private static readonly AchievementController _instance = new AchievementController();

        private readonly Dictionary<GameState, int> _progress = new Dictionary<GameState, int>();
        private readonly Dictionary<GameState, int> _levelMarks = new Dictionary<GameState, int>();
        private bool _isInit;

        public static AchievementController Instance
        {
            get { return _instance; }
        }

        public void Init()
        {
            _progress.Clear();
            _levelMarks.Clear();
            _isInit = true;
        }

        public bool IsInitAchievements()
        {
            return _isInit;
        }

        public void ProcessAchievement(GameState state, int value = 1)
        {
            var counts = Array.IndexOf(LevelAchievements, state) >= 0 ? _levelMarks : _progress;
            int current;
            counts.TryGetValue(state, out current);
            counts[state] = current + value;
        }

        /// <summary>
        /// Counts the level achievements that the finished level did not spoil, then starts the
        /// next level clean.
        /// </summary>
        public void ProcessAchievementFinishLevel()
        {
            foreach (var state in LevelAchievements)
            {
                int mark;
                _levelMarks.TryGetValue(state, out mark);
                if (mark >= 0)
                {
                    int current;
                    _progress.TryGetValue(state, out current);
                    _progress[state] = current + 1;
                }
            }
            _levelMarks.Clear();
        }

        public void ResetAchievement(GameState state)
        {
            _progress[state] = 0;
        }
    }
}
