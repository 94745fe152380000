// Stand-in for the Unity engine's physics: colliders are boxes and character capsules
// with world bounds; Raycast and OverlapSphere test those bounds against layer masks, and a
// CharacterController's Move stops at the solid colliders in its way.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        private bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        /// <summary>The world box of the collider.</summary>
        public virtual Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.zero); }
        }

        internal bool Live => _enabled && !destroyed && gameObject != null && gameObject.inScene && gameObject.activeInHierarchy;

        protected Bounds WorldBox(Vector3 center, Vector3 size)
        {
            Vector3 s = transform.lossyScale;
            Vector3 worldSize = new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), Mathf.Abs(size.z * s.z));
            // The box keeps its local sizes and is not widened for the transform's rotation,
            // unlike Unity's bounds, which enclose the rotated collider.
            return new Bounds(transform.TransformPoint(center), worldSize);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        public override Bounds bounds => WorldBox(center, size);
    }

    public class ControllerColliderHit
    {
    }

    public enum CollisionFlags
    {
        None = 0,
        Sides = 1
    }

    public class CharacterController : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;

        /// <summary>
        /// The capsule is tested as a box here, unlike Unity, which tests the rounded capsule.
        /// </summary>
        public override Bounds bounds => WorldBox(center, new Vector3(radius * 2f, height, radius * 2f));

        /// <summary>
        /// Moves by the motion, axis by axis; an axis whose move would run into a solid collider
        /// is not taken, and the behaviours of this object hear OnControllerColliderHit.
        /// </summary>
        public CollisionFlags Move(Vector3 motion)
        {
            CollisionFlags flags = CollisionFlags.None;
            for (int axis = 0; axis < 3; axis++)
            {
                if (motion[axis] == 0f)
                    continue;
                Vector3 step = Vector3.zero;
                step[axis] = motion[axis];
                transform.position += step;
                Collider blocker = Physics.Solids(this).FirstOrDefault(c => c.bounds.Intersects(bounds));
                if (blocker != null)
                {
                    transform.position -= step;
                    // Any blocked axis, the vertical one too, gives Sides in this stub, unlike
                    // Unity, which reports Above or Below for blocks up or down.
                    flags |= CollisionFlags.Sides;
                    // The hit passed here carries no data, unlike Unity's, which gives the
                    // collider, point and normal.
                    gameObject.SendMessage("OnControllerColliderHit", new ControllerColliderHit(), SendMessageOptions.DontRequireReceiver);
                }
            }
            return flags;
        }
    }

    public struct Ray
    {
        private Vector3 _direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            _direction = direction.normalized;
        }

        public Vector3 origin { get; set; }

        public Vector3 direction
        {
            get { return _direction; }
            set { _direction = value.normalized; }
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform => collider?.transform;
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int AllLayers = ~0;

        private static readonly HashSet<(int, int)> _ignored = new HashSet<(int, int)>();

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            var key = (System.Math.Min(layer1, layer2), System.Math.Max(layer1, layer2));
            if (ignore)
                _ignored.Add(key);
            else
                _ignored.Remove(key);
        }

        public static bool GetIgnoreLayerCollision(int layer1, int layer2)
        {
            return _ignored.Contains((System.Math.Min(layer1, layer2), System.Math.Max(layer1, layer2)));
        }

        private static IEnumerable<Collider> Colliders(int layerMask)
        {
            foreach (GameObject go in PlayerLoop.SceneObjects())
            {
                if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0)
                    continue;
                foreach (Collider c in go.GetComponents<Collider>())
                {
                    if (c.Live)
                        yield return c;
                }
            }
        }

        internal static IEnumerable<Collider> Solids(CharacterController mover)
        {
            return Colliders(AllLayers).Where(c => c.gameObject != mover.gameObject && !GetIgnoreLayerCollision(c.gameObject.layer, mover.gameObject.layer));
        }

        /// <summary>The colliders whose bounds come within the radius of the position.</summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers)
        {
            return Colliders(layerMask).Where(c => c.bounds.SqrDistance(position) <= radius * radius).ToArray();
        }

        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            var hits = new List<RaycastHit>();
            foreach (Collider c in Colliders(layerMask))
            {
                // As the engine's, a ray does not hit a collider that it starts inside.
                if (c.bounds.Contains(ray.origin))
                    continue;
                if (c.bounds.IntersectRay(ray, out float d) && d <= maxDistance)
                    hits.Add(new RaycastHit { collider = c, distance = d });
            }
            // Hits come sorted nearest first in this stub, unlike Unity's RaycastAll, which
            // guarantees no order.
            return hits.OrderBy(h => h.distance).ToArray();
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit[] hits = RaycastAll(ray, maxDistance, layerMask);
            hitInfo = hits.FirstOrDefault();
            return hits.Length > 0;
        }
    }
}
