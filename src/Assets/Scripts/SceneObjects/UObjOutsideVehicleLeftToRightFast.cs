/*
 * A faster, more frequent outside vehicle. Use fires after 300 to 2999 timer units, saves the
 * position, and tweens the vehicle 1000 units toward negative x over 4 or 5 seconds before
 * snapping it back. Its RoadKill timer, started in Init, kills NPCs within 10 units as reported,
 * covered accidents and leaves a road blood trace.
 */
using System;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Npc;
using Holoville.HOTween;
using UnityEngine;

namespace Assets.Scripts.SceneObjects {
  public class UObjOutsideVehicleLeftToRightFast : UObjectBase {
    private GameObject particlesEmitter;
    private Vector3 defaultPosition = Vector3.zero;
    private GameObject wheels;

    public override void Init(GameObject clip) {
      base.Init(clip);
      SearchMask = 6656;
      particlesEmitter = GOManager.GetChildByName(Clip, "ParticlesEmitter");
      wheels = GOManager.GetChildByName(Clip, "Wheels");
      if (wheels != null)
      {
        wheels.SetActive(true);
      }
      // The int Random.Range excludes 3000, so the delay is at most 2999.
      AddTimer(UnityEngine.Random.Range(300, 3000), Use);
      HitAndRunTimer();
      Deactivate();   
    }

    public override void Use() {
      defaultPosition = Clip.transform.position;
      DriveIn();
    }

    private void OnDestroy() {
      Destruct();
    }

    private void RoadKill()
    {
      Vector3 point = GetRaycastPosition();
      Collider[] array = Physics.OverlapSphere(point, 10f, 1 << 9);
      for (int i = 0; i < array.Length; i++) {
        if (gameObject.GetInstanceID() == array[i].gameObject.GetInstanceID()) {
          continue;
        }
        NpcBase npcObj = NpcController.GetNpcFromObject(array[i].gameObject);
        // Skips dead and unkillable NPCs so a body already hit is not killed again on the next
        // check.
        if (npcObj != null && !npcObj.StatusData.IsDead && npcObj.StatusData.IsKillable) {
          npcObj.StatusData.KilledWithAccident = true;
          npcObj.StatusData.IsReportedToCops = true;
          npcObj.StatusData.IsCovered = true;
          NpcController.KillNpc (npcObj);
          npcObj.ShowHorizontalRoadBloodTraceAndHideBody ();
        }
      }
    }

    private void HitAndRunTimer() {
      AddTimer(2, RoadKill);
    }

    public void DriveIn() {
      // Random.Range(4,6) uses the int overload, so the drive lasts 4 or 5 seconds, never 6 and
      // never a fraction.
      HOTween.To(transform, UnityEngine.Random.Range(4,6), new TweenParms().Prop("localPosition", new Vector3(-1000, 0, 0), true).Ease(EaseType.Linear).OnComplete(ResetPosition));
    }

    private void ResetPosition(){
      Clip.transform.position = defaultPosition;
    }

  }
}
