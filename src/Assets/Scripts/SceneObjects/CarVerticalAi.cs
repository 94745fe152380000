using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Npc;
using Holoville.HOTween;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    /// <summary>
    /// Car crossing the level vertically. Works as UObjOutsideVehicleRightToLeft: 2 ticks after Init it kills
    /// the characters within 10 of where it stands, once, as reported, covered accidents; after a random 3600 to
    /// 18000 tick wait it drives 1000 units down (the class name asks for the vertical axis; the sibling drives
    /// along x) over 5 seconds, then snaps back to its start.
    /// </summary>
    public class CarVerticalAi : UObjectBase
    {
        private GameObject particlesEmitter;
        private GameObject wheels;
        private Vector3 defaultPosition = Vector3.zero;

        public override void Init(GameObject clip)
        {
            base.Init(clip);
            SearchMask = 6656;
            particlesEmitter = GOManager.GetChildByName(Clip, "ParticlesEmitter");
            wheels = GOManager.GetChildByName(Clip, "Wheels");
            if (wheels != null)
            {
                wheels.SetActive(true);
            }
            AddTimer(Random.Range(3600, 18000), Use);
            HitAndRunTimer();
            Deactivate();
        }

        public override void Use()
        {
            defaultPosition = Clip.transform.position;
            DriveIn();
        }

        private void RoadKill()
        {
            Vector3 point = GetRaycastPosition();
            Collider[] array = Physics.OverlapSphere(point, 10f, 1 << 9);
            for (int i = 0; i < array.Length; i++)
            {
                if (gameObject.GetInstanceID() == array[i].gameObject.GetInstanceID())
                {
                    continue;
                }
                NpcBase npcObj = NpcController.GetNpcFromObject(array[i].gameObject);
                if (npcObj != null && !npcObj.StatusData.IsDead && npcObj.StatusData.IsKillable)
                {
                    npcObj.StatusData.KilledWithAccident = true;
                    npcObj.StatusData.IsReportedToCops = true;
                    npcObj.StatusData.IsCovered = true;
                    NpcController.KillNpc(npcObj);
                    npcObj.ShowVerticalRoadBloodTraceAndHideBody();
                }
            }
        }

        private void HitAndRunTimer()
        {
            AddTimer(2, RoadKill);
        }

        public void DriveIn()
        {
            HOTween.To(transform, 5f, new TweenParms().Prop("localPosition", new Vector3(0, -1000, 0), true).Ease(EaseType.Linear).OnComplete(ResetPosition));
        }

        private void ResetPosition()
        {
            Clip.transform.position = defaultPosition;
        }

        private void OnDestroy()
        {
            Destruct();
        }
    }
}
