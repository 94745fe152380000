using Assets.Scripts.Item;
using Assets.Scripts.SceneObjects;
using UnityEngine;

namespace Assets.Scripts.Workshop.LevelManagement
{
    /// <summary>
    /// A scene-object spawner as saved in a workshop level (XML): the settings of a SpawnerObject,
    /// the construction of the object it spawns and where it stands.
    /// </summary>
    public class UObjectSpawnerData
    {
        public string Name = "SampleObject";
        public int SpawnCycles = 1;
        public string[] Pathes = new string[0];
        public Vector2 SpawnArea = Vector2.one * 10;
        public int ObjAngle;
        public float StaticZCoord;
        public int SpawnLimit;
        public bool DynamicZ;
        public Vector2 TileDimensions;
        public bool IsFlipped;
        public bool RespawnOnAwake = true;
        public Vector2 DepthLimits = new Vector2(-50f, 50f);
        public int Depth;
        public UObjectBase.ObjectAiTypeE AiType;
        public ItemTemplate.ItemTidE RequiredItem;
        public ItemTemplate.ItemTidE SpawnedItem;
        public UObjectContructorData ConstuctData = new UObjectContructorData();
        public Vector3 Position;
    }
}
