/*
 * Describes one usable inventory item and runs its use cycle. A catalog template is built with the
 * (tid, face) constructor and setters. A live item copies it through Create, which also registers
 * UpdateItemObject with FrameCreator so the item's timers advance each fixed frame. Use checks the
 * lock and victim rules, counts the use, and applies a status effect, a weapon hit or a spawned
 * object. It then tells the screen inventory to animate or remove the slot and starts reload
 * timers that later unlock the item. The flags isContinuous, isReload, isWeapon, isSpawner and
 * isNpcEffect are set only by checkState, which only ever turns them on; Destruct unregisters the
 * frame callback.
 */
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.UObjects;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Npc;
using Assets.Scripts.SceneObjects;
using Assets.Scripts.Weapons;
using Assets.Scripts.Core.FrameManager;
using Assets.Scripts.Core.RayCaster;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Item
{
    public class ItemTemplate
    {
        /// <summary>
        /// Item identities; no (0) is the value passed to the spawn call in Use where no item tid
        /// applies.
        /// </summary>
        public enum ItemTidE
        {
            no = 0,
            Wrench,
            Toolbox,
            Baton,
            Clothes,
            Oil,
            Hacksaw,
            Jerrycan,
            DrugsTrap,
            Sneakers,
            Pizza,
            BombWithRemoteControll,
            FrightenFire,
            SmokeGranade,
            StunningBomb,
            Sword,
            Poison,
            BearTrap,
            NinjaSmokeGranade,
            WoodmanSaw,
            CopPlayerHandCuffs
            ,
            ReloadBombWithRemoteControll,
            HellsingHolyWater
        }

        /// <summary>
        /// Icon choices; not every tid has its own face, so the catalog reuses faces: WoodmanSaw
        /// shows Hacksaw, ReloadBombWithRemoteControll shows BombWithRemoteControll and
        /// HellsingHolyWater shows DrugsTrap.
        /// </summary>
        public enum ItemFaceE
        {
            Wrench = 0,
            Toolbox,
            Baton,
            Clothes,
            Oil,
            Hacksaw,
            Jerrycan,
            DrugsTrap,
            Sneakers,
            Pizza,
            BombWithRemoteControll,
            FrightenFire,
            SmokeGranade,
            StunningBomb,
            Sword,
            Poison,
            BearTrap,
            NinjaSmokeGranade,
            CopPlayerHandCuffs
        }


        protected Npc.NpcBase Npc;
        protected string itemTitle;
        protected ItemTidE tid;
        protected ItemFaceE face;
        protected Weapon weapon;
        protected StatusEffectData npcEffectData;
        protected float npcEffectvalue;
        /// <summary>
        /// Default of 1000 uses applies whenever no setter overrides it; CheckUseCount compares
        /// currentUse against this.
        /// </summary>
        protected int limitUse = 1000;
        protected int duration;
        protected int reloadTime;//in ms
        /// <summary>
        /// Counts uses that actually started in Use; it is never reset, so an item that reaches
        /// limitUse stays used.
        /// </summary>
        protected int currentUse;

        protected bool isUsed;
        protected bool isActive;
        protected bool isContinuous;//Unit have effect during a time
        /// <summary>
        /// Set at the start of each use and cleared by Reloaded, or at once when there is no
        /// reload; Use refuses to start while it is true.
        /// </summary>
        protected bool isLocked;
        protected bool isReload;
        protected bool isWeapon;
        protected bool isNpcEffect;
        protected bool isSpawner;
        protected bool needVictimNearby;

        protected bool permanentEffect;

        /// <summary>
        /// Timers added by Use stay in this list until DeleteTimers or Destruct clears it, and they
        /// only tick while Create's UpdateItemObject registration is active.
        /// </summary>
        protected List<TimerCustom> timerList = new List<TimerCustom>();


        /// <summary>
        /// Translated once when the field is set; UpdateLangStatusBarText translates the stored
        /// keys again.
        /// </summary>
        protected string statusBarText = Lang.Transl("use").ToUpper();
        protected string statusBarTextAlt = Lang.Transl("activate").ToUpper();
        /// <summary>
        /// Untranslated keys kept beside the translated text; SetStatusBarText stores whatever
        /// string the caller passed, so an already translated string is what
        /// UpdateLangStatusBarText translates again.
        /// </summary>
        private string statusBarKey = "use";
        private string statusBarKeyAlt = "activate";

        protected ItemTidE spawnedItem;
        protected string objPath;
        protected UObjectBase.ObjectAiTypeE aiType;

        /// <summary>
        /// Leaves everything else at field defaults: npcEffectData stays null and no frame callback
        /// is registered until Create or a setter runs.
        /// </summary>
        public ItemTemplate(NpcBase npc)
        {
            this.Npc = npc;
        }

        /// <summary>
        /// tid is assigned before CreateItemEffect and GetItemTitleFromTid because both branch on
        /// it; Npc is not assigned by this constructor.
        /// </summary>
        public ItemTemplate(ItemTidE tid, ItemFaceE face)
        {
            this.tid = tid;
            this.face = face;
            npcEffectData = CreateItemEffect();
            itemTitle = GetItemTitleFromTid();
        }

        #region Setters

        /// <summary>
        /// Maps tid to a status effect and falls back to EffectTidE.No, so the result is never null
        /// and isNpcEffect becomes true whenever checkState runs afterwards. Sneakers also forces
        /// reloadTime 3000 and limitUse 1000. Because Create calls this after copying those fields,
        /// a Sneakers item always ends with these numbers.
        /// </summary>
        private StatusEffectData CreateItemEffect()
        {
            StatusEffectData statusEffect = null;

            if (tid == ItemTidE.Sneakers)
            {
                statusEffect = new StatusEffectData(Npc, StatusEffectData.EffectTidE.SneakersSpeed);
                reloadTime = 3000;
                limitUse = 1000;
            }
            else if (tid == ItemTidE.Clothes)
            {
                statusEffect = new StatusEffectData(Npc, StatusEffectData.EffectTidE.AvoidArrest);
            }
            else if (tid == ItemTidE.CopPlayerHandCuffs)
            {
                statusEffect = new StatusEffectData(Npc, StatusEffectData.EffectTidE.CopPlayerHandCuffs);
            }
            else if (tid == ItemTidE.HellsingHolyWater)
            {
                statusEffect = new StatusEffectData(Npc, StatusEffectData.EffectTidE.Exhausted);
            }
            else if (tid == ItemTidE.FrightenFire)
            {
                statusEffect = new StatusEffectData(Npc, StatusEffectData.EffectTidE.WakeUpUndead);
            }
            else
            {
                statusEffect = new StatusEffectData(Npc, StatusEffectData.EffectTidE.No);
            }

            return statusEffect;

        }

        /// <summary>
        /// The default of 1 makes the item single-use: after one Use, currentUse is 1 and
        /// CheckUseCount (1 &lt; 1) is false.
        /// </summary>
        public void SetUsageLimit(int limitUse = 1)
        {
            this.limitUse = limitUse;
            checkState();
        }

        /// <summary>
        /// A non-empty path turns on isSpawner; reload defaults to 10000, and a later SetReload
        /// replaces it because the last setter to touch reloadTime wins.
        /// </summary>
        public void SetSpawnerItem(ItemTidE tid, string path, UObjectBase.ObjectAiTypeE ai, int reload = 10000)
        {
            spawnedItem = tid;
            objPath = path;
            aiType = ai;
            reloadTime = reload;
            checkState();
        }

        /// <summary>
        /// The effect is rebuilt from tid through CreateItemEffect; a duration above 0 makes
        /// checkState mark the item continuous.
        /// </summary>
        public void SetNpcModificationItem(StatusEffectData.EffectTidE npcStatusEffect = StatusEffectData.EffectTidE.No, int duration = 500, int reload = 1000, int limitUse = 1)
        {
            this.duration = duration;
            reloadTime = reload;
            this.limitUse = limitUse;
            npcEffectData = CreateItemEffect();
            checkState();
        }

        /// <summary>
        /// The weapon is created at Vector2.zero, and Use later plays it at the player's ray-cast
        /// position. On a fresh template, a reload of 0 leaves isReload off, so the item unlocks
        /// within the same Use call.
        /// </summary>
        public void SetWeaponItem(Weapon.WeaponTypeE weaponType = Weapon.WeaponTypeE.StunBaton, int reload = 1000, int limitUse = 1)
        {
            weapon = new Weapon(weaponType, Vector2.zero);
            reloadTime = reload;
            this.limitUse = limitUse;
            checkState();
        }

        public void SetReload(int reload = 1000)
        {
            reloadTime = reload;
            checkState();
        }

        public void SetNeedVictimNearby(bool value)
        {
            needVictimNearby = value;
        }

        public bool GetNeedVictimNearby()
        {
            return needVictimNearby;
        }

        public void SetStatusBarText(string statusBarText, string statusBarTextAlt = "")
        {
            this.statusBarText = Lang.Transl(statusBarText).ToUpper();
            this.statusBarTextAlt = Lang.Transl(statusBarTextAlt).ToUpper();
            statusBarKey = statusBarText;
            statusBarKeyAlt = statusBarTextAlt;
        }

        public void UpdateLangStatusBarText()
        {
            statusBarText = Lang.Transl(statusBarKey).ToUpper();
            statusBarTextAlt = Lang.Transl(statusBarKeyAlt).ToUpper();
        }

        /// <summary>
        /// Copies a catalog entry into this instance. If ItemTemplateList has no entry for tid, for
        /// example before ItemTemplateList.Create has run, it returns without changing anything and
        /// without registering the frame callback.
        /// </summary>
        public void Create(ItemTidE tid)
        {

            ItemTemplate item = ItemTemplateList.Instance.GetItemByTid(tid);
            if (item == null)
            {
                return;
            }
            this.tid = tid;
            itemTitle = item.GetItemTitle();
            face = item.GetFace();
            limitUse = item.GetLimitUse();
            reloadTime = item.GetReloadTime();
            duration = item.GetDuration();
            weapon = item.GetWeapon();
            npcEffectData = CreateItemEffect();
            spawnedItem = item.GetSpawnedItem();
            objPath = item.getObjPath();
            aiType = item.GetAiType();
            statusBarText = item.GetStatusBarText();
            statusBarTextAlt = item.GetStatusBarTextAlt();
            statusBarKey = item.statusBarKey;
            statusBarKeyAlt = item.statusBarKeyAlt;
            needVictimNearby = item.GetNeedVictimNearby();
            checkState();

            // Registers UpdateItemObject so that reload timers started by Use progress; without it
            // Reloaded never runs and a reloading item stays locked.
            FrameCreator.AddFixed(UpdateItemObject, 0f, false);
        }

        /// <summary>
        /// Derives capability flags from the configured values; it only switches flags on, so a
        /// value later set back to zero or null leaves its flag set.
        /// </summary>
        private void checkState()
        {
            if (duration > 0)
            {
                isContinuous = true;
            }
            if (reloadTime > 0)
            {
                isReload = true;
            }
            if (weapon != null)
            {
                isWeapon = true;
            }
            if (objPath != null && objPath.Length > 0)
            {
                isSpawner = true;
            }
            if (npcEffectData != null)
            {
                isNpcEffect = true;
            }
        }
        #endregion

        public void SetItemMask(int mask)
        {
        }

        public ItemTidE GetItemTid()
        {
            return tid;
        }

        public ItemFaceE GetFace()
        {
            return face;
        }

        public Weapon GetWeapon()
        {
            return weapon;
        }

        /// <summary>
        /// Returns the effect only while permanentEffect is true, and null otherwise even when
        /// npcEffectData exists.
        /// </summary>
        public StatusEffectData GetEffectData()
        {
            if (permanentEffect)
            {
                return npcEffectData;
            }
            else
            {
                return null;
            }

        }

        public int GetLimitUse()
        {
            return limitUse;
        }

        public int GetReloadTime()
        {
            return reloadTime;
        }

        public int GetDuration()
        {
            return duration;
        }

        public bool IsUsed()
        {
            return isUsed;
        }

        public bool IsActive()
        {
            return isActive;
        }

        public void Deactive()
        {
            isActive = false;
        }

        public bool IsLocked()
        {
            return isLocked;
        }

        /// <summary>
        /// Returns true only when a use actually starts. Trace for limitUse 1 and reloadTime 10000:
        /// currentUse becomes 1, CheckUseCount fails, so the slot is animated out and isUsed is
        /// set. Timers at 3333, 6666 and 10000 then queue the two reload bar updates and the final
        /// unlock.
        /// </summary>
        public bool Use()
        {
            bool isUsingStart = false;//Return positive onli if item not used and not locked
            if (!isUsed && !isLocked)
            {
                // A rejected use changes no state: the counter, lock and active flag stay as they
                // were.
                if (needVictimNearby && !IsVictimNearby())
                {
                    NpcController.GetPlayer().GetDialogController().ShowDialogTextAndRemoveOnTimer(Lang.Transl("I need a victim"), 50);
                    return false;
                }
                isUsingStart = true;
                currentUse++;
                isLocked = true;
                isActive = true;

                // The effect goes to the player from NpcController, not to the Npc field, and
                // through AddUnique.
                if (npcEffectData._effectTid != StatusEffectData.EffectTidE.No)
                {
                    StatusEffectController.AddUnique(NpcController.GetPlayer(), npcEffectData);
                    Debug.Log("UseItemEffect: exchausted");
                }
                // Weapon items are instant: damage is played at once at the player's ray-cast
                // point and isActive is cleared again.
                if (isWeapon)
                {
                    DamageController.PlayDamageInPosition(NpcController.GetPlayer().GetReyCastPosition(), weapon, NpcController.GetPlayer());

                    isActive = false;
                }

                // Checked after currentUse was incremented, so false means this use was the last
                // one.
                if (CheckUseCount() == false)
                {
                    isUsed = true;
                    GameController.Instance.GetScreenInventory().AnimateAndRemoveUseItem(tid);
                }
                else
                {
                    // onCompleteUseAnimation locks the slot only if the item is still locked when
                    // the animation ends, so an item without reload stays shown as available.
                    GameController.Instance.GetScreenInventory().AnimateUseItem(tid, onCompleteUseAnimation);
                }

                if (isSpawner)
                {
                    // Spawns at the position of the Npc field's clip transform, cast to Vector2,
                    // so Npc must be set for spawner items.
                    UObjectsController.CreateUObj((Vector2)(Npc.GetNpcCompsData().Clip.transform.position), objPath, aiType, ItemTidE.no, spawnedItem, false, 0, null, objPath);
                }

                if (isReload)
                {
                    // Splits the reload into thirds. The first value is cast to int before
                    // doubling: reloadTime 1000 gives 333.33, so timers fire at 333, 666 and 1000.
                    var time30Percent = reloadTime / 3.0;

                    AddTimer((int)time30Percent, Reloaded30);
                    AddTimer((int)time30Percent * 2, Reloaded60);
                    AddTimer(reloadTime, Reloaded);
                }
                else
                {
                    // Without reload the lock is lifted in the same call, so the next Use can
                    // start at once.
                    isLocked = false;
                }
            }
            return isUsingStart;
        }

        #region Timers and Clock
        /// <summary>
        /// Wraps a TimerCustom with its count and callback and queues it; it only advances while
        /// UpdateItemObject is being called each fixed frame.
        /// </summary>
        public void AddTimer(int cnt, Action onComplete, bool nullAfterComplete = true)
        {
            TimerCustom timer = new TimerCustom();
            timer.InitTimer(cnt, onComplete, nullAfterComplete);
            timerList.Add(timer);
        }

        public void DeleteTimers()
        {
            timerList.Clear();
        }

        public virtual void Destruct()
        {
            FrameCreator.RemoveFixed(UpdateItemObject);
            DeleteTimers();
        }

        /// <summary>
        /// Processes every queued timer in list order on each fixed frame.
        /// </summary>
        private void UpdateItemObject()
        {
            for (var i = 0; i < timerList.Count; i++)
            {
                timerList[i].ProcessTimer();
            }
        }
        #endregion

        /// <summary>
        /// Ends a continuous effect and marks the item used if no uses remain.
        /// </summary>
        private void Expired()
        {
            isActive = false;
            if (CheckUseCount() == false)
            {
                isUsed = true;
            }
        }

        private void Reloaded30()
        {
            GameController.Instance.GetScreenInventory().UpdateReloadBar(tid, "Ready30");
        }

        private void Reloaded60()
        {
            GameController.Instance.GetScreenInventory().UpdateReloadBar(tid, "Ready60");
        }

        /// <summary>
        /// Final reload step: unlocks both the item and its inventory slot, then marks the item
        /// used if the limit has been reached.
        /// </summary>
        private void Reloaded()
        {
            isLocked = false;

            GameController.Instance.GetScreenInventory().UnlockItem(tid);
            if (CheckUseCount() == false)
            {
                isUsed = true;
            }
        }

        #region Private

        private void RemoveItemFromScreenInventory()
        {
            GameController.Instance.GetScreenInventory().RemoveItem(tid);
        }

        #endregion

        /// <summary>
        /// True while uses remain. With limitUse 5, currentUse 0 through 4 pass; the fifth Use
        /// raises it to 5 and makes this false.
        /// </summary>
        public bool CheckUseCount()
        {
            return currentUse < limitUse;
        }

        public bool IsWeapon()
        {
            return isWeapon;
        }

        public bool IsNpcEffect()
        {
            return isNpcEffect;
        }

        public void onCompleteUseAnimation()
        {
            if (isLocked)
            {
                GameController.Instance.GetScreenInventory().LockItem(tid);
            }

        }

        public ItemTidE GetSpawnedItem()
        {
            return spawnedItem;
        }

        public string getObjPath()
        {
            return objPath;
        }

        public string GetStatusBarText()
        {
            return statusBarText;
        }

        public string GetStatusBarTextAlt()
        {
            return statusBarTextAlt;
        }

        public UObjectBase.ObjectAiTypeE GetAiType()
        {
            return aiType;
        }

        /// <summary>
        /// Offers only items with an action (weapon, spawner or effect) that are neither used up
        /// nor reloading. Since CreateItemEffect never returns null, any item that went through
        /// Create has isNpcEffect set.
        /// </summary>
        public bool ShowInStatusBar()
        {
            return !isUsed && !isLocked && (IsWeapon() || isSpawner || isNpcEffect);
        }

        #region Localization
        /// <summary>
        /// The title is stored as a key and translated on every call.
        /// </summary>
        public string GetItemTitle()
        {
            return Lang.Transl(itemTitle);
        }

        /// <summary>
        /// Returns untranslated title keys; tids without a case, such as Hacksaw or Toolbox, get
        /// "n/a".
        /// </summary>
        private string GetItemTitleFromTid()
        {
            string value = string.Empty;
            switch (tid)
            {
                case ItemTidE.Baton:
                    value = "stunning baton";
                    break;
                case ItemTidE.Sneakers:
                    value = "running sneakers";
                    break;
                case ItemTidE.Clothes:
                    value = "spare clothes";
                    break;
                case ItemTidE.SmokeGranade:
                    value = "smoke grenade";
                    break;
                case ItemTidE.NinjaSmokeGranade:
                    value = "smoke grenade";
                    break;
                case ItemTidE.StunningBomb:
                    value = "stun bomb";
                    break;
                case ItemTidE.BombWithRemoteControll:
                    value = "bomb";
                    break;
                case ItemTidE.ReloadBombWithRemoteControll:
                    value = "bomb";
                    break;
                case ItemTidE.Sword:
                    value = "sword";
                    break;
                case ItemTidE.Pizza:
                    value = "Pizza";
                    break;
                case ItemTidE.Poison:
                    value = "Poison";
                    break;
                case ItemTidE.BearTrap:
                    value = "Bear Trap";
                    break;
                case ItemTidE.WoodmanSaw:
                    value = "Woodmans Saw";
                    break;
                case ItemTidE.HellsingHolyWater:
                    value = "Holy Water";
                    break;
                default:
                    value = "n/a";
                    break;

            }
            return value;
        }
        #endregion

        /// <summary>
        /// Searches within radius 10 of the player's ray-cast position using layer mask 512. It
        /// returns true on the first NPC whose ray-cast ping from the player, with mask 2560,
        /// reaches that NPC's clip transform.
        /// </summary>
        public bool IsVictimNearby()
        {
            // Дальность действия отравления
            Collider[] body = Physics.OverlapSphere(NpcController.GetPlayer().GetReyCastPosition(), 10f, 512);
            for (var i = 0; i < body.Length; i++)
            {
                // Every collider found must belong to an NPC, because the result is dereferenced
                // directly in the next step.
                Npc.NpcBase npc = NpcController.GetNpcFromObject(body[i].gameObject);

                if (RaycastHelper.RaycastPingOneObject(NpcController.GetPlayer().GetReyCastPosition(), npc.GetReyCastPosition(), npc.GetNpcCompsData().Clip.transform, 2560))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
