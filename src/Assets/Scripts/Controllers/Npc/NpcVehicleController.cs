using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.SceneObjects;
using UnityEngine;

namespace Assets.Scripts.Controllers.Npc
{
    /// <summary>
    /// The vehicles parked off the level (police cars, ambulances, boats...) that the vehicle
    /// spawners make: sends one of the asked kind in with the characters it must bring, and
    /// tells whether any is on the level or the police are on the way.
    /// </summary>
    public class NpcVehicleController
    {
        private static readonly NpcVehicleController _instance = new NpcVehicleController();

        private readonly List<NpcVehicleBaseAi> _vehicleList = new List<NpcVehicleBaseAi>();
        /// <summary>
        /// The kind of errand each vehicle was last sent on.
        /// </summary>
        private readonly Dictionary<NpcVehicleBaseAi, NpcVehicleBaseAi.VehicleAiSubTypeE> _errands =
            new Dictionary<NpcVehicleBaseAi, NpcVehicleBaseAi.VehicleAiSubTypeE>();

        public static NpcVehicleController Instance
        {
            get { return _instance; }
        }

        public void Init()
        {
            _vehicleList.Clear();
            _errands.Clear();
        }

        /// <summary>
        /// Makes the vehicle from its view under NpcVehicles/ and parks it; a view without a
        /// vehicle component makes nothing.
        /// </summary>
        public NpcVehicleBaseAi CreateNpcVehicle(NpcVehicleData data)
        {
            GameObject clip = GOManager.LoadFromResources("NpcVehicles/" + data.ObjPath);
            if (clip == null)
            {
                return null;
            }
            NpcVehicleBaseAi vehicle = clip.GetComponent<NpcVehicleBaseAi>();
            if (vehicle == null)
            {
                Object.Destroy(clip);
                return null;
            }
            vehicle.VehicleData = data;
            vehicle.Init(clip);
            _vehicleList.Add(vehicle);
            return vehicle;
        }

        private static bool IsParked(NpcVehicleBaseAi vehicle)
        {
            return vehicle.VehiclePhase == NpcVehicleBaseAi.DrivePhaseE.Reseted;
        }

        /// <summary>
        /// Sends in a parked vehicle that serves the errand, to bring the characters; the spawner
        /// name, when given, picks the spawners it uses. Null when none is free.
        /// </summary>
        public NpcVehicleBaseAi DriveInNpcVehicleSub(NpcVehicleBaseAi.VehicleAiSubTypeE subType,
            List<NpcAiController.NpcAiTypeE> npcTypes, string spawnerName = "")
        {
            NpcVehicleBaseAi vehicle = _vehicleList.FirstOrDefault(v => v != null && v.VehicleData != null && IsParked(v) &&
                v.VehicleData.NpcVehicleAiSubTypeList.Contains(subType));
            if (vehicle == null)
            {
                return null;
            }
            vehicle.SetSpawnTargets(npcTypes);
            vehicle.spawnerName = spawnerName;
            vehicle.DriveIn();
            _errands[vehicle] = subType;
            return vehicle;
        }

        /// <summary>
        /// Whether a vehicle sent for the police is coming and has not let its cops out yet.
        /// </summary>
        public bool CheckIfPoliceIsOnTheWay()
        {
            return _vehicleList.Any(v => v != null &&
                                         (v.VehiclePhase == NpcVehicleBaseAi.DrivePhaseE.DrivingIn ||
                                          v.VehiclePhase == NpcVehicleBaseAi.DrivePhaseE.DrivedIn) &&
                                         _errands.ContainsKey(v) && _errands[v] == NpcVehicleBaseAi.VehicleAiSubTypeE.Police);
        }

        /// <summary>
        /// Whether some vehicle is on the level rather than parked.
        /// </summary>
        public bool IsAnyCarOnLevel()
        {
            return _vehicleList.Any(v => v != null && !IsParked(v));
        }

        public void DestroyUObject(NpcVehicleBaseAi.VehicleAiTypeE type)
        {
            foreach (NpcVehicleBaseAi vehicle in _vehicleList.Where(v => v != null && v.VehicleData != null &&
                                                                          v.VehicleData.NpcVehicleAiType == type).ToList())
            {
                _vehicleList.Remove(vehicle);
                _errands.Remove(vehicle);
                vehicle.Destruct();
            }
        }

        public void DestroyAllUObject()
        {
            foreach (NpcVehicleBaseAi vehicle in _vehicleList.ToList())
            {
                if (vehicle != null)
                {
                    vehicle.Destruct();
                }
            }
            _vehicleList.Clear();
            _errands.Clear();
        }
    }
}
