/*
 * Spawns level objects from a list of prefab paths around the spawner, repeated over several
 * cycles and capped by a running limit. ActivateSpawnCycle walks the paths in order, and
 * CreateGameObject makes each object through UObjectsController, then applies construction data,
 * flipping, spawner data and depth to it. Destruct removes the spawner's GameObject.
 */
using System.Collections.Generic;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Controllers.Objects;
using Assets.Scripts.Controllers.UObjects;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Npc;
using Assets.Scripts.Item;
using Assets.Scripts.SceneObjects;
using Assets.Scripts.Workshop;
using Assets.Scripts.Workshop.LevelManagement;
using Assets.Scripts.Workshop.WallsManager;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Assets.Scripts.Controllers.Npc
{
    public class SpawnerObject : MonoBehaviour
    {
        public string Name = "SampleObject";
        public int SpawnCycles = 1;
        public string[] Pathes = new string[1];
        public Vector2 SpawnArea = Vector2.one*10;
        public int ObjAngle;
        public float StaticZCoord;
        /// <summary>
        /// Zero or less means unlimited; checked against curSpawnCount, which persists across
        /// calls.
        /// </summary>
        public int SpawnLimit;
        public bool DynamicZ = false;
        public Vector2 TileDimensions = new Vector2();
        public bool IsFlipped;
        public bool RespawnOnAwake = true;
        public Vector2 DepthLimits = new Vector2(-50f,50f);
        public int Depth;
        public UObjectBase.ObjectAiTypeE AiType;
        public Item.ItemTemplate.ItemTidE RequiredItem;
        public Item.ItemTemplate.ItemTidE SpawnedItem;
        public WallItemData WallData = new WallItemData();
        public UObjectContructorData ConstructorData = new UObjectContructorData();

        private int _spawnTypeCount;
        private int curSpawnCount;

        public List<UObjectBase> ActivateSpawnCycle(string tag = "")
        {
            var createdObjects = new List<UObjectBase>();
            if (Pathes != null && Pathes.Length > 0)
            {
                for (int i = 0; i < SpawnCycles; i++)
                {
                    for (int j = 0; j < Pathes.Length; j++)
                    {

                        // Example: SpawnCycles 2, three paths and SpawnLimit 4 give paths 0, 1, 2,
                        // 0, after which every remaining iteration breaks; a null from
                        // CreateGameObject is still added to the list and still counts.
                        if (SpawnLimit > 0 && curSpawnCount >= SpawnLimit)
                            break;

                        _spawnTypeCount = j;
                        createdObjects.Add(CreateGameObject(tag));

                        curSpawnCount++;

                    }
                }
            }
            return createdObjects;
        }


        private UObjectBase CreateGameObject(string tag = "")
        {
            // _spawnTypeCount selects which path is used for this object.
            var path = Pathes[_spawnTypeCount];

            var objectLayout = gameObject.GetComponent<ObjectLayout>();

            // The x and y offsets are drawn inclusively between minus and plus SpawnArea, with no
            // reseeding here; the tag is handed on to CreateUObj.
            var uobj =
                UObjectsController.CreateUObj(new Vector2(transform.position.x + Random.Range(-SpawnArea.x, SpawnArea.x),
                    transform.position.y + Random.Range(-SpawnArea.y, SpawnArea.y)), path, AiType, RequiredItem, SpawnedItem, DynamicZ,StaticZCoord, objectLayout, tag);

            if (uobj != null)
            {
                // Static types get the constructor data, and only non-static types honour
                // IsFlipped.
                if (UObjectsController.IsTypeStatic(uobj.aiType))
                {
                    CreateConstruction(uobj);
                }
                else 
                {
                    if (IsFlipped)
                        uobj.FlipX();
                }


                uobj.SetSpawnerData(SpawnerConverterController.ConvertSpawnerObject(this));

                // Depth applies only when the spawner has no ObjectLayout component and Depth is
                // nonzero.
                if (objectLayout == null && Depth != 0)
                {
                    uobj.SetZDepthMod(Depth, StaticZCoord);
                }
            }

            return uobj;
        }
        
        private void CreateConstruction(UObjectBase uobj)
        {
            ConstructorController.ApplyData(uobj.Clip, ConstructorData);
        }

        
        public void Destruct()
        {
            // Destroys the spawner's own GameObject; Unity carries this out at the end of the
            // frame.
            Destroy(gameObject);
        }
        
    }
}
