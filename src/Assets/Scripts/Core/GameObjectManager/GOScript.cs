/*
 * Lets GOManager clone prefabs at the world origin with no rotation and destroy objects. Both
 * methods ignore a null argument.
 */
using UnityEngine;

namespace Assets.Scripts.Core.GameObjectManager {
    internal class GOScript : MonoBehaviour {
        public GameObject InstantiateObject(GameObject prefab) {
            if (prefab == null) {
                return null;
            }
            Vector3 pos = new Vector3(0, 0, 0);
            Quaternion quat = Quaternion.identity;
            return Instantiate(prefab, pos, quat) as GameObject;
        }

        public void DestroyObject(GameObject obj) {
            if (obj == null) {
                return;
            }

            // Unity's Destroy removes the object at the end of the current frame, not right away.
            Destroy(obj);
        }
    }
}
