// Stand-in for HOTween's HOTween class: makes tweens (To, From), kills them by target (Kill) and
// advances every running tween each frame from a MonoBehaviour on a GameObject of its own, by the
// frame's Time.deltaTime. Init sets whether that object survives scene loads, whether its name
// shows the number of tweens, and whether a new tween takes a property over from older ones.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Holoville.HOTween
{
    public static class HOTween
    {
        private static readonly List<TweenComponent> _tweens = new List<TweenComponent>();
        private static TweenRunner _runner;
        private static bool _permanent;
        private static bool _showCount;
        private static bool _overwrite;

        public static void Init(bool permanentInstance, bool renameInstanceToCountTweens, bool allowOverwriteManager)
        {
            _permanent = permanentInstance;
            _showCount = renameInstanceToCountTweens;
            _overwrite = allowOverwriteManager;
            if (_runner != null && _permanent)
                Object.DontDestroyOnLoad(_runner.gameObject);
        }

        public static Tweener To(object target, float duration, TweenParms parms)
        {
            var tweener = new Tweener(target, duration, parms, false);
            Add(tweener);
            return tweener;
        }

        public static Tweener From(object target, float duration, TweenParms parms)
        {
            var tweener = new Tweener(target, duration, parms, true);
            Add(tweener);
            return tweener;
        }

        /// <summary>Stops every tween of the target where it is; returns how many were stopped.</summary>
        public static int Kill(object target)
        {
            List<Tweener> found = _tweens.OfType<Tweener>().Where(t => ReferenceEquals(t.target, target)).ToList();
            foreach (Tweener tweener in found)
                tweener.Kill();
            return found.Count;
        }

        internal static void Add(TweenComponent tween)
        {
            if (_runner == null)
            {
                var go = new GameObject("HOTween");
                _runner = go.AddComponent<TweenRunner>();
                if (_permanent)
                    Object.DontDestroyOnLoad(go);
            }
            _tweens.Add(tween);
        }

        internal static void Remove(TweenComponent tween)
        {
            _tweens.Remove(tween);
        }

        /// <summary>With the overwrite manager on, a starting tweener takes its properties over from the others on its target.</summary>
        internal static void Overwrite(Tweener starting)
        {
            if (!_overwrite)
                return;
            foreach (Tweener other in _tweens.OfType<Tweener>().Where(t => t != starting && ReferenceEquals(t.target, starting.target)).ToList())
            {
                foreach (string name in starting.PropNames)
                {
                    if (other.DropProp(name))
                    {
                        other.Kill();
                        break;
                    }
                }
            }
        }

        internal static void Update(float deltaTime)
        {
            foreach (TweenComponent tween in _tweens.ToList())
            {
                if (tween.killed || tween.paused || !_tweens.Contains(tween))
                    continue;
                if (tween.AdvanceTo(tween.elapsed + deltaTime))
                    _tweens.Remove(tween);
            }
            if (_showCount)
                _runner.gameObject.name = "HOTween : " + _tweens.Count;
        }

        internal static void RunnerDestroyed(TweenRunner runner)
        {
            if (_runner != runner)
                return;
            _runner = null;
            _tweens.Clear();
        }
    }

    /// <summary>The behaviour on HOTween's own object that advances the tweens each frame.</summary>
    internal class TweenRunner : MonoBehaviour
    {
        private void Update()
        {
            HOTween.Update(Time.deltaTime);
        }

        private void OnDestroy()
        {
            HOTween.RunnerDestroyed(this);
        }
    }
}
