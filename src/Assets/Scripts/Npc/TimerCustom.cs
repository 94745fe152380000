using System;

namespace Assets.Scripts.Npc
{
    /// <summary>
    /// A countdown in ticks: its owner calls ProcessTimer once a tick (from FixedUpdate), and the
    /// action runs on the tick that reaches the count. With nullAfterComplete the action is
    /// dropped after it has run, so the timer fires once; without it the count starts again and
    /// the action runs every cnt ticks.
    /// </summary>
    public class TimerCustom
    {
        private int _count;
        private int _ticks;
        private Action _onComplete;
        private bool _nullAfterComplete;

        public void InitTimer(int cnt, Action onComplete, bool nullAfterComplete)
        {
            _count = cnt;
            _ticks = 0;
            _onComplete = onComplete;
            _nullAfterComplete = nullAfterComplete;
        }

        public void ProcessTimer()
        {
            if (_onComplete == null)
                return;

            _ticks++;
            if (_ticks < _count)
                return;

            Action onComplete = _onComplete;
            _ticks = 0;
            if (_nullAfterComplete)
                _onComplete = null;

            onComplete();
        }

        /// <summary>
        /// Takes the action out of this timer; a timer left with no action never fires again.
        /// </summary>
        public void RemoveCustomAction(Action onComplete)
        {
            _onComplete -= onComplete;
        }
    }
}
