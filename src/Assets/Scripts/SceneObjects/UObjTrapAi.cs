using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Weapons;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    /// <summary>
    /// Trap. Works as UObjBookshelfAi: the player rigs it; after STANDART_DELAY it hits the first
    /// living character other than the player within 15 units, once.
    /// </summary>
    public class UObjTrapAi : UObjectBase
    {
        private tk2dSpriteAnimator _activeComp;

        public override void Init(GameObject clip)
        {
            base.Init(clip);
            _activeComp = GOManager.GetChildByName(gameObject, "Active").GetComponent<tk2dSpriteAnimator>();

            _weapon = new Weapon(Weapon.WeaponTypeE.Bookshelf);
            _weapon.Radius = 15;

            ActivationRadius = 15;

            Normal.SetActive(true);

            AddTimer(RefreshRateSearch, SearchPlayerInRange, false);
            SetUObjTypeAnimation(UObjTypeAnimationE.UObjTargetSign.ToString());

            SetScoreOnKill(23, string.Empty);
        }

        public override void Use()
        {
            base.Use();
            HighLight.SetActive(false);
            Normal.SetActive(false);
            _activeComp.gameObject.SetActive(true);

            AddTimer(STANDART_DELAY, LaunchSearchVictimProcess);

            PlayUseActiveSound();
            ShowForcedUObjTypeAnimation(UObjTypeAnimationE.UObjExplosionTimerSign.ToString());
        }

        public virtual void LaunchSearchVictimProcess()
        {
            DeleteTimers();

            ObjectIdMask.Add(NpcController.GetPlayerId());
            OnLiveNearbyList.Add(InflictDamage);
            AddTimer(RefreshRateSearch, SearchAnyLiveInRange, false);
        }

        public void InflictDamage()
        {
            Used.SetActive(true);
            HighLight.SetActive(false);
            Normal.SetActive(false);
            _activeComp.gameObject.SetActive(false);
            DeleteTimers();

            DamageController.PlayDamageInPosition(GetRaycastPosition(), _weapon);
            HideForcedUObjTypeAnimation();
        }

        private void OnDestroy()
        {
            _activeComp = null;
            Destruct();
        }
    }
}
