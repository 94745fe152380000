using System;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Npc;
using Assets.Scripts.Weapons;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    /// <summary>
    /// Trap that arms itself. Works as UObjDarkHandAi: it uses itself right after Init and then
    /// hits the first character that enters its 15-unit range, once.
    /// </summary>
    public class UObjTrapActiveAi : UObjectBase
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
            StatusBarText = Lang.Transl(String.Empty);
            AddTimer(1, Use);
        }

        public override void Use()
        {
            base.Use();
            HighLight.SetActive(false);
            Normal.SetActive(false);

            _activeComp.gameObject.SetActive(true);

            LaunchSearchVictimProcess();
        }

        public void LaunchSearchVictimProcess()
        {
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

            if (NpcStatusDataController.CompareToStatus(_weapon.LastVictim, NpcStatusDataController.StatusE.IsPlayer))
            {
                _activeComp.Play("Show");
                AddTimer(600, () => _activeComp.Play("Hide"));
            }
        }

        private void OnDestroy()
        {
            _activeComp = null;
            Destruct();
        }
    }
}
