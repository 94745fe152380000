/*
 * Runs a knight trap that, when used with a victim in reach, plays its strike animation and deals
 * damage through DamageController at the animation event. When the animation ends, the trap either
 * rearms at once or goes on a cooldown. The weapon's VictimsCount and _currentVictimsCount
 * together tell whether a strike found anyone and when the kill limit is reached.
 */
using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Weapons;
using UnityEngine;

namespace Assets.Scripts.SceneObjects {
  public class UObjKnightTrapAi : UObjectBase {
    /// <summary>
    /// Wait passed to AddTimer before Reset once KILLS victims have been counted.
    /// </summary>
    private const int DELAY = 10000;
    private const int KILLS = 3;

    private tk2dSpriteAnimator _knightActiveComp;
    /// <summary>
    /// The weapon's VictimsCount as of the last strike; InflictDamage compares against it to see
    /// whether the strike added a victim.
    /// </summary>
    private int _currentVictimsCount;

    public override void Init(GameObject clip) {
      base.Init(clip);
      _knightActiveComp = GOManager.GetChildByName(gameObject, "Active").GetComponent<tk2dSpriteAnimator>();
      _weapon = new Weapon(Weapon.WeaponTypeE.KillingHorse, new Vector2());
      SearchMask = 6656;
      SetUObjTypeAnimation(UObjectBase.UObjTypeAnimationE.UObjTargetSign.ToString());

      SetScoreOnKill(23, string.Empty);
      StatusBarText = Lang.Transl("activate");
    }

    public override void Use() {
      base.Use();

      HighLight.SetActive(false);
      Active.SetActive(true);
      Normal.SetActive(false);
      // With no available victim the trap returns to its Normal state and no animation or damage
      // runs.
      if (!IsAvailableVictim()) {
        return;
      }
      _knightActiveComp.Play();
      // The handlers are assigned, not added, so each Use replaces those of an earlier Use instead
      // of stacking them.
      _knightActiveComp.AnimationEventTriggered = delegate {
        InflictDamage();
      };
      _knightActiveComp.AnimationCompleted = delegate {
        Active.SetActive(false);
        Normal.SetActive(true);
        _knightActiveComp.StopAndResetFrame();
        // Example: the third counted victim makes VictimsCount 3, so both counters are zeroed and
        // Reset waits DELAY (10000) instead of running at once.
        if (_weapon.VictimsCount >= KILLS) {
          _weapon.VictimsCount = 0;
          _currentVictimsCount = 0;
          AddTimer(DELAY, () => {
            Reset();
          }, true);
        }
        else {
          Reset();
        }
      };
    }

    private void InflictDamage() {
      DamageController.PlayDamageInPosition(GetRaycastPosition(), _weapon);
      // An unchanged count means this strike killed no one, so the player is told they need a
      // victim.
      if (_weapon.VictimsCount == _currentVictimsCount) {
        NpcController.GetPlayer().GetDialogController().ShowDialogTextAndRemoveOnTimer(Lang.Transl("I need a victim"), 50);
      }
      _currentVictimsCount = _weapon.VictimsCount;
    }

    private void OnDestroy() {
      Destruct();
    }

  }
}
