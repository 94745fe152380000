using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Weapons;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    /// <summary>
    /// Fire extinguisher trap. Works as UObjHydrantAi: use arms it; after STANDART_DELAY it
    /// watches for any living character in range other than the player, then explodes with a
    /// radius of 20 and turns Used 500 later.
    /// </summary>
    public class UObjFireExAi : UObjectBase
    {
        private const int WEAPON_RADIUS = 20;

        private tk2dSpriteAnimator _animation;

        public override void Init(GameObject clip)
        {
            base.Init(clip);
            _animation = GOManager.GetChildByName(gameObject, "Active").GetComponent<tk2dSpriteAnimator>();
            _weapon = new Weapon(Weapon.WeaponTypeE.GasExplosion);
            _weapon.Radius = WEAPON_RADIUS;
            ActivationRadius = 15;

            AddTimer(RefreshRateSearch, SearchPlayerInRange);

            SearchMask = 6656;
            SetScoreOnKill(23, Lang.Transl("explosion"));

            Normal.SetActive(true);

            SetUObjTypeAnimation(UObjTypeAnimationE.UObjTargetSign.ToString());

            StatusBarText = Lang.Transl("mar object");
        }

        public override void Use()
        {
            base.Use();
            AudioController.Instance.PlayAudio(useActiveSound, AudioController.ChannelTypeE.Effects, true);
            AudioController.Instance.SetSoundProps(useActiveSound, Clip.transform.position, 100, 50, Clip);
            AddTimer(STANDART_DELAY, LaunchSearchVictimProcess, true);
            ShowForcedUObjTypeAnimation(UObjTypeAnimationE.UObjExplosionTimerSign.ToString());
        }

        public void LaunchSearchVictimProcess()
        {
            DeleteTimers();
            ObjectIdMask.Add(NpcController.GetPlayerId());
            OnLiveNearbyList.Add(Explosion);
            AddTimer(RefreshRateSearch, SearchAnyLiveInRange);
        }

        private void Disarm()
        {
            DeleteTimers();
            Active.SetActive(false);
            Used.SetActive(true);
        }

        public void Explosion()
        {
            Active.SetActive(true);
            Normal.SetActive(false);

            AudioController.Instance.StopAudio(useActiveSound);
            DamageController.PlayDamageInPosition(GetRaycastPosition(), _weapon);
            HideForcedUObjTypeAnimation();

            DeleteTimers();

            AddTimer(500, Disarm, true);
        }

        private void OnDestroy()
        {
            Destruct();
        }
    }
}
