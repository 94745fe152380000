using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.SceneObjects;
using Assets.Scripts.Workshop.WallsManager;

namespace Assets.Scripts.Workshop
{
    /// <summary>
    /// Gives an editor scroll entry its kind from what its "Item" object carries: a wall
    /// constructor makes a wall, a background a background, a node spawner a node, an NPC spawner
    /// an NPC spawner, an object spawner of a floor piece a floor, and any other object spawner a
    /// usable object when the entry is listed under Items (otherwise it stays a decoration).
    /// </summary>
    public static class WorkshopScrollItemController
    {
        public static void UpdateScrollItemToType(ScrollItemBase item)
        {
            var container = item.ItemContainer;
            item.SpawnerTarget = container.GetComponent<SpawnerTarget>();
            item.SpawnerObjComp = container.GetComponent<SpawnerObject>();
            item.SpawnerNpcComp = container.GetComponent<SpawnerNpc>();
            item.BackgroundComp = container.GetComponent<WorkshopBackgroundMono>();
            item.WallComp = container.GetComponent<WallItemConstructor>();

            if (item.WallComp != null)
            {
                item.SetType(ScrollItemBase.ItemTypeE.WallItem);
            }
            else if (item.BackgroundComp != null)
            {
                item.SetType(ScrollItemBase.ItemTypeE.BackgroundItem);
            }
            else if (item.SpawnerTarget != null)
            {
                item.SetType(ScrollItemBase.ItemTypeE.NodeItem);
            }
            else if (item.SpawnerNpcComp != null)
            {
                item.SetType(ScrollItemBase.ItemTypeE.NpcSpawnerItem);
            }
            else if (item.SpawnerObjComp != null)
            {
                if (item.SpawnerObjComp.AiType == UObjectBase.ObjectAiTypeE.ConstructionFloor)
                {
                    item.SetType(ScrollItemBase.ItemTypeE.FloorItem);
                }
                else if (item.GetBookmarksList().Contains(WorkshopSelectorObject.TypeGroupE.Items))
                {
                    item.SetType(ScrollItemBase.ItemTypeE.UsableObjectItem);
                }
            }
        }
    }
}
