/*
 * A barrel the player pushes over to release a bear. Init finds the particle emitter, the NPC
 * spawner and the animator under the Active child, shows Normal and sets the translated status
 * text. Use swaps Normal for Active and sets a completion handler. When the Active animation ends,
 * the handler requests an A* rescan, enables and plays the particles, and spawns the bear after
 * DELAY.
 */
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Core.ParticlesSystem;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    public class UObjBarrelBearAi : UObjectBase
    {
        /// <summary>
        /// The gap between the particles starting and the bear appearing.
        /// </summary>
        const int DELAY = 100;

        public UObjBarrelBearAi()
        {         

        }

        ZennerelEmitter _particlesEmitter;
        tk2dSpriteAnimator _activeAnim;
        SpawnerNpc _spawnerBear;

        public override void Init(GameObject clip)
        {
            base.Init(clip);
            SetUObjTypeAnimation(UObjTypeAnimationE.UObjTargetSign.ToString());

            _particlesEmitter = GOManager.GetChildByName(Active, "Emitter").GetComponent<ZennerelEmitter>();
            _spawnerBear = GOManager.GetChildByName(Active, "Spawner").GetComponent<SpawnerNpc>();
            _activeAnim = Active.GetComponent<tk2dSpriteAnimator>();

            Normal.SetActive(true);
            StatusBarText = Lang.Transl("push barrel");
        }

        public override void Use()
        {   
            base.Use();

            Normal.SetActive(false);
            Active.SetActive(true);

            // The handler is assigned on every Use and replaces any earlier one, so only one
            // handler runs.
            _activeAnim.AnimationCompleted = (a, b) =>
            {
                // The rescan is requested only after the push animation has finished.
                TargetController.NeedRescanAstar();
                _particlesEmitter.gameObject.SetActive(true);
                _particlesEmitter.PlayEmitter();

                AddTimer(DELAY, SpawnBear);
            };
        }

        private void SpawnBear()
        {
            _spawnerBear.ActivateSpawn();
        }

        void OnDestroy()
        {
            Destruct();
        }
    }
}
