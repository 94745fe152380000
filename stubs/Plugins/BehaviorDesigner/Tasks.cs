// Stand-in for Behavior Designer's tasks: the Task base (its owner tree, the owner's GameObject and
// Transform, its node data, and the calls a tree makes: OnAwake, OnStart, OnUpdate), the
// Action and Conditional kinds, the status a task returns, and the editor attributes tasks carry.
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
    public enum TaskStatus
    {
        Failure,
        Success,
        Running
    }

    public abstract class Task
    {
        internal BehaviorTree owner;
        private NodeData _nodeData = new NodeData();

        /// <summary>The tree that runs this task.</summary>
        public BehaviorTree Owner
        {
            get { return owner; }
        }

        public GameObject gameObject
        {
            get { return owner.gameObject; }
        }

        public NodeData NodeData
        {
            get { return _nodeData; }
            set { _nodeData = value; }
        }

        /// <summary>Once, when the tree that holds the task is first started.</summary>
        public virtual void OnAwake()
        {
        }

        /// <summary>Each time the task begins.</summary>
        public virtual void OnStart()
        {
        }

        /// <summary>Each frame while the task runs; Running keeps it running.</summary>
        public virtual TaskStatus OnUpdate()
        {
            return TaskStatus.Success;
        }
    }

    public abstract class Action : Task
    {
    }

    public abstract class Conditional : Task
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class TaskCategoryAttribute : Attribute
    {
        public TaskCategoryAttribute(string category)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class TaskIconAttribute : Attribute
    {
        public TaskIconAttribute(string iconPath)
        {
        }
    }
}
