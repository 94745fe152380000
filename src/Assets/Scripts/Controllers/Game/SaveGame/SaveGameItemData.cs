/*
 * Serializable unlock record for one item template id; it starts locked, and OpenItem sets the
 * flag, which nothing here clears.
 */
using Assets.Scripts.Item;

namespace Assets.Scripts.Controllers.Game.SaveGame
{
    [System.Serializable]
    public class SaveGameItemData
    {

        ItemTemplate.ItemTidE item_tid;
        bool open;

        public SaveGameItemData(ItemTemplate.ItemTidE tid)
        {
            item_tid = tid;
            open = false;
        }

        public void OpenItem()
        {
            open = true;
        }

        public ItemTemplate.ItemTidE ItemTid
        {
            get { return item_tid; }
        }

        public bool IsOpen
        {
            get { return open; }
        }
    }
}
