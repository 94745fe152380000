/*
 * Kills HOTween tweens on a hierarchy. StopObjectTweem kills those targeting a transform and its
 * tk2dSprite, and StopChildsTweens applies it to a parent and, recursively, every descendant.
 */
using UnityEngine;
using Holoville.HOTween;

namespace Assets.Scripts.Core.SpriteManager
{
    public class TweenManager
    {
        public TweenManager()
        {
        }

        public static void StopChildsTweens(GameObject parent)
        {
            if (parent == null || parent.transform == null) return;

            StopObjectTweem(parent.transform);

            foreach (Transform child in parent.transform)
            {
                StopObjectTweem(child);
                // Each child is handled on the line above and again as the parent of this
                // recursive call.
                StopChildsTweens(child.gameObject);
            }
        }

        public static void StopObjectTweem(Transform parent)
        {
            if (parent == null) return;
            HOTween.Kill(parent.transform);

            var sprite = parent.GetComponent<tk2dSprite>();

            if (sprite != null)
            {
                HOTween.Kill(sprite);
            }
        }
    }
}
