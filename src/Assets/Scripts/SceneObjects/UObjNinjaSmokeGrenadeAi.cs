/*
 * A ninja smoke grenade that goes off as soon as it is initialized. Init builds the smoke weapon,
 * finds the particle emitter and calls Use, which hides every visual state, starts the particles
 * and runs damage through a timer. DISARM_DELAY later, Disarm clears the timers and stops the
 * particles.
 */
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.ParticlesSystem;
using Assets.Scripts.Npc;
using Assets.Scripts.Weapons;
using UnityEngine;

namespace Assets.Scripts.SceneObjects {
  public class UObjNinjaSmokeGrenadeAi : UObjectBase {
    private const int DISARM_DELAY = 200;
    private GameObject ParticlesEmitterContainer;
    private ZennerelEmitter zennerelEmiter;

    public override void Init(GameObject clip) {
      base.Init(clip);
      _weapon = new Weapon(Weapon.WeaponTypeE.ThrowGrenadeSmokeNinja, new Vector2());
      LoadParticlesEmiter();
      // Use is called here, so the grenade needs no player interaction to go off.
      Use();
    }

    public override void Use() {
      base.Use();
      Activate();
    }

    public void Activate() {
      Used.SetActive(false);
      HighLight.SetActive(false);
      Normal.SetActive(false);
      Active.SetActive(false);
      PlayParticleEmiter();
      AddTimer(5, ApplyEffectDecriseRadius);
      // Disarm's DeleteTimers also removes the ApplyEffectDecriseRadius timer, ending the smoke's
      // effect.
      AddTimer(DISARM_DELAY, Disarm, true);   
    }

    private void ApplyEffectDecriseRadius() {
      DamageController.PlayDamageInPosition(GetReyCastPosition(), _weapon);
    }

    private void Disarm() {
      Debug.Log ("UObjNinjaSmokeGrenadeAi::Disarm");
      HighLight.SetActive(false);
      Normal.SetActive(false);
      Active.SetActive(false);
      Used.SetActive(false);
      DeleteTimers();
      StopParticleEmiter ();
    }

    private void OnDestroy() {
      Destruct();
    }

    private void LoadParticlesEmiter (){
      ParticlesEmitterContainer = GOManager.GetChildByName(Clip, "ParticlesEmitterContainer");
      // A missing container leaves zennerelEmiter null; Play and Stop both check for null, so the
      // grenade then works without particles.
      if (ParticlesEmitterContainer != null) {
        zennerelEmiter =GOManager.GetChildByName(ParticlesEmitterContainer, "ParticlesEmitter").GetComponent<ZennerelEmitter>();
      }
    }

    private void PlayParticleEmiter(){
      if (zennerelEmiter != null) {
        zennerelEmiter.PlayEmitter();
      }
    }

    private void StopParticleEmiter(){
      Debug.Log ("UObjNinjaSmokeGrenadeAi::StopParticleEmiter");
      if (zennerelEmiter != null) {
        zennerelEmiter.StopEmitter ();
      }
    }

  }
}
