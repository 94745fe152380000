using UnityEngine;

namespace Assets.Scripts.Core.TaskManager
{
    /// <summary>
    /// Sits on the hidden object that TaskExecutor creates and advances every busy queue once a
    /// frame. Update is used, not FixedUpdate, so queues keep running while the game is paused
    /// with a time scale of 0 (menus and shades use them then).
    /// </summary>
    public class TaskExecutorScript : MonoBehaviour
    {
        void Update()
        {
            TaskExecutor.InvokeAll();
        }

        void OnDestroy()
        {
            TaskExecutor.DestructAll();
        }
    }
}
