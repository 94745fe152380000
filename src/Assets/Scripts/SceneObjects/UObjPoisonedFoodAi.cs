/*
 * Poisoned food trap run as a chain of timers. Use swaps the visuals to the used state, plays the
 * poisoned beer sound and shows a timer sign, then a short timer calls WaitBeforeInflictDamage.
 * That step shows the active state, starts a repeating InflictDamage timer every
 * DELAY_BETWEEN_DAMAGE and a single Disarm after DAMAGE_TIME. Each InflictDamage poisons eligible
 * NPCs within WEAPON_RADIUS, and Disarm deletes all timers, which stops the repeating damage, and
 * leaves the object in its used state.
 */
using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Npc;
using Assets.Scripts.Controllers.Game;
using UnityEngine;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Weapons;
using Assets.Scripts.Core.Localization;

namespace Assets.Scripts.SceneObjects
{
    public class UObjPoisonedFoodAi : UObjectBase
    {
        private const int WAIT_TIME = 200;
        private const int DAMAGE_TIME = 4000;
        private const int DELAY_BETWEEN_DAMAGE = 300;
        private const int WEAPON_RADIUS = 40;

        private tk2dSpriteAnimator _animation;

        public override void Init(GameObject clip)
        {
            base.Init(clip);
            _weapon = new Weapon(Weapon.WeaponTypeE.GasExplosion, Vector2.zero);
            _weapon.Radius = WEAPON_RADIUS;
            AddTimer(RefreshRateSearch, SearchPlayerInRange);
            // Same search mask value as the other search-based traps in these files.
            SearchMask = 6656;
            SetScoreOnKill(23, Lang.Transl("poisoned"));
            StatusBarText = Lang.Transl("Poison food");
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
            // Deleting the timers first is what stops the repeating InflictDamage started in
            // WaitBeforeInflictDamage.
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
