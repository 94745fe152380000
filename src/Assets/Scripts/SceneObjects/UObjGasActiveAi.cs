using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Weapons;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    /// <summary>
    /// Gas trap that arms itself. Works as UObjBusExplosionAi (a gas explosion on the first living
    /// character within WEAPON_RADIUS), armed from Init without player use the way
    /// UObjBillboardActiveAi arms itself: the victim search starts DELAY after Init, the player is
    /// not masked, and the object is deactivated.
    /// </summary>
    public class UObjGasActiveAi : UObjectBase
    {
        private const int DELAY = 200;
        private const int WEAPON_RADIUS = 80;

        public override void Init(GameObject clip)
        {
            base.Init(clip);

            _weapon = new Weapon(Weapon.WeaponTypeE.GasExplosion);
            _weapon.Radius = WEAPON_RADIUS;
            ActivationRadius = WEAPON_RADIUS;

            AddTimer(RefreshRateSearch, SearchPlayerInRange, false);
            SearchMask = Layers.GENERIC_NPC_MASK | Layers.PLAYER_MASK;
            SetScoreOnKill(23, Lang.Transl("explosion"));
            Normal.SetActive(true);
            StatusBarText = Lang.Transl("mar object");

            AddTimer(DELAY, LaunchSearchVictimProcess);
            ShowForcedUObjTypeAnimation(UObjTypeAnimationE.UObjExplosionTimerSign.ToString());

            Deactivate();
        }

        public void LaunchSearchVictimProcess()
        {
            DeleteTimers();
            OnLiveNearbyList.Add(Explosion);
            AddTimer(RefreshRateSearch, SearchAnyLiveInRange, false);
        }

        public void Explosion()
        {
            Used.SetActive(true);
            HighLight.SetActive(false);
            Normal.SetActive(false);
            Active.SetActive(false);
            DeleteTimers();

            DamageController.PlayDamageInPosition(GetRaycastPosition(), _weapon);

            HideForcedUObjTypeAnimation();
        }

        private void OnDestroy()
        {
            Destruct();
        }
    }
}
