/*
 * Holds the settings for one NPC vehicle and passes them to NpcVehicleController whenever a
 * vehicle is requested.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Controllers.UObjects;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.SceneObjects;
using Assets.Scripts.Workshop;
using Assets.Scripts.Workshop.LevelManagement;
using BehaviorDesigner.Runtime;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Assets.Scripts.Controllers.Npc

{
    public class SpawnerNpcVehicle : MonoBehaviour
    {
        public float StaticZCoord;
        public int Angle;
        public string Path = "PoliceCar";
        public bool DynamicZ;
        public NpcVehicleBaseAi.VehicleAiTypeE npcVehicleAiType;
        public List<NpcVehicleBaseAi.VehicleAiSubTypeE> npcVehicleAiSubType = new List<NpcVehicleBaseAi.VehicleAiSubTypeE>();
        public List<NpcVehicleWaypoint> VehicleWaypointList = new List<NpcVehicleWaypoint>();

        /// <summary>
        /// Each call builds fresh data from the current field values, with this spawner as the
        /// vehicle's Parent, and requests exactly one vehicle.
        /// </summary>
        public void CreateNpcVehicle()
        {
            var npcVehicleData = new NpcVehicleData();
            npcVehicleData.VehicleWaypointList = VehicleWaypointList;
            npcVehicleData.DynamicZ = DynamicZ;
            npcVehicleData.Angle = Angle;
            npcVehicleData.StaticZCoord = StaticZCoord;
            npcVehicleData.NpcVehicleAiType = npcVehicleAiType;
            npcVehicleData.NpcVehicleAiSubTypeList = npcVehicleAiSubType;
            npcVehicleData.ObjPath = Path;
            npcVehicleData.Parent = gameObject;

            NpcVehicleController.Instance.CreateNpcVehicle(npcVehicleData);
        }

        /// <summary>
        /// Destructs and forgets the waypoints while the spawner itself stays in the scene.
        /// </summary>
        public void Destruct()
        {
            VehicleWaypointList.ForEach(e=>e.Destruct());
            VehicleWaypointList.Clear();
        }
    }
}
