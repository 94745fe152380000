/*
 * Holds the single shared catalog of item templates that ItemTemplate.Create copies from. Create
 * clears and rebuilds the list, so it must run before any lookup; until then GetItemByTid returns
 * null. Each entry is built with the (tid, face) constructor and then shaped by setters. A later
 * setter overrides reloadTime or limitUse set by an earlier one.
 */
using Assets.Scripts.Core.Localization;
using Assets.Scripts.SceneObjects;
using Assets.Scripts.Weapons;
using System.Collections.Generic;

namespace Assets.Scripts.Item
{
    public class ItemTemplateList
    {
        private List<ItemTemplate> itemList = new List<ItemTemplate>();
        /// <summary>
        /// A static readonly instance initialised once with the type; its list starts empty until
        /// Create fills it.
        /// </summary>
        private static readonly ItemTemplateList _instance = new ItemTemplateList();
        public static ItemTemplateList Instance
        {
            get
            {
                return _instance;
            }
        }

        public void Create()
        {
            // Clearing first makes repeated calls rebuild the catalog rather than append duplicate
            // entries.
            itemList.Clear();

            // Hacksaw, Toolbox and DrugsTrap get no setters, so only the defaults apply: no
            // reload, 1000 uses and an effect of EffectTidE.No.
            ItemTemplate item = new ItemTemplate(ItemTemplate.ItemTidE.Hacksaw, ItemTemplate.ItemFaceE.Hacksaw);
            itemList.Add(item);

            item = new ItemTemplate(ItemTemplate.ItemTidE.Toolbox, ItemTemplate.ItemFaceE.Toolbox);
            itemList.Add(item);

            item = new ItemTemplate(ItemTemplate.ItemTidE.DrugsTrap, ItemTemplate.ItemFaceE.DrugsTrap);
            itemList.Add(item);

            // Сапоги бегуна
            item = new ItemTemplate(ItemTemplate.ItemTidE.Sneakers, ItemTemplate.ItemFaceE.Sneakers);
            // Sneakers take reload 3000 and 1000 uses from CreateItemEffect rather than from a
            // setter.
            item.SetStatusBarText(Lang.Transl("speed up"), string.Empty);
            itemList.Add(item);

            // Дубинка стан
            item = new ItemTemplate(ItemTemplate.ItemTidE.Baton, ItemTemplate.ItemFaceE.Baton);
            item.SetWeaponItem(Weapon.WeaponTypeE.StunBaton, 1000, 1000);
            item.SetStatusBarText(Lang.Transl("baton strike"), string.Empty);
            itemList.Add(item);

            // Меч
            item = new ItemTemplate(ItemTemplate.ItemTidE.Sword, ItemTemplate.ItemFaceE.Sword);
            // Reload 0 means the sword unlocks within each Use and never waits between strikes.
            item.SetWeaponItem(Weapon.WeaponTypeE.Sword, 0, 1000);
            item.SetStatusBarText(Lang.Transl("sword strike"), string.Empty);
            itemList.Add(item);

            // Pizza trap
            item = new ItemTemplate(ItemTemplate.ItemTidE.Pizza, ItemTemplate.ItemFaceE.Pizza);
            item.SetSpawnerItem(ItemTemplate.ItemTidE.Pizza, "PizzaTrap", UObjectBase.ObjectAiTypeE.Summoner, reload: 10000);
            item.SetStatusBarText(Lang.Transl("put down pizza"), string.Empty);
            // The default argument makes the pizza single-use, with the 10000 reload from
            // SetSpawnerItem.
            item.SetUsageLimit();
            itemList.Add(item);

            item = new ItemTemplate(ItemTemplate.ItemTidE.BombWithRemoteControll, ItemTemplate.ItemFaceE.BombWithRemoteControll);
            item.SetSpawnerItem(ItemTemplate.ItemTidE.BombWithRemoteControll, "BombWithRemoteControllTrap", UObjectBase.ObjectAiTypeE.BombWithRemoteControll, reload: 10000);
            item.SetStatusBarText(Lang.Transl("Set up a bomb"), string.Empty);
            item.SetUsageLimit();
            itemList.Add(item);

            item = new ItemTemplate(ItemTemplate.ItemTidE.ReloadBombWithRemoteControll, ItemTemplate.ItemFaceE.BombWithRemoteControll);
            item.SetSpawnerItem(ItemTemplate.ItemTidE.BombWithRemoteControll, "BombWithRemoteControllTrap", UObjectBase.ObjectAiTypeE.BombWithRemoteControll, reload: 10000);
            // SetReload(300) replaces the 10000 passed to SetSpawnerItem, giving 5 placements with
            // 300 between them.
            item.SetReload(300);
            item.SetStatusBarText(Lang.Transl("Set up a bomb"), string.Empty);
            item.SetUsageLimit(5);
            itemList.Add(item);

            item = new ItemTemplate(ItemTemplate.ItemTidE.Poison, ItemTemplate.ItemFaceE.Poison);
            // Reload 1000 replaces 10000, and Use refuses while IsVictimNearby finds no target; 5
            // uses in total.
            item.SetSpawnerItem(ItemTemplate.ItemTidE.Poison, "InvisibleItemSpawner", UObjectBase.ObjectAiTypeE.PoisonInjection, reload: 10000);
            item.SetReload(1000);
            item.SetNeedVictimNearby(true);
            item.SetUsageLimit(5);
            item.SetStatusBarText(Lang.Transl("poison booze"), string.Empty);
            itemList.Add(item);

            item = new ItemTemplate(ItemTemplate.ItemTidE.Clothes, ItemTemplate.ItemFaceE.Clothes);
            // Single use with no reload; the AvoidArrest effect comes from CreateItemEffect.
            item.SetUsageLimit();
            itemList.Add(item);

            item = new ItemTemplate(ItemTemplate.ItemTidE.CopPlayerHandCuffs, ItemTemplate.ItemFaceE.CopPlayerHandCuffs);
            // Needs a victim, allows 1000 uses with reload 600, and applies its effect through
            // CreateItemEffect.
            item.SetNeedVictimNearby(true);
            item.SetUsageLimit(1000);
            item.SetReload(600);
            itemList.Add(item);

            // Same numbers as the handcuffs, with the WakeUpUndead effect from CreateItemEffect.
            item = new ItemTemplate(ItemTemplate.ItemTidE.FrightenFire, ItemTemplate.ItemFaceE.FrightenFire);
            item.SetNeedVictimNearby(true);
            item.SetUsageLimit(1000);
            item.SetReload(600);
            itemList.Add(item);

            item = new ItemTemplate(ItemTemplate.ItemTidE.SmokeGranade, ItemTemplate.ItemFaceE.SmokeGranade);
            item.SetSpawnerItem(ItemTemplate.ItemTidE.SmokeGranade, "SmokeTrap", UObjectBase.ObjectAiTypeE.SmokeGranade, reload: 10000);
            item.SetStatusBarText(Lang.Transl("throw smoke granade"), string.Empty);
            // Two throws; the SetReload(3600) below replaces the 10000 given to SetSpawnerItem.
            item.SetUsageLimit(2);
            item.SetReload(3600);
            itemList.Add(item);

            item = new ItemTemplate(ItemTemplate.ItemTidE.NinjaSmokeGranade, ItemTemplate.ItemFaceE.NinjaSmokeGranade);
            item.SetWeaponItem(Weapon.WeaponTypeE.ThrowGrenadeSmokeNinja, reload: 400, limitUse: 1000);
            item.SetStatusBarText(Lang.Transl("throw smoke granade"), string.Empty);
            itemList.Add(item);

            // Reuses the DrugsTrap face. As a weapon that also carries the Exhausted effect from
            // CreateItemEffect, each Use both strikes and adds Exhausted to the player.
            item = new ItemTemplate(ItemTemplate.ItemTidE.HellsingHolyWater, ItemTemplate.ItemFaceE.DrugsTrap);
            item.SetWeaponItem(Weapon.WeaponTypeE.HollyWaterBottle, reload: 800, limitUse: 100000);
            item.SetStatusBarText(Lang.Transl("apply holly water"), string.Empty);
            itemList.Add(item);

            item = new ItemTemplate(ItemTemplate.ItemTidE.StunningBomb, ItemTemplate.ItemFaceE.StunningBomb);
            item.SetSpawnerItem(ItemTemplate.ItemTidE.StunningBomb, "StunningBomb", UObjectBase.ObjectAiTypeE.StrunningBomb, reload: 10000);
            item.SetStatusBarText(Lang.Transl("Set up a bomb"), string.Empty);
            // Two bombs; the SetReload(3600) below replaces 10000.
            item.SetUsageLimit(2);
            item.SetReload(3600);
            itemList.Add(item);

            // Uses the Hacksaw face and spawns the "EmptyTrap" object, with 10000 uses and reload
            // 3000 overriding 10000.
            item = new ItemTemplate(ItemTemplate.ItemTidE.WoodmanSaw, ItemTemplate.ItemFaceE.Hacksaw);
            item.SetSpawnerItem(ItemTemplate.ItemTidE.WoodmanSaw, "EmptyTrap", UObjectBase.ObjectAiTypeE.WoodmanSaw, reload: 10000);
            item.SetStatusBarText(Lang.Transl("Enable chainsaw"), string.Empty);
            item.SetUsageLimit(10000);
            item.SetReload(3000);
            itemList.Add(item);
        }

        /// <summary>
        /// Returns the first entry whose tid matches, or null when none does, including before
        /// Create has run.
        /// </summary>
        public ItemTemplate GetItemByTid(ItemTemplate.ItemTidE tid)
        {
            foreach (ItemTemplate item in itemList)
            {
                if (item.GetItemTid().Equals(tid))
                {
                    return item;
                }
            }

            return null;
        }

    }
}
