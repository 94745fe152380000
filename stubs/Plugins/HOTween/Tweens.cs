// Stand-in for HOTween's tweens: a Tweener moves named fields or properties of its target from
// their values to the end values (or, made by From, the other way) over its duration, with its
// ease, delay and loops, then calls OnComplete; a Sequence runs tweens one after another (Append)
// or from given times (Insert), then calls its OnComplete.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Holoville.HOTween.Core;
using Holoville.HOTween.Path;
using UnityEngine;

namespace Holoville.HOTween
{
    /// <summary>
    /// Only Play and Kill are declared here; HOTween's interface also has members such as Pause,
    /// Restart and Complete.
    /// </summary>
    public interface IHOTweenComponent
    {
        void Play();
        void Kill();
    }

    /// <summary>What tweens and sequences share: a timeline that the runner or a sequence advances.</summary>
    public abstract class TweenComponent : IHOTweenComponent
    {
        internal float elapsed;
        internal bool paused;
        internal bool done;
        internal bool killed;

        /// <summary>The length of the whole timeline; infinite when it loops for ever.</summary>
        internal abstract float FullDuration { get; }

        /// <summary>Moves the timeline to the given time; true when it has ended.</summary>
        internal abstract bool AdvanceTo(float time);

        public void Play()
        {
            paused = false;
        }

        public void Kill()
        {
            killed = true;
            HOTween.Remove(this);
        }
    }

    public class Tweener : TweenComponent
    {
        private class PropTween
        {
            public string name;
            public MemberInfo member;
            public object start;
            public object end;
            public object change;
            public bool relative;
            public PlugVector3Path path;
        }

        internal readonly object target;
        private readonly float _duration;
        private readonly EaseType _ease;
        private readonly float _delay;
        private readonly int _loops;
        private readonly TweenDelegate.TweenCallback _onComplete;
        private readonly TweenDelegate.TweenCallback _onUpdate;
        private readonly List<PropTween> _props = new List<PropTween>();
        private readonly bool _isFrom;
        private bool _started;

        internal Tweener(object target, float duration, TweenParms parms, bool isFrom)
        {
            this.target = target;
            _duration = duration;
            _ease = parms.ease;
            _delay = parms.delay;
            _loops = parms.loops == 0 ? 1 : parms.loops;
            _onComplete = parms.onComplete;
            _onUpdate = parms.onUpdate;
            _isFrom = isFrom;
            foreach (TweenParms.PropParms p in parms.props)
            {
                MemberInfo member = (MemberInfo)target.GetType().GetProperty(p.name, BindingFlags.Instance | BindingFlags.Public)
                    ?? target.GetType().GetField(p.name, BindingFlags.Instance | BindingFlags.Public);
                if (member == null)
                    throw new ArgumentException("HOTween: " + target.GetType().Name + " has no field or property named " + p.name);
                _props.Add(new PropTween { name = p.name, member = member, end = p.value, relative = p.relative, path = p.value as PlugVector3Path });
            }
            if (_isFrom)
            {
                // A From tween jumps to the given values now and goes back to the current ones.
                foreach (PropTween p in _props)
                {
                    object current = Get(p);
                    object from = p.relative ? Add(current, p.end) : Convert(p.end, current);
                    p.start = from;
                    p.end = current;
                    p.change = Subtract(current, from);
                    Set(p, from);
                }
                _started = true;
            }
        }

        internal IEnumerable<string> PropNames => _props.Select(p => p.name);

        internal override float FullDuration => _loops < 0 ? float.PositiveInfinity : _delay + _duration * _loops;

        /// <summary>Stops animating the named property; true when the tweener has none left.</summary>
        internal bool DropProp(string name)
        {
            _props.RemoveAll(p => p.name == name);
            return _props.Count == 0;
        }

        internal override bool AdvanceTo(float time)
        {
            elapsed = time;
            if (done)
                return true;
            if (target is UnityEngine.Object unityTarget && unityTarget == null)
            {
                done = true;
                return true;
            }
            if (elapsed < _delay)
                return false;
            if (!_started)
            {
                _started = true;
                Startup();
            }
            float t = elapsed - _delay;
            bool complete = _loops > 0 && t >= _duration * _loops;
            // Every loop starts over from the start values; HOTween's Yoyo loops, which play back
            // and forth, have no counterpart here.
            float loopTime = complete || _duration <= 0f ? _duration : t % _duration;
            float part = _duration <= 0f ? 1f : Core.Easing.Ease.Apply(_ease, loopTime / _duration);
            if (complete)
                part = 1f;
            foreach (PropTween p in _props)
                Apply(p, part);
            _onUpdate?.Invoke();
            if (!complete)
                return false;
            done = true;
            _onComplete?.Invoke();
            return true;
        }

