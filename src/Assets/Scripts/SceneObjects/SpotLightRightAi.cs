using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    /// <summary>
    /// Spotlight turned right. Works as UObjAnimatedObject: a decorative prop, locked so it can never be used.
    /// </summary>
    public class SpotLightRightAi : UObjectBase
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
