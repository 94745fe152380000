/*
 * Holds the items an NPC carries and mirrors the newest one onto the on-screen inventory through
 * GameController. AddItem replaces whatever is held with a single new ItemTemplate bound to the
 * owning NPC. The query and use methods scan that list, and availability and use require an item
 * to be neither used nor locked. Clear destructs each item before emptying the list, so old items
 * are torn down rather than just dropped.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Item;
using Assets.Scripts.Controllers.Game;

namespace Assets.Scripts.Npc
{
    public class NpcInventory
    {
        /// <summary>
        /// Owner passed to each created ItemTemplate and checked for the Hellsing rule; when it is
        /// null the rule is skipped.
        /// </summary>
        private NpcBase _npc;
        private List<ItemTemplate> inventory = new List<ItemTemplate>();

        public NpcInventory(NpcBase npc)
        {
            _npc = npc;
        }

        public void AddItem(ItemTemplate.ItemTidE tid)
        {
            // A Hellsing owner accepts only HellsingHolyWater; any other tid returns here without
            // touching the list or the screen.
            if (_npc != null && _npc.StatusData.PlayerType == NpcStatusData.PlayerTypeE.Hellsing &&
                tid != ItemTemplate.ItemTidE.HellsingHolyWater)
            {
                return;
            };

            // Clearing first means the NPC holds exactly one item after this call, and each
            // previous item is destructed.
            Clear();
            var itemAbstract = new ItemTemplate(_npc);
            itemAbstract.Create(tid);
            inventory.Add(itemAbstract);

            // The screen inventory is emptied and refilled so it shows only the new tid.
            GameController.Instance.GetScreenInventory().RemoveAllItems();
            GameController.Instance.GetScreenInventory().AddItemToScreenInventory(tid);
        }

        public void AddItemAndShow(ItemTemplate.ItemTidE tid)
        {
            // The Hellsing check is repeated so a refused tid returns before ShowItem, which would
            // otherwise display an item AddItem never stored.
            if (_npc != null && _npc.StatusData.PlayerType == NpcStatusData.PlayerTypeE.Hellsing && 
                tid != ItemTemplate.ItemTidE.HellsingHolyWater)
            {
                return;
            };

            AddItem(tid);
            GameController.Instance.GetScreenInventory().ShowItem(tid);
        }

        public bool AvailableItem(ItemTemplate.ItemTidE tid)
        {
            foreach (ItemTemplate e in inventory)
            {
                // The first item whose tid matches, is unused and unlocked, and passes
                // CheckUseCount makes this true.
                if (e.GetItemTid().Equals(tid) && !e.IsUsed() && !e.IsLocked() && e.CheckUseCount())
                {
                    return true;
                }
            };
            return false;
        }

        public bool UseItem(ItemTemplate.ItemTidE tid)
        {
            foreach (ItemTemplate e in inventory)
            {
                if (e.GetItemTid().Equals(tid) && !e.IsUsed() && !e.IsLocked())
                {
                    e.Use();
                }
            };
            return false;
        }

        public List<ItemTemplate> GetInventoryList()
        {
            // Returns the live list, not a copy, so changes made by callers affect this inventory.
            return inventory;
        }

        public void UseWeaponItem()
        {
            foreach (ItemTemplate e in inventory)
            {
                if (e.IsWeapon() && !e.IsUsed() && !e.IsLocked() && e.CheckUseCount())
                {
                    e.Use();
                }
            };
        }

        public void UseUserItem()
        {
            foreach (ItemTemplate e in inventory)
            {
                if (e.IsNpcEffect() && !e.IsUsed() && !e.IsLocked() && e.CheckUseCount())
                {
                    e.Use();
                }
            };
        }

        /// <summary>
        /// Matches on tid alone, so a used or locked baton still counts.
        /// </summary>
        public bool HasBaton()
        {
            foreach (ItemTemplate e in inventory)
            {
                if (e.GetItemTid().Equals(ItemTemplate.ItemTidE.Baton))
                {
                    return true;
                }
            };
            return false;
        }

        /// <summary>
        /// Unlike AvailableItem, ignores used, locked and use-count state.
        /// </summary>
        public bool ItemExists(ItemTemplate.ItemTidE tid)
        {
            foreach (ItemTemplate e in inventory)
            {
                if (e.GetItemTid().Equals(tid))
                {
                    return true;
                }
            };
            return false;
        }

        public void Clear()
        {
            inventory.ForEach((e) => {
                e.Destruct();
            });
            inventory.Clear();
        }

        void DestroyItem(ItemTemplate.ItemTidE tid)
        {
            inventory.ForEach((e) =>
            {
                if (e.GetItemTid() == tid)
                {
                    e.Destruct();
                }
            });
        }
    }
}
