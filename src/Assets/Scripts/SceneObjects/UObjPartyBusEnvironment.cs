/*
 * Sets up a party-bus scenery object: after the base setup it loads the Roadline prefab from
 * resources into a field and locks the object. Destroying it runs Destruct.
 */
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.ParticlesSystem;
using Assets.Scripts.Npc;
using Holoville.HOTween;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    public class UObjPartyBusEnvironment : UObjectBase
    {
        private GameObject roadline1;

        public override void Init(GameObject clip)
        {
            base.Init(clip);
            roadline1 = GOManager.LoadFromResources("Objects/Roadline");
            SetLocked(true);
        }

        private void OnDestroy()
        {
            Destruct();
        }
    }
}
