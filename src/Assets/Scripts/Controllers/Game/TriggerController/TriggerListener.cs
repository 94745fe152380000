/*
 * Holds one listener's state, which TriggerController reads and changes directly: Matches selects
 * it for a reported type and value, and the controller adds to Count and then sets IsCompleted or
 * sets Count back to zero.
 */
namespace Assets.Scripts.Controllers.Game.TriggerController
{
    /// <summary>
    /// A named counter: each matching trigger adds to Count, and once Count reaches NeedCount the
    /// listener's action (TriggerActions) runs after Delay fixed ticks.
    /// </summary>
    public class TriggerListener
    {
        /// <summary>
        /// An empty Name makes the controller treat the listener as unnamed: it completes once,
        /// until reset.
        /// </summary>
        public string Name;
        public string TriggerType;
        public string TriggerValue;
        public int NeedCount;
        public int Count;
        public TriggerActions.TrigerActionType OnCompleteAction;
        /// <summary>
        /// Zero or less runs the action at once.
        /// </summary>
        public int Delay;
        public bool IsCompleted;

        public TriggerListener(string name, string triggerType, string triggerValue, int needCount,
            TriggerActions.TrigerActionType onCompleteAction, int delay)
        {
            Name = name ?? string.Empty;
            TriggerType = triggerType ?? string.Empty;
            TriggerValue = triggerValue ?? string.Empty;
            NeedCount = needCount;
            OnCompleteAction = onCompleteAction;
            Delay = delay;
        }

        public string GetName()
        {
            return Name;
        }

        public string GetTriggerType()
        {
            return TriggerType;
        }

        public string GetTriggerValue()
        {
            return TriggerValue;
        }

        /// <summary>
        /// A null argument compares as empty, so Matches("kill", null) selects a listener created
        /// with value "". The comparison is ordinal and case-sensitive.
        /// </summary>
        public bool Matches(string triggerType, string triggerValue)
        {
            return TriggerType == (triggerType ?? string.Empty) && TriggerValue == (triggerValue ?? string.Empty);
        }
    }
}
