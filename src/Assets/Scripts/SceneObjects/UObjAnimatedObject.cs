/*
 * A purely decorative animated object. Init runs the base setup and locks it so it cannot be used,
 * and OnDestroy calls Destruct.
 */
using Assets.Scripts.Core;
using Assets.Scripts.Core.Effects;
using Assets.Scripts.Weapons;
using UnityEngine;


namespace Assets.Scripts.SceneObjects
{
    public class UObjAnimatedObject: UObjectBase
    {
        public UObjAnimatedObject()
        {
        }

        public override void Init(GameObject clip)
        {
            base.Init(clip);

            SetLocked(true);
        }

        void OnDestroy()
        {
            Destruct();
        }
    }
}
