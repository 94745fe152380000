/*
 * Runs a TV trap that shocks targets near it. Use shows the Active child and installs a handler on
 * the screen animation. When that animation fires its event, the electricity emitter starts,
 * PlayDamage is scheduled after 2 timer units and OnComplete after DELAY. OnComplete clears the
 * timers, hides Active and stops the emitter.
 */
using Assets.Scripts.Controllers.Audio;

using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core.GameObjectManager;

using UnityEngine;
using Assets.Scripts.Weapons;
using Assets.Scripts.Core.ParticlesSystem;

namespace Assets.Scripts.SceneObjects
{
    public class UObjTVAi : UObjectBase
    {
        /// <summary>
        /// Timer units from the screen animation's event until OnComplete ends the effect.
        /// </summary>
        const int DELAY = 1000;
        private tk2dSpriteAnimator InProgressAnimation;
        ZennerelEmitter particlesEmitter;
        GameObject _wire;
        private tk2dSpriteAnimator _screenAnim;

        public UObjTVAi()
            : base()
        {
        }

        public override void Init(GameObject clip)
        {
            base.Init(clip);

            _weapon = new Weapon(Weapon.WeaponTypeE.InflictDamage, new Vector2());
            // The player's id goes into MaskId once here, at setup, not on each Use.
            _weapon.MaskId.Add(NpcController.GetPlayerId());
            _weapon.Radius = 15;

            SetUObjTypeAnimation(UObjTypeAnimationE.UObjTargetSign.ToString());

            // The emitter sits under Normal and the screen animator under Active, so both children
            // must exist when Init runs.
            particlesEmitter = GOManager.GetChildByName(Normal, "ElectricityEm").GetComponent<ZennerelEmitter>();
            _screenAnim = GOManager.GetChildByName(Active, "Screen").GetComponent<tk2dSpriteAnimator>();


            SetScoreOnKill(23, Core.Localization.Lang.Transl("tv explosion"));
            StatusBarText = Core.Localization.Lang.Transl("activate");
        }

        public override void Use()
        {
            base.Use();
            Active.SetActive(true);

            // The handler is assigned, not added, so each event schedules one PlayDamage timer and
            // one OnComplete timer.
            _screenAnim.AnimationEventTriggered = (animator, clip, eventid) =>
            {

                particlesEmitter.PlayEmitter();
                AddTimer(2, PlayDamage);
                AddTimer(DELAY, OnComplete, true);

            };

          

            

        }

        private void PlayDamage()
        {
            // The hit is centred on GetRaycastPosition and uses the weapon built in Init, with
            // radius 15.
            DamageController.PlayDamageInPosition(GetRaycastPosition(), _weapon);
        }

        void OnComplete()
        {
            // Removes any timers still pending before the TV is hidden.
            DeleteTimers();

            Active.SetActive(false);

            particlesEmitter.StopEmitter();
        }

        void OnDestroy()
        {

            Destruct();
        }
    }



}
