/*
 * A lawn mower that, once started, plays its engine sound, turns on its particles and drives 1000
 * units toward negative x while a RoadKill timer runs against NPCs in its path. Victims are
 * handled by RoadKillListener, and the timers are cleared when the drive tween ends.
 */
using System;
using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Npc;
using Assets.Scripts.Weapons;
using Holoville.HOTween;
using UnityEngine;

namespace Assets.Scripts.SceneObjects {
  public class UObjLawnMowerAi : UObjectBase {
    private GameObject particlesEmitter;

    public override void Init(GameObject clip) {
      base.Init(clip);
      SearchMask = 6656;
      StatusBarText = Lang.Transl("start engine");
      SetUObjTypeAnimation(UObjectBase.UObjTypeAnimationE.UObjTargetSign.ToString());

      particlesEmitter = GOManager.GetChildByName(Clip, "ParticlesEmitter");
      AddTimer(RefreshRateSearch, SearchPlayerInRange);
    }

    public override void Use() {
      base.Use();

      HighLight.SetActive(false);
      Active.SetActive(true);
      particlesEmitter.SetActive(true);
      HitAndRunTimer();
      DriveIn();
      AudioController.Instance.PlayAudio(AudioController.Instance.S_MOWER, AudioController.ChannelTypeE.Effects);
      AudioController.Instance.SetSoundProps(AudioController.Instance.S_MOWER, Clip.transform.position, 150, 50);
    }

    private void OnDestroy() {
      Destruct();
    }

    protected override void RoadKillListener(NpcBase npcObj) {
      // Random.Range(0, 1f) returns a float from 0 to 1, so about half the victims leave a
      // horizontal blood trace and the rest only have their body hidden.
      if (UnityEngine.Random.Range(0, 1f) < 0.5f) {
        npcObj.ShowHorizontalRoadBloodTraceAndHideBody();
      }
      else {
        npcObj.BaseAiComp.HideBody();
      }
    }

    private void HitAndRunTimer() {
      AddTimer(2, RoadKill);
    }

    public void DriveIn() {
      // The true flag makes the target position relative to the current one; DeleteTimers on
      // completion stops RoadKill and the player search.
      HOTween.To(transform, 6, new TweenParms().Prop("localPosition", new Vector3(-1000, 0, 0), true).Ease(EaseType.EaseInOutCubic).OnComplete(DeleteTimers));
    }
  }
}
