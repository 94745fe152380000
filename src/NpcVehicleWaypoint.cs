/*
 * Scene marker for a vehicle route with start, arrival and leave points plus extra waypoints, a
 * busy flag and a flip option.
 */
using System.Collections.Generic;
using UnityEngine;

public class NpcVehicleWaypoint : MonoBehaviour
{
	public GameObject StartPoint;
	public GameObject ArrivalPoint;
	public GameObject LeavePoint;
	public bool IsBusy;
	public List<GameObject> AdditionalWayPoints = new List<GameObject>();
	public bool FlipVehicle = true;

	/// <summary>
	/// Drops only the three named point references.
	/// </summary>
	public void Destruct()
	{
		StartPoint = null;
		ArrivalPoint = null;
		LeavePoint = null;
	}
}
