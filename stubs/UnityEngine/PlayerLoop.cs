// Stand-in for the Unity engine's player loop: the scene's objects and the order of the engine's
// calls to MonoBehaviours. Not part of Unity's API: the Player (stubs/Player) and the tests drive
// it with Step, Run, ClearScene and SceneLoaded.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        /// <summary>The frame step, in seconds of game time at time scale 1.</summary>
        public const float FrameTime = 0.02f;

        private static readonly List<GameObject> _objects = new List<GameObject>();
        private static readonly HashSet<Object> _keep = new HashSet<Object>();
        private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        private static readonly List<(Object obj, double at)> _destroyQueue = new List<(Object, double)>();
        private static readonly Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();
        private static double _fixedAccumulator;

        [ThreadStatic] internal static GameObject ConstructingOwner;
        [ThreadStatic] internal static bool CreatingAsset;

        /// <summary>The scene that Application.LoadLevel asked for and that the Player has not loaded yet.</summary>
        public static string RequestedLevel { get; private set; }

        public static bool QuitRequested { get; set; }

        /// <summary>Exceptions that the engine's calls threw; logged, as the engine does, and counted.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        internal static IEnumerable<GameObject> SceneObjects()
        {
            return _objects.ToList();
        }

        internal static void Register(GameObject go)
        {
            _objects.Add(go);
        }

        internal static void KeepOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null)
                _keep.Add(go.transform.root.gameObject);
        }

        internal static Component Construct(Type type, GameObject owner)
        {
            GameObject previous = ConstructingOwner;
            ConstructingOwner = owner;
            try
            {
                return (Component)Activator.CreateInstance(type, true);
            }
            finally
            {
                ConstructingOwner = previous;
            }
        }

        /// <summary>Runs the code while objects made by it are assets (prefabs), not scene objects.</summary>
        internal static T AsAsset<T>(Func<T> make)
        {
            bool previous = CreatingAsset;
            CreatingAsset = true;
            try
            {
                return make();
            }
            finally
            {
                CreatingAsset = previous;
            }
        }

        // ---- the calls to behaviours ----

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (_methods.TryGetValue((type, name), out MethodInfo found))
                return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1)
                    .OrderBy(m => m.GetParameters().Length)
                    .FirstOrDefault();
                if (found != null)
                    break;
            }
            _methods[(type, name)] = found;
            return found;
        }

        /// <summary>Calls the behaviour's method of that name if it has one; an exception is logged.</summary>
        internal static bool Call(MonoBehaviour target, string name, object value = null)
        {
            MethodInfo method = FindMethod(target.GetType(), name);
            if (method == null)
                return false;
            try
            {
                object[] args = method.GetParameters().Length == 0 ? null : new[] { value };
                object result = method.Invoke(target, args);
                if (result is IEnumerator routine)
                    StartCoroutine(target, routine);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException ?? e);
            }
            return true;
        }

        private static void Report(Exception e)
        {
            Exceptions.Add(e);
            Debug.LogException(e);
        }

        internal static void ComponentAdded(Component component)
        {
            if (component is Behaviour b && component.gameObject.inScene && component.gameObject.activeInHierarchy)
                Activate(b);
        }

        private static void Activate(Behaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                if (b is MonoBehaviour mb)
                    Call(mb, "Awake");
            }
            if (b.enabled && !b.destroyed && b is MonoBehaviour m)
                Call(m, "OnEnable");
        }

        private static void Deactivate(Behaviour b)
        {
            if (b.enabled && b.awoken && b is MonoBehaviour mb)
            {
                Call(mb, "OnDisable");
                StopCoroutines(mb);
            }
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            if (!go.inScene)
                return;
            foreach (Component c in go.components.ToList())
            {
                if (c is Behaviour b && !c.destroyed)
                {
                    if (nowActive)
                        Activate(b);
                    else
                        Deactivate(b);
                }
            }
            foreach (Transform child in go.transform.children.ToList())
            {
                if (child.gameObject.activeSelf)
                    ActiveChanged(child.gameObject, nowActive);
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b.owner == null || !b.owner.inScene || !b.owner.activeInHierarchy || !(b is MonoBehaviour mb))
                return;
            if (b.enabled)
            {
                Activate(b);
            }
            else if (b.awoken)
            {
                Call(mb, "OnDisable");
            }
        }

        private static List<MonoBehaviour> LiveBehaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in _objects.ToList())
            {
                if (go.destroyed || !go.activeInHierarchy)
                    continue;
                foreach (Component c in go.components)
                {
                    if (c is MonoBehaviour mb && mb.enabled && !mb.destroyed)
                        list.Add(mb);
                }
            }
            return list;
        }

        private static bool Runs(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.enabled && mb.owner != null && !mb.owner.destroyed && mb.owner.activeInHierarchy;
        }

        // ---- frames ----

        /// <summary>One frame: Start where due, FixedUpdate by the fixed step, Update, coroutines, LateUpdate, then the destroys that are due.</summary>
        public static void Step()
        {
            // Every Step lasts exactly FrameTime, so Time.deltaTime in Update is 0.02 s times
            // timeScale on every frame. In Unity, a frame's length follows the real time it took.
            Time.BeginFrame(FrameTime);
            Input.BeginFrame();

            foreach (MonoBehaviour mb in LiveBehaviours())
            {
                if (!mb.started && mb.awoken && Runs(mb))
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            }

            _fixedAccumulator += Time.deltaTime;
            // FixedUpdate runs once for each whole fixed step that fits into the scaled time
            // gathered so far. The 1e-6 tolerance lets 0.02 against 0.02 count despite float
            // error. With the defaults that is once per frame. At timeScale 0.5 deltaTime is 0.01,
            // so it runs every second frame, and at timeScale 0 it never runs. Unlike Unity, there
            // is no Time.maximumDeltaTime cap on how many steps one frame may catch up.
            while (_fixedAccumulator >= Time.fixedDeltaTime - 1e-6 && Time.fixedDeltaTime > 0f)
            {
                _fixedAccumulator -= Time.fixedDeltaTime;
                Time.inFixedStep = true;
                foreach (MonoBehaviour mb in LiveBehaviours())
                {
                    if (mb.started && Runs(mb))
                        Call(mb, "FixedUpdate");
                }
                Time.inFixedStep = false;
            }

            foreach (MonoBehaviour mb in LiveBehaviours())
            {
                if (mb.started && Runs(mb))
                    Call(mb, "Update");
            }

            RunCoroutines();

            foreach (MonoBehaviour mb in LiveBehaviours())
            {
                if (mb.started && Runs(mb))
                    Call(mb, "LateUpdate");
            }

            foreach (var entry in _destroyQueue.Where(e => e.at <= Time.time).ToList())
            {
                _destroyQueue.Remove(entry);
                if (!entry.obj.destroyed)
                    DestroyNow(entry.obj);
            }
        }

        public static void Run(int frames)
        {
            for (int i = 0; i < frames; i++)
                Step();
        }

        /// <summary>Runs frames until the condition holds, at most the given number; true when it held.</summary>
        public static bool RunUntil(Func<bool> condition, int maxFrames)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (condition())
                    return true;
                Step();
            }
            return condition();
        }

        // ---- scenes ----

        internal static void RequestLevel(string name)
        {
            RequestedLevel = name;
        }

        /// <summary>Marks the scene as loaded: its name is Application.loadedLevelName from now on.</summary>
        public static void SceneLoaded(string name)
        {
            Application.loadedLevelName = name;
        }

        /// <summary>Unloads the scene: every object not kept by DontDestroyOnLoad is destroyed.</summary>
        public static void ClearScene()
        {
            RequestedLevel = null;
            foreach (GameObject go in _objects.ToList())
            {
                if (!go.destroyed && go.transform.parent == null && !_keep.Contains(go))
                    DestroyNow(go);
            }
        }

        /// <summary>A new start for the tests: every object goes, and time and input start again.</summary>
        public static void Reset()
        {
            _keep.Clear();
            ClearScene();
            _coroutines.Clear();
            _destroyQueue.Clear();
            Exceptions.Clear();
            QuitRequested = false;
            _fixedAccumulator = 0;
            Time.Reset();
            Input.Reset();
        }

        // ---- destroying ----

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            _destroyQueue.Add((obj, Time.time + Math.Max(0f, delay)));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
                return;
            if (obj is GameObject go)
            {
                bool active = go.activeInHierarchy && go.inScene;
                foreach (Transform child in go.transform.children.ToList())
                    DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToList())
                    Teardown(c, active);
                go.components.Clear();
                go.destroyed = true;
                go.transform.destroyed = true;
                go.transform.parent?.children.Remove(go.transform);
                _objects.Remove(go);
            }
            else if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not allowed.");
            }
            else if (obj is Component component)
            {
                bool active = component.owner != null && component.owner.inScene && component.owner.activeInHierarchy;
                Teardown(component, active);
                component.owner?.components.Remove(component);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        private static void Teardown(Component c, bool active)
        {
            if (c is MonoBehaviour mb)
            {
                if (active && mb.enabled && mb.awoken)
                    Call(mb, "OnDisable");
                if (mb.awoken)
                    Call(mb, "OnDestroy");
                StopCoroutines(mb);
            }
            c.destroyed = true;
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine { routine = routine, owner = owner };
            _coroutines.Add(coroutine);
            Advance(coroutine);
            return coroutine;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in _coroutines.Where(c => c.owner == owner).ToList())
            {
                c.done = true;
                _coroutines.Remove(c);
            }
        }

        private static void Advance(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext())
                {
                    c.done = true;
                    _coroutines.Remove(c);
                    return;
                }
            }
            catch (Exception e)
            {
                c.done = true;
                _coroutines.Remove(c);
                Report(e);
                return;
            }
            object current = c.routine.Current;
            c.waitingOn = null;
            // Any other yielded value, null included, resumes on the next frame's coroutine pass
            // after Update. Unity resumes WaitForFixedUpdate and WaitForEndOfFrame at other points
            // of the frame, and this stub does not tell them apart.
            if (current is WaitForSeconds wait)
                c.resumeAt = Time.time + wait.seconds;
            else if (current is IEnumerator nested)
                c.waitingOn = StartCoroutine(c.owner, nested);
            else if (current is Coroutine || current is WWW)
                c.waitingOn = current;
        }

        private static void RunCoroutines()
        {
            foreach (Coroutine c in _coroutines.ToList())
            {
                if (c.done || !_coroutines.Contains(c))
                    continue;
                if (c.owner.destroyed || c.owner.owner == null || !c.owner.owner.activeInHierarchy)
                    continue;
                if (c.resumeAt > Time.time)
                    continue;
                if (c.waitingOn is Coroutine inner && !inner.done)
                    continue;
                if (c.waitingOn is WWW www && !www.isDone)
                    continue;
                Advance(c);
            }
        }
    }
}
