/*
 * Robot trap that drives off while shocking. Use shows the active sprite and loops the electricity
 * sound at the object. It also schedules Driving once after DELAY_DRIVING and InflictDamage
 * repeatedly every REFRESH_DAMAGE. Driving tweens the object downward over 5 seconds with a cubic
 * ease-in and updates its z on each step. When the tween ends it stops the sound, deletes the
 * timers, which ends the repeated damage, and hides the active sprite.
 */
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Weapons;
using UnityEngine;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Core.ParticlesSystem;
using Assets.Scripts.Controllers.Npc;

namespace Assets.Scripts.SceneObjects
{
    public class UObjRobotTrapAi : UObjectBase
    {
        private const int WEAPON_RADIUS = 15;
        private const int DELAY_DRIVING = 100;
        private const int REFRESH_DAMAGE = 5;
        private tk2dSpriteAnimator _animActive;
        private ZennerelEmitter _lightsEmmiter;

        public override void Init(GameObject clip)
        {
            base.Init(clip);

            _animActive = GOManager.GetChildByName(gameObject, "Active").GetComponent<tk2dSpriteAnimator>();

            _weapon = new Weapon(Weapon.WeaponTypeE.InflictDamage, Vector2.zero);
            _weapon.Radius = WEAPON_RADIUS;
            ActivationRadius = 15;

            SetScoreOnKill(23);
            Normal.SetActive(true);

            SetUObjTypeAnimation(UObjTypeAnimationE.UObjTargetSign.ToString());
            StatusBarText = Lang.Transl("use");
        }

        public override void Use()
        {
            base.Use();
            Active.SetActive(true);
            Normal.SetActive(false);

            AddTimer(DELAY_DRIVING, Driving, true);
            AddTimer(REFRESH_DAMAGE, InflictDamage);
            AudioController.Instance.PlayAudio(AudioController.Instance.S_ELECTRICITY, AudioController.ChannelTypeE.Effects, true);
            AudioController.Instance.SetSoundProps(AudioController.Instance.S_ELECTRICITY, Clip.transform.position, 100, 50, Clip);
        }

        private void Driving()
        {
            // The true flag makes the target relative, so the move is 500 units down from wherever
            // the object currently sits.
            HOTween.To(transform, 5, new TweenParms().Prop("localPosition", new Vector3(0, -500, 0), true).Ease(EaseType.EaseInCubic)
                .OnComplete(() =>
                {
                    AudioController.Instance.StopAudio(AudioController.Instance.S_ELECTRICITY);
                    DeleteTimers();
                    Active.SetActive(false);
                })
                .OnUpdate(() =>
                {
                    // Recomputes z from the moving transform on every tween step so the draw order
                    // follows the vertical position.
                    GOManager.SetZ(Clip, GOManager.FixZIndex(gameObject.transform));
                })
              );
        }

        public void InflictDamage()
        {
            // Runs on every damage tick, so the player's id is added to the mask again each time.
            _weapon.MaskId.Add(NpcController.GetPlayerId());
            DamageController.PlayDamageInPosition(GetRaycastPosition(), _weapon);
        }

        private void OnDestroy()
        {
            Destruct();
        }
    }
}
