/*
 * Wraps one ITask. Waiting tasks return InvokeWait's result, and an exception there is logged and
 * reported as true. Non-waiting tasks call Invoke and always return true, as does a null task.
 */
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace Assets.Scripts.Core.TaskManager
{
    public class SingleTask
    {
        private ITask _funct;
        private bool _wait = true;

        public SingleTask(ITask funct, bool wait)
        {
            _funct = funct;
            _wait = wait;
        }

        public bool IsWait
        {
            get { return _wait; }
        }

        public bool Invoke()
        {
            if (_funct == null) return true;

            if (IsWait)
            {
                try
                {
                    return _funct.InvokeWait();
                }
                catch (System.Exception ex)
                {
                    Debug.Log("Task executor error: " + ex);
                    return true;
                }
            }

            // Exceptions from Invoke are not caught here, unlike the waiting path.
            _funct.Invoke();

            return true;
        }
    }
}
