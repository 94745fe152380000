/*
 * Manages the on-screen item column. Each item type gets one prefab instance, loaded from
 * Resources by its enum name, which is stored in myDictionary and stacked under the GUI's
 * ScreenInventory child at 12 units per row. Init must run before any item is added, because
 * RearrangeItems parents entries to that container. Items start hidden until ShowItem activates
 * them and fills their reload bar. The highlight and use methods chain Alpha fades on each entry's
 * "Required" child, and each stage starts the next from its OnFadeOut callback. Rows follow the
 * dictionary's enumeration order and are recomputed on every add and remove.
 */
using System.Collections.Generic;
using Assets.Scripts.Core.Effects;
using Assets.Scripts.Core.GameObjectManager;
using static Assets.Scripts.Item.ItemTemplate;
using UnityEngine;


namespace Assets.Scripts.Controllers.Game
{
    public class ScreenInventory : MonoBehaviour
    {
        private GameObject screenInventory;
        private int curCount = 0;
        private readonly Dictionary<ItemTidE, GameObject> myDictionary = new Dictionary<ItemTidE, GameObject>();
        /// <summary>
        /// Records which entry objects have already had their reload bar moved. It is keyed by
        /// instance, so a new instance for the same tid is shifted again.
        /// </summary>
        private readonly HashSet<GameObject> shiftedReloadBars = new HashSet<GameObject>();

        public void Init()
        {
            screenInventory = GOManager.GetChildByName(GameController.Instance.GuiContainer, "ScreenInventory");
        }

        public void AddItemToScreenInventory(ItemTidE tid)
        {
            // The prefab path is "Items/" followed by the enum name, and the prefab must have a
            // "Normal" child with a sprite.
            var loaded = GOManager.LoadFromResources("Items/" + tid);

            var itemNormal = GOManager.GetChildByName(loaded, "Normal").GetComponent<tk2dBaseSprite>();
            // Entries stay inactive until ShowItem, even after they are arranged.
            loaded.SetActive(false);

            // Only the first instance per tid is kept in the map.
            if (!myDictionary.ContainsKey(tid))
            {
                myDictionary.Add(tid, loaded);
            }

            RearrangeItems();
        }

        /// <summary>
        /// An unknown tid does nothing; a match is activated and its reload bar plays "Ready100".
        /// </summary>
        public void ShowItem(ItemTidE requiredTid)
        {
            foreach (var nTid in myDictionary.Keys)
            {
                if (nTid.Equals(requiredTid))
                {
                    var show = myDictionary[nTid];
                    show.SetActive(true);
                    ChangeReloadBar(show);
                }
            }
        }

        /// <summary>
        /// Returns the world position. A tid not in the map gives (0,0,0), which a caller cannot
        /// tell apart from an item at the origin.
        /// </summary>
        public Vector3 getGlobalPosition(ItemTidE requiredTid)
        {
            foreach (var nTid in myDictionary.Keys)
            {
                if (nTid.Equals(requiredTid))
                {
                    var show = myDictionary[nTid];
                    return show.transform.position;
                }
            }
            return new Vector3(0,0,0);
        }

        /// <summary>
        /// Dims the Normal sprite to alpha 120 of 255. A tid not in the map is ignored.
        /// </summary>
        public void LockItem(ItemTidE tid)
        {
            if (myDictionary.ContainsKey(tid))
            {
                var toLock = myDictionary[tid];
                var itemNormal = GOManager.GetChildByName(toLock, "Normal").GetComponent<tk2dBaseSprite>();
                itemNormal.color = new Color32(255, 255, 255, 120);
            }
        }

        /// <summary>
        /// Restores full alpha and replays the full reload bar animation.
        /// </summary>
        public void UnlockItem(ItemTidE tid)
        {
            if (myDictionary.ContainsKey(tid))
            {
                var toUnlock = myDictionary[tid];
                
                ChangeReloadBar(toUnlock);
                
                var itemNormal = GOManager.GetChildByName(toUnlock, "Normal").GetComponent<tk2dBaseSprite>();
                itemNormal.color = new Color32(255, 255, 255, 255);
            }
        }

