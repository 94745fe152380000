/*
 * Runs a tornado that appears on its own after a random delay. Use shows the Active child, starts
 * the looping tornado ambience, begins timed sharknado spawns and sweeps the object right and then
 * further left. When the second sweep ends, Disabe hides the tornado, stops the sound and deletes
 * the timers, which ends the spawning.
 */
using UnityEngine;
using System;
using Assets.Scripts.Npc;
using Assets.Scripts.Controllers.Npc;
using Holoville.HOTween;
using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Core.GameObjectManager;

namespace Assets.Scripts.SceneObjects
{
    public class UObjTornadoAi : UObjectBase
    {
        private GameObject particlesEmitter;
        private Vector3 defaultPosition;
        private GameObject sharknadoSpawnerGO;
        private SpawnerObject sharknadoSpawner;

        public UObjTornadoAi()
            : base()
        {
        }

        public override void Init(GameObject clip)
        {
            base.Init(clip);
            // The spawner child is looked up once; SpawnSharknado moves it and starts its spawn
            // cycle.
            sharknadoSpawnerGO = GOManager.GetChildByName(Clip, "SharknadoSpawner");
            sharknadoSpawner = sharknadoSpawnerGO.GetComponent<SpawnerObject>();

            Normal.SetActive(false);

            // Random.Range with ints excludes its upper bound, so the tornado starts 1800 to 1999
            // timer units after Init.
            AddTimer(UnityEngine.Random.Range(1800, 2000), Use, true);
        }

        public override void Use()
        {
            Normal.SetActive(false);
            Active.SetActive(true);

            AudioController.Instance.PlayAudio(AudioController.Instance.A_TORNADO, AudioController.ChannelTypeE.Ambients, true);

            // Spawning starts before the sweep, and its timer stops only when Disabe deletes the
            // timers.
            StartSharknado();
            MoveTo();
        }


        void OnDestroy()
        {

            Destruct();
        }

        private void MoveTo()
        {
            // The moves are relative: 500 units right in 10 seconds, then 1000 left in 10 more,
            // ending 500 left of the start.
            HOTween.To(transform, 10f, new TweenParms().Prop("localPosition", new Vector3(500f, 0, 0), true)
                .Ease(EaseType.Linear)
                .OnComplete(MoveFro));

        }

        private void MoveFro()
        {
            HOTween.To(transform, 10f, new TweenParms().Prop("localPosition", new Vector3(-1000f, 0, 0), true)
                .Ease(EaseType.Linear)
                .OnComplete(Disabe));
        }

        private void Disabe()
        {
            Active.SetActive(false);

            AudioController.Instance.StopAudio(AudioController.Instance.A_TORNADO);

            // Removes the SpawnSharknado timer, so spawns last only as long as the sweep.
            DeleteTimers();
        }

        private void StartSharknado()
        {
            AddTimer(70, SpawnSharknado);
        }

        private void SpawnSharknado()
        {
            // The int overload gives offsets from -50 to 49.
            float x = UnityEngine.Random.Range(-50, 50);
            float y = UnityEngine.Random.Range(-50, 50);

            float sharknadoX = sharknadoSpawnerGO.transform.localPosition.x;
            float sharknadoY = sharknadoSpawnerGO.transform.localPosition.y;

            // No spawn happens while the spawner's world x is below 60.
            if (sharknadoSpawnerGO.transform.position.x < 60)
            {
                return;
            }

            // The spawner is shifted by the random offsets from its current local coordinates
            // before the cycle starts.
            GOManager.SetX(sharknadoSpawnerGO, sharknadoX + x);
            GOManager.SetY(sharknadoSpawnerGO, sharknadoY + y);

            sharknadoSpawner.ActivateSpawnCycle();

            // Only the vertical offset is undone after the spawn.
            GOManager.SetY(sharknadoSpawnerGO, sharknadoY);
        }
    }
}
