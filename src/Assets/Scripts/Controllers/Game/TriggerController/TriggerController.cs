using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Controllers.UObjects;
using Assets.Scripts.Core.FrameManager;
using Assets.Scripts.SceneObjects;

namespace Assets.Scripts.Controllers.Game.TriggerController
{
    /// <summary>
    /// Keeps the level's trigger listeners. Game events (a kill, a cop killed, a phone call, a
    /// bomb, a room fire, a Twitch vote) are reported by type and value; every listener on that
    /// type and value counts them, and a listener whose count reaches its need runs its
    /// TriggerActions action, after its delay in fixed ticks.
    /// Unnamed listeners (from levels and behaviour trees) complete once, until reset. Named
    /// listeners are the ones offered to Twitch voting: each completion records its action type,
    /// which hides it from the vote until ClearCompletedActionType, and re-arms it.
    /// </summary>
    public class TriggerController
    {
        public const string TwitchTriggerType = "twitch";

        private static readonly TriggerController _instance = new TriggerController();

        private readonly List<TriggerListener> _listeners = new List<TriggerListener>();
        private readonly List<TriggerActions.TrigerActionType> _completedActionTypes = new List<TriggerActions.TrigerActionType>();
        private readonly List<DelayedAction> _delayedActions = new List<DelayedAction>();

        public static TriggerController Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Drops every listener, pending delayed action and completed action type (level exit).
        /// </summary>
        public static void Clear()
        {
            _instance._listeners.Clear();
            _instance._completedActionTypes.Clear();
            _instance._delayedActions.Clear();
            FrameCreator.RemoveFixed(_instance.TickDelayedActions);
        }

        /// <summary>
        /// Adds a listener unless one with the same name, type, value and action already exists
        /// (a behaviour tree creates it once per NPC in its list).
        /// </summary>
        public TriggerListener CreateTriggerListener(string name, string triggerType, string triggerValue, int needCount,
            TriggerActions.TrigerActionType onCompleteAction, int delay = 0)
        {
            var existing = _listeners.FirstOrDefault(e => e.Name == (name ?? string.Empty)
                                                          && e.Matches(triggerType, triggerValue)
                                                          && e.OnCompleteAction == onCompleteAction);
            if (existing != null)
            {
                return existing;
            }
            var listener = new TriggerListener(name, triggerType, triggerValue, needCount, onCompleteAction, delay);
            _listeners.Add(listener);
            return listener;
        }

        /// <summary>
        /// Creates the listeners of the loaded level (LevelManager.Level): the tutorial's first
        /// kill, or the named ones that Twitch viewers vote on. A level's own listeners come from
        /// its behaviour trees (RunTriggerListener).
        /// Nothing tells which actions the viewers may vote on: every action but the tutorial's
        /// and the yacht's (which belong to their levels), each named after its action, is a
        /// plain default. The vote offers of these the ones whose object or spawner the level
        /// holds (GetTriggerListenerListAvailableForTwitch).
        /// </summary>
        public void CreateTriggerListenersAccordinglyToLevel()
        {
            if (LevelManager.Level == LevelManager.Levels.DevLv08Tutorial)
            {
                CreateTriggerListener("", "kill", "", 1, TriggerActions.TrigerActionType.TutorialFirstKill, 0);
                return;
            }

            foreach (TriggerActions.TrigerActionType action in Enum.GetValues(typeof(TriggerActions.TrigerActionType)))
            {
                string name = action.ToString();
                if (!name.StartsWith("Tutorial") && !name.StartsWith("Yacht"))
                {
                    CreateTriggerListener(name, TwitchTriggerType, name, 1, action, 0);
                }
            }
        }

        /// <summary>
        /// Adds processValue to every listener on this type and value that has not completed.
        /// Returns whether any listener counted it.
        /// </summary>
        public bool ProcessTriggerListener(string triggerType, string triggerValue = "", int processValue = 1)
        {
            var processed = false;
            foreach (var listener in _listeners.Where(e => e.Matches(triggerType, triggerValue)).ToList())
            {
                if (listener.IsCompleted)
                {
                    continue;
                }
                processed = true;
                listener.Count += processValue;
                if (listener.Count >= listener.NeedCount)
                {
                    Complete(listener);
                }
            }
            return processed;
        }

