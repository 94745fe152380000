// Stand-in for the A* Pathfinding Project's Seeker: the component that finds an object's path to
// a point. The game only holds it and switches it off; with no graph authored here, AIPath's path
// is the straight line.
using UnityEngine;

public class Seeker : MonoBehaviour
{
}
