using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.SceneObjects;
using Assets.Scripts.Workshop.LevelManagement;
using UnityEngine;

namespace Assets.Scripts.Workshop
{
    /// <summary>
    /// What the editor knows of one placed item: its kind, the scene object, NPC spawner or target
    /// node behind it, and whether it was just created and is selected.
    /// </summary>
    public class WorkshopEditItemData
    {
        /// <summary>
        /// What an NPC does after the last of its tracks.
        /// </summary>
        public enum OnCompleteTracksE
        {
            /// <summary>Start the tracks over and run the default behaviour.</summary>
            Default,
            /// <summary>Stay where the last track left it.</summary>
            Next,
            /// <summary>Start the tracks over.</summary>
            Repeat
        }

        public ScrollItemBase.ItemTypeE ItemType = ScrollItemBase.ItemTypeE.Unidentified;
        public bool IsNewlyCreated;
        public bool IsSelected;
        public GameObject Clip;
        public UObjectBase UobjRef;
        public SpawnerNpc NpcSpawnerRef;
        public TargetMono TargetRef;

        /// <summary>
        /// Finds what stands behind the clip; the kind comes from that, and a scene object takes
        /// the kind of the scroll entry it was made from (decoration, wall, floor).
        /// </summary>
        public WorkshopEditItemData(GameObject clip, ScrollItemBase.ItemTypeE scrollType)
        {
            Clip = clip;
            UobjRef = clip.GetComponent<UObjectBase>();
            NpcSpawnerRef = clip.GetComponent<SpawnerNpc>();
            TargetRef = clip.GetComponent<TargetMono>();
            if (NpcSpawnerRef != null)
            {
                ItemType = ScrollItemBase.ItemTypeE.NpcSpawnerItem;
            }
            else if (TargetRef != null)
            {
                ItemType = ScrollItemBase.ItemTypeE.NodeItem;
            }
            else if (UobjRef != null)
            {
                if (scrollType == ScrollItemBase.ItemTypeE.DecorationsItem || scrollType == ScrollItemBase.ItemTypeE.WallItem ||
                    scrollType == ScrollItemBase.ItemTypeE.FloorItem)
                {
                    ItemType = scrollType;
                }
                else if (UobjRef.GetSpawnerData() != null && UobjRef.GetSpawnerData().ConstuctData.IsWall)
                {
                    ItemType = ScrollItemBase.ItemTypeE.WallItem;
                }
                else
                {
                    ItemType = ScrollItemBase.ItemTypeE.UsableObjectItem;
                }
            }
        }

        /// <summary>
        /// Writes where the item stands now into the data that the level saves.
        /// </summary>
        public void UpdateSpawnerData()
        {
            Vector3 position = Clip.transform.position;
            if (UobjRef != null && UobjRef.GetSpawnerData() != null)
            {
                UobjRef.GetSpawnerData().Position = position;
            }
            if (NpcSpawnerRef != null)
            {
                NpcSpawnerRef.GetSpawnerData().Position = position;
            }
            if (TargetRef != null)
            {
                TargetRef.GetTargetSpawnerData().Position = position;
            }
        }
    }
}
