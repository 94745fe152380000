using Assets.Scripts.Core.Localization;
using Assets.Scripts.Weapons;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    /// <summary>
    /// Shotgun. Works as UObjInflictDamageInstantAi: use deals damage at its raycast position at
    /// once (scored as gun fire) and leaves it Used.
    /// </summary>
    public class UObjShotgun : UObjectBase
    {
        public override void Init(GameObject clip)
        {
            base.Init(clip);
            _weapon = new Weapon(Weapon.WeaponTypeE.InflictDamage);

            AddTimer(RefreshRateSearch, SearchPlayerInRange);

            SearchMask = 6656;
            SetScoreOnKill(23, "gun fire");

            SetUObjTypeAnimation(UObjTypeAnimationE.UObjTargetSign.ToString());

            StatusBarText = Lang.Transl("mar object");
        }

        public override void Use()
        {
            base.Use();
            HighLight.SetActive(false);
            Active.SetActive(true);
            InflictDamage();
        }

        public void InflictDamage()
        {
            Used.SetActive(true);
            Normal.SetActive(false);
            Active.SetActive(false);
            DeleteTimers();
            DamageController.PlayDamageInPosition(GetRaycastPosition(), _weapon);
        }

        private void OnDestroy()
        {
            Destruct();
        }
    }
}
