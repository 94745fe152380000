using System.Collections.Generic;
using UnityEngine;
using GameState = SteamStatsAndAchievements.EClientGameState;

namespace Assets.Scripts.Controllers.Game.AchievementController
{
    /// <summary>
    /// Counts the progress of the achievements from the game states that the game reports, and
    /// unlocks an achievement once its rule is met:
    /// - once: the first report unlocks it (play the game, die, a combo, a level result...);
    /// - count: reported values add up to a goal (kills, hidden bodies, traps...);
    /// - best: the value is a running total and the best one counts (victims of one horse ride);
    /// - streak: like count, but ResetAchievement starts it again (kills before an alarm);
    /// - level: judged when a level is finished (ProcessAchievementFinishLevel). A negative report
    ///   spoils the level (an alarm, a trap used), a positive one marks it (the FBI came). A
    ///   finished or lost level starts the next one clean.
    /// </summary>
    public class AchievementController
    {
        private enum RuleE
        {
            Once,
            Count,
            Best,
            Streak,
            LevelUnspoiled,
            LevelMarked
        }

        private struct Rule
        {
            public RuleE Kind;
            public int Goal;

            public Rule(RuleE kind, int goal)
            {
                Kind = kind;
                Goal = goal;
            }
        }

        private static readonly AchievementController _instance = new AchievementController();

        private readonly Dictionary<GameState, Rule> _rules = new Dictionary<GameState, Rule>();
        private readonly Dictionary<GameState, int> _progress = new Dictionary<GameState, int>();
        private readonly Dictionary<GameState, int> _levelMarks = new Dictionary<GameState, int>();
        private readonly HashSet<GameState> _unlocked = new HashSet<GameState>();
        private bool _isInit;

        public static AchievementController Instance
        {
            get { return _instance; }
        }

        public void Init()
        {
            _rules.Clear();
            _rules[GameState.PlayGame] = new Rule(RuleE.Once, 1);
            _rules[GameState.Die] = new Rule(RuleE.Once, 1);
            _rules[GameState.Kill5PeopleInRow] = new Rule(RuleE.Once, 1);
            _rules[GameState.Kill10PeopleInRow] = new Rule(RuleE.Once, 1);
            _rules[GameState.Kill15PeopleInRow] = new Rule(RuleE.Once, 1);
            _rules[GameState.Kill10PeopleWithCar] = new Rule(RuleE.Once, 1);
            _rules[GameState.CompleteLevelVanKiller] = new Rule(RuleE.Once, 1);
            _rules[GameState.CompleteLevelIn3Min] = new Rule(RuleE.Once, 1);
            _rules[GameState.CompleteGame] = new Rule(RuleE.Once, 1);
            _rules[GameState.LoseLevelWith1Alive] = new Rule(RuleE.Once, 1);
            _rules[GameState.Kill] = new Rule(RuleE.Count, 100);
            _rules[GameState.HideBody] = new Rule(RuleE.Count, 10);
            _rules[GameState.UseTrap] = new Rule(RuleE.Count, 25);
            _rules[GameState.Poison] = new Rule(RuleE.Count, 5);
            _rules[GameState.KillStuned] = new Rule(RuleE.Count, 10);
            _rules[GameState.KillCallingCop] = new Rule(RuleE.Count, 5);
            _rules[GameState.KillVegasThieves] = new Rule(RuleE.Count, 3);
            _rules[GameState.EscapeFromCop] = new Rule(RuleE.Count, 5);
            _rules[GameState.KillWithHorse] = new Rule(RuleE.Best, 5);
            _rules[GameState.KillWithoutAlarm] = new Rule(RuleE.Streak, 10);
            _rules[GameState.CompleteLevelWithoutAlarm] = new Rule(RuleE.LevelUnspoiled, 1);
            _rules[GameState.PassLevelWithoutTraps] = new Rule(RuleE.LevelUnspoiled, 1);
            _rules[GameState.CompleteLevelWithFBI] = new Rule(RuleE.LevelMarked, 1);
            _isInit = true;
        }

        public bool IsInitAchievements()
        {
            return _isInit;
        }

        public void ProcessAchievement(GameState state, int value = 1)
        {
            Rule rule;
            if (!_rules.TryGetValue(state, out rule))
            {
                return;
            }
            int current;
            _progress.TryGetValue(state, out current);
            switch (rule.Kind)
            {
                case RuleE.Once:
                case RuleE.Count:
                case RuleE.Streak:
                    _progress[state] = current + value;
                    break;
                case RuleE.Best:
                    _progress[state] = Mathf.Max(current, value);
                    break;
                case RuleE.LevelUnspoiled:
                case RuleE.LevelMarked:
                    int mark;
                    _levelMarks.TryGetValue(state, out mark);
                    _levelMarks[state] = mark + value;
                    return;
            }
            if (state == GameState.Die || state == GameState.LoseLevelWith1Alive)
            {
                _levelMarks.Clear();
            }
            if (_progress[state] >= rule.Goal)
            {
                Unlock(state);
            }
        }

        /// <summary>
        /// Judges the level achievements of the finished level, then starts the next level clean.
        /// </summary>
        public void ProcessAchievementFinishLevel()
        {
            foreach (var pair in _rules)
            {
                int mark;
                _levelMarks.TryGetValue(pair.Key, out mark);
                if ((pair.Value.Kind == RuleE.LevelUnspoiled && mark >= 0) ||
                    (pair.Value.Kind == RuleE.LevelMarked && mark > 0))
                {
                    _progress[pair.Key] = 1;
                    Unlock(pair.Key);
                }
            }
            _levelMarks.Clear();
        }

        public void ResetAchievement(GameState state)
        {
            _progress[state] = 0;
            _levelMarks.Remove(state);
        }

        private void Unlock(GameState state)
        {
            if (_unlocked.Add(state))
            {
                Debug.Log("Achievement unlocked: " + state);
            }
        }
    }
}
