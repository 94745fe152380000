using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Weapons;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    /// <summary>
    /// Gas trap. Works as UObjBusExplosionAi: use starts the looping use sound and the timer
    /// sign; after STANDART_DELAY it explodes on the first living character other than the player
    /// that comes within WEAPON_RADIUS.
    /// </summary>
    public class UObjGasAi : UObjectBase
    {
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
            SetUObjTypeAnimation(UObjTypeAnimationE.UObjTargetSign.ToString());
            StatusBarText = Lang.Transl("mar object");
        }

        public override void Use()
        {
            base.Use();
            HighLight.SetActive(false);
            AudioController.Instance.PlayAudio(useActiveSound, AudioController.ChannelTypeE.Effects, true, false);
            AudioController.Instance.SetSoundProps(useActiveSound, Clip.transform.position, 100, 50, Clip);
            AddTimer(STANDART_DELAY, LaunchSearchVictimProcess);
            ShowForcedUObjTypeAnimation(UObjTypeAnimationE.UObjExplosionTimerSign.ToString());
        }

        public void LaunchSearchVictimProcess()
        {
            DeleteTimers();
            ObjectIdMask.Add(NpcController.GetPlayerId());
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
            AudioController.Instance.StopAudio(useActiveSound);

            DamageController.PlayDamageInPosition(GetRaycastPosition(), _weapon);

            HideForcedUObjTypeAnimation();
        }

        private void OnDestroy()
        {
            Destruct();
        }
    }
}
