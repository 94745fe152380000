/*
 * Turns a lamp into a short fire. Use plays the fire sound at the object and shows the Active
 * state, and each event of the Active animation starts a RoadKill timer that kills nearby NPCs as
 * accidents. After DELAY the object switches to its Used state and DeleteTimers clears those kill
 * timers, ending the fire's reach.
 */
using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Weapons;
using UnityEngine;

namespace Assets.Scripts.SceneObjects {
  public class UObjLampOilAi : UObjectBase {
    private const int DELAY = 800;
    private tk2dSpriteAnimator _activeAnim;

    public override void Init(GameObject clip) {
      base.Init(clip);
      SearchMask = 6656;
      _activeAnim = Active.GetComponent<tk2dSpriteAnimator>();
      StatusBarText = Lang.Transl("set a fire");
      SetUObjTypeAnimation(UObjectBase.UObjTypeAnimationE.UObjTargetSign.ToString());
    }

    public override void Use() {
      base.Use();

      HighLight.SetActive(false);
      Normal.SetActive(false);
      Active.SetActive(true);
      AudioController.Instance.PlayAudio(AudioController.Instance.S_FIRE, AudioController.ChannelTypeE.Effects);
      AudioController.Instance.SetSoundProps(AudioController.Instance.S_FIRE, Clip.transform.position, 100, 50, Clip);
      // Each animation event adds one more RoadKill timer; all of them are cleared together when
      // the DELAY timer fires.
      _activeAnim.AnimationEventTriggered = delegate {
        HitAndRunTimer();
      };
      AddTimer(DELAY, () => {
        Active.SetActive(false);
        Used.SetActive(true);
        DeleteTimers();
      }, true);
    }

    private void RoadKill() {
      Vector3 point = GetRaycastPosition();
      // Checks a sphere of radius 12 around the raycast position, only on physics layer 9, and
      // skips the lamp's own object.
      Collider[] array = Physics.OverlapSphere(point, 12, 1 << 9);
      for (int i = 0; i < array.Length; i++) {
        if (gameObject.GetInstanceID() != array[i].gameObject.GetInstanceID()) {
          var npc = NpcController.GetNpcFromObject(array[i].gameObject);
          // Dead or unkillable NPCs are left alone, so an NPC caught by several checks is killed
          // once; the flags mark the death as a reported, covered accident before KillNpc runs.
          if (npc != null && !npc.StatusData.IsDead && npc.StatusData.IsKillable) {
            npc.StatusData.KilledWithAccident = true;
            npc.StatusData.IsReportedToCops = true;
            npc.StatusData.IsCovered = true;
            AudioController.Instance.PlayAudio(npc.GetVictimScream(), AudioController.ChannelTypeE.Effects);
            AudioController.Instance.SetSoundProps(npc.GetVictimScream(), npc.GetNpcCompsData().Clip.transform.position, 100, 50);
            NpcController.KillNpc(npc);
          }
        }
      }
    }

    private void HitAndRunTimer() {
      AddTimer(2, RoadKill);
    }

    private void OnDestroy() {
      Destruct();
    }

  }
}
