using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    /// <summary>
    /// The pizza that the Pizza item puts down. Like UObjPoisonInjectionAi, which its item also
    /// puts down, it uses itself 10 after Init. What its use does beyond that no sibling shows, so
    /// the use is the base's alone: it is counted and the object is used up.
    /// </summary>
    public class UObjSummonerAi : UObjectBase
    {
        public override void Init(GameObject clip)
        {
            base.Init(clip);

            AddTimer(10, Use, true);
        }

        private void OnDestroy()
        {
            Destruct();
        }
    }
}
