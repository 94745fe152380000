using Assets.Scripts.Npc;
using Holoville.HOTween;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    /// <summary>
    /// Car crossing the level vertically. Works as UObjOutsideVehicleRightToLeft: 2 ticks after Init it kills
    /// the characters within 10 of where it stands, once, as reported, covered accidents; after a random 3600 to
    /// 18000 tick wait it drives 1000 units down (the class name asks for the vertical axis; the sibling drives
    /// along x) over 5 seconds, then snaps back to its start. Its victims leave the vertical blood trace.
    /// </summary>
    public class CarVerticalAi : UObjOutsideVehicleRightToLeft
    {
        public override void DriveIn()
        {
            HOTween.To(transform, 5f, new TweenParms().Prop("localPosition", new Vector3(0, -1000, 0), true).Ease(EaseType.Linear).OnComplete(ResetPosition));
        }

        protected override void ShowRoadBloodTrace(NpcBase npcObj)
        {
            npcObj.ShowVerticalRoadBloodTraceAndHideBody();
        }
    }
}
