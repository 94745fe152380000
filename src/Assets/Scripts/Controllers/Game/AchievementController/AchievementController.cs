using System;
using System.Collections.Generic;
using Steamworks;
using GameState = SteamStatsAndAchievements.EClientGameState;

namespace Assets.Scripts.Controllers.Game.AchievementController
{
    /// <summary>
    /// Gives the game states that the game reports to Steam's user stats, a stat a state under the
    /// state's name: each report adds its value to the stat (KillWithHorse keeps the best value
    /// reported), and ResetAchievement starts it again;
    /// what the stats unlock is Steam's side. The two level achievements (CompleteLevelWithoutAlarm,
    /// PassLevelWithoutTraps) are reported with -1 when something in a level spoils them;
    /// ProcessAchievementFinishLevel adds one to the stat of each that the finished level did not
    /// spoil, and the next level starts clean.
    /// </summary>
    public class AchievementController
    {
        private static readonly GameState[] LevelAchievements =
        {
            GameState.CompleteLevelWithoutAlarm,
            GameState.PassLevelWithoutTraps
        };

        private static readonly AchievementController _instance = new AchievementController();

        private readonly Dictionary<GameState, int> _levelMarks = new Dictionary<GameState, int>();
        private bool _isInit;

        public static AchievementController Instance
        {
            get { return _instance; }
        }

        public void Init()
        {
            _levelMarks.Clear();
            _isInit = true;
        }

        public bool IsInitAchievements()
        {
            return _isInit;
        }

        public void ProcessAchievement(GameState state, int value = 1)
        {
            if (Array.IndexOf(LevelAchievements, state) >= 0)
            {
                int mark;
                _levelMarks.TryGetValue(state, out mark);
                _levelMarks[state] = mark + value;
                return;
            }
            AddToStat(state, value);
            SteamUserStats.StoreStats();
        }

        /// <summary>
        /// Adds the level achievements that the finished level did not spoil, then starts the next
        /// level clean.
        /// </summary>
        public void ProcessAchievementFinishLevel()
        {
            foreach (var state in LevelAchievements)
            {
                int mark;
                _levelMarks.TryGetValue(state, out mark);
                if (mark >= 0)
                {
                    AddToStat(state, 1);
                }
            }
            _levelMarks.Clear();
            SteamUserStats.StoreStats();
        }

        public void ResetAchievement(GameState state)
        {
            SteamUserStats.SetStat(state.ToString(), 0);
            SteamUserStats.StoreStats();
        }

        private static void AddToStat(GameState state, int value)
        {
            int current;
            SteamUserStats.GetStat(state.ToString(), out current);
            // The horse reports the running count of its ride's victims: that stat keeps the best ride.
            SteamUserStats.SetStat(state.ToString(), state == GameState.KillWithHorse ? Math.Max(current, value) : current + value);
        }
    }
}
