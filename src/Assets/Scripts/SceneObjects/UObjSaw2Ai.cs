using Assets.Scripts.Weapons;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    /// <summary>
    /// Second saw trap. Works as UObjTorture, with the Saw weapon that its name asks for: use kills a single
    /// victim within radius 8 (never the player) and marks it as a special death, then stays Used;
    /// with no victim it resets.
    /// </summary>
    public class UObjSaw2Ai : UObjTorture
    {
        public override void Init(GameObject clip)
        {
            base.Init(clip);
            _weapon.WeaponType = Weapon.WeaponTypeE.Saw;
        }
    }
}
