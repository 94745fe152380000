using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Npc;
using Assets.Scripts.Weapons;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    /// <summary>
    /// Toxic barrel. Works as UObjPoisonedFoodAi: once used it waits 10 ticks, poisons the
    /// characters within WEAPON_RADIUS that can be poisoned once, DELAY_BETWEEN_DAMAGE later, and
    /// disarms for good at DAMAGE_TIME.
    /// </summary>
    public class UObjToxicBarrelAi : UObjectBase
    {
        private const int DAMAGE_TIME = 4000;
        private const int DELAY_BETWEEN_DAMAGE = 300;
        private const int WEAPON_RADIUS = 40;

        public override void Init(GameObject clip)
        {
            base.Init(clip);
            _weapon = new Weapon(Weapon.WeaponTypeE.GasExplosion, Vector2.zero);
            _weapon.Radius = WEAPON_RADIUS;
            AddTimer(RefreshRateSearch, SearchPlayerInRange);
            SearchMask = 6656;
            SetScoreOnKill(23, Lang.Transl("poisoned"));
            SetUObjTypeAnimation(UObjTypeAnimationE.UObjTargetSign.ToString());
        }

        public override void Use()
        {
            base.Use();

            HighLight.SetActive(false);
            Normal.SetActive(false);
            Used.SetActive(true);

            AudioController.Instance.PlayAudio(AudioController.Instance.S_POISONED_BEER, AudioController.ChannelTypeE.Effects);
            AudioController.Instance.SetSoundProps(AudioController.Instance.S_POISONED_BEER, Clip.transform.position, 100, 50, Clip);

            ShowForcedUObjTypeAnimation(UObjTypeAnimationE.UObjTimerSign.ToString());
            AddTimer(10, WaitBeforeInflictDamage, true);
        }

        private void WaitBeforeInflictDamage()
        {
            Used.SetActive(false);
            Active.SetActive(true);
            AddTimer(DELAY_BETWEEN_DAMAGE, InflictDamage);
            AddTimer(DAMAGE_TIME, Disarm, true);
        }

        public void InflictDamage()
        {
            AddEffectToNpcList(StatusEffectData.EffectTidE.Poisoned, WEAPON_RADIUS, 0, NpcStatusDataController.StatusE.CanBePoisioned);
        }

        private void Disarm()
        {
            DeleteTimers();
            Used.SetActive(true);
            HighLight.SetActive(false);
            Normal.SetActive(false);
            Active.SetActive(false);
            HideForcedUObjTypeAnimation();
        }

        private void OnDestroy()
        {
            Destruct();
        }
    }
}
