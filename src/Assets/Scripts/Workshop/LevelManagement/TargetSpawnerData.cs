using UnityEngine;

namespace Assets.Scripts.Workshop.LevelManagement
{
    /// <summary>
    /// A target node as saved in a workshop level (XML): the settings of a SpawnerTarget and where
    /// it stands. TargetController creates the node from the prefab "Targets/" + Path.
    /// </summary>
    public class TargetSpawnerData
    {
        public string Name = "Node";
        public string NameType = "N/A";
        public string Path = "SimpleTarget";
        public bool IsBusy;
        public bool Locked;
        public bool Occupied;
        public bool CanBecomeBusy = true;
        public bool RespawnOnAwake = true;
        public bool IsVisible = true;
        /// <summary>
        /// Name of the behaviour tree under Resources/BehaviorScripts that an NPC reaching the node
        /// runs; empty for none.
        /// </summary>
        public string CustomBehaviour = string.Empty;
        public Vector3 Position;
        /// <summary>
        /// Frame on which the node was created.
        /// </summary>
        public int FrameCreated;
    }
}
