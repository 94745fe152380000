/*
 * Arms itself on placement and stuns the characters around it when it goes off. Init sets up a
 * group-stun weapon of radius 50, starts a looping beep at the object, shows the timer sign, looks
 * up an optional particle emitter and schedules Use after STANDART_DELAY. Use goes straight to
 * Explosion, which shows the Used sprite, stops the beep, applies the weapon at the clip's
 * position, hides the sign and plays the particles. The emitter is looked up once in Init and
 * stored in fields so that Explosion can play it later.
 */
using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.ParticlesSystem;
using Assets.Scripts.Weapons;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    /// <summary>
    /// Stunning bomb that the StunningBomb item puts down. Works as UObjBombWithRemoteControlAi:
    /// it beeps from placement and goes off by itself STANDART_DELAY later; its blow is the one
    /// that bomb deals after its explosion, GroupStunning within radius 50, which stuns and kills
    /// no one.
    /// </summary>
    public class UObjStunningBombTimerAi : UObjectBase
    {
        /// <summary>
        /// Stays null when the clip has no ParticlesEmitterContainer child; in that case
        /// zennerelEmiter stays null too, and no particles play.
        /// </summary>
        private GameObject ParticlesEmitterContainer;
        private ZennerelEmitter zennerelEmiter;

        public override void Init(GameObject clip)
        {
            base.Init(clip);

            _weapon = new Weapon(Weapon.WeaponTypeE.GroupStunning);
            _weapon.Radius = 50;

            SearchMask = 6656;

            Normal.SetActive(true);

            // The true flag makes the beep loop until Explosion stops it; SetSoundProps places the
            // sound at the clip.
            AudioController.Instance.PlayAudio(AudioController.Instance.S_BOMB_BEEP, AudioController.ChannelTypeE.Effects, true);
            AudioController.Instance.SetSoundProps(AudioController.Instance.S_BOMB_BEEP, Clip.transform.position, 100, 50, Clip);

            LoadParticlesEmiter();

            ShowForcedUObjTypeAnimation(UObjTypeAnimationE.UObjExplosionTimerSign.ToString());

            // Placement alone sets the fuse; Use runs from this timer with no player input.
            AddTimer(STANDART_DELAY, Use);
        }

        public override void Use()
        {
            base.Use();

            Explosion();
        }

        public void Explosion()
        {
            Used.SetActive(true);
            HighLight.SetActive(false);
            Normal.SetActive(false);
            Active.SetActive(false);

            // Stops the beep that has been looping since Init, so it does not keep playing after
            // the blast.
            AudioController.Instance.StopAudio(AudioController.Instance.S_BOMB_BEEP);

            // The blow is centred on the clip's own position rather than on a raycast point.
            DamageController.PlayDamageInPosition(Clip.transform.position, _weapon);
            HideForcedUObjTypeAnimation();

            PlayParticleEmiter();
        }

        private void OnDestroy()
        {
            Destruct();
        }

        private void LoadParticlesEmiter()
        {
            ParticlesEmitterContainer = GOManager.GetChildByName(Clip, "ParticlesEmitterContainer");

            // The container is optional; without it no emitter is looked up.
            if (ParticlesEmitterContainer != null)
            {
                GameObject go = GOManager.GetChildByName(ParticlesEmitterContainer, "ParticlesEmitter");
                zennerelEmiter = go.GetComponent<ZennerelEmitter>();
            }
        }

        private void PlayParticleEmiter()
        {
            if (zennerelEmiter != null)
            {
                zennerelEmiter.PlayEmitter();
            }
        }
    }
}
