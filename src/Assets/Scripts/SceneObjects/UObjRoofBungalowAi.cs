/*
 * Bungalow roof that collapses on whoever walks under it once armed. Use hides the normal sprite,
 * shows the Active animation object and an explosion-timer sign, and after STANDART_DELAY calls
 * LaunchSearchVictimProcess. That step deletes all timers, adds the player's id to the object mask
 * and registers InflictDamage as the callback for a live NPC nearby. It then starts a periodic
 * search for any live object in range. InflictDamage deletes the timers so it acts once, shows the
 * used sprite, applies the weapon and plays the breaking sound.
 */
using UnityEngine;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Weapons;
using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Npc;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Controllers.Npc;

namespace Assets.Scripts.SceneObjects
{
    public class UObjRoofBungalowAi : UObjectBase
    {
        private const int DELAY = 400;
        private tk2dSpriteAnimator _animation;

        public override void Init(GameObject clip)
        {
            base.Init(clip);

            _animation = GOManager.GetChildByName(gameObject, "Active").GetComponent<tk2dSpriteAnimator>();

            _weapon = new Weapon(Weapon.WeaponTypeE.Bookshelf, Vector2.zero);

            Normal.SetActive(true);
            AddTimer(RefreshRateSearch, SearchPlayerInRange);
            SetScoreOnKill(23);
            SetUObjTypeAnimation(UObjTypeAnimationE.UObjTargetSign.ToString());
            StatusBarText = Lang.Transl("mar bungalow");
        }

        public override void Use()
        {
            base.Use();
            HighLight.SetActive(false);
            Normal.SetActive(false);
            _animation.gameObject.SetActive(true);
            AddTimer(STANDART_DELAY, LaunchSearchVictimProcess, true);

            ShowForcedUObjTypeAnimation(UObjTypeAnimationE.UObjExplosionTimerSign.ToString());
        }

        public void LaunchSearchVictimProcess()
        {
            // Removes the player search timer from Init, so only the live search added below keeps
            // running.
            DeleteTimers();

            ObjectIdMask.Add(NpcController.GetPlayerId());
            OnLiveNearbyList.Add(InflictDamage);
            AddTimer(RefreshRateSearch, SearchAnyLiveInRange);
        }

        public void InflictDamage()
        {
            Used.SetActive(true);
            HighLight.SetActive(false);
            Normal.SetActive(false);
            _animation.gameObject.SetActive(false);
            // Clearing the timers here stops the live search, so a second NPC arriving does not
            // trigger the collapse again.
            DeleteTimers();
            DamageController.PlayDamageInPosition(GetRaycastPosition(), _weapon);
            AudioController.Instance.PlayAudio(AudioController.Instance.S_BAR_BROKEN, AudioController.ChannelTypeE.Effects);
            AudioController.Instance.SetSoundProps(AudioController.Instance.S_BAR_BROKEN, Clip.transform.position, 100, 50, Clip);

            HideForcedUObjTypeAnimation();
        }

        private void OnDestroy()
        {
            _animation = null;
            Destruct();
        }
    }
}
