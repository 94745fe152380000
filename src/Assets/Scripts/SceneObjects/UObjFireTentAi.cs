using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Controllers.Game.TriggerController;
using Assets.Scripts.Core.Effects;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Weapons;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    /// <summary>
    /// Tent fire. Works as UObjRoomFireAi: after a STANDART_DELAY fuse it burns, damaging
    /// characters within WEAPON_RADIUS every 10 with a pulsing red light, and goes out 1900 later.
    /// </summary>
    public class UObjFireTentAi : UObjectBase
    {
        private const int WEAPON_RADIUS = 60;

        private GameObject InProgress;
        private Alpha redLightAlpha;

        public override void Init(GameObject clip)
        {
            base.Init(clip);

            _weapon = new Weapon(Weapon.WeaponTypeE.FireInRooms, Vector2.zero);
            _weapon.Radius = WEAPON_RADIUS;

            SearchMask = 6656;
            InProgress = GOManager.GetChildByName(Clip, "InProgress");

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
            redLightAlpha.OnFadeIn = null;
            redLightAlpha.OnFadeOut = () =>
            {
                InProgress.SetActive(false);
                Used.SetActive(true);
            };

            redLightAlpha.FadeOut(0, 10);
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
