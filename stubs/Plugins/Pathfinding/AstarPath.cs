// Stand-in for the A* Pathfinding Project's AstarPath: the scene's path finder, whose Scan builds
// its graphs from the level. No graph is authored here (paths are straight: see AIPath), so a scan
// finds nothing to build.
using UnityEngine;

public class AstarPath : MonoBehaviour
{
    public void Scan()
    {
    }
}
