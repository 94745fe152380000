/*
 * Drives a tentacle trap that works with the Eye object. Init locks it, so it waits for Activate.
 * Activate plays the normal animation; each animation event damages targets and passes the new
 * kill count to the Eye's UObjEyeAi. When the animation ends, the frame is reset and, 20 timer
 * units later, the Eye receives EventCustom(null).
 */
using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Weapons;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Controllers.UObjects;

using UnityEngine;
using System;

namespace Assets.Scripts.SceneObjects
{
    public class UObjTentacleAi : UObjectBase
    {
        private const int DELAY = 30;
        private const int WEAPON_RADIUS = 50;
        tk2dSpriteAnimator animationNormal;
        /// <summary>
        /// Kept in its own field instead of the base weapon, and released in OnDestroy after
        /// Destruct.
        /// </summary>
        Weapon weapon;
        public UObjTentacleAi()
            : base()
        {
        }

        static Action ann;

        public override void Init(GameObject clip)
        {
            base.Init(clip);

            animationNormal = GOManager.GetChildByName(base.gameObject, "Normal").GetComponent<tk2dSpriteAnimator>();

            weapon = new Weapon(Weapon.WeaponTypeE.KillingHorse, new Vector2());
            weapon.Radius = WEAPON_RADIUS;
            SearchMask = 6656;

            SetUObjTypeAnimation(UObjTypeAnimationE.UObjTargetSign.ToString());

            SetScoreOnKill(23, string.Empty);   // строки нет text "tentacle kill" убили ни локализац
            StatusBarText = Core.Localization.Lang.Transl("Use");

            // Locked from the start, so Activate is how the tentacle gets started.
            SetLocked(true);
        }


        public void Activate()
        {
            animationNormal.Play();

            // The handlers are assigned, not added, so calling Activate again does not stack them.
            animationNormal.AnimationEventTriggered = (animator, clip, eventId) =>
            {
                

                InflictDamage();

                CheckKilledCount();
            };

            animationNormal.AnimationCompleted = (animator, clip) =>
            {
                // Resetting the frame leaves the animation at its first frame for the next
                // Activate.
                animationNormal.StopAndResetFrame();

                // Signals the Eye 20 timer units after the animation ends.
                AddTimer(20, () =>
                {
                    UObjectsController.GetUObjFromListByType(ObjectAiTypeE.Eye)
                        .EventCustom(null);
                }, true);
            };  
        }

        private void InflictDamage()
        {
            // The hit is centred on GetRaycastPosition with radius WEAPON_RADIUS; the sound
            // follows at this object.
            DamageController.PlayDamageInPosition(GetRaycastPosition(), weapon);

            AudioController.Instance.PlayAudio(AudioController.Instance.S_TENTACLE, AudioController.ChannelTypeE.Weapons);
            AudioController.Instance.SetSoundProps(AudioController.Instance.S_TENTACLE, this.Clip.transform.position, 100, 50, this.Clip);

        }

        private void CheckKilledCount()
        {
            // Kills since the last event are added to the Eye's victumCount and the counter is
            // zeroed. For example, two kills in one event add 2, and the next event counts from 0.
            if (weapon.VictimsCount > 0)
            {
                UObjectsController.GetUObjFromListByType(ObjectAiTypeE.Eye).gameObject.GetComponent<UObjEyeAi>().victumCount += weapon.VictimsCount;
            }
            weapon.VictimsCount = 0;
        }

        void OnDestroy()
        {
            Destruct();
            weapon.Destruct();
        }
    }
}