        private void Startup()
        {
            HOTween.Overwrite(this);
            foreach (PropTween p in _props)
            {
                if (p.path != null)
                    continue;
                p.start = Get(p);
                p.end = p.relative ? Add(p.start, p.end) : Convert(p.end, p.start);
                p.change = Subtract(p.end, p.start);
            }
        }

        private void Apply(PropTween p, float part)
        {
            if (p.path != null)
            {
                Vector3 position = p.path.GetPoint(part);
                if (p.path.orientToPath && target is Transform transform)
                {
                    Vector3 ahead = p.path.GetPoint(Math.Min(1f, part + 0.01f)) - position;
                    if (ahead.sqrMagnitude > 0f)
                        transform.LookAt(position + ahead);
                }
                Set(p, position);
                return;
            }
            Set(p, Add(p.start, Scale(p.change, part)));
        }

        private object Get(PropTween p)
        {
            return p.member is PropertyInfo prop ? prop.GetValue(target) : ((FieldInfo)p.member).GetValue(target);
        }

        private void Set(PropTween p, object value)
        {
            if (p.member is PropertyInfo prop)
                prop.SetValue(target, value);
            else
                ((FieldInfo)p.member).SetValue(target, value);
        }

        // ---- arithmetic on the value types that the game tweens ----

        private static object Convert(object value, object like)
        {
            if (like is float && !(value is float))
                return System.Convert.ToSingle(value);
            return value;
        }

        private static object Add(object a, object b)
        {
            switch (a)
            {
                case float f:
                    return f + System.Convert.ToSingle(b);
                case Vector2 v2:
                    return v2 + (Vector2)b;
                case Vector3 v3:
                    return v3 + (Vector3)b;
                case Color c:
                    return c + (Color)b;
                case Rect r:
                {
                    var o = (Rect)b;
                    return new Rect(r.x + o.x, r.y + o.y, r.width + o.width, r.height + o.height);
                }
                // Only float, Vector2, Vector3, Color and Rect can be tweened here (Scale has the
                // same limit). Other types, such as int or Quaternion, throw here, although
                // HOTween tweens them through its plug-ins.
                default:
                    throw new NotSupportedException("HOTween: cannot tween a " + a.GetType().Name);
            }
        }

        private static object Subtract(object a, object b)
        {
            return Add(a, Scale(b, -1f));
        }

        private static object Scale(object a, float k)
        {
            switch (a)
            {
                case float f:
                    return f * k;
                case Vector2 v2:
                    return v2 * k;
                case Vector3 v3:
                    return v3 * k;
                case Color c:
                    return c * k;
                case Rect r:
                    return new Rect(r.x * k, r.y * k, r.width * k, r.height * k);
                default:
                    throw new NotSupportedException("HOTween: cannot tween a " + a.GetType().Name);
            }
        }
    }

    public class Sequence : TweenComponent
    {
        private readonly List<(float at, TweenComponent part)> _parts = new List<(float, TweenComponent)>();
        private readonly TweenDelegate.TweenCallback _onComplete;

        public Sequence() : this(new SequenceParms())
        {
        }

        public Sequence(SequenceParms parms)
        {
            _onComplete = parms.onComplete;
            paused = true;
            HOTween.Add(this);
        }

        internal override float FullDuration => _parts.Count == 0 ? 0f : _parts.Max(p => p.at + p.part.FullDuration);

        public void Append(IHOTweenComponent twMember)
        {
            Insert(FullDuration, twMember);
        }

        public void Insert(float time, IHOTweenComponent twMember)
        {
            var part = (TweenComponent)twMember;
            HOTween.Remove(part);
            _parts.Add((time, part));
        }

        internal override bool AdvanceTo(float time)
        {
            elapsed = time;
            if (done)
                return true;
            foreach (var (at, part) in _parts.OrderBy(p => p.at).ToList())
            {
                if (!part.done && !part.killed && time >= at)
                    part.AdvanceTo(time - at);
            }
            if (time < FullDuration)
                return false;
            done = true;
            _onComplete?.Invoke();
            return true;
        }
    }
}
