// Stand-in for HOTween's TweenParms and SequenceParms: what a tween animates (properties and end
// values), its ease, delay, loops, update and completion callbacks, set by chained calls.
using System.Collections.Generic;
using Holoville.HOTween.Core;

namespace Holoville.HOTween
{
    public class TweenParms
    {
        internal class PropParms
        {
            public string name;
            public object value;
            public bool relative;
        }

        internal readonly List<PropParms> props = new List<PropParms>();
        internal EaseType ease = EaseType.EaseOutSine; // an ease-out when none is given
        internal float delay;
        internal int loops = 1;
        internal TweenDelegate.TweenCallback onComplete;
        internal TweenDelegate.TweenCallback onUpdate;

        public TweenParms Prop(string propName, object endValue)
        {
            return Prop(propName, endValue, false);
        }

        public TweenParms Prop(string propName, object endValue, bool isRelative)
        {
            props.Add(new PropParms { name = propName, value = endValue, relative = isRelative });
            return this;
        }

        public TweenParms Ease(EaseType easeType)
        {
            ease = easeType;
            return this;
        }

        public TweenParms Delay(float seconds)
        {
            delay = seconds;
            return this;
        }

        public TweenParms Loops(int count, LoopType type)
        {
            loops = count;
            return this;
        }

        public TweenParms OnComplete(TweenDelegate.TweenCallback callback)
        {
            onComplete = callback;
            return this;
        }

        /// <summary>Called each time the tween sets new values.</summary>
        public TweenParms OnUpdate(TweenDelegate.TweenCallback callback)
        {
            onUpdate = callback;
            return this;
        }
    }

    public class SequenceParms
    {
        internal TweenDelegate.TweenCallback onComplete;

        public SequenceParms OnComplete(TweenDelegate.TweenCallback callback)
        {
            onComplete = callback;
            return this;
        }
    }
}
