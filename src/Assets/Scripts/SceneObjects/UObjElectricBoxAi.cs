using Assets.Scripts.Core.Localization;
using Assets.Scripts.Weapons;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    /// <summary>
    /// Electric box trap. Works as UObjInflictDamageTimerAi: on use it shows the timer sign and
    /// deals damage at its raycast position DELAY later, then stays Used and locks the path nodes
    /// under it.
    /// </summary>
    public class UObjElectricBoxAi : UObjectBase
    {
        private const int DELAY = 200;

        public override void Init(GameObject clip)
        {
            base.Init(clip);
            _weapon = new Weapon(Weapon.WeaponTypeE.InflictDamage);

            AddTimer(RefreshRateSearch, SearchPlayerInRange);

            SearchMask = 6656;

            SetUObjTypeAnimation(UObjTypeAnimationE.UObjTargetSign.ToString());

            StatusBarText = Lang.Transl("mar object");
        }

        public override void Use()
        {
            base.Use();
            HighLight.SetActive(false);
            Active.SetActive(true);
            ShowForcedUObjTypeAnimation(UObjTypeAnimationE.UObjTimerSign.ToString());
            AddTimer(DELAY, InflictDamage, true);
        }

        public void InflictDamage()
        {
            Used.SetActive(true);
            Normal.SetActive(false);
            Active.SetActive(false);
            DeleteTimers();
            DamageController.PlayDamageInPosition(GetRaycastPosition(), _weapon);
            LockBlockedNodes();
            HideForcedUObjTypeAnimation();
        }

        private void OnDestroy()
        {
            Destruct();
        }
    }
}
