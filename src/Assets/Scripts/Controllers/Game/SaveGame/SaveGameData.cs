/*
 * Keeps the player's progress: a pool of numbered levels (22 built in, 0 to 21) with completed
 * flags, best scores and times, unlock flags for items and characters, and the current level
 * number. A level's completed flag doubles as its unlock flag, so NextLevel and
 * SaveGameController.CheckOpenAfterPartyLevels open levels by completing them. SaveGameController
 * serializes the whole object. Many mutators call SaveGameController.Instance.Save, which writes
 * whatever instance the controller currently holds. Two markers travel with the data:
 * currentAssembleVesion decides whether Load discards it, and currentVersion drives the stepwise
 * upgrades in CheckForUpdates.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Item;
using Assets.Scripts.Npc;
using UnityEngine;

namespace Assets.Scripts.Controllers.Game.SaveGame
{
    [System.Serializable]
    public class SaveGameData
    {

        const SaveVersionList VERSION = SaveVersionList.v3;
        /// <summary>
        /// Compared with the stored value in NeedRewriteSavegameAndLoosAllProgress, and also used
        /// as the number of the Halloween entry in GenerateLevelPool, so changing it renumbers that
        /// level too.
        /// </summary>
        const int ASSEMBLE_VERSION = 10;

        int playedLevelNum;
        int currentLevelNum;
        List<int> completedLevels;

        private List<SaveGameLevelData> levelPool;
        private List<SaveGameItemData> itemPool;
        private List<SaveGameCharacterData> characterPool;

        /// <summary>
        /// Stored schema step; CheckForUpdates relies on the enum order def &lt; v1 &lt; v2 &lt;
        /// v3.
        /// </summary>
        SaveVersionList currentVersion;
        int currentAssembleVesion;


        public enum SaveVersionList
        {
            def,
            v1,
            v2,
            v3,
        }

        public SaveGameData()
        {
            // Runs before the item and character pools exist. Its Save call goes through the
            // controller, which at this point still holds its previous data, if any, rather than
            // this new instance.
            ResetSaveGameToDefault();

            completedLevels = new List<int>();
            itemPool = new List<SaveGameItemData>();
            GenerateItemPool();

            characterPool = new List<SaveGameCharacterData>();
            GenerateCharacterPool();


            currentVersion = SaveVersionList.v3;
            currentAssembleVesion = ASSEMBLE_VERSION;
        }

        /// <summary>
        /// Resets only the level side (completed levels, level pool and current level number); item
        /// and character unlocks are kept.
        /// </summary>
        public void ResetSaveGameToDefault()
        {
            if (completedLevels != null)
                completedLevels.Clear();
            completedLevels = new List<int>();

            if (levelPool != null)
                levelPool.Clear();

            levelPool = new List<SaveGameLevelData>();
            currentLevelNum = 0;
			GenerateLevelPool();

            SaveGameController.Instance.Save();
		}

        public List<SaveGameLevelData> LevelPool
        {
            get
            {
                return levelPool;
            }
        }

        /// <summary>
        /// Builds levels 0 to 21 in order, all locked. The local variable names do not tell which
        /// level each one holds; the first constructor argument is the number.
        /// </summary>
        public void GenerateLevelPool()
        {
            var startLevel = new SaveGameLevelData(0, LevelManager.Levels.DevLv08Tutorial, "Flyer_House");
            levelPool.Add(startLevel);

        
            var lvl01 = new SaveGameLevelData(1, LevelManager.Levels.Lvl01, "Flyer_House");
            levelPool.Add(lvl01);

           

            var devLvl07 = new SaveGameLevelData(2, LevelManager.Levels.Lvl03Rancho, "Flyer_Biker");
            levelPool.Add(devLvl07);

            var lvl03 = new SaveGameLevelData(3, LevelManager.Levels.Lvl05Vegas, "Flyer_Casino");
            levelPool.Add(lvl03);

            var lvl02 = new SaveGameLevelData(4, LevelManager.Levels.Lvl02Neon, "Flyer_Pool");
            levelPool.Add(lvl02);

            var devLvl06 = new SaveGameLevelData(5, LevelManager.Levels.DevLvl06Yacht, "Flyer_Boat");
            levelPool.Add(devLvl06);



            var devLvl05 = new SaveGameLevelData(6, LevelManager.Levels.DevLvl07Miami, "Flyer_Miami");
            levelPool.Add(devLvl05);

            var devLvl04 = new SaveGameLevelData(7, LevelManager.Levels.DevLv010Bus, "Flyer_Bus");
            levelPool.Add(devLvl04);

            var devLvl03 = new SaveGameLevelData(8, LevelManager.Levels.Lvl04SawmillP, "Flyer_OpenAir");
            levelPool.Add(devLvl03);

            var devLvl02 = new SaveGameLevelData(9, LevelManager.Levels.Lvl02Roof, "Flyer_Neon");
            levelPool.Add(devLvl02);

            // Number 10 comes from ASSEMBLE_VERSION rather than a literal.
            var devLvl01 = new SaveGameLevelData(ASSEMBLE_VERSION, LevelManager.Levels.DevLv09Halloween, "Flyer_Halloween");
            levelPool.Add(devLvl01);

		

            var lvl00 = new SaveGameLevelData(11, LevelManager.Levels.DevLv011Campus, "Flyer_Campus");
            levelPool.Add(lvl00);

            var tutor = new SaveGameLevelData(12, LevelManager.Levels.DevLv012Metro, "Flyer_Metro");
            levelPool.Add(tutor);

            // Levels 13 and 14 are opened by CheckOpenAfterPartyLevels once level 12 is completed.
            var dirt = new SaveGameLevelData(13, LevelManager.Levels.DevLvl01Dirt, "Flyer_House");
            levelPool.Add(dirt);

            var metro = new SaveGameLevelData(14, LevelManager.Levels.DevLv012MetroBonus, "Flyer_House");
            levelPool.Add(metro);

            var ln01 = new SaveGameLevelData(15, LevelManager.Levels.Lvl02NeonBonus, "Flyer_Biker");
            levelPool.Add(ln01);

            var coast = new SaveGameLevelData(16, LevelManager.Levels.Lvl04SawmillBonus, "Flyer_Casino");
            levelPool.Add(coast);

            var vegas = new SaveGameLevelData(17, LevelManager.Levels.Lvl05VegasBonus, "Flyer_Pool");
            levelPool.Add(vegas);

            var yacth = new SaveGameLevelData(18, LevelManager.Levels.DevLvl06YachtBonus, "Flyer_Boat");
            levelPool.Add(yacth);

            var miami = new SaveGameLevelData(19, LevelManager.Levels.Lvl01Bonus, "Flyer_Miami");
            levelPool.Add(miami);

            var bus = new SaveGameLevelData(20, LevelManager.Levels.DevLv09HalloweenBonus, "Flyer_Bus");
            levelPool.Add(bus);

            // Level 21 is opened by CheckOpenAfterPartyLevels once level 20 is completed.
            var van = new SaveGameLevelData(21, LevelManager.Levels.LvlVanKiller, "Flyer_Bus");
            levelPool.Add(van);
        }

        public void GenerateItemPool()
        {
            itemPool.Add(new SaveGameItemData(ItemTemplate.ItemTidE.Baton));
            itemPool.Add(new SaveGameItemData(ItemTemplate.ItemTidE.BombWithRemoteControll));
        }

        public void GenerateCharacterPool()
        {
            characterPool.Add(new SaveGameCharacterData(NpcStatusData.PlayerTypeE.Common));
            characterPool.Add(new SaveGameCharacterData(NpcStatusData.PlayerTypeE.Policeman));
			// Index 0 is the Common entry added first, so Common is the only character unlocked in
			// a new save.
			characterPool[0].OpenCharacter();
            characterPool.Add(new SaveGameCharacterData(NpcStatusData.PlayerTypeE.Ninja));
            characterPool.Add(new SaveGameCharacterData(NpcStatusData.PlayerTypeE.Girl));
            characterPool.Add(new SaveGameCharacterData(NpcStatusData.PlayerTypeE.Woodman));
            characterPool.Add(new SaveGameCharacterData(NpcStatusData.PlayerTypeE.Hellsing));
        }




        /// <summary>
        /// Marks every entry whose number equals currentLevelNum; nothing is saved here.
        /// </summary>
        public void CompleteCurrentLevel()
        {
            levelPool.ForEach(e =>
            {
                if (e.LevelNumber == currentLevelNum)
                    e.CompleteLevel();
            });
        }

        public void OpenItem(Item.ItemTemplate.ItemTidE tid)
        {
            // Every matching entry is opened; a tid with no entry matches nothing but still
            // triggers the save below.
            itemPool.ForEach(e =>
            {
                if (e.ItemTid == tid)
                {
                    e.OpenItem();
                }
            });

            SaveGameController.Instance.Save();
        }

        public void OpenCharacter(NpcStatusData.PlayerTypeE type)
        {
            characterPool.ForEach(e =>
            {
                if (e.CharacterType == type)
                {
                    e.OpenCharacter();
                }
            });

            // The analytics event is sent before the save is written.
            GameAnalyticsController.OpenCharacterEvent(type);

            SaveGameController.Instance.Save();
        }

        public bool IsOpenItem(Item.ItemTemplate.ItemTidE tid)
        {
            // Returns the flag of the first matching entry, or false when the tid is not in the
            // pool.
            foreach (var item in itemPool)
            {
                if (item.ItemTid == tid)
                {
                    return item.IsOpen;
                }
            }
            return false;
        }

        public bool IsOpenCharacter(NpcStatusData.PlayerTypeE type)
        {
            foreach (var character in characterPool)
            {
                if (character.CharacterType == type)
                {
                    return character.IsOpen;
                }
            }
            return false;
        }

        /// <summary>
        /// Upgrades one version step at a time until v3. UpdateSaveGameData calls back into this
        /// method, so each step must raise currentVersion or the recursion never ends. A def save
        /// is upgraded the same way as a v1 save.
        /// </summary>
        public void CheckForUpdates()
        {
            if (currentVersion < SaveVersionList.v3)
            {
                UpdateSaveGameData();

                SaveGameController.Instance.Save();
            }
        }

        /// <summary>
        /// Each case raises currentVersion inside the called method before the recursive
        /// CheckForUpdates, and def shares the v1 step. Trace: a v1 save becomes v2 (levels 14 to
        /// 21 added), then v3 (Hellsing added), and each level of the recursion saves once more as
        /// it unwinds.
        /// </summary>
        private void UpdateSaveGameData()
        {
            switch (currentVersion)
            {
                case SaveVersionList.def:
                case SaveVersionList.v1:
                    UpdateToVersion2();
                    break;
                case SaveVersionList.v2:
                    UpdateToVersion3();
                    break;
                default:
                    break;
            }

            CheckForUpdates();
        }

        private void UpdateToVersion2()
        {
            Debug.Log("UpdateToVersion2");

            currentVersion = SaveVersionList.v2;

            // When this instance is the controller's data, as during Load, this write holds the
            // raised version but not the levels added below; the Save in CheckForUpdates after
            // this step writes them.
            SaveGameController.Instance.Save();

            // Levels 14 to 21 are appended with the same numbers, enums and flyers that
            // GenerateLevelPool gives a new save.
            var metro = new SaveGameLevelData(14, LevelManager.Levels.DevLv012MetroBonus, "Flyer_House");
            levelPool.Add(metro);

            var ln01 = new SaveGameLevelData(15, LevelManager.Levels.Lvl02NeonBonus, "Flyer_Biker");
            levelPool.Add(ln01);

            var coast = new SaveGameLevelData(16, LevelManager.Levels.Lvl04SawmillBonus, "Flyer_Casino");
            levelPool.Add(coast);

            var vegas = new SaveGameLevelData(17, LevelManager.Levels.Lvl05VegasBonus, "Flyer_Pool");
            levelPool.Add(vegas);

            var yacth = new SaveGameLevelData(18, LevelManager.Levels.DevLvl06YachtBonus, "Flyer_Boat");
            levelPool.Add(yacth);

            var miami = new SaveGameLevelData(19, LevelManager.Levels.Lvl01Bonus, "Flyer_Miami");
            levelPool.Add(miami);

            var bus = new SaveGameLevelData(20, LevelManager.Levels.DevLv09HalloweenBonus, "Flyer_Bus");
            levelPool.Add(bus);

            var van = new SaveGameLevelData(21, LevelManager.Levels.LvlVanKiller, "Flyer_Bus");
            levelPool.Add(van);
        }

        private void UpdateToVersion3()
        {
            Debug.Log("UpdateToVersion3");

            currentVersion = SaveVersionList.v3;

            SaveGameController.Instance.Save();

            var van = new SaveGameLevelData(21, LevelManager.Levels.LvlVanKiller, "Flyer_Bus");
            // A save that came through UpdateToVersion2 already has level 21, so it is added only
            // when missing.
            if (!levelPool.Exists(l => l.LevelNumber == 21))
                levelPool.Add(van);


            characterPool.Add(new SaveGameCharacterData(NpcStatusData.PlayerTypeE.Hellsing));
        }

        public bool NeedRewriteSavegameAndLoosAllProgress()
        {
            // Example: a file written with assemble version 9 returns true here, and Load replaces
            // it with a new default save.
            if (currentAssembleVesion == ASSEMBLE_VERSION)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Example: at level 3 this marks 3 completed, moves to 4 and marks 4 completed, which is
        /// what opens it. The field is changed directly, so PlayedLevelNum keeps its old value, and
        /// nothing is saved.
        /// </summary>
        public void NextLevel()
        {
            
            CompleteLevel();
            currentLevelNum++;
			CompleteLevel();
            Debug.Log("NextLevel="+currentLevelNum);
		}

        public LevelManager.Levels GetLevel()
        {

            foreach (var level in levelPool)
            {
                if (level.LevelNumber == currentLevelNum)
                {
                    return level.Level;
                }
            }
            // Returns Levels.Random when no entry has the current number, for example after
            // NextLevel moves past 21.
            return LevelManager.Levels.Random;
        }

        public void CompleteLevel()
        {
            foreach (var level in levelPool)
            {
                if(level.LevelNumber == currentLevelNum)
                    level.CompleteLevel();
            }
        }

        public void CompleteLevel(int num)
        {
            foreach (var level in levelPool)
            {
                if (level.LevelNumber == num)
                    level.CompleteLevel();
            }
        }


        /// <summary>
        /// Here "open" means the completed flag; any completed entry with the given enum counts.
        /// </summary>
        public bool IsLevelOpen(LevelManager.Levels level)
        {
            foreach (var saveGameLevel in levelPool)
            {
                if (saveGameLevel.Level == level && saveGameLevel.IsCompleted)
                {
                    return true;
                }
            }
            return false;
        }

        public bool IsLevelOpen(int level)
        {
            foreach (var saveGameLevel in levelPool)
            {
                if (saveGameLevel.LevelNumber == level && saveGameLevel.IsCompleted)
                {
                    return true;
                }
            }

            return false;
        }

        public System.Collections.Generic.List<SaveGameLevelData> GetLevelPool()
        {
            return levelPool;
        }


        /// <summary>
        /// Setting this also copies the value into PlayedLevelNum; NextLevel changes the field
        /// directly and bypasses that.
        /// </summary>
        public int CurrentLevelNum
        {
            get { return currentLevelNum; }
            set
            {
                currentLevelNum = value;
                PlayedLevelNum = value;
            }
        }

        public int PlayedLevelNum
        {
            get { return playedLevelNum; }
            set { playedLevelNum = value; }
        }

        public SaveGameLevelData GetCurrentLevelData()
        {
            foreach (var level in levelPool)
            {
                if (level.LevelNumber == currentLevelNum)
                {
                    return level;
                }
            }
            // Returns null when there is no match, unlike FindLevelData.
            return null;
        }

        public SaveGameLevelData FindLevelData(int index)
        {
            foreach (var level in levelPool)
            {
                if (level.LevelNumber == index)
                {
                    return level;
                }
            }

            // The returned record has number 0, Lvl01 and an empty flyer name. Because the
            // tutorial entry is also number 0, LevelNumber alone cannot tell the two apart.
            return SaveGameLevelData.NullSaveGameLevelData();
        }


        /// <summary>
        /// The published file id is used as the level number. Ids already in the pool, including
        /// the built-in numbers 0 to 21, are ignored, and nothing is saved here.
        /// </summary>
        public void AddWorkshopLevel(int publishedFileId)
        {
            foreach (var level in levelPool)
            {
                if (level.LevelNumber == publishedFileId)
                {
                    return;
                }
            }

            Debug.Log("Save game AddWorkshopLevel" + publishedFileId);
            var customLevel = new SaveGameLevelData(publishedFileId, LevelManager.Levels.CustomLevel, "Flyer_Bus");
            levelPool.Add(customLevel);
        }
    }
}
