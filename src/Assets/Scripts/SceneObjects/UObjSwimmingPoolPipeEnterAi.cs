/*
 * Moves the player through a pool pipe between two child markers, Point1 and Point2, and then
 * calls SpawnMarioEvent. Init starts a player search on a timer and sets a localized status text.
 * Use picks whichever marker is farther from the player, hands it to SqueezeToPoint with
 * OnComplete and OnTrigger, and disables player control. OnComplete blocks reuse for RELOAD_TIME
 * and returns control unless the player is arrested.
 */
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Controllers.UObjects;
using UnityEngine;
using Assets.Scripts.Core;

namespace Assets.Scripts.SceneObjects
{
    public class UObjSwimmingPoolPipeEnterAi : UObjectBase
    {
        /// <summary>
        /// Set false by OnComplete and true again by its timer, so repeated presses during the
        /// cooldown are ignored.
        /// </summary>
        private bool active = true;
        private const int RELOAD_TIME = 50;


        public UObjSwimmingPoolPipeEnterAi()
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
            StatusBarText = Core.Localization.Lang.Transl("enter or exit the water");
        }


        public override void Use()
        {

            if (!active)
            {
                return;
            }

            base.Use();

            // Reset comes first; the lines after it still force Normal on and HighLight off.
            Reset();

            Normal.SetActive(true);
            HighLight.SetActive(false);

            GameObject point1 = GOManager.GetChildByName(Clip, "Point1");
            Vector3 point1Pos = point1.transform.position;

            GameObject point2 = GOManager.GetChildByName(Clip, "Point2");
            Vector3 point2Pos = point2.transform.position;

            // Vector2.Distance drops the z of both positions.
            float d1 = Vector2.Distance(NpcController.GetPlayer().GetNpcCompsData().Clip.transform.position, point1Pos);
            float d2 = Vector2.Distance(NpcController.GetPlayer().GetNpcCompsData().Clip.transform.position, point2Pos);

            // The farther point wins. For example, d1 = 40 and d2 = 5 send the player to Point1; a
            // tie sends them to Point2.
            if (d1 > d2)
            {
                NpcController.GetPlayer().BaseAiComp.SqueezeToPoint(point1Pos, OnComplete, OnTrigger);
            }
            else
            {
                NpcController.GetPlayer().BaseAiComp.SqueezeToPoint(point2Pos, OnComplete, OnTrigger);
            }
            // Input is blocked for the whole move until OnComplete.
            GameController.Instance.PlayerCanControll = false;

            // Runs right after the move starts, without waiting for OnComplete.
            SpawnMarioEvent();
        }
        

        public void OnComplete()
        {
            active = false;

            AddTimer(RELOAD_TIME, () => { active = true; }, true);

            // An arrest during the move keeps control off.
            if (!NpcController.GetPlayer().StatusData.IsArrested)
                GameController.Instance.PlayerCanControll = true;           
        }

        public void OnTrigger()
        {
            // Called back by SqueezeToPoint to refresh the player's special effect.
            NpcController.GetPlayer().UpdateSpecEffect();
        }

        void OnDestroy()
        {
            Destruct();
        }

    }
}
