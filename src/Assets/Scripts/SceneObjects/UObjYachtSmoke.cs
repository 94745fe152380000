using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.ParticlesSystem;
using Assets.Scripts.Weapons;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    /// <summary>
    /// Smoke of the sinking yacht. Works as UObjNinjaSmokeGrenadeAi (its smoke and blow every 5
    /// until DISARM_DELAY), started by ActivateTrap from the yacht's SinkingController instead of
    /// from Init; until then it is deactivated, as the UObjOutsideVehicle* objects are, so the
    /// player never uses it.
    /// </summary>
    public class UObjYachtSmoke : UObjectBase
    {
        private const int DISARM_DELAY = 200;
        private GameObject ParticlesEmitterContainer;
        private ZennerelEmitter zennerelEmiter;

        public override void Init(GameObject clip)
        {
            base.Init(clip);
            _weapon = new Weapon(Weapon.WeaponTypeE.ThrowGrenadeSmokeNinja, new Vector2());
            LoadParticlesEmiter();
            Deactivate();
        }

        /// <summary>
        /// Called by the sinking yacht's controller.
        /// </summary>
        public void ActivateTrap()
        {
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
