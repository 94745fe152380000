/*
 * Rigs the neon dance floor to explode. Use turns the floor controller off and shows the Active
 * state and a forced timer sign. A damage timer then hits NPCs within radius 70 until Finish,
 * DELAY later, switches to Used and clears the timers.
 */
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Controllers.Objects.NeonDancefloor;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Weapons;
using UnityEngine;

namespace Assets.Scripts.SceneObjects {
  public class UObjNeonFloorAi : UObjectBase {
    private const int DELAY = 150;

    public override void Init(GameObject clip) {
      base.Init(clip);
      _weapon = new Weapon(Weapon.WeaponTypeE.FireInRooms, new Vector2());
      _weapon.Radius = 70;
      // SingleTarget false lets one damage pass hit every target in the radius.
      _weapon.SingleTarget = false;
      AddTimer(RefreshRateSearch, SearchPlayerInRange);
      SearchMask = 6656;
      StatusBarText = Lang.Transl("undermine dance floor");
      SetScoreOnKill(23, Lang.Transl("explosion"));
      SetUObjTypeAnimation(UObjectBase.UObjTypeAnimationE.UObjTargetSign.ToString());
    }

    public override void Use() {
      base.Use();

      HighLight.SetActive(false);
      Activate();
    }

    private void Activate() {
      NeonDfController.TurnOff(true);
      Normal.SetActive(false);
      Active.SetActive(true);

      // Finish's DeleteTimers also removes the InflictDamage timer, so damage stops when the floor
      // reaches Used.
      AddTimer(DELAY, Finish, true);
      AddTimer(5, InflictDamage);
      ShowForcedUObjTypeAnimation(UObjectBase.UObjTypeAnimationE.UObjTimerSign.ToString());
    }

    private void InflictDamage() {
      DamageController.PlayDamageInPosition(GetRaycastPosition(), _weapon);
    }

    private void Finish() {
      Used.SetActive(true);
      Active.SetActive(false);
      DeleteTimers();
      HideForcedUObjTypeAnimation();
    }

    private void OnDestroy() {
      Destruct();
    }

  }
}