        private void RearrangeItems()
        {
            var counter = 0;

            foreach (var nTid in myDictionary.Keys)
            {
                var nItem = myDictionary[nTid];
                // Rows go downward: the third entry (counter 2) gets y = -24.
                var yPos = counter * 12 * -1;
                GOManager.SetParent(screenInventory, nItem, true);
                GOManager.SetY(nItem.gameObject, yPos, true);
                
                var image = GOManager.GetChildByName(nItem, "Normal").GetComponent<tk2dBaseSprite>();
                var required = GOManager.GetChildByName(nItem, "Required").GetComponent<tk2dBaseSprite>();
                
                {
                    // Resets the Normal and Required sprites to unit scale and sets the Required
                    // tint with alpha 150.
                    image.scale = new Vector3(1f, 1f, 1f);
                    required.scale = new Vector3(1f, 1f, 1f);
                    required.color = new Color32(255, 242, 0, 150);
                }
                // and move all stuff
                var reloadBar = GOManager.GetChildByName(nItem, "ReloadBar");
                if (reloadBar != null)
                {
                    var rbSprite = reloadBar.GetComponent<tk2dBaseSprite>();
                    rbSprite.scale = new Vector3(1f, 1f, 1f);
                    // Adds 8 to the bar's x only the first time the entry is arranged.
                    if (shiftedReloadBars.Add(nItem))
                        GOManager.SetX(rbSprite.gameObject, rbSprite.transform.localPosition.x + 8f, true);
                }
                counter ++;
            }
        }

        /// <summary>
        /// After DeactivateAllChilds the remaining entries are only re-positioned; RearrangeItems
        /// activates nothing, so ShowItem is what makes an entry visible again. A tid not in the
        /// map still clears and rearranges.
        /// </summary>
        public void RemoveItem(ItemTidE tid)
        {
            if (myDictionary.ContainsKey(tid))
            {
                var toDestroy = myDictionary[tid];
                myDictionary.Remove(tid);
                GOManager.Destroy(toDestroy);
                toDestroy = null;
            }
            GOManager.DeactivateAllChilds(screenInventory);
            RearrangeItems();
        }

        /// <summary>
        /// Destroys every entry, then empties the map, so later adds start from row 0.
        /// </summary>
        public void RemoveAllItems()
        {
            foreach (var nTid in myDictionary.Keys)
            {
                var nItem = myDictionary[nTid];
                GOManager.Destroy(nItem);
                nItem = null;
            }
            GOManager.DeactivateAllChilds(screenInventory);
            myDictionary.Clear();
        }

        /// <summary>
        /// Sets the bar to "Ready0" at once while the highlight runs a two-stage fade; onComplete
        /// is called only when the second stage ends. A tid not in the map never calls onComplete.
        /// </summary>
        public void AnimateUseItem(ItemTidE tid, System.Action onComplete)
        {
            if (myDictionary.ContainsKey(tid))
            {
                var item = myDictionary[tid];
                var required = GOManager.GetChildByName(item, "Required").GetComponent<tk2dBaseSprite>();
                FadeInOnUseRequiredItemHighLight(required, onComplete);
                ChangeReloadBar(item, "Ready0");
            }
        }
        
        /// <summary>
        /// The first stage fades the Required highlight; the second fades the whole entry and
        /// deactivates it. The entry stays in the map.
        /// </summary>
        public void AnimateAndRemoveUseItem(ItemTidE tid)
        {
            if (myDictionary.ContainsKey(tid))
            {
                var item = myDictionary[tid];
                var required = GOManager.GetChildByName(item, "Required").GetComponent<tk2dBaseSprite>();
                FadeInOnUseAndRemoveRequiredItemHighLight(required, item);
            }
        }

        public void HighLightItem(ItemTidE tid)
        {
            if (myDictionary.ContainsKey(tid))
            {
                var now = myDictionary[tid];
                var required = GOManager.GetChildByName(now, "Required").GetComponent<tk2dBaseSprite>();
                FadeInRequiredItemHighLight(required);
            }
        }

        public void HideHighLightItem(ItemTidE tid)
        {
            if (myDictionary.ContainsKey(tid))
            {
                var now = myDictionary[tid];
                var required = GOManager.GetChildByName(now, "Required").GetComponent<tk2dBaseSprite>();
                FadeOutRequiredItemHighLight(required);
            }
        }

