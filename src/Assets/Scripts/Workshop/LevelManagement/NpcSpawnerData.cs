using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Workshop.LevelManagement
{
    /// <summary>
    /// An NPC spawner as saved in a workshop level (XML): the settings of a SpawnerNpc, its tracks
    /// and where it stands.
    /// </summary>
    public class NpcSpawnerData
    {
        public string Name = "Spawner";
        public int SpawnCycles = 1;
        public Vector2 SpawnArea = Vector2.one * 10;
        public string[] Pathes = new string[0];
        public int ObjFixedAngleVal;
        public bool ObjFixedAngle = true;
        public bool RespawnOnAwake = true;
        public NpcAiController.NpcAiTypeE NpcAiType = NpcAiController.NpcAiTypeE.Normal;
        public int MaxNpcCount;
        public float DepthMod;
        public List<int> TrackIdList = new List<int>();
        /// <summary>
        /// Name of a WorkshopEditItemData.OnCompleteTracksE value; empty for the default.
        /// </summary>
        public string OnCompleteTracks = string.Empty;
        /// <summary>
        /// Names of the behaviour trees under Resources/BehaviorScripts; empty for none.
        /// </summary>
        public string StartBehaviour = string.Empty;
        public string DefaultBehaviour = string.Empty;
        public Vector3 Position;
    }
}
