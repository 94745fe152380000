/*
 * Data for placing one NPC vehicle: object path, angle, parent, fixed or dynamic Z, AI type and
 * sub-types, the current waypoint and its waypoint list.
 */
using System.Collections.Generic;
using Assets.Scripts.SceneObjects;
using UnityEngine;

public class NpcVehicleData
{
	public NpcVehicleWaypoint CurrnetWayPoint;
	public NpcVehicleBaseAi.VehicleAiTypeE NpcVehicleAiType;
	public bool DynamicZ;
	public float StaticZCoord;
	public string ObjPath;
	public int Angle;
	public GameObject Parent;
	public List<NpcVehicleWaypoint> VehicleWaypointList = new List<NpcVehicleWaypoint>();
	public List<NpcVehicleBaseAi.VehicleAiSubTypeE> NpcVehicleAiSubTypeList = new List<NpcVehicleBaseAi.VehicleAiSubTypeE>();
}
