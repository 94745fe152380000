/*
 * Groups child spawners under one node so they fire together or one at random. Init collects the
 * active NPC, object and joint spawners among the direct children and initializes nested joints
 * recursively. ActivateSpawn reseeds Unity's random generator from the game seed, then fires
 * either every collected child or one random child of each kind. Editor gizmo lines show the
 * grouping.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Npc;
using UnityEngine;

using Random = UnityEngine.Random;

namespace Assets.Scripts.Controllers.Npc
{
    [ExecuteInEditMode]
    public class SpawnerJoint : MonoBehaviour
    {
        /// <summary>
        /// EveryChild fires all collected children; OneRandom fires at most one NPC spawner, one
        /// object spawner and one joint.
        /// </summary>
        public enum SpwanTypeE
        {
            EveryChild,
            OneRandom,
        };

        public SpawnerJoint.SpwanTypeE SpawnType;
        public bool SpawnOnAwake;
        public bool DrawGizmos = true;
        /// <summary>
        /// Set by Init; ActivateSpawn calls Init first only while this is false.
        /// </summary>
        private bool _isInited;

        private List<SpawnerNpc> _npcSpawnersList = new List<SpawnerNpc>();

        private List<SpawnerObject> _objectSpawnersList = new List<SpawnerObject>();

        private List<SpawnerJoint> _jointSpawnersList = new List<SpawnerJoint>();

        public void Init()
        {
            _jointSpawnersList.Clear();
            _objectSpawnersList.Clear();
            _npcSpawnersList.Clear();

            // Iterating a Transform yields direct children only; a child carrying several spawner
            // components lands in each matching list, and inactive or disabled ones are skipped.
            foreach (Transform child in transform)
            {
                var jointChild = child.GetComponent<SpawnerJoint>();
                var objectChild = child.GetComponent<SpawnerObject>();
                var npcChild = child.GetComponent<SpawnerNpc>();

                if (jointChild != null && jointChild.isActiveAndEnabled)
                {
                    _jointSpawnersList.Add(jointChild);
                }

                if (objectChild != null && objectChild.isActiveAndEnabled)
                {
                    _objectSpawnersList.Add(objectChild);
                }

                if (npcChild != null && npcChild.isActiveAndEnabled)
                {
                    _npcSpawnersList.Add(npcChild);
                }
            }
            
            _jointSpawnersList.ForEach(e=>e.Init());

            _isInited = true;
        }

        void OnDrawGizmos ()
        {
            if (DrawGizmos)
            {
                Gizmos.color = new Color(1f, 0f, 1f);
                // Draws magenta lines from each direct child at z 0 to the joint at z 1, reading
                // the hierarchy directly so it also works before Init.
                foreach (Transform child in transform)
                {
                    Gizmos.DrawLine(new Vector3(child.position.x, child.position.y, 0f),
                        new Vector3(transform.position.x, transform.position.y, 1f));
                }
            }
        }

        public void ActivateSpawn()
        {
            if (!_isInited)
                Init();

            // Reseeding on every call makes the random picks repeat for the same game seed.
            Random.seed = GameController.Instance.GetCurrentGameSeed();

            if (SpawnType == SpwanTypeE.EveryChild)
            {
                _npcSpawnersList.ForEach(e=>e.ActivateSpawn());
                _objectSpawnersList.ForEach(e=>e.ActivateSpawnCycle());
                _jointSpawnersList.ForEach(e=>e.ActivateSpawn());
            }
            else
            {
                if (_npcSpawnersList.Count > 0)
                {
                    // Integer Random.Range excludes its upper bound, so with 3 NPC children it
                    // returns 0, 1 or 2, always a valid index.
                    var random = Random.Range(0, _npcSpawnersList.Count);
                    _npcSpawnersList[random].ActivateSpawn();
                }

                if (_objectSpawnersList.Count > 0)
                {
                    var random = Random.Range(0, _objectSpawnersList.Count);
                    _objectSpawnersList[random].ActivateSpawnCycle();
                }

                if (_jointSpawnersList.Count > 0)
                {
                    var random = Random.Range(0, _jointSpawnersList.Count);
                    _jointSpawnersList[random].ActivateSpawn();   
                }
            }
        }

        /// <summary>
        /// Only empties the lists; _isInited stays true, so a later ActivateSpawn fires nothing
        /// until Init runs again.
        /// </summary>
        public void Destruct()
        {
            _npcSpawnersList.Clear();
            _objectSpawnersList.Clear();
            _jointSpawnersList.Clear();
        }
    }
}