        /// <summary>
        /// Sets the listeners on this type and value back to zero and not completed.
        /// </summary>
        public void ResetTriggerListener(string triggerType, string triggerValue)
        {
            foreach (var listener in _listeners.Where(e => e.Matches(triggerType, triggerValue)))
            {
                listener.Count = 0;
                listener.IsCompleted = false;
            }
        }

        /// <summary>
        /// Forgets which action types have completed, so every named listener can be voted on
        /// again.
        /// </summary>
        public void ClearCompletedActionType()
        {
            _completedActionTypes.Clear();
        }

        /// <summary>
        /// The named listeners whose action type has not completed since the last
        /// ClearCompletedActionType and whose action the level holds what it works on.
        /// </summary>
        public List<TriggerListener> GetTriggerListenerListAvailableForTwitch()
        {
            return _listeners.Where(e => e.Name != string.Empty && !_completedActionTypes.Contains(e.OnCompleteAction) && IsInLevel(e.OnCompleteAction)).ToList();
        }

        /// <summary>
        /// Whether the level holds what the action works on (TriggerActions): the konga, the hot
        /// floor and the room fire use an object of the level, the zombies and the tornado a
        /// spawner of the level of that name. The others drive a vehicle of the level in, and
        /// nothing comes when the level has none (DriveInNpcVehicleSub answers null, which
        /// TriggerActions allows), so they are offered everywhere.
        /// </summary>
        private static bool IsInLevel(TriggerActions.TrigerActionType action)
        {
            switch (action)
            {
                case TriggerActions.TrigerActionType.RunKonga:
                    return UObjectsController.GetUObjFromListByType(UObjectBase.ObjectAiTypeE.RunRoofKonga) != null;
                case TriggerActions.TrigerActionType.RunHotFloor:
                    return UObjectsController.GetUObjFromListByType(UObjectBase.ObjectAiTypeE.NeonFloor) != null;
                case TriggerActions.TrigerActionType.RunRoomFire:
                    return UObjectsController.GetUObjFromListByType(UObjectBase.ObjectAiTypeE.RoomFire) != null;
                case TriggerActions.TrigerActionType.RunZombie:
                    return SpawnerController.Instance.HasCustomSpawner("Zombie");
                case TriggerActions.TrigerActionType.RunTornado:
                    return SpawnerController.Instance.HasCustomSpawner("Tornado");
            }
            return true;
        }

        private void Complete(TriggerListener listener)
        {
            if (!_completedActionTypes.Contains(listener.OnCompleteAction))
            {
                _completedActionTypes.Add(listener.OnCompleteAction);
            }
            if (listener.Name != string.Empty)
            {
                // Named listeners re-arm; the completed action type keeps them out of the vote.
                listener.Count = 0;
            }
            else
            {
                listener.IsCompleted = true;
            }

            var action = TriggerActions.GetActionByType(listener.OnCompleteAction);
            if (listener.Delay <= 0)
            {
                action();
                return;
            }
            _delayedActions.Add(new DelayedAction { TicksLeft = listener.Delay, Action = action });
            // Ticked from the first pending action on, until Clear.
            if (_delayedActions.Count == 1)
            {
                FrameCreator.AddFixed(TickDelayedActions);
            }
        }

        /// <summary>
        /// One fixed tick: runs the delayed actions whose delay has run out.
        /// </summary>
        private void TickDelayedActions()
        {
            var due = new List<Action>();
            foreach (var delayed in _delayedActions.ToList())
            {
                delayed.TicksLeft--;
                if (delayed.TicksLeft <= 0)
                {
                    _delayedActions.Remove(delayed);
                    due.Add(delayed.Action);
                }
            }
            due.ForEach(e => e());
        }

        private class DelayedAction
        {
            public int TicksLeft;
            public Action Action;
        }
    }
}
