using System.Collections.Generic;

namespace Assets.Scripts.Workshop.LevelManagement
{
    /// <summary>
    /// A workshop level as saved (XML): its background (a LevelManager.Levels name), target nodes,
    /// object and NPC spawners, tracks, and the per-name node counts of the editor.
    /// </summary>
    public class WorkshopLevelData
    {
        public string BackGroundName = "BasicWorkshop";
        public List<NodeIdData> NodesIdDict = new List<NodeIdData>();
        public List<TargetSpawnerData> TargetsList = new List<TargetSpawnerData>();
        public List<UObjectSpawnerData> UobjSpawnerList = new List<UObjectSpawnerData>();
        public List<NpcSpawnerData> NpcSpawnerList = new List<NpcSpawnerData>();
        public List<WorkshopTrackData> TrackList = new List<WorkshopTrackData>();
    }
}
