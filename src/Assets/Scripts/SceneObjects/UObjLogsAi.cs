/*
 * A pile of logs the player pushes onto a victim. Use shows the Active animation, and its event
 * runs InflictDamage with a KillAndHideBody weapon of radius 32. When the animation completes, the
 * logs stay in the Used state as an obstacle. Path nodes under the logs are locked and the A*
 * graph is flagged for rescan.
 */
using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Weapons;
using UnityEngine;

namespace Assets.Scripts.SceneObjects {
  public class UObjLogsAi : UObjectBase {
    private const int WEAPON_RADIUS = 32;

    private tk2dSpriteAnimator _logsActiveComp;
    private tk2dSpriteAnimator _logsUsedComp;

    public override void Init(GameObject clip) {
      base.Init(clip);
      _logsActiveComp = GOManager.GetChildByName(gameObject, "Active").GetComponent<tk2dSpriteAnimator>();
      _logsUsedComp = GOManager.GetChildByName(gameObject, "Used").GetComponent<tk2dSpriteAnimator>();
      _weapon = new Weapon(Weapon.WeaponTypeE.KillAndHideBody, new Vector2());
      _weapon.Radius = WEAPON_RADIUS;
      _weapon.SoundString = AudioController.Instance.S_LOGS_FALL;
      SearchMask = 6656;
      SetUObjTypeAnimation(UObjectBase.UObjTypeAnimationE.UObjTargetSign.ToString());

      SetScoreOnKill(23, string.Empty);
      StatusBarText = Lang.Transl("Push");
    }

    public override void Use() {
      base.Use();

      HighLight.SetActive(false);
      Active.SetActive(true);
      Normal.SetActive(false);
      bool available = IsAvailableVictim();
      // With no available victim nothing is hooked up and the logs return to their Normal state.
      if (!available) {
        return;
      }
      // The handlers are assigned, not added, so a second Use replaces them rather than stacking
      // them.
      _logsActiveComp.AnimationEventTriggered = delegate {
        InflictDamage();
      };
      _logsActiveComp.AnimationCompleted = delegate {
        // With no LastVictim the Used sprite shows the Dropped clip instead of its default.
        if (_weapon.LastVictim == null) {
          _logsUsedComp.DefaultClipId = _logsUsedComp.GetClipIdByName("Dropped");
        }
        Used.SetActive(true);
        // Locks the path nodes the fallen logs cover; the A* rescan is requested at the end of
        // this handler.
        LockBlockedNodes();
        _logsActiveComp.Stop();
        Active.SetActive(false);
        TargetController.NeedRescanAstar();
      };
    }

    private void InflictDamage() {
      DamageController.PlayDamageInPosition(GetRaycastPosition(), _weapon);
      // A strike that found no victim leaves LastVictim null, and the player says they need one,
      // shown for 50.
      if (_weapon.LastVictim == null) {
        NpcController.GetPlayer().GetDialogController().ShowDialogTextAndRemoveOnTimer(Lang.Transl("I need a victim"), 50);
      }
    }

    private void OnDestroy() {
      Destruct();
    }

  }
}
