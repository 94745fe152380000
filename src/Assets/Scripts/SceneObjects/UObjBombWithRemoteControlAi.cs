/*
 * A remote bomb that goes off on its own after STANDART_DELAY. Init builds a bomb explosion weapon
 * with radius 30, sets the mask and kill score, and shows Normal. It also starts a beep placed at
 * the clip, sets controlledRemotely, loads the optional emitter and shows the timer sign. Use
 * leads to Explosion, which switches to the Used visual and stops the beep. Explosion then deals
 * bomb damage at the clip position, fires the "bomb" trigger and deals a second, group stunning
 * pass with radius 50, and starts the particles.
 */
using Assets.Scripts.Controllers.Game.TriggerController;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Core.ParticlesSystem;
using Assets.Scripts.Npc;
using UnityEngine;
using Assets.Scripts.Weapons;
using Assets.Scripts.Controllers.Audio;


namespace Assets.Scripts.SceneObjects
{
    public class UObjBombWithRemoteControlAi : UObjectBase
    {
        GameObject ParticlesEmitterContainer;
        ZennerelEmitter zennerelEmiter;
        
        public UObjBombWithRemoteControlAi()
        {

        }

        public override void Init(GameObject clip)
        {
            base.Init(clip);

            _weapon = new Weapon(Weapon.WeaponTypeE.BombExplosion);
            _weapon.Radius = 30;

            //инициализируем маску, всех, кроме майка
            SearchMask = 6656;

            SetScoreOnKill(30, Lang.Transl("bomb explosion"));

            Normal.SetActive(true);

            // The beep started here is stopped in Explosion.
            AudioController.Instance.PlayAudio(AudioController.Instance.S_BOMB_BEEP, AudioController.ChannelTypeE.Effects, true);
            AudioController.Instance.SetSoundProps(AudioController.Instance.S_BOMB_BEEP, Clip.transform.position, 100, 50, Clip);

            controlledRemotely = true;

            LoadParticlesEmiter();

            ShowForcedUObjTypeAnimation(UObjTypeAnimationE.UObjExplosionTimerSign.ToString());

            // Use is called by this timer, so no player action is needed.
            AddTimer(STANDART_DELAY, Use);
        }

        public override void Use()
        {
            base.Use();

            Explosion();
        }

        public void Explosion()
        {
            //переключаем визуал на сработавшую ловушку
            Used.SetActive(true);
            HighLight.SetActive(false);
            Normal.SetActive(false);
            Active.SetActive(false);

            AudioController.Instance.StopAudio(AudioController.Instance.S_BOMB_BEEP);

            // Damage is centred on the clip's position, not on GetRaycastPosition as in the other
            // traps.
            DamageController.PlayDamageInPosition(Clip.transform.position, _weapon);

            // The trigger listener runs after the bomb damage and before the stun pass.
            TriggerController.Instance.ProcessTriggerListener("bomb", string.Empty, 1);

            // _weapon is replaced here, so after one explosion the field holds the stun weapon.
            // Another call to Explosion would deal two stun passes.
            _weapon = new Weapon(Weapon.WeaponTypeE.GroupStunning);
            _weapon.Radius = 50;
            // The stun pass gets empty sound entries and so carries no sound of its own.
            _weapon.SoundString = new[] { string.Empty, string.Empty };
            DamageController.PlayDamageInPosition(Clip.transform.position, _weapon);
            HideForcedUObjTypeAnimation();

            // The particles play last and are skipped when no emitter was found.
            PlayParticleEmiter();
        }

        void OnDestroy()
        {
            Destruct();
        }

        private void LoadParticlesEmiter()
        {
            ParticlesEmitterContainer = GOManager.GetChildByName(Clip, "ParticlesEmitterContainer");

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
