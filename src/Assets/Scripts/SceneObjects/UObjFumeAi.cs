using System.Collections.Generic;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.ParticlesSystem;
using Assets.Scripts.Npc;
using Assets.Scripts.Weapons;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    /// <summary>
    /// Fumes. Works as UObjAcidSmokeTrapAi: it arms itself on Init, shows the explosion timer
    /// sign and its smoke, damages once after 50 + STANDART_DELAY + 5, sparing NPCs whose name
    /// contains "Ozk", and goes inert after DISARM_DELAY.
    /// </summary>
    public class UObjFumeAi : UObjectBase
    {
        private const int DISARM_DELAY = 1000;

        private GameObject ParticlesEmitterContainer;
        private ZennerelEmitter zennerelEmiter;

        public override void Init(GameObject clip)
        {
            base.Init(clip);

            _weapon = new Weapon(Weapon.WeaponTypeE.AcidSmoke);
            _weapon.Radius = 65;

            LoadParticlesEmiter();

            Use();
        }

        public override void Use()
        {
            base.Use();
            SetLocked(true);

            AddOzkToMaskId();

            Activate();
        }

        public void Activate()
        {
            Used.SetActive(false);
            HighLight.SetActive(false);
            Normal.SetActive(false);
            Active.SetActive(true);

            ShowForcedUObjTypeAnimation(UObjTypeAnimationE.UObjExplosionTimerSign.ToString());

            PlayParticleEmiter();

            AddTimer(50, () =>
            {
                AddTimer(STANDART_DELAY, () =>
                {
                    AddTimer(5, InflictDamage, false);
                });
            });
            AddTimer(DISARM_DELAY, Disarm);
        }

        private void InflictDamage()
        {
            DamageController.PlayDamageInPosition(GetRaycastPosition(), _weapon);
        }

        private void AddOzkToMaskId()
        {
            List<NpcBase> npcsList = NpcController.GetNpcListByNamePart("Ozk");

            npcsList.ForEach(npc => _weapon.MaskId.Add(npc.GetNpcCompsData().Clip.GetInstanceID()));
        }

        private void Disarm()
        {
            HighLight.SetActive(false);
            Normal.SetActive(false);
            Active.SetActive(false);
            Used.SetActive(false);

            DeleteTimers();
            StopParticleEmiter();
            HideForcedUObjTypeAnimation();
        }

        private void OnDestroy()
        {
            Destruct();
            GOManager.Destroy(ParticlesEmitterContainer);
            zennerelEmiter = null;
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

        private void StopParticleEmiter()
        {
            if (zennerelEmiter != null)
            {
                zennerelEmiter.StopEmitter();
            }
        }
    }
}
