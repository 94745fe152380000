using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    /// <summary>
    /// Green light. Works as UObjAnimatedObject: a decorative prop, locked so it can never be used.
    /// </summary>
    public class UObjGreenLight : UObjectBase
    {
        public override void Init(GameObject clip)
        {
            base.Init(clip);

            SetLocked(true);
        }

        private void OnDestroy()
        {
            Destruct();
        }
    }
}
