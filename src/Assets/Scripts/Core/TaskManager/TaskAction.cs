using System;

namespace Assets.Scripts.Core.TaskManager
{
    /// <summary>
    /// A step that calls an action once. The forms with a value bind the argument when the step is
    /// queued, so a fade queued in a loop keeps each step's own alpha.
    /// </summary>
    public class TaskAction : ITask
    {
        private readonly Action _action;
        private readonly Delegate _target;

        public TaskAction(Action action)
        {
            _action = action;
            _target = action;
        }

        public TaskAction(Action<double> action, double value)
        {
            _action = () => action(value);
            _target = action;
        }

        public TaskAction(Action<string> action, string value)
        {
            _action = () => action(value);
            _target = action;
        }

        /// <summary>
        /// A call of a method that takes a completion callback (none by default).
        /// </summary>
        public TaskAction(Action<Action> action, Action onComplete = null)
        {
            _action = () => action(onComplete);
            _target = action;
        }

        public void Invoke()
        {
            if (_action != null)
                _action();
        }

        /// <summary>
        /// An action is done as soon as it has run.
        /// </summary>
        public bool InvokeWait()
        {
            Invoke();
            return true;
        }

        public override string ToString()
        {
            return _target != null ? _target.Method.Name : "null";
        }
    }
}
