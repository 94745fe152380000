// Stand-in for Behavior Designer's object drawers: the base of the attributes that choose how the
// editor draws a task's field. src only names the namespace (using lines), which needs a type.
using System;

namespace BehaviorDesigner.Runtime.ObjectDrawers
{
    [AttributeUsage(AttributeTargets.Field)]
    public abstract class ObjectDrawerAttribute : Attribute
    {
    }
}
