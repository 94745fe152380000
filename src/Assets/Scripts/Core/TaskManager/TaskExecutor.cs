using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Core.TaskManager
{
    /// <summary>
    /// A queue of steps run in order, one step a frame. An instant step (AddInstantTask) runs once
    /// and is done; a waiting step (AddTask) is asked every frame and holds the queue until it
    /// answers true; Pause(n) holds the queue for n frames. A step may queue further steps, which
    /// go to the end of the queue.
    /// The queues are advanced by one hidden object, made on the first need and kept over scene
    /// loads, so an executor needs no component of its own and works from a plain class.
    /// </summary>
    public class TaskExecutor
    {
        private static readonly List<TaskExecutor> _busy = new List<TaskExecutor>();
        private static TaskExecutorScript _runner;

        private readonly List<SingleTask> _tasks = new List<SingleTask>();

        public void AddInstantTask(ITask task, bool doDebug = false)
        {
            Add(new SingleTask(task, false), task, doDebug);
        }

        public void AddInstantTask(Action action, bool doDebug = false)
        {
            AddInstantTask(new TaskAction(action), doDebug);
        }

        public void AddTask(ITask task, bool doDebug = false)
        {
            Add(new SingleTask(task, true), task, doDebug);
        }

        public void AddTask(Func<bool> function, bool doDebug = false)
        {
            AddTask(new TaskFunction(function), doDebug);
        }

        /// <summary>
        /// Holds the queue for the given number of frames: each is an empty step.
        /// </summary>
        public void Pause(int frames)
        {
            for (int i = 0; i < frames; i++)
            {
                Add(new SingleTask(null, false), null, false);
            }
        }

        /// <summary>
        /// Drops every step not yet done, including a step that is being waited on.
        /// </summary>
        public void Clean()
        {
            _tasks.Clear();
        }

        /// <summary>
        /// Stops working through the queue: the steps stay, and the queue runs again when a step
        /// is added.
        /// </summary>
        public void Stop()
        {
            _busy.Remove(this);
        }

        /// <summary>
        /// For the owner's teardown: drops the steps and lets go of the frame runner.
        /// </summary>
        public void Destruct()
        {
            Clean();
            Stop();
        }

        private void Add(SingleTask step, ITask task, bool doDebug)
        {
            if (doDebug)
            {
                Debug.Log("Add task: " + task + " Wait: " + step.IsWait + " Frame:" + Time.frameCount);
            }

            _tasks.Add(step);

            if (!_busy.Contains(this))
            {
                _busy.Add(this);
            }

            if (_runner == null)
            {
                var runnerObject = new GameObject("TaskExecutor");
                UnityEngine.Object.DontDestroyOnLoad(runnerObject);
                _runner = runnerObject.AddComponent<TaskExecutorScript>();
            }
        }

        /// <summary>
        /// Runs the first step; it leaves the queue once it reports done, or when it throws, so a
        /// failing step is not run again. An empty queue leaves the runner's list.
        /// </summary>
        private void InvokeNext()
        {
            if (_tasks.Count == 0)
            {
                _busy.Remove(this);
                return;
            }

            SingleTask step = _tasks[0];
            bool done = true;
            try
            {
                done = step.Invoke();
            }
            finally
            {
                if (done)
                {
                    _tasks.Remove(step);
                }
            }
        }

        /// <summary>The frame runner is gone (the application ends): every queue goes with it.</summary>
        internal static void DestructAll()
        {
            foreach (TaskExecutor executor in _busy.ToArray())
            {
                executor.Destruct();
            }
        }

        /// <summary>
        /// One frame for every busy queue. The list is copied first, since steps add and stop
        /// queues while it runs.
        /// </summary>
        internal static void InvokeAll()
        {
            foreach (TaskExecutor executor in _busy.ToArray())
            {
                if (_busy.Contains(executor))
                {
                    executor.InvokeNext();
                }
            }
        }
    }
}
