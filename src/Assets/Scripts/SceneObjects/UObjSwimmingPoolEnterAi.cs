/*
 * Moves the player across a pool edge between two child markers, Point1 and Point2. Init starts a
 * player search on a timer. Use sends the player to whichever marker is farther away, passing
 * OnComplete and OnTrigger to SqueezeToPoint, and takes away player control. OnComplete blocks
 * reuse for RELOAD_TIME and gives control back unless the player has been arrested.
 */
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Controllers.UObjects;
using UnityEngine;
using Assets.Scripts.Core;

namespace Assets.Scripts.SceneObjects
{
    public class UObjSwimmingPoolEnterAi : UObjectBase
    {
        /// <summary>
        /// Cleared in OnComplete and set again by a timer, so Use does nothing for RELOAD_TIME
        /// after each crossing.
        /// </summary>
        private bool active = true;
        private const int RELOAD_TIME = 50;


        public UObjSwimmingPoolEnterAi()
            : base()
        {


        }

        public override void Init(GameObject clip)
        {
            base.Init(clip);
            Normal.SetActive(true);
            HighLight.SetActive(false);

            SetInfinityAmmount();

            AddTimer(RefreshRateSearch, SearchPlayerInRange, false);
            SetUObjTypeAnimation(UObjTypeAnimationE.UObjDoorSign.ToString());
            StatusBarText = "Enter Or Exit The Water";
        }


        public override void Use()
        {

            if (!active)
            {
                return;
            }

            base.Use();

            // Reset runs before the state objects are set, so Normal ends up shown and HighLight
            // hidden.
            Reset();

            Normal.SetActive(true);
            HighLight.SetActive(false);

            GameObject point1 = GOManager.GetChildByName(Clip, "Point1");
            Vector3 point1Pos = point1.transform.position;

            GameObject point2 = GOManager.GetChildByName(Clip, "Point2");
            Vector3 point2Pos = point2.transform.position;

            // The distances are measured with Vector2, so the z of both positions is dropped.
            float d1 = Vector2.Distance(NpcController.GetPlayer().GetNpcCompsData().Clip.transform.position, point1Pos);
            float d2 = Vector2.Distance(NpcController.GetPlayer().GetNpcCompsData().Clip.transform.position, point2Pos);

            // The farther marker is the target. With d1 = 30 and d2 = 10 the player goes to
            // Point1, the far side from where they stand; equal distances pick Point2.
            if (d1 > d2)
            {
                NpcController.GetPlayer().BaseAiComp.SqueezeToPoint(point1Pos, OnComplete, OnTrigger);
            }
            else
            {
                NpcController.GetPlayer().BaseAiComp.SqueezeToPoint(point2Pos, OnComplete, OnTrigger);
            }

            // Control stays off until OnComplete restores it.
            GameController.Instance.PlayerCanControll = false;
        }

        public void OnComplete()
        {
            active = false;

            AddTimer(RELOAD_TIME, () => { active = true; }, true);

            // If the player is arrested during the move, control stays disabled.
            if(!NpcController.GetPlayer().StatusData.IsArrested)
                GameController.Instance.PlayerCanControll = true;
        }

        public void OnTrigger()
        {
            NpcController.GetPlayer().UpdateSpecEffect();
        }

        void OnDestroy()
        {
            Destruct();
        }

    }
}
