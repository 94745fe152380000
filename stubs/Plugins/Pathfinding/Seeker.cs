// Stand-in for the A* Pathfinding Project's Seeker: the component that finds an object's path to
// a point. With no graph authored here, the path is the straight line there: its start and end.
using System.Collections.Generic;
using UnityEngine;

public class Seeker : MonoBehaviour
{
    internal List<Vector3> StartPath(Vector3 start, Vector3 end)
    {
        return new List<Vector3> { start, end };
    }
}
