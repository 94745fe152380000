// Stand-in for the Unity engine's GameObject: a named object in the scene with a transform and
// components, active or not, with a tag and a layer; found by name, path or tag.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private bool _activeSelf = true;
        private readonly Transform _transform;

        /// <summary>False for a prefab that Resources loaded: it is not in the scene and runs nothing.</summary>
        internal bool inScene;

        public int layer { get; set; }
        /// <summary>
        /// Any string can be set as the tag in this stub, unlike Unity, which throws when the tag
        /// is not defined in the project's tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, new Type[0])
        {
        }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            inScene = !PlayerLoop.CreatingAsset;
            _transform = (Transform)PlayerLoop.Construct(typeof(Transform), this);
            this.components.Add(_transform);
            if (inScene)
                PlayerLoop.Register(this);
            foreach (Type type in components)
                AddComponent(type);
        }

        public Transform transform
        {
            get { return _transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return _activeSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (!_activeSelf)
                    return false;
                Transform parent = _transform.parent;
                return parent == null || parent.gameObject.activeInHierarchy;
            }
        }

        /// <summary>The engine's older form of activeInHierarchy and SetActive.</summary>
        public bool active
        {
            get { return activeInHierarchy; }
            set { SetActive(value); }
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value)
                return;
            bool was = activeInHierarchy;
            _activeSelf = value;
            if (was != activeInHierarchy)
                PlayerLoop.ActiveChanged(this, !was);
        }

        internal void SetActiveSilently(bool value)
        {
            _activeSelf = value;
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent required in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                // Only the first type of each RequireComponent attribute is added in this stub,
                // unlike Unity, which adds every type the attribute names.
                if (GetComponent(required.m_Type0) == null)
                    AddComponent(required.m_Type0);
            }
            var component = PlayerLoop.Construct(componentType, this);
            components.Add(component);
            PlayerLoop.ComponentAdded(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
        }

        public T[] GetComponents<T>()
        {
            return GetComponents(typeof(T)).Cast<T>().ToArray();
        }

        public Component[] GetComponents(Type type)
        {
            return components.Where(c => type.IsInstanceOfType(c) && !c.destroyed).ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        }

        public Component GetComponentInChildren(Type type, bool includeInactive = false)
        {
            return GetComponentsInChildren(type, includeInactive).FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray();
        }

        /// <summary>This object's and its descendants' components, depth first.</summary>
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            var found = new List<Component>();
            Collect(this, type, includeInactive, found);
            return found.ToArray();
        }

        private static void Collect(GameObject go, Type type, bool includeInactive, List<Component> found)
        {
            if (!includeInactive && !go.activeInHierarchy)
                return;
            found.AddRange(go.GetComponents(type));
            foreach (Transform child in go._transform.children.ToList())
                Collect(child.gameObject, type, includeInactive, found);
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (Component c in components.ToList())
            {
                if (c is MonoBehaviour mb)
                    received |= PlayerLoop.Call(mb, methodName, value);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>
        /// An active scene object by name, or by a path "a/b" of names down the hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            string[] path = name.Split('/');
            foreach (GameObject go in PlayerLoop.SceneObjects())
            {
                if (go.activeInHierarchy && MatchesPath(go.transform, path))
                    return go;
            }
            return null;
        }

        private static bool MatchesPath(Transform t, string[] path)
        {
            for (int i = path.Length - 1; i >= 0; i--)
            {
                if (t == null || t.gameObject.name != path[i])
                    return false;
                t = t.parent;
            }
            return true;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindGameObjectsWithTag(tag).FirstOrDefault();
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that no object carries gives an empty array in this stub, unlike Unity, which
            // throws when the tag is not defined.
            return PlayerLoop.SceneObjects().Where(go => go.activeInHierarchy && go.tag == tag).ToArray();
        }
    }
}
