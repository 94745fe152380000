// Stand-in for Behavior Designer's shared variables: named values that a tree holds and its tasks
// read and write through the tree (GetVariable, SetVariable, SetVariableValue), and the node data
// (the comment written on a task's node in the editor).
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    public abstract class SharedVariable
    {
        public abstract object GetValue();

        public abstract void SetValue(object value);
    }

    public abstract class SharedVariable<T> : SharedVariable
    {
        [SerializeField] private T _value;

        public T Value
        {
            get { return _value; }
            set { _value = value; }
        }

        public override object GetValue()
        {
            return _value;
        }

        public override void SetValue(object value)
        {
            _value = (T)value;
        }
    }

    public class SharedBool : SharedVariable<bool>
    {
    }

    public class SharedFloat : SharedVariable<float>
    {
    }

    public class SharedVector3 : SharedVariable<Vector3>
    {
    }

    public class NodeData
    {
        public string Comment { get; set; } = string.Empty;
    }
}
