using Assets.Scripts.Weapons;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    /// <summary>
    /// Chainsaw that the WoodmanSaw item puts down. Works as UObjNinjaSmokeGrenadeAi, with the Saw
    /// weapon that its name asks for (a blade's reach and a single target): it fires itself from
    /// Init, plays its particles, applies its blow once 5 ticks on and stops its particles at
    /// DISARM_DELAY.
    /// </summary>
    public class UObjWoodmanSawAi : UObjNinjaSmokeGrenadeAi
    {
        public override void Init(GameObject clip)
        {
            base.Init(clip);
            _weapon.WeaponType = Weapon.WeaponTypeE.Saw;
            _weapon.Radius = Weapon.MeleeRadius;
            _weapon.SingleTarget = true;
        }
    }
}
