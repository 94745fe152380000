/*
 * Adds no behaviour of its own: each method passes its arguments through unchanged and returns
 * whatever GOManager returns, so a fault or null result behaves as in the direct call.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Core.GameObjectManager {
    /// <summary>
    /// The GOManager helpers called on the object itself (clip.GetChildByName("Bg")); each hands
    /// on to the GOManager method of the same name.
    /// </summary>
    public static class GOManagerExtensions {
        public static GameObject GetChildByName(this GameObject parent, string name) {
            return GOManager.GetChildByName(parent, name);
        }

        /// <summary>
        /// The object the call is made on is the new parent and the argument is the child;
        /// changePosition is true when omitted.
        /// </summary>
        public static void SetParent(this GameObject parent, GameObject child, bool changePosition = true) {
            GOManager.SetParent(parent, child, changePosition);
        }

        public static List<GameObject> GetAllChilds(this GameObject parent) {
            return GOManager.GetAllChilds(parent);
        }

        public static void DeactivateAllChilds(this GameObject parent) {
            GOManager.DeactivateAllChilds(parent);
        }

        public static void SetScale(this GameObject container, Vector3 scale) {
            GOManager.SetScale(container, scale);
        }

        /// <summary>
        /// When isLocal is omitted it is passed as true.
        /// </summary>
        public static void SetPosition(this GameObject container, Vector3 position, bool isLocal = true) {
            GOManager.SetPosition(container, position, isLocal);
        }

        /// <summary>
        /// Like SetPosition, isLocal is true when omitted.
        /// </summary>
        public static void SetZ(this GameObject container, float position, bool isLocal = true) {
            GOManager.SetZ(container, position, isLocal);
        }

        public static void SetAlpha(this GameObject parent, double alpha) {
            GOManager.SetAlpha(parent, alpha);
        }

        /// <summary>
        /// The only helper that extends Transform rather than GameObject; it returns GOManager's
        /// float result.
        /// </summary>
        public static float FixZIndex(this Transform obj) {
            return GOManager.FixZIndex(obj);
        }
    }
}
