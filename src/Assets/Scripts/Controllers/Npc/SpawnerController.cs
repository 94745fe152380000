/*
 * Keeps one shared registry of the level's spawners in separate lists for NPC, object, target,
 * joint and vehicle spawners, and drives them as a group. Init finds the Spawners container under
 * AssetRoot/Level and fills the lists from its descendants. The Create methods instantiate spawner
 * prefabs and register them through AddToSpawnerList. The Launch methods fire spawners whose
 * on-awake flags are set, or fire spawners by GameObject name, and Destruct or
 * ClearWorkshopSpawners tear the lists down. Every static member works on the single _instance, so
 * Init must run before any Refresh call that reads the container.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Controllers.UObjects;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Npc;
using Assets.Scripts.Workshop;
using Assets.Scripts.Workshop.LevelManagement;
using UnityEngine;
using Object = UnityEngine.Object;


namespace Assets.Scripts.Controllers.Npc
{
    public class SpawnerController
    {
        /// <summary>
        /// Lists the spawner kinds, matching the five registry lists below.
        /// </summary>
        public enum SpawnerTypeE
        {
            Npc,
            Uobject,
            Target,
            Joint,
            Vechicle
        }

        /// <summary>
        /// Root whose descendants RefreshSpawnList and RefreshSpawnJointList scan; it stays null
        /// until Init assigns it.
        /// </summary>
        private GameObject _spawnerContainer;

        /// <summary>
        /// Each list holds one kind of spawner; the Refresh methods replace a list outright, while
        /// AddToSpawnerList and RemoveFromSpawnerList edit it in place.
        /// </summary>
        private List<SpawnerNpc> _npcSpawnersNpcList = new List<SpawnerNpc>();

        private List<SpawnerObject> _npcSpawnersObjectsList = new List<SpawnerObject>();

        private List<SpawnerTarget> _npcSpawnersTargetsList = new List<SpawnerTarget>();

        private List<SpawnerJoint> _npcSpawnJointList = new List<SpawnerJoint>();

        private List<SpawnerNpcVehicle> _npcVehicleSpawnerList = new List<SpawnerNpcVehicle>();

        /// <summary>
        /// Built once when the type is initialized; the static methods all act on this instance
        /// instead of taking one as an argument.
        /// </summary>
        private static readonly SpawnerController _instance = new SpawnerController();

        public static SpawnerController Instance
        {
            get { return _instance; }
        }

        public static void Init()
        {
            var assetRoot = GameObject.Find("AssetRoot");
            var levelGo = assetRoot.GetChildByName("Level");
            _instance._spawnerContainer = levelGo.GetChildByName("Spawners");

            // Both refresh calls read _spawnerContainer, so they must come after it is assigned
            // above.
            RefreshSpawnList();
            RefreshSpawnJointList();
        }

        /// <summary>
        /// Loads the object spawner prefab, parents it under the UObjects container, copies the
        /// saved data onto it and registers it.
        /// </summary>
        public static void CreateUObjectSpawner(UObjectSpawnerData data)
        {
            var spawnerObject =
                GOManager.LoadFromResources("Spawners/UobjSpawner", null).GetComponent<SpawnerObject>();

            GOManager.SetParent(GameController.Instance.UObjectsContainer, spawnerObject.gameObject, true);

            SpawnerConverterController.ApplyUobjectSpawnerData(data, spawnerObject);

            AddToSpawnerList(spawnerObject);
        }

        public static SpawnerNpc CreateNpcSpawner(NpcSpawnerData data)
        {
            var spawnerNpc =
                GOManager.LoadFromResources("Spawners/BaseNpcSpawner", null).GetComponent<SpawnerNpc>();

            GOManager.SetParent(GameController.Instance.NpcContainer, spawnerNpc.gameObject, true);

            // The data object is stored on the spawner before the converter applies it, so
            // GetSpawnerData later returns this same instance.
            spawnerNpc.SetSpawnerData(data);

            SpawnerConverterController.ApplyNpcSpawnerData(data, spawnerNpc);

            AddToSpawnerList(spawnerNpc);

            return spawnerNpc;
        }

        /// <summary>
        /// Builds and parents the hellhound spawner like other NPC spawners but adds it to no list,
        /// so callers that need it launched here must register it themselves.
        /// </summary>
        public static SpawnerNpc CreateHellhoundSpawner()
        {
            var spawnerNpc =
                GOManager.LoadFromResources("Spawners/HellhoundSpawner", null).GetComponent<SpawnerNpc>();

            GOManager.SetParent(GameController.Instance.NpcContainer, spawnerNpc.gameObject, true);

            return spawnerNpc;
        }

        public static void AddToSpawnerList(object spawner)
        {
            // Dispatches on the runtime type to the first matching list; vehicle spawners and any
            // other type match no branch and are ignored, and adding the same spawner twice stores
            // it twice.
            if (spawner == null) return;

            if (spawner is SpawnerNpc)
                _instance._npcSpawnersNpcList.Add((SpawnerNpc) spawner);
            else if (spawner is SpawnerObject)
                _instance._npcSpawnersObjectsList.Add((SpawnerObject) spawner);
            else if (spawner is SpawnerTarget)
                _instance._npcSpawnersTargetsList.Add((SpawnerTarget) spawner);
            else if (spawner is SpawnerJoint)
                _instance._npcSpawnJointList.Add((SpawnerJoint) spawner);

        }


        public static void RemoveFromSpawnerList(object spawner)
        {
            // List.Remove drops only the first occurrence, and a spawner missing from its list is
            // passed over without error.
            if (spawner == null) return;

            if (spawner is SpawnerNpc)
                _instance._npcSpawnersNpcList.Remove((SpawnerNpc) spawner);
            else if (spawner is SpawnerObject)
                _instance._npcSpawnersObjectsList.Remove((SpawnerObject) spawner);
            else if (spawner is SpawnerTarget)
                _instance._npcSpawnersTargetsList.Remove((SpawnerTarget) spawner);
            else if (spawner is SpawnerJoint)
                _instance._npcSpawnJointList.Remove((SpawnerJoint) spawner);
        }

        public static void LaunchAllJoints()
        {
            foreach (var spawnerJoint in _instance._npcSpawnJointList)
            {
                // Only joints flagged SpawnOnAwake fire, in list order.
                if (spawnerJoint.SpawnOnAwake)
                    spawnerJoint.ActivateSpawn();
            }
        }

        /// <summary>Whether the level has a spawner of that name, which LaunchCustomSpawner launches.</summary>
        public bool HasCustomSpawner(string label)
        {
            // Compares GameObject names, which SpawnerNpc.SetLabel sets, across the NPC, object
            // and vehicle lists; joints and targets are never matched.
            return _instance._npcSpawnersNpcList.Any(s => s.name == label) ||
                   _instance._npcSpawnersObjectsList.Any(s => s.name == label) ||
                   _instance._npcVehicleSpawnerList.Any(s => s.name == label);
        }

        public void LaunchCustomSpawner(string label)
        {
            // Every spawner whose GameObject name equals label fires, so two spawners sharing a
            // name both spawn; object spawners run with an empty tag here, unlike
            // LauncObjectSpawners, which passes the name.
            foreach (var spawnerNpc in _instance._npcSpawnersNpcList)
            {
                if (spawnerNpc.name == label)
                    spawnerNpc.ActivateSpawn();
            }
            foreach (var spawnerObject in _instance._npcSpawnersObjectsList)
            {
                if (spawnerObject.name == label)
                    spawnerObject.ActivateSpawnCycle();
            }
            foreach (var vehicle in _instance._npcVehicleSpawnerList)
            {
                if (vehicle.name == label)
                    vehicle.CreateNpcVehicle();
            }
        }

        public static void RefreshSpawnList()
        {
            // GetComponentsInChildren searches all descendants and by default skips inactive
            // objects; spawners registered earlier through AddToSpawnerList survive this only if
            // they also sit under the container, and the target list is left unchanged.
            _instance._npcSpawnersNpcList = _instance._spawnerContainer.GetComponentsInChildren<SpawnerNpc>().ToList();
            _instance._npcSpawnersObjectsList = _instance._spawnerContainer.GetComponentsInChildren<SpawnerObject>().ToList();
            _instance._npcVehicleSpawnerList = _instance._spawnerContainer.GetComponentsInChildren<SpawnerNpcVehicle>().ToList();

            Debug.Log("_instance._npcVehicleSpawnerList: " + _instance._npcVehicleSpawnerList.Count);
        }

        public static void RefreshSpawnJointList()
        {
            _instance._npcSpawnJointList = _instance._spawnerContainer.GetComponentsInChildren<SpawnerJoint>().ToList();
            // Nested joints are in this list too, and each is also initialized again through its
            // parent's Init.
            _instance._npcSpawnJointList.ForEach(e=>e.Init());
        }

        /// <summary>
        /// Runs every object spawner once, tagged with its own name, collects the Clip object of
        /// each created item, then destroys all object spawners and empties the list, so a second
        /// call returns an empty list until the list is filled again.
        /// </summary>
        public List<GameObject> WorkshopGenerateUobjects()
        {
            var returnList = new List<GameObject>();
            if (_instance._npcSpawnersObjectsList != null && _instance._npcSpawnersObjectsList.Count > 0)
            {
                for (int i = 0; i < _instance._npcSpawnersObjectsList.Count; i++)
                {
                    var so = _instance._npcSpawnersObjectsList[i];
                    var createdObjList = so.ActivateSpawnCycle(so.name);
                    if (createdObjList != null)
                    {
                        createdObjList.ForEach(e => returnList.Add(e.Clip));
                    }
                }
                _instance._npcSpawnersObjectsList.ForEach(e=>e.Destruct());
                _instance._npcSpawnersObjectsList.Clear();   
            }
            return returnList;
        }

        public void LaunchAllAutoSpawn()
        {
            // Order is objects, NPCs, joints, then vehicles, after which NpcController is sent the
            // character count.
            LauncObjectSpawners();
            LaunchNpcSpawners();
            LaunchJointSpawners();
            LaunchVechilesSpawners();

            NpcController.SendMaxAvailableCharacterCountToNameIt();
        }

        public static void LauncObjectSpawners()
        {
            if (_instance._npcSpawnersObjectsList != null && _instance._npcSpawnersObjectsList.Count > 0)
            {
                foreach (var spawnerObject in _instance._npcSpawnersObjectsList)
                {
                    if (spawnerObject.RespawnOnAwake)
                    {
                        // The spawner's GameObject name is passed as the tag for the created
                        // objects.
                        spawnerObject.ActivateSpawnCycle(spawnerObject.name);
                    }
                }
            }
        }
        public static void LaunchNpcSpawners()
        {
            if (_instance._npcSpawnersNpcList != null && _instance._npcSpawnersNpcList.Count > 0)
            {
                foreach (var spawnerNpc in _instance._npcSpawnersNpcList)
                {
                    if (spawnerNpc.RespawnOnAwake)
                    {
                        spawnerNpc.ActivateSpawn();
                    }
                }
            }
        }
        public static void LaunchJointSpawners()
        {
            if (_instance._npcSpawnJointList != null &&
                _instance._npcSpawnJointList.Count > 0)
            {
                foreach (var spawnerJoint in _instance._npcSpawnJointList)
                {
                    if (spawnerJoint.SpawnOnAwake)
                        spawnerJoint.ActivateSpawn();
                }
            }
        }
        /// <summary>
        /// Vehicle spawners have no on-awake flag, so each call creates one vehicle per registered
        /// spawner.
        /// </summary>
        public static void LaunchVechilesSpawners()
        {
            Debug.Log("_npcVehicleSpawnerList.Count: " + _instance._npcVehicleSpawnerList.Count);
            if (_instance._npcVehicleSpawnerList != null &&
                _instance._npcVehicleSpawnerList.Count > 0)
            {
                foreach (var vehicle in _instance._npcVehicleSpawnerList)
                {
                    vehicle.CreateNpcVehicle();
                }
            }
        }

        /// <summary>
        /// Object spawners are destroyed, joints and targets get their own Destruct, and the NPC
        /// list is only emptied while its spawner objects stay in the scene.
        /// </summary>
        public static void ClearWorkshopSpawners()
        {
            _instance._npcSpawnersObjectsList.ForEach(e=>e.Destruct());
            _instance._npcSpawnJointList.ForEach(e=>e.Destruct());
            _instance._npcSpawnersNpcList.Clear();
            _instance._npcSpawnersTargetsList.ForEach(e=>e.Destruct());
        }


        
        /// <summary>
        /// Destructs object, joint, target and vehicle spawners first, then empties the NPC,
        /// vehicle, joint and object lists; NPC spawners receive no Destruct call.
        /// </summary>
        public static void Destruct()
        {
            _instance._npcSpawnersObjectsList.ForEach(e=>e.Destruct());
            _instance._npcSpawnJointList.ForEach(e=>e.Destruct());
            _instance._npcSpawnersTargetsList.ForEach(e=>e.Destruct());
            _instance._npcVehicleSpawnerList.ForEach(e=>e.Destruct());

            _instance._npcSpawnersNpcList.Clear();
            _instance._npcVehicleSpawnerList.Clear();
            _instance._npcSpawnJointList.Clear();
            _instance._npcSpawnersObjectsList.Clear();
        }
        
    }
}
