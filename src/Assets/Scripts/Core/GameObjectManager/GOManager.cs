/*
 * Static helpers for Unity GameObjects: loading prefabs from Resources, creating and destroying
 * objects through a GOScript component, parenting, finding children, setting alpha and reading
 * bounds across a subtree, measuring size from mesh vertices, setting positions, and computing a
 * depth value from height. Instantiate, InstWithPosition and Destroy go through the GOScript that
 * Init attaches to a new child of "EnterPoint". Before Init they return null or do nothing, while
 * LoadFromResources calls Init itself when needed. Many of the other helpers do not use that
 * object and return early when given null.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Assets.Scripts.Controllers.Game;
using UnityEngine;

namespace Assets.Scripts.Core.GameObjectManager {
    public class GOManager {
        /// <summary>
        /// Clockwise angles in degrees from the right, which FaceObject turns into the offset it
        /// subtracts from the aim angle. They state which way the sprite's art points when it has no rotation.
        /// </summary>
        public enum FacingDirection {
            UP = 270,
            DOWN = 90,
            LEFT = 180,
            RIGHT = 0
        }

        private string _parentName = "EnterPoint";
        private string _objectName = "GOManager";

        /// <summary>
        /// Set by Init. Every instantiate and destroy request goes through this component.
        /// </summary>
        private GOScript _prefabScript;

        private bool _isInit = false;
        private GameObject _object;
        private GameObject _parent;


        public GOManager() {
        }

        private static readonly GOManager _instance = new GOManager();

        public static GOManager Instance {
            get { return _instance; }
        }

        /// <summary>
        /// Each call creates a new object and a new GOScript. Objects from earlier calls stay in
        /// the scene, and _prefabScript then points to the newest one.
        /// </summary>
        public static void Init() {
            Instance._parent = GameObject.Find(Instance._parentName);
            Instance._object = new GameObject(Instance._objectName);
            GOManager.SetParent(Instance._parent, Instance._object);

            if (Instance._object != null) {
                Instance._prefabScript = Instance._object.AddComponent<GOScript>();
                Instance._isInit = true;
            }
        }

        /// <summary>
        /// Returns null when nothing loads at path. The clone is created at the world origin, and
        /// when a parent is given, SetParent moves it to that parent's local origin.
        /// </summary>
        public static GameObject LoadFromResources(string path, GameObject parent = null) {
            if (!Instance._isInit) {
                GOManager.Init();
            }

            GameObject prefab;
            GameObject clip;

            prefab = Load(path);
            clip = null;

            if (prefab != null) {
                clip = Instantiate(prefab);
            }

            // If the prefab failed to load, clip is null and SetParent returns without doing
            // anything.
            if (parent != null) {
                GOManager.SetParent(parent, clip);
            }

            return clip;
        }

        public static GameObject Instantiate(GameObject prefab) {
            if (!Instance._isInit) return null;

            return Instance._prefabScript.InstantiateObject(prefab);
        }

        /// <summary>
        /// Compares by Unity instance ID. It returns false when either side is null, including when
        /// both are null.
        /// </summary>
        public static bool Equals(GameObject source, GameObject destination) {
            if (source == null || destination == null) {
                return false;
            }

            return source.GetInstanceID() == destination.GetInstanceID();
        }

        /// <summary>
        /// The prefab is read before any null check, so it must not be null. The clone has no
        /// parent, so in the local case its local position is also its world position.
        /// </summary>
        public static GameObject InstWithPosition(GameObject prefab, bool isLocal = true) {
            if (!Instance._isInit) return null;

            Vector3 pos = isLocal ? prefab.transform.localPosition : prefab.transform.position;
            var newInstance = Instance._prefabScript.InstantiateObject(prefab);

            if (isLocal) {
                newInstance.transform.localPosition = pos;
            } else {
                newInstance.transform.position = pos;
            }

            return newInstance;
        }

        /// <summary>
        /// Builds a slash-separated path from the root down to the object, with a slash at the end.
        /// For C under B under root A with an empty prevPath, the result is "A/B/C/". A non-empty
        /// prevPath is added after the name at every level: "x" gives "A/xB/xC/x".
        /// </summary>
        public static string GetPath(GameObject current, string prevPath = "") {
            var path = current.name + "/" + prevPath;

            if (current.transform.parent != null) {
                path = GetPath(current.transform.parent.gameObject, prevPath) + path;
            }
            return path;
        }

        /// <summary>
        /// Adds a component of the original's runtime type to destination and copies the public
        /// fields found by reflection. Properties and non-public fields are not copied, and fields
        /// that hold references end up pointing to the same objects.
        /// </summary>
        public static T CopyComponent<T>(T original, GameObject destination) where T : Component {
            System.Type type = original.GetType();
            Component copy = destination.AddComponent(type);
            System.Reflection.FieldInfo[] fields = type.GetFields();
            foreach (System.Reflection.FieldInfo field in fields) {
                field.SetValue(copy, field.GetValue(original));
            }

            return copy as T;
        }

        /// <summary>
        /// Example: a target straight up gives 90 degrees. With UP, 90 is subtracted, giving 0.
        /// </summary>
        public static Quaternion FaceObject(Vector2 startingPosition, Vector2 targetPosition, FacingDirection facing) {
            Vector2 target = targetPosition - startingPosition;
            // Atan2 gives the angle of the offset in degrees, counterclockwise from the +x axis,
            // in the range -180 to 180.
            var angle = Mathf.Atan2(target.y, target.x) * Mathf.Rad2Deg;
            // The offset is (360 - facing) % 360: UP gives 90, DOWN gives 270, LEFT gives 180 and
            // RIGHT gives 0. For example, a target straight down gives -90, and with DOWN this
            // becomes -360, which is the same as no rotation.
            angle -= (360 - (int)facing) % 360;
            // Rotates about the Z axis only, which suits sprites lying in the XY plane.
            return Quaternion.AngleAxis(angle, Vector3.forward);
        }

        public static void Destroy(GameObject obj) {
            if (!Instance._isInit) return;

            Instance._prefabScript.DestroyObject(obj);
        }

        // Assign Parents
        public static void SetParent(GameObject parent, GameObject child, bool changePosition = true) {
            if (parent == null || child == null) {
                return;
            }

            // The world position is saved before reparenting so the false branch can put it back.
            Vector3 pos = child.transform.position;
            child.transform.parent = parent.transform;

            if (changePosition) {
                // With changePosition true, the child moves to the parent's origin whatever its
                // position was before.
                child.transform.localPosition = new Vector3(0, 0, 0);
            } else {
                child.transform.position = pos;
            }
        }

        /// <summary>
        /// Returns null when nothing is at path or the asset there is not a GameObject.
        /// </summary>
        public static GameObject Load(string path) {
            return Resources.Load(path, typeof (GameObject)) as GameObject;
        }

        public static void UnLoad(UnityEngine.Object asset) {
            if (asset == null) {
                return;
            }

            Resources.UnloadAsset(asset);
        }

        public static void SetActive(GameObject clip, bool value) {
            if (clip != null) {
                clip.SetActive(value);
            }
        }

        /// <summary>
        /// Looks only at direct children and returns the first one whose name matches.
        /// </summary>
        public static GameObject GetChildByName(GameObject parent, string name) {
            if (parent == null) {
                return null;
            }

            foreach (Transform child in parent.transform) {
                if (child.gameObject.name == name) {
                    return child.gameObject;
                }
            }

            return null;
        }

        public static int GetCountChilds(GameObject parent) {
            if (parent == null) {
                return 0;
            }
            return parent.transform.childCount;
        }

        // All Childs
        public static List<GameObject> GetAllChilds(GameObject parent) {
            List<GameObject> result = new List<GameObject>();
            if (parent != null) {
                // Copies the direct children into a new list, so callers can destroy or deactivate
                // them while looping over it.
                result.AddRange(parent.transform.Cast<Transform>().Select(trs => trs.gameObject));
            }
            return result;
        }

        /// <summary>
        /// Depth-first: each object is added before its descendants, and siblings keep their order.
        /// The top object is added only when addParent is true, and the list passed in is filled
        /// and returned. parent must not be null.
        /// </summary>
        public static List<GameObject> GetAbsoluteAllChilds(ref List<GameObject> returnList, GameObject parent, bool addParent = false) {
            if (addParent) {
                returnList.Add(parent);
            }

            foreach (Transform child in parent.transform) {
                GetAbsoluteAllChilds(ref returnList, child.gameObject, true);
            }

            return returnList;
        }

        /// <summary>
        /// Counts direct children in sibling order. It returns null when number is negative or not
        /// less than the child count.
        /// </summary>
        public static GameObject GetChildAt(GameObject parent, int number) {
            if (parent == null) {
                return null;
            }

            int i = 0;
            foreach (Transform child in parent.transform) {
                if (i == number) {
                    return child.gameObject;
                }
                ++i;
            }

            return null;
        }

        /// <summary>
        /// alpha is clamped to the range 0 to 1 (1.5 becomes 1) and applied to the tk2dSprite on
        /// this object and on every descendant, keeping each sprite's RGB.
        /// </summary>
        public static void SetAlpha(GameObject parent, double alpha) {
            if (parent == null) {
                return;
            }

            if (alpha < 0) {
                alpha = 0;
            }

            if (alpha > 1) {
                alpha = 1;
            }

            tk2dSprite spt = parent.GetComponent<tk2dSprite>();
            if (spt != null) {
                spt.color = new Color(spt.color.r, spt.color.g, spt.color.b, (float)alpha);
            }

            foreach (Transform child in parent.transform) {
                GOManager.SetAlpha(child.gameObject, alpha);
            }
        }

        /// <summary>
        /// Only direct children are destroyed. Before Init, Destroy does nothing, so this call has
        /// no effect.
        /// </summary>
        public static void DestroyAllChilds(GameObject imageContainer) {
            var list = GetAllChilds(imageContainer);
            foreach (var child in list) {
                GOManager.Destroy(child);
            }
        }

        public static void DeactivateAllChilds(GameObject imageContainer) {
            var list = GetAllChilds(imageContainer);
            foreach (var child in list) {
                child.SetActive(false);
            }
        }

        public static void ActivateAllChilds(GameObject imageContainer) {
            var list = GetAllChilds(imageContainer);
            foreach (var child in list) {
                child.SetActive(true);
            }
        }

        /// <summary>
        /// Activates or deactivates whole direct children that have a BoxCollider, rather than
        /// turning the collider component on or off.
        /// </summary>
        public static void ActiveColliders(GameObject imageContainer, bool state) {
            var list = GetAllChilds(imageContainer);
            foreach (var child in list) {
                var collider = child.GetComponent<BoxCollider>();
                if (collider != null) {
                    collider.gameObject.SetActive(state);
                }
            }
        }

        public static Vector2 GetSizeObj(GameObject obj, bool useNotActive = false) {
            // Uses the world-space bounding box of this object's own Renderer, taking X and Y
            // only. The object must have a Renderer.
            return obj.GetComponent<Renderer>().bounds.size;
        }

        public static Bounds GetBounds(GameObject obj) {
            // The starting Bounds is a zero-size box at the world origin, and Encapsulate only
            // grows it, so the result always contains the origin.
            Bounds res = new Bounds();

            Renderer renderer = obj.transform.GetComponent<Renderer>();
            if (renderer != null) {
                res.Encapsulate(renderer.bounds);
            }

            foreach (Transform child in obj.transform) {
                res.Encapsulate(GOManager.GetBounds(child.gameObject));
            }

            return res;
        }

        /// <summary>
        /// A z value other than 0 from either extreme point means no mesh vertex was found, and the
        /// size is then zero. For example, min (-2, -1) and max (3, 4) give (5, 5).
        /// </summary>
        public static Vector2 GetSize(GameObject obj, bool useNotActive = false) {
            Vector3 pMin = GetMinPositionPoint(obj, useNotActive);
            Vector3 pMax = GetMaxPositionPoint(obj, useNotActive);

            if (pMin.z != 0 || pMax.z != 0) {
                return new Vector2(0, 0);
            }

            return new Vector2(Mathf.Abs(pMax.x - pMin.x), Mathf.Abs(pMax.y - pMin.y));
        }

        /// <summary>
        /// Finds the largest world X and Y over the mesh vertices of this object and of its whole
        /// subtree. Inactive objects are skipped unless useNotActive is set. The returned z is a
        /// flag: 0 when a value was found and -1 when none was. A null obj returns (0, 0, -1).
        /// </summary>
        public static Vector3 GetMaxPositionPoint(GameObject obj, bool useNotActive = false) {
            float x = 0;
            float y = 0;
            bool ix = false;
            bool iy = false;

            if (obj != null) {
                if (obj.activeInHierarchy || useNotActive) {
                    MeshFilter mf = obj.GetComponent<MeshFilter>();
                    if (mf != null) {
                        Mesh m = mf.sharedMesh;
                        if (m != null) {
                            // The vertex array is read once and kept, not looked up again inside
                            // the loop.
                            Vector3[] vertices = m.vertices;
                            for (int i = 0; i < vertices.Length; i++) {
                                Vector3 p = obj.transform.TransformPoint(vertices[i]);
                                if (!ix || (x < p.x)) {
                                    x = p.x;
                                    ix = true;
                                }
                                if (!iy || (y < p.y)) {
                                    y = p.y;
                                    iy = true;
                                }
                            }
                        }
                    }
                }
            }

            List<GameObject> childs = GetAllChilds(obj);

            foreach (var child in childs) {
                if (child.activeInHierarchy || useNotActive) {
                    Vector3 p = GetMaxPositionPoint(child, useNotActive);
                    // A child whose subtree has no usable mesh returns z = -1 and is left out.
                    if (p.z == 0) {
                        if (!ix || (p.x > x)) {
                            x = p.x;
                            ix = true;
                        }
                        if (!iy || (p.y > y)) {
                            y = p.y;
                            iy = true;
                        }
                    }
                }
            }

            return new Vector3(x, y, (ix || iy) ? 0 : -1);
        }

        /// <summary>
        /// Mirror of GetMaxPositionPoint, keeping the smallest world X and Y and using the same z
        /// flag.
        /// </summary>
        public static Vector3 GetMinPositionPoint(GameObject obj, bool useNotActive = false) {
            float x = 0;
            float y = 0;
            bool ix = false;
            bool iy = false;

            if (obj != null) {
                if (obj.activeInHierarchy || useNotActive) {
                    MeshFilter mf = obj.GetComponent<MeshFilter>();
                    if (mf != null) {
                        Mesh m = mf.sharedMesh;
                        if (m != null) {
                            Vector3[] vertices = m.vertices;
                            for (int i = 0; i < vertices.Length; i++) {
                                Vector3 p = obj.transform.TransformPoint(vertices[i]);
                                if (!ix || (x > p.x)) {
                                    x = p.x;
                                    ix = true;
                                }
                                if (!iy || (y > p.y)) {
                                    y = p.y;
                                    iy = true;
                                }
                            }
                        }
                    }
                }
            }

            List<GameObject> childs = GetAllChilds(obj);

            foreach (var child in childs) {
                if (child.activeInHierarchy || useNotActive) {
                    Vector3 p = GetMinPositionPoint(child, useNotActive);
                    if (p.z == 0) {
                        if (!ix || (p.x < x)) {
                            x = p.x;
                            ix = true;
                        }
                        if (!iy || (p.y < y)) {
                            y = p.y;
                            iy = true;
                        }
                    }
                }
            }

            return new Vector3(x, y, (ix || iy) ? 0 : -1);
        }

        public static void SetScale(GameObject container, Vector3 scale) {
            if (container == null) {
                return;
            }
            container.transform.localScale = scale;
        }

        public static void SetPosition(GameObject container, Vector3 position, bool isLocal = true) {
            if (container == null) {
                return;
            }
            if (isLocal) {
                container.transform.localPosition = position;
            } else {
                container.transform.position = position;
            }
        }

        public static void SetY(GameObject container, float position, bool isLocal = true) {
            if (container == null) {
                return;
            }
            if (isLocal) {
                container.transform.localPosition = new Vector3(container.transform.localPosition.x, position, container.transform.localPosition.z);
            } else {
                container.transform.position = new Vector3(container.transform.position.x, position, container.transform.position.z);
            }
        }

        public static void SetX(GameObject container, float position, bool isLocal = true) {
            if (container == null) {
                return;
            }
            if (isLocal) {
                container.transform.localPosition = new Vector3(position, container.transform.localPosition.y, container.transform.localPosition.z);
            } else {
                container.transform.position = new Vector3(position, container.transform.position.y, container.transform.position.z);
            }
        }

        public static void SetZ(GameObject container, float position, bool isLocal = true) {
            if (container == null) {
                return;
            }

            // Positive infinity is replaced with 0 before the position is set.
            if (position >= Mathf.Infinity) {
                position = 0;
            }
            if (isLocal) {
                container.transform.localPosition = new Vector3(container.transform.localPosition.x, container.transform.localPosition.y, position);
            } else {
                container.transform.position = new Vector3(container.transform.position.x, container.transform.position.y, position);
            }
        }

        public static string GetPrefabPath() {
            // Returns an empty string whatever the state.
            return string.Empty;
        }

        /// <summary>
        /// Returns the absolute difference along each axis, not a straight-line length. For
        /// example, (1, 5, 0) and (4, 2, 0) give (3, 3, 0). A zero vector is returned if either
        /// object is null.
        /// </summary>
        public static Vector3 Distance(GameObject obj1, GameObject obj2) {
            if (obj1 == null || obj2 == null) {
                return new Vector3();
            }

            Vector3 sub = obj1.transform.position - obj2.transform.position;
            sub = new Vector3(Mathf.Abs(sub.x), Mathf.Abs(sub.y), Mathf.Abs(sub.z));
            return sub;
        }

        public static float FixZIndex(Transform obj) {
            // Height is scaled by LevelManager.LevelHeigh and added to 90. For example, y = 450
            // with a height of 900 gives 90.5, so higher objects get a larger z.
            var value = obj.position.y / LevelManager.LevelHeigh;

            return 90 + value;
        }

        public static float FixZIndex(float positionY) {
            return 90 + (positionY / LevelManager.LevelHeigh);
        }

        public static float FixZIndexOld(Transform obj) {
            // Gives 90 + (901 + y) / 900. For example, y = -1 gives 91 and y = 899 gives 92.
            return 90 + (900 + (1 + obj.position.y)) / 900; ;
        }

    }
}
