/*
 * Starts a conga line on the roof. Init starts a periodic player search. Use hides the sprites and
 * collects the NPCs that are not the player, not calling the cops, not static, not dead and not
 * special. The list is cut to at most ten by removing from the front and handed to the dance-line
 * behaviour through the base helper. MoveTo builds a container of three item sprites under the GUI
 * container and tweens it to the item's inventory slot, after which ShowItemInventory shows the
 * item there and hides the container.
 */
using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core.Localization;
using UnityEngine;
using Assets.Scripts.Npc;
using Holoville.HOTween;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Controllers.Game;
using System.Linq;

namespace Assets.Scripts.SceneObjects
{
    public class UObjRunRoofKongaAi : UObjectBase
    {
        private GameObject itemContainer;

        public override void Init(GameObject clip)
        {
            base.Init(clip);

            Normal.SetActive(true);
            HighLight.SetActive(false);

            AddTimer(RefreshRateSearch, SearchPlayerInRange);
            SetUObjTypeAnimation(UObjTypeAnimationE.UObjTargetSign.ToString());
            StatusBarText = Lang.Transl("start konga");
        }
        public override void Use()
        {
            base.Use();
            
            Normal.SetActive(false);
            HighLight.SetActive(false);
            
            var npcList = NpcController.GetNpcList().Where(npc => !npc.StatusData.IsPlayer && !npc.StatusData.IsCallingCops && 
                                                             !npc.StatusData.IsStatic && !npc.StatusData.IsDead && !npc.StatusData.IsSpecial).ToList();

            // Example: with 14 eligible NPCs the first 4 are removed, leaving the last 10 in list
            // order; with 10 or fewer nothing changes.
            if (npcList.Count > 10)
            {
                while (npcList.Count > 10)
                {
                    npcList.RemoveAt(0);
                }
            }

            LaunchNewBeheviourToNpcList(BehaviourController.TreeBehE.DanceLineBeh, 0, npcList);
        }

        private void OnDestroy()
        {
            Destruct();
        }

        private void MoveTo()
        {
            itemContainer = new GameObject();
            itemContainer.SetActive(true);
            GOManager.SetParent(GameController.Instance.GuiContainer, itemContainer);
            GOManager.SetPosition(itemContainer, new Vector2(Clip.transform.position.x, Clip.transform.position.y + 7), false);
            var z = 0.0001f;
            int x = 0;
            int y = 0;
            int i = 0;
            // Each of the three copies sits one unit right and one unit down from the previous
            // one, and a little further along z, so they stack in order.
            for (i = 0; i < 3; i++)
            {
                GameObject tileObject = GOManager.LoadFromResources("Items/" + spawnedItem);
                var sprite = GOManager.GetChildByName(tileObject, "Normal").GetComponent<tk2dBaseSprite>();
                sprite.scale = new Vector3(0.5f, 0.5f, 1);
                sprite.color = new Color32(255, 255, 255, 255);
                GOManager.SetParent(itemContainer, tileObject);
                GOManager.SetPosition(tileObject, new Vector3(x, y, z), true);
                z += 0.0001f;
                x++; y--;
            }

            HOTween.To(itemContainer.transform, 1.5f, new TweenParms().Prop("position", GameController.Instance.GetScreenInventory().getGlobalPosition(spawnedItem))
                .Ease(EaseType.EaseInExpo).OnComplete(ShowItemInventory));
        }

        private void ShowItemInventory()
        {
            GameController.Instance.GetScreenInventory().ShowItem(spawnedItem);
            // The container is hidden, not destroyed, once the item appears.
            itemContainer.SetActive(false);
        }
    }
}
