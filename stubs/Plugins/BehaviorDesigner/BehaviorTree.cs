// Stand-in for Behavior Designer's BehaviorTree component and external trees: an ExternalBehavior
// is an asset that holds a tree (its tasks, run in order as one sequence); the BehaviorTree
// component takes the tasks of the tree that its ExternalBehavior names, and runs them on the
// engine's frames: each task gets OnStart when it begins and OnUpdate each frame while it returns
// Running; a Failure ends the tree, and so does the last Success.
using System.Collections.Generic;
using System.Linq;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    public class ExternalBehavior : ScriptableObject
    {
        /// <summary>The tree's tasks, run in this order.</summary>
        public List<Task> Tasks = new List<Task>();
    }

    public class ExternalBehaviorTree : ExternalBehavior
    {
    }

    public class BehaviorTree : MonoBehaviour
    {
        private enum State
        {
            Inactive,
            Running,
            Paused
        }

        [SerializeField] private ExternalBehavior _externalBehavior;
        [SerializeField] private bool _startWhenEnabled = true;
        [SerializeField] private bool _pauseWhenDisabled;

        private List<Task> _tasks;
        private readonly Dictionary<string, SharedVariable> _variables = new Dictionary<string, SharedVariable>();
        private bool _tasksAwoken;
        private State _state = State.Inactive;
        private int _index;
        private bool _taskStarted;
        private int _run;
        private bool _hasStarted;
        private bool _pausedByDisable;

        public bool StartWhenEnabled
        {
            get { return _startWhenEnabled; }
            set { _startWhenEnabled = value; }
        }

        public bool PauseWhenDisabled
        {
            get { return _pauseWhenDisabled; }
            set { _pauseWhenDisabled = value; }
        }

        /// <summary>Setting it stops the tree that runs, takes the new tree, and starts it when StartWhenEnabled.</summary>
        public ExternalBehavior ExternalBehavior
        {
            get { return _externalBehavior; }
            set
            {
                DisableBehavior();
                _externalBehavior = value;
                Load();
                if (_startWhenEnabled && isActiveAndEnabled)
                    Begin();
            }
        }

        /// <summary>The engine's Start, and the game's: starts the tree (or resumes it when paused) if StartWhenEnabled.</summary>
        public void Start()
        {
            _hasStarted = true;
            if (_startWhenEnabled)
                Begin();
        }

        /// <summary>Stops the tree: the running task ends and the next start begins at the first task.</summary>
        public void DisableBehavior()
        {
            DisableBehavior(false);
        }

        /// <summary>With pause, the tree stops where it is and the next start goes on from there.</summary>
        public void DisableBehavior(bool pause)
        {
            if (_state == State.Inactive)
                return;
            if (pause)
            {
                _state = State.Paused;
                return;
            }
            _run++;
            _state = State.Inactive;
        }

        public SharedVariable GetVariable(string name)
        {
            SharedVariable variable;
            return _variables.TryGetValue(name, out variable) ? variable : null;
        }

        /// <summary>Gives the tree the variable under that name; one of the same type already there takes its value.</summary>
        public void SetVariable(string name, SharedVariable item)
        {
            SharedVariable existing = GetVariable(name);
            if (existing != null && existing.GetType() == item.GetType())
                existing.SetValue(item.GetValue());
            else
                _variables[name] = item;
        }

        public void SetVariableValue(string name, object value)
        {
            SharedVariable variable = GetVariable(name);
            if (variable == null)
            {
                Debug.LogError("BehaviorTree " + this.name + " has no variable named " + name);
                return;
            }
            variable.SetValue(value);
        }

        private void OnEnable()
        {
            if (_pausedByDisable)
            {
                _pausedByDisable = false;
                Begin();
            }
            else if (_hasStarted && _startWhenEnabled)
            {
                Begin();
            }
        }

        private void OnDisable()
        {
            if (_state != State.Running)
                return;
            _pausedByDisable = _pauseWhenDisabled;
            DisableBehavior(_pauseWhenDisabled);
        }

        private void Update()
        {
            if (_state == State.Running)
                Tick();
        }

        /// <summary>Takes the external tree's tasks; the variables start empty.</summary>
        private void Load()
        {
            _variables.Clear();
            _tasks = new List<Task>();
            _tasksAwoken = false;
            if (_externalBehavior == null)
                return;
            foreach (Task task in _externalBehavior.Tasks)
            {
                task.owner = this;
                _tasks.Add(task);
            }
        }

        private void Begin()
        {
            if (_state == State.Running)
                return;
            if (_state == State.Paused)
            {
                _state = State.Running;
                return;
            }
            if (_tasks == null)
                Load();
            _run++;
            _state = State.Running;
            _index = 0;
            _taskStarted = false;
            if (!_tasksAwoken)
            {
                _tasksAwoken = true;
                int run = _run;
                foreach (Task task in _tasks.ToList())
                {
                    task.OnAwake();
                    if (run != _run)
                        return;
                }
            }
        }

        /// <summary>Runs tasks until one is still running or the sequence ends; a task that changes the tree stops this pass.</summary>
        private void Tick()
        {
            int run = _run;
            while (_index < _tasks.Count)
            {
                Task task = _tasks[_index];
                if (!_taskStarted)
                {
                    _taskStarted = true;
                    task.OnStart();
                    if (run != _run || _state != State.Running)
                        return;
                }
                TaskStatus status = task.OnUpdate();
                if (run != _run || _state != State.Running || status == TaskStatus.Running)
                    return;
                _taskStarted = false;
                if (status == TaskStatus.Failure)
                    break;
                _index++;
            }
            _state = State.Inactive;
            _index = 0;
        }
    }
}
