using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    /// <summary>
    /// Hologram. Works as UObjAnimatedObject: a decorative prop, locked so it can never be used.
    /// </summary>
    public class UObjHologramAi : UObjectBase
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
