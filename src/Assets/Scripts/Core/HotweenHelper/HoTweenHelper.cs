/*
 * Kills the HOTween tweens aimed at an object's transform and at its tk2dSprite, recursively
 * across every descendant.
 */
using Holoville.HOTween;
using UnityEngine;

namespace Assets.Scripts.Core.HotweenHelper {
    public static class HoTweenHelper {
        public static void StopChildsTweens(GameObject parent) {
            StopObjectTweem(parent.transform);

            foreach (Transform child in parent.transform) {
                StopObjectTweem(child);
                // The recursive call stops the child again before going deeper, so each child is
                // processed twice.
                StopChildsTweens(child.gameObject);
            }
        }

        public static void StopObjectTweem(Transform parent) {
            HOTween.Kill(parent.transform);
            var spt = parent.GetComponent<tk2dSprite>();
            if (spt != null) {
                HOTween.Kill(spt);
            }
        }
    }
}
