using Assets.Scripts.Controllers.Npc;
using UnityEngine;

namespace Assets.Scripts.Workshop.WallsManager
{
    /// <summary>
    /// The wall entry of the editor's scroll list: the wall's data and the two object spawners
    /// that make its piece, one for walls facing left or right, one for the others.
    /// </summary>
    public class WallItemConstructor : MonoBehaviour
    {
        public WallItemData WallData = new WallItemData();
        public SpawnerObject Horizotnal;
        public SpawnerObject Vertical;
    }
}
