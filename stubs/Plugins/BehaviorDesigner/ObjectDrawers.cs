// Stand-in for Behavior Designer's object drawers: the base of the attributes that choose how the
// editor draws a task's field (the game's own drawer attributes derive from it).
using System;

namespace BehaviorDesigner.Runtime.ObjectDrawers
{
    [AttributeUsage(AttributeTargets.Field)]
    public abstract class ObjectDrawerAttribute : Attribute
    {
    }
}
