using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.ParticlesSystem;
using Assets.Scripts.Weapons;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    /// <summary>
    /// Chainsaw that the WoodmanSaw item puts down. Works as UObjNinjaSmokeGrenadeAi, with the Saw
    /// weapon that its name asks for: it fires itself from Init, plays its particles and applies
    /// its blow every 5 until DISARM_DELAY.
    /// </summary>
    public class UObjWoodmanSawAi : UObjectBase
    {
        private const int DISARM_DELAY = 200;
        private GameObject ParticlesEmitterContainer;
        private ZennerelEmitter zennerelEmiter;

        public override void Init(GameObject clip)
        {
            base.Init(clip);
            _weapon = new Weapon(Weapon.WeaponTypeE.Saw, new Vector2());
            LoadParticlesEmiter();
            Use();
        }

        public override void Use()
        {
            base.Use();
            Activate();
        }

        public void Activate()
        {
            Used.SetActive(false);
            HighLight.SetActive(false);
            Normal.SetActive(false);
            Active.SetActive(false);
            PlayParticleEmiter();
            AddTimer(5, ApplyEffectDecriseRadius);
            AddTimer(DISARM_DELAY, Disarm, true);
        }

        private void ApplyEffectDecriseRadius()
        {
            DamageController.PlayDamageInPosition(GetReyCastPosition(), _weapon);
        }

        private void Disarm()
        {
            HighLight.SetActive(false);
            Normal.SetActive(false);
            Active.SetActive(false);
            Used.SetActive(false);
            DeleteTimers();
            StopParticleEmiter();
        }

        private void OnDestroy()
        {
            Destruct();
        }

        private void LoadParticlesEmiter()
        {
            ParticlesEmitterContainer = GOManager.GetChildByName(Clip, "ParticlesEmitterContainer");
            if (ParticlesEmitterContainer != null)
            {
                zennerelEmiter = GOManager.GetChildByName(ParticlesEmitterContainer, "ParticlesEmitter").GetComponent<ZennerelEmitter>();
            }
        }

        private void PlayParticleEmiter()
        {
            if (zennerelEmiter != null)
            {
                zennerelEmiter.PlayEmitter();
            }
        }

        private void StopParticleEmiter()
        {
            if (zennerelEmiter != null)
            {
                zennerelEmiter.StopEmitter();
            }
        }
    }
}