        /// <summary>
        /// Starts from alpha 0 and, when the fade ends, sets the Required colour with alpha 102.
        /// </summary>
        private void FadeInRequiredItemHighLight(tk2dBaseSprite required)
        {
            required.gameObject.SetActive(true);
            
            var alpha = new Alpha(required.gameObject);
            alpha.SetAlpha(0);
            alpha.OnFadeOut = () => {
                alpha.Destruct();
                required.color = new Color32(255, 242, 0, 102);
            };
            alpha.FadeOut(0.4f);
        }

        /// <summary>
        /// Starts from alpha 0.4 and, once the fade ends, hides the Required object.
        /// </summary>
        private void FadeOutRequiredItemHighLight(tk2dBaseSprite required)
        {
            Alpha alpha = new Alpha(required.gameObject);
            alpha.SetAlpha(0.4);
            alpha.OnFadeOut = () => {
                alpha.Destruct();
                required.gameObject.SetActive(false);
            };
            alpha.FadeOut(0);
        }

        /// <summary>
        /// First stage of the use animation; its callback starts FadeOutOnUseRequiredItemHighLight
        /// with the same onComplete.
        /// </summary>
        private void FadeInOnUseRequiredItemHighLight(tk2dBaseSprite required, System.Action onComplete)
        {
            required.gameObject.SetActive(true);

            var alpha = new Alpha(required.gameObject);
            alpha.SetAlpha(0.4);
            alpha.OnFadeOut = () => {
                alpha.Destruct();
                FadeOutOnUseRequiredItemHighLight(required, onComplete);
            };
            alpha.FadeOut(0.7f);
        }

        /// <summary>
        /// Hides the highlight and calls onComplete before the Alpha is destructed.
        /// </summary>
        private void FadeOutOnUseRequiredItemHighLight(tk2dBaseSprite required, System.Action onComplete)
        {
            required.gameObject.SetActive(true);

            var alpha = new Alpha(required.gameObject);
            alpha.SetAlpha(0.7);
            alpha.OnFadeOut = () => {
                required.gameObject.SetActive(false);
                onComplete();
                alpha.Destruct();
            };
            alpha.FadeOut(0);
        }

        private void FadeInOnUseAndRemoveRequiredItemHighLight(tk2dBaseSprite required, GameObject clip)
        {
            required.gameObject.SetActive(true);
            
            var alpha = new Alpha(required.gameObject);
            alpha.SetAlpha(0.4);
            alpha.OnFadeOut = () => {
                alpha.Destruct();
                FadeOutOnUseAndRemoveRequiredItemHighLight(clip);
            };
            alpha.FadeOut(0.7f);
        }

        /// <summary>
        /// Fades the whole entry object, not just its highlight, and deactivates it at the end.
        /// </summary>
        private void FadeOutOnUseAndRemoveRequiredItemHighLight(GameObject clip)
        {
            var alpha = new Alpha(clip);
            alpha.SetAlpha(1);
            alpha.OnFadeOut = () => {
                alpha.Destruct();
                clip.SetActive(false);
            };
            alpha.FadeOut(0);
        }

        /// <summary>
        /// Destroys the container together with the entries parented to it by RearrangeItems, and
        /// leaves screenInventory null, so Init must run again before reuse.
        /// </summary>
        public void Destruct()
        {
            myDictionary.Clear();
            GOManager.Destroy(screenInventory);
            screenInventory = null;
        }

        /////////////////////////////
        ///  Update reloading bar
        /////////////////////////////
        public void UpdateReloadBar(ItemTidE tid, string animation)
        {
            if (myDictionary.ContainsKey(tid))
            {
                var item = myDictionary[tid];
                ChangeReloadBar(item, animation);
            }
        }

        // Activate reload bar. Also can play any animation (Ready0, Ready50, Ready100)
        private void ChangeReloadBar(GameObject item, string animation = "Ready100")
        {
            var childObject = GOManager.GetChildByName(item, "ReloadBar");
            if (childObject != null)
            {
                var bar = childObject.GetComponent<tk2dSpriteAnimator>();
                if (bar.GetClipByName(animation) != null)
                {
                    bar.Play(animation);
                    bar.gameObject.SetActive(true);
                }
            }
        }

        public GameObject GetScreenInventory()
        {
            return screenInventory;
        }
    }
}
