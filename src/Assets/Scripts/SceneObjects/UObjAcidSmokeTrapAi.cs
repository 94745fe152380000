/*
 * An acid smoke trap that goes off on its own as soon as it is initialised. Init builds an acid
 * smoke weapon with radius 65, looks up an optional particle emitter under the clip and then calls
 * Use. Use locks the object, adds every NPC whose name contains "Ozk" to the weapon's mask and
 * calls Activate. Activate shows the Active visual and the timer sign, starts the particles and
 * starts two timers from the same moment: a nested chain that ends in InflictDamage, and Disarm
 * after DISARM_DELAY. Disarm hides all visuals, calls DeleteTimers, stops the particles and hides
 * the sign.
 */
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Core.ParticlesSystem;
using Assets.Scripts.Npc;
using Assets.Scripts.Weapons;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    public class UObjAcidSmokeTrapAi : UObjectBase
    {
        /// <summary>
        /// Counted from Activate, in the same units AddTimer takes for the 50 and 5 used there.
        /// </summary>
        const int DISARM_DELAY = 1000;

        /// <summary>
        /// Set only when the clip has a child with this name; it is also destroyed in OnDestroy.
        /// </summary>
        GameObject ParticlesEmitterContainer;
        /// <summary>
        /// Stays null when the container is missing, and the play and stop helpers then do nothing.
        /// </summary>
        ZennerelEmitter zennerelEmiter;
        
        public UObjAcidSmokeTrapAi()
        {
        }

        public override void Init(GameObject clip)
        {
            base.Init(clip);

            // The weapon must exist before Use runs, because AddOzkToMaskId adds ids to its
            // MaskId.
            _weapon = new Weapon(Weapon.WeaponTypeE.AcidSmoke);
            _weapon.Radius = 65;

            LoadParticlesEmiter();
            
            // No player action is needed, because the trap activates itself during Init.
            Use();
        }

        public override void Use()
        {
            base.Use();
            SetLocked(true); //залочиваем при юзании

            // The mask is filled before the damage chain starts, so the ids are already in place
            // by the first hit.
            AddOzkToMaskId();

            Activate();
        }

        public void Activate()
        {
            Used.SetActive(false);
            HighLight.SetActive(false);
            Normal.SetActive(false);
            Active.SetActive(true);
            
            ShowForcedUObjTypeAnimation(UObjectBase.UObjTypeAnimationE.UObjExplosionTimerSign.ToString());

            PlayParticleEmiter();

            // The first InflictDamage comes no earlier than 50 + STANDART_DELAY + 5 after
            // Activate, because each inner timer is added only when the outer one fires.
            AddTimer(50, () =>
            {
                AddTimer(STANDART_DELAY, () => 
                {
                    AddTimer(5, InflictDamage, false);
                });
            });
            // This timer does not wait for the damage chain; both count from Activate.
            AddTimer(DISARM_DELAY, Disarm);
        }

        void InflictDamage()
        {
            DamageController.PlayDamageInPosition(GetRaycastPosition(), _weapon);
        }

        void AddOzkToMaskId()
        {
            List<NpcBase> npcsList = NpcController.GetNpcListByNamePart("Ozk");

            // Each NPC is added by the instance id of its clip GameObject. An empty list leaves
            // the mask unchanged.
            npcsList.ForEach(npc => _weapon.MaskId.Add(npc.GetNpcCompsData().Clip.GetInstanceID()));
        }

        void Disarm()
        {   
            HighLight.SetActive(false);
            Normal.SetActive(false);
            Active.SetActive(false);
            Used.SetActive(false);
            
            // Timers are deleted before the emitter stops and the sign is hidden.
            DeleteTimers();
            StopParticleEmiter();
            HideForcedUObjTypeAnimation();
        }

        void OnDestroy()
        {
            Destruct();
            // The container lives under the clip, so it is destroyed here together with the
            // object.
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
