/*
 * Moves the player by squeezing them to whichever of the two child points, Point1 or Point2, lies
 * farther from them, with player control switched off for the trip. Init shows the normal sprite,
 * gives the object unlimited uses and starts a repeating search for the player. Use is ignored
 * while the active flag is false; otherwise it resets the object, measures both distances and
 * hands SqueezeToPoint the OnComplete and OnTrigger callbacks. OnComplete clears the flag, starts
 * a one-shot timer that sets it again, and gives control back.
 */
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core.GameObjectManager;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    /// <summary>
    /// Escalator. Works as UObjSwimmingPoolEnterAi: use moves the player to whichever of Point1
    /// and Point2 is farther away, taking control away during the move; afterwards it rests for
    /// RELOAD_TIME.
    /// </summary>
    public class UObjEscalatorAi : UObjectBase
    {
        private const int RELOAD_TIME = 50;
        /// <summary>
        /// Checked first in Use and cleared by OnComplete; until the RELOAD_TIME timer sets it
        /// again, Use returns at once.
        /// </summary>
        private bool active = true;

        public override void Init(GameObject clip)
        {
            base.Init(clip);
            Normal.SetActive(true);
            HighLight.SetActive(false);

            SetInfinityAmmount();

            AddTimer(RefreshRateSearch, SearchPlayerInRange, false);
            SetUObjTypeAnimation(UObjTypeAnimationE.UObjDoorSign.ToString());
        }

        public override void Use()
        {
            if (!active)
            {
                return;
            }

            base.Use();

            Reset();

            Normal.SetActive(true);
            HighLight.SetActive(false);

            Vector3 point1Pos = GOManager.GetChildByName(Clip, "Point1").transform.position;
            Vector3 point2Pos = GOManager.GetChildByName(Clip, "Point2").transform.position;

            // Vector2.Distance ignores z, so only x and y decide. Example: with the player at
            // (0,0), Point1 at (10,0) and Point2 at (-3,0), d1 = 10 and d2 = 3, so the player is
            // sent to Point1, the far end.
            float d1 = Vector2.Distance(NpcController.GetPlayer().GetNpcCompsData().Clip.transform.position, point1Pos);
            float d2 = Vector2.Distance(NpcController.GetPlayer().GetNpcCompsData().Clip.transform.position, point2Pos);

            if (d1 > d2)
            {
                NpcController.GetPlayer().BaseAiComp.SqueezeToPoint(point1Pos, OnComplete, OnTrigger);
            }
            else
            {
                NpcController.GetPlayer().BaseAiComp.SqueezeToPoint(point2Pos, OnComplete, OnTrigger);
            }

            // Control is switched off after the squeeze has started; OnComplete is what switches
            // it back on.
            GameController.Instance.PlayerCanControll = false;
        }

        public void OnComplete()
        {
            active = false;

            AddTimer(RELOAD_TIME, () => { active = true; }, true);

            // An arrested player does not get control back on arrival.
            if (!NpcController.GetPlayer().StatusData.IsArrested)
                GameController.Instance.PlayerCanControll = true;
        }

        public void OnTrigger()
        {
            NpcController.GetPlayer().UpdateSpecEffect();
        }

        private void OnDestroy()
        {
            Destruct();
        }
    }
}
