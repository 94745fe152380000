/*
 * Serializable progress record for one level: its number, level enum, flyer name, completed flag,
 * best score, best time and the characters it was finished with. The Score and Time setters keep
 * only improvements, so callers can assign every result without comparing it first. The character
 * list is created on demand wherever it is read, so a record whose list is null still works.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Npc;

namespace Assets.Scripts.Controllers.Game.SaveGame
{
    [System.Serializable]
    public class SaveGameLevelData
    {
        int levelNumber;
        LevelManager.Levels level;
        bool completed;
        string flyerName;

        int score;
        int time;
        List<NpcStatusData.PlayerTypeE> completedWithCharacter;

        List<NpcStatusData.PlayerTypeE> completedWithCharacterNew;

        public SaveGameLevelData(int num, LevelManager.Levels lev, string flyer)
        {
            levelNumber = num;
            level = lev;
            flyerName = flyer;

            score = 0;
            time = 0;
            completedWithCharacter = new List<NpcStatusData.PlayerTypeE>();
            completedWithCharacterNew = new List<NpcStatusData.PlayerTypeE>();
        }

        public int LevelNumber
        {
            get { return levelNumber; }
        }

        public LevelManager.Levels Level
        {
            get { return level; }
        }

        public bool IsCompleted
        {
            get { return completed; }
        }

        public string FlyerName
        {
            get { return flyerName; }
        }

        public void CompleteLevel()
        {
            completed = true;
        }

        public int Score
        {
            get { return score; }
            set
            {
                // Keeps the highest value: assigning 500 and then 300 leaves 500.
                if (value > score)
                    score = value;
            }
        }

        public int Time
        {
            get { return time; }
            set
            {
                // While the time is zero, any value is accepted; after that, only a positive,
                // smaller time replaces it. Example: 90 is stored, 120 keeps 90, 60 replaces it,
                // and 0 leaves 60.
                if (time == 0)
                    time = value;
                else if (value > 0 && value < time)
                    time = value;
            }
        }

        public List< NpcStatusData.PlayerTypeE> CompletedWithCharacter
        {
            get
            {
                if (completedWithCharacterNew == null)
                {
                    completedWithCharacterNew = new List<NpcStatusData.PlayerTypeE>();
                }
                // Returns the live list, so callers' changes to it are stored in the save.
                return completedWithCharacterNew;
            }
        }


        /// <summary>
        /// Builds a new list in first-seen order without repeats; changing it does not affect this
        /// record.
        /// </summary>
        public List<NpcStatusData.PlayerTypeE> GetUniqueCompletedWithCharacterList()
        {
            if (completedWithCharacterNew == null)
            {
                completedWithCharacterNew = new List<NpcStatusData.PlayerTypeE>();
            }
            List<NpcStatusData.PlayerTypeE> uniqueList = new List<NpcStatusData.PlayerTypeE>();

            completedWithCharacterNew.ForEach(npc =>
            {
                if (!uniqueList.Contains(npc))
                {
                    uniqueList.Add(npc);
                }
            });

            return uniqueList;
        }

        public void AddCompletedCharacter(NpcStatusData.PlayerTypeE npc)
        {
            if (completedWithCharacterNew == null)
            {
                completedWithCharacterNew = new List<NpcStatusData.PlayerTypeE>();
            }

            // Common is never recorded as a finishing character, and repeats are skipped below.
            if (npc.Equals(NpcStatusData.PlayerTypeE.Common))
            {
                return;
            }

            if (!completedWithCharacterNew.Contains(npc))
                completedWithCharacterNew.Add(npc);
        }

        public static SaveGameLevelData NullSaveGameLevelData()
        {
            return new SaveGameLevelData(0, LevelManager.Levels.Lvl01, string.Empty);
        }
    }
}
