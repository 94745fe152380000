using Assets.Scripts.Weapons;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    /// <summary>
    /// Tree trap. Works as UObjLogsAi, with the TreeFall weapon that its name asks for: use fells
    /// it when a victim is available; the blow lands on the Active animation's event, and when the
    /// animation ends the fallen tree blocks the path nodes under it.
    /// </summary>
    public class UObjTreeAi : UObjLogsAi
    {
        public override void Init(GameObject clip)
        {
            base.Init(clip);
            _weapon.WeaponType = Weapon.WeaponTypeE.TreeFall;
        }
    }
}
