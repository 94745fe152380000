/*
 * Room fire trap. Use shows the active sprite and an explosion-timer sign, and after
 * STANDART_DELAY calls Activate. Activate shows the InProgress effects, fires the room_fire
 * trigger and starts the looping fire sound. If a RedLight child exists, Activate pulses it by
 * chaining fade callbacks. It then runs InflictDamage on a repeating timer every 10 and schedules
 * Disarm once after 1900. Disarm ends the pulse so that the last fade-out hides the effects and
 * shows the used sprite, then stops the sound and deletes all timers, which ends the damage.
 */
using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Controllers.Game;
using UnityEngine;
using Assets.Scripts.Controllers.Game.TriggerController;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Weapons;
using Assets.Scripts.Core.Effects;
using Assets.Scripts.Core.ParticlesSystem;
using Assets.Scripts.Core.Localization;

namespace Assets.Scripts.SceneObjects
{
    public class UObjRoomFireAi : UObjectBase
    {
        private const int WEAPON_RADIUS = 60;

        GameObject particlesEmitter;
        GameObject InProgress;
        private Vector3 defaultPosition;

        private Alpha redLightAlpha;

        public override void Init(GameObject clip)
        {
            base.Init(clip);

            _weapon = new Weapon(Weapon.WeaponTypeE.FireInRooms, Vector2.zero);
            _weapon.Radius = WEAPON_RADIUS;
            
            SearchMask = 6656;
            // Activate and Disarm call SetActive on this child without a null check, so the clip
            // needs an "InProgress" child.
            InProgress = GOManager.GetChildByName(Clip, "InProgress"); // дым и т.д.
            
            SetUObjTypeAnimation(UObjTypeAnimationE.UObjTargetSign.ToString());
            StatusBarText = "set a fire";
        }

        public override void Use()
        {
            base.Use();

            Normal.SetActive(false);
            HighLight.SetActive(false);
            Active.SetActive(true);
            ShowForcedUObjTypeAnimation(UObjTypeAnimationE.UObjExplosionTimerSign.ToString());
            AddTimer(STANDART_DELAY, Activate, true);
        }

        private void Activate()
        {
            InProgress.SetActive(true);

            TriggerController.Instance.ProcessTriggerListener("room_fire");
            AudioController.Instance.PlayAudio(AudioController.Instance.S_FIRE, AudioController.ChannelTypeE.Effects, true, false);
            AudioController.Instance.SetSoundProps(AudioController.Instance.S_FIRE, Clip.transform.position, 100, 50);
            HideForcedUObjTypeAnimation();

            GameObject redLight = GOManager.GetChildByName(InProgress, "RedLight");

            if (redLight != null)
            {
                redLightAlpha = new Alpha(redLight);
                // Each fade end starts the opposite fade, so the light keeps pulsing until Disarm
                // replaces these handlers.
                redLightAlpha.OnFadeIn = () => 
                {
                    redLightAlpha.FadeOut(0.5, 10);
                };

                redLightAlpha.OnFadeOut = () =>
                {
                    redLightAlpha.FadeIn(1, 10);
                };
                
                redLightAlpha.FadeIn(1, 5, true);                
            }

            AddTimer(10, InflictDamage);
            AddTimer(1900, Disarm, true);
        }

        private void InflictDamage()
        {
            DamageController.PlayDamageInPosition(GetRaycastPosition(), _weapon);
        }

        private void Disarm()
        {
            if (redLightAlpha != null)
            {
                // Cleared so a fade-in still running cannot queue another fade-out; the replaced
                // OnFadeOut moves the hide step to the end of the final fade.
                redLightAlpha.OnFadeIn = null;
                redLightAlpha.OnFadeOut = () =>
                {
                    InProgress.SetActive(false);
                    Used.SetActive(true);
                };

                redLightAlpha.FadeOut(0, 10);
            }
            else
            {
                // Without a red light, the effects are hidden and the used sprite shown at once.
                InProgress.SetActive(false);
                Used.SetActive(true);
            }
            Normal.SetActive(false);
            Active.SetActive(false);
            AudioController.Instance.StopAudio(AudioController.Instance.S_FIRE);
            DeleteTimers();
            HideForcedUObjTypeAnimation();
        }

        private void OnDestroy()
        {
            Destruct();
        }
    }
}
