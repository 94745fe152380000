namespace Assets.Scripts.Core.TaskManager
{
    /// <summary>
    /// One step of a TaskExecutor queue. Invoke runs the step once; InvokeWait runs it and tells
    /// whether the step is done, so a waiting step is asked again on the next tick until it is.
    /// </summary>
    public interface ITask
    {
        void Invoke();

        bool InvokeWait();
    }
}
