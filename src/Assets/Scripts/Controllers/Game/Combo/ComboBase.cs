/*
 * Counts the kills in a running streak and awards combo score when the streak's countdown runs
 * out. Each AddKill restarts the countdown, shortens the next one and updates the on-screen
 * multiplier. For single-kill streaks it also shows plates and achievements at 5, 10, 15 and 20
 * kills. The fixed-frame callback that Init registers ticks the countdowns in _timerList. Removals
 * are queued in removeTimerList and applied after the loop, so the dictionary is not changed while
 * it is being enumerated. Init must run before AddKill, and Destruct unregisters the callback.
 */
namespace Assets.Scripts.Controllers.Game.Combo
{
    using Assets.Scripts.Controllers.Game.AchievementController;
    using Assets.Scripts.Core.FrameManager;
    using Assets.Scripts.Npc;
    using Assets.Scripts.Weapons;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class ComboBase : MonoBehaviour
    {
        /// <summary>
        /// Kind of streak; together with subtype it identifies a combo inside ComboController.
        /// </summary>
        public enum ComboTypeE
        {
            SingleKill,
            MultipleKill,
            WithoutPolice,
            ByRoom,
        }

        /// <summary>
        /// Never assigned here, so it stays 0 and base combos keep the same countdown length for
        /// every kill.
        /// </summary>
        protected int defaultTimerMod;
        protected int killCount;
        protected int timerDuration;
        protected int timerMod;
        protected int points;
        protected ComboTypeE comboType;
        protected string subtype;
        /// <summary>
        /// Combos start with a countdown of 100 per kill and 12 points per kill, unless a subclass
        /// overrides these after base.Init.
        /// </summary>
        protected int defaultTimerDuration = 100;
        protected int defaultPoints = 12;
        /// <summary>
        /// Countdown length at the first kill of a streak. It is restored when the streak scores,
        /// so the next streak starts from the full length.
        /// </summary>
        private int startTimerDuration;

        /// <summary>
        /// Label suffix for the score, per combo type, filled by Init.
        /// </summary>
        protected Dictionary<ComboTypeE, String> message = new Dictionary<ComboTypeE, String>();
        protected Dictionary<Weapon.WeaponTypeE, String> weaponTypeSubmessage = new Dictionary<Assets.Scripts.Weapons.Weapon.WeaponTypeE, string>();
        /// <summary>
        /// One running countdown per combo type; AddKill only ever uses the SingleKill key.
        /// </summary>
        protected Dictionary<ComboTypeE, TimerCustom> _timerList = new Dictionary<ComboTypeE, TimerCustom>();
        protected List<ComboTypeE> removeTimerList = new List<ComboTypeE>();

        /// <summary>
        /// Kill thresholds whose plate has already been shown in the current streak, so each plate
        /// appears only once per streak.
        /// </summary>
        protected List<int> shownComboPlate = new List<int>();

        /// <summary>
        /// Calling Init twice on one instance throws, because Dictionary.Add rejects keys already
        /// present in message.
        /// </summary>
        public virtual void Init(ComboTypeE type, String subtype = "")
        {
            timerDuration = defaultTimerDuration;
            timerMod = defaultTimerMod;
            points = defaultPoints;
            comboType = type;
            this.subtype = subtype;
            FrameCreator.AddFixed(ProcessTimer);
            message.Add(ComboTypeE.SingleKill, " multiple kill");
            message.Add(ComboTypeE.MultipleKill, "mass kill");
            message.Add(ComboTypeE.WithoutPolice, "without police");
            // The ByRoom label embeds the subtype, e.g. subtype "kitchen" gives "in kitchen".
            message.Add(ComboTypeE.ByRoom, ("in " + subtype));

        }

        public void AddKill()
        {
            // Records the starting length only at the streak's first kill, before
            // DecrementTimerDuration shortens it.
            if (killCount == 0)
                startTimerDuration = timerDuration;
            killCount++;
            ShowComboTable();
            // Restarts the countdown by replacing any existing SingleKill timer, so the streak
            // ends only after a full countdown passes with no further kill.
            AddTimer(timerDuration, OnComplete, ComboTypeE.SingleKill);
            DecrementTimerDuration();
            GameController.Instance.guiComboController.UpdateComboMult(killCount);
        }

        public void CompleteCombo()
        {
            ClearLists();
            OnComplete();
        }

        /// <summary>
        /// Runs when the countdown expires and when CompleteCombo is called.
        /// </summary>
        private void OnComplete()
        {
            // A streak of one kill or none earns nothing.
            if (killCount <= 1)
                return;

            // Score is points per kill times kills, e.g. the base 12 points with 4 kills gives 48,
            // labelled "X4" followed by the type's message.
            int points = this.points * killCount;
            GameController.Instance.AddComboScore(points, "X" + killCount + " " + message[comboType]);
            timerDuration = startTimerDuration;
            shownComboPlate.Clear();
            killCount = 0;

        }

        public bool IsComboByTypeSubType(ComboTypeE type, String stype)
        {
            if (comboType.Equals(type))
            {
                // A null stype matches any subtype of the type; an empty string matches only
                // combos created with the empty subtype.
                if (subtype.Equals(stype) || stype == null)
                {
                    return true;
                }
            }
            return false;
        }

        public void Destruct()
        {
            FrameCreator.RemoveFixed(ProcessTimer);
            ClearLists();
        }

        private void ClearLists()
        {
            _timerList.Clear();
            removeTimerList.Clear();
            shownComboPlate.Clear();
        }

        private void DecrementTimerDuration()
        {
            // Subtracts timerMod only when the result stays positive, then clamps at 40. For
            // example, ComboMultipleKill goes 2000, 1980, 1960 and reaches the floor of 40 after
            // 98 kills.
            if (timerDuration - timerMod > 0)
            {
                timerDuration -= timerMod;
            }
            if (timerDuration <= 40)
            {
                timerDuration = 40;
            }
        }

        private void ProcessTimer()
        {
            // Ticks every countdown once per fixed frame; OnComplete fires from inside one of
            // these ticks.
            foreach (ComboTypeE cb in _timerList.Keys)
            {
                _timerList[cb].ProcessTimer();
            }
            ProcessRemove();
        }

        private void ProcessRemove()
        {
            foreach (ComboTypeE cb in removeTimerList)
            {
                RemoveTimerFromList(cb);
            }
            removeTimerList.Clear();
        }

        private void AddTimer(int cnt, Action onComplete, ComboTypeE type = ComboTypeE.SingleKill, bool nullAfterComplete = true)
        {
            // Drops the existing timer at once with an immediate flush, because the Dictionary.Add
            // below would throw on a key that is already present.
            if (_timerList.ContainsKey(type))
            {
                RemoveTimer(type);
                ProcessRemove();
            }

            AddTimerToList(cnt, onComplete, type, nullAfterComplete);
        }

        private void AddTimerToList(int cnt, Action onComplete, ComboTypeE type = ComboTypeE.SingleKill, bool nullAfterComplete = true)
        {
            TimerCustom timer = new TimerCustom();
            timer.InitTimer(cnt, delegate
            {
                if (onComplete != null)
                {
                    onComplete();
                }
            }, nullAfterComplete);
            _timerList.Add(type, timer);

        }

        private void RemoveTimer(ComboTypeE key)
        {
            removeTimerList.Add(key);
        }

        private void RemoveTimerFromList(ComboTypeE key)
        {
            _timerList.Remove(key);
        }

        private void ShowComboTable()
        {
            // Plates and achievements apply only to SingleKill streaks. Each check uses >=
            // together with the shownComboPlate guard, so a threshold fires once per streak even
            // if the count jumps past it.
            if (comboType.Equals(ComboTypeE.SingleKill))
            {
                if (killCount >= 5 && !shownComboPlate.Contains(5))
                {
                    GameController.Instance.ComboTableController.ShowComboTableAnimation(ComboTableController.ComboTableE.Combo);
                    shownComboPlate.Add(5);
                }
                // The 5 and 10 thresholds show the Combo plate and the 15 and 20 thresholds show
                // Danger; the 10, 15 and 20 thresholds also report an achievement.
                if (killCount >= 10 && !shownComboPlate.Contains(10))
                {
                    GameController.Instance.ComboTableController.ShowComboTableAnimation(ComboTableController.ComboTableE.Combo);
                    AchievementController.Instance.ProcessAchievement(SteamStatsAndAchievements.EClientGameState.Kill5PeopleInRow);
                    shownComboPlate.Add(10);
                }
                if (killCount >= 15 && !shownComboPlate.Contains(15))
                {
                    GameController.Instance.ComboTableController.ShowComboTableAnimation(ComboTableController.ComboTableE.Danger);
                    AchievementController.Instance.ProcessAchievement(SteamStatsAndAchievements.EClientGameState.Kill10PeopleInRow);
                    shownComboPlate.Add(15);
                }
                if (killCount >= 20 && !shownComboPlate.Contains(20))
                {
                    GameController.Instance.ComboTableController.ShowComboTableAnimation(ComboTableController.ComboTableE.Danger);
                    AchievementController.Instance.ProcessAchievement(SteamStatsAndAchievements.EClientGameState.Kill15PeopleInRow);
                    shownComboPlate.Add(20);
                }
            }
        }
    }
}
