/*
 * Static helpers for tk2d sprites. They choose a sprite by name with a fallback, merge a hierarchy
 * into one static batch, and start animation clips. They also set alpha, colour and sorting order,
 * the last two optionally or always down through child objects. Every helper except BatchSprite
 * returns without effect on a null argument.
 */
using UnityEngine;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.SpriteManager;

namespace Assets.Scripts.Core.SpriteManager
{
    public class SpriteManager
    {
        public SpriteManager()
        {
        }



        public static void SetSprite(tk2dSprite spriteRef, string name, string defaultName)
        {
            if (spriteRef == null || spriteRef.Collection == null || spriteRef.Collection.spriteDefinitions == null)
                return;

            bool isSetDefault = false;

            // Stops at the first definition matching name. The fallback is only remembered, so it
            // applies only when name is absent from the whole collection; if neither exists, the
            // sprite is left unchanged.
            foreach (var c in spriteRef.Collection.spriteDefinitions)
            {
                if (c.name == name)
                {
                    spriteRef.SetSprite(name);
                    return;
                }

                if (c.name == defaultName)
                {
                    isSetDefault = true;
                }
            }

            if (isSetDefault) spriteRef.SetSprite(defaultName);
        }


        public static void BatchSprite(GameObject obj, bool generateColliders = false)
        {
            // Reuses an existing batcher on obj, so batching again rebuilds it instead of stacking
            // components.
            tk2dStaticSpriteBatcher st = obj.GetComponent<tk2dStaticSpriteBatcher>();

            if (st == null)
            {
               st = obj.AddComponent<tk2dStaticSpriteBatcher>();
            }

            // GetComponentsInChildren includes obj itself, so a sprite on the root is batched too.
            tk2dBaseSprite[] spr = obj.GetComponentsInChildren<tk2dBaseSprite>();

            st.batchedSprites = new tk2dBatchedSprite[spr.Length];

            for (int i = 0; i < spr.Length; i++)
            {
                tk2dBatchedSprite sp = new tk2dBatchedSprite();
                sp.spriteCollection = spr[i].Collection;
                sp.spriteId = spr[i].spriteId;
                sp.name = spr[i].name;
                sp.position = spr[i].transform.localPosition;

                // Only the local position is kept; each sprite's rotation and scale are dropped in
                // favour of identity and one.
                sp.relativeMatrix.SetTRS(spr[i].transform.localPosition, Quaternion.identity, Vector3.one);

                st.batchedSprites[i] = sp;
            }

            st.SetFlag(tk2dStaticSpriteBatcher.Flags.GenerateCollider, generateColliders);
            st.Build();

           // The original child objects are removed once their data has been copied into the
           // batch.
           GOManager.DestroyAllChilds(obj);
        }


        public static void SetAnimationClip(tk2dSprite sprite, string name)
        {
            if (sprite == null) return;

            tk2dSpriteAnimator animator = sprite.GetComponent<tk2dSpriteAnimator>();

            if (animator != null)
            {
                // Play followed by StopAndResetFrame leaves the clip selected but halted on its
                // first frame.
                animator.Play(name);
                animator.StopAndResetFrame();
            }
        }

        public static void SetAnimationClip(tk2dSpriteAnimator animator, string name)
        {
            if (animator == null) return;
            // This overload stops first, then plays the named clip from the start.
            animator.Stop();
            animator.Play(animator.GetClipByName(name));
        }


        /// <summary>
        /// Установка прозрачности для спрайта
        /// </summary>
        public static void SetAlpha(tk2dBaseSprite spriteRef, float alpha)
        {
            if (spriteRef == null) return;

            spriteRef.color = new Color(spriteRef.color.r, spriteRef.color.g, spriteRef.color.b, alpha);
        }


        public static void SetAlpha(tk2dTextMesh spriteRef, float alpha)
        {
            if (spriteRef == null) return;

            spriteRef.color = new Color(spriteRef.color.r, spriteRef.color.g, spriteRef.color.b, alpha);

        }

        public static void SetColor(GameObject sprite, Color32 color, bool paintChilds = false)
        {
            if (sprite == null) return;

            var spr = sprite.GetComponent<tk2dBaseSprite>();


            // A missing sprite here also means children are not painted, because the recursion
            // below never runs.
            if (!spr) return;

            spr.color = color;

            if (paintChilds)
            {
                // Recurses into every descendant, but a child without a sprite ends the walk down
                // that branch.
                foreach (Transform child in spr.transform)
                {
                    SetColor(child.gameObject, color, true);
                }
            }

        }


        /// <summary>
        /// Установка слоя для спрайта
        /// </summary>
        public static void SetRenderLayer(GameObject sprite, int layerNum)
        {
            if (sprite == null) return;

            var spr = sprite.GetComponent<tk2dBaseSprite>();

            // Unlike SetColor, objects without a sprite are passed through, so every descendant
            // sprite gets the order.
            if (spr)
            {
                spr.SortingOrder = layerNum;
            }

            foreach (Transform child in sprite.transform)
            {
                SetRenderLayer(child.gameObject, layerNum);
            }
        }


    }
}
