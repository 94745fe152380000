using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Workshop
{
    /// <summary>
    /// The level editor's model: the items placed on the field, which of them are selected, the
    /// scroll entries spawned last, the per-name node counts, the roots the items live under, and
    /// the workshop data of the level being edited (kept across scenes, as the menu fills it in
    /// before it loads the editor).
    /// </summary>
    public class WorkshopController
    {
        private static readonly WorkshopController _instance = new WorkshopController();

        public static WorkshopController Instance
        {
            get { return _instance; }
        }

        public WorkshopUGCData workshopUGCData = new WorkshopUGCData();
        /// <summary>
        /// Per node name, how many nodes of that name were made; the next one is numbered after it.
        /// </summary>
        public Dictionary<string, int> NodeCacheDict = new Dictionary<string, int>();

        public GameObject NodesRoot;
        public GameObject NpcRoot;
        public GameObject ObjectRoot;
        public GameObject UiRoot;

        private readonly List<WorkshopEditItem> _items = new List<WorkshopEditItem>();
        private readonly List<ScrollItemBase> _lastSpawned = new List<ScrollItemBase>();

        /// <summary>
        /// Starts the editor on a new scene: the roots under "Workshop", no items, no selection,
        /// no node counts.
        /// </summary>
        public static void Init()
        {
            var root = new GameObject("Workshop");
            _instance.NodesRoot = CreateRoot(root, "Nodes");
            _instance.NpcRoot = CreateRoot(root, "Npcs");
            _instance.ObjectRoot = CreateRoot(root, "Objects");
            _instance.UiRoot = CreateRoot(root, "UI");
            _instance._items.Clear();
            _instance._lastSpawned.Clear();
            _instance.NodeCacheDict.Clear();
        }

        private static GameObject CreateRoot(GameObject parent, string name)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            return go;
        }

        public static void AddNewEditItem(WorkshopEditItem item)
        {
            _instance._items.Add(item);
        }

        /// <summary>
        /// Adds items just spawned from the scroll list; they become the selection.
        /// </summary>
        public static void AddNewEditItem(List<WorkshopEditItem> items)
        {
            foreach (var item in items)
            {
                AddNewEditItem(item);
                item.SetSelected(true);
            }
        }

        public static void RemoveEditItem(WorkshopEditItem item)
        {
            _instance._items.Remove(item);
        }

        public static List<WorkshopEditItem> GetItemsList()
        {
            return _instance._items;
        }

        /// <summary>
        /// Clears the selection; with hideContextMenu, the context menu of the selection closes too.
        /// </summary>
        public static void DeselectAll(bool hideContextMenu)
        {
            foreach (var item in _instance._items)
            {
                item.SetSelected(false);
            }
            if (hideContextMenu)
            {
                WindowsController.HideWindow(WindowsController.WindowTidE.ContexMenu);
            }
        }

        /// <summary>
        /// Remembers the scroll entry as the latest spawned, first in the list, without repeats.
        /// </summary>
        public static void AddToLastSpawnedCache(ScrollItemBase scrollItem)
        {
            _instance._lastSpawned.Remove(scrollItem);
            _instance._lastSpawned.Insert(0, scrollItem);
        }
    }
}
