using Assets.Scripts.Weapons;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    /// <summary>
    /// Place to hide a body (UObjectsController keeps these in its HideBodyList and shows their
    /// trash sign while the player carries a body). Works as UObjKillAndHideBodyAi, with the
    /// HideBody weapon that takes only uncovered dead bodies: use hides the body at the object's
    /// own position with the box-cover sound; with no body the sprites revert.
    /// </summary>
    public class UObjHideBodyAi : UObjKillAndHideBodyAi
    {
        public override void Init(GameObject clip)
        {
            base.Init(clip);
            _weapon.WeaponType = Weapon.WeaponTypeE.HideBody;
        }
    }
}
