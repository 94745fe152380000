using System;

namespace Assets.Scripts.Core.TaskManager
{
    /// <summary>
    /// A step that asks a condition. Queued with AddTask it holds the queue until the function
    /// returns true; queued as an instant task it is called once and its answer is ignored.
    /// </summary>
    public class TaskFunction : ITask
    {
        private readonly Func<bool> _function;

        public TaskFunction(Func<bool> function)
        {
            _function = function;
        }

        public void Invoke()
        {
            _function();
        }

        public bool InvokeWait()
        {
            return _function();
        }

        public override string ToString()
        {
            return _function.Method.Name;
        }
    }
}
