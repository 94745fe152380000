/*
 * Holds the single SaveGameData for the process and moves it between memory and a BinaryFormatter
 * file under Application.persistentDataPath. Save writes a temporary file first and swaps it in
 * for the real save only once serialization has finished. Load reads the file back through a
 * binder that accepts only the save-game types, discards data from a different assemble version
 * and runs the version upgrades. Any exception while loading leaves a fresh default save in
 * memory. CheckOpenAfterPartyLevels unlocks the bonus levels that follow levels 12 and 20.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Assets.Scripts.Npc;
using UnityEngine;

namespace Assets.Scripts.Controllers.Game.SaveGame
{
    public class SaveGameController
    {
        /// <summary>
        /// Stays null until Load reads a file or GetSaveGameData or CreateNewSaveGameData creates
        /// one; Save does nothing while it is null.
        /// </summary>
        SaveGameData saveGame;

        private static SaveGameController instance = new SaveGameController();
        public static SaveGameController Instance
        {
            get
            {
                return instance;
            }
        }

        public SaveGameController()
        {

        }

		public void CreateNewSaveGameData()
		{
            saveGame = new SaveGameData();
            Save();
		}

        public SaveGameData GetSaveGameData()
        {
            if (saveGame == null)
            {
                saveGame = new SaveGameData();
            }
            return saveGame;
        }

        /// <summary>
        /// Checks memory only, not the disk: after a Load that found no file, this is still false.
        /// </summary>
        public bool SaveGameDataExists()
        {
            return (saveGame != null);
        }


        public void Save()
        {
            if (saveGame == null)
                return;

            var isWritten = false;
            try
            {
                var serializer = new BinaryFormatter();
                var path = Application.persistentDataPath + "/savedGames.gd.tmp";
                // Writing to a separate .tmp file means a failed serialization leaves the previous
                // savedGames.gd untouched.
                var tempFile = File.Create(path);
                serializer.Serialize(tempFile, saveGame);
                tempFile.Close();
                isWritten = true;
            }
            catch (System.Exception e)
            {
                Debug.Log("Save game exception" + e);           
            }
            finally
            {
                if (isWritten)
                {
                    Debug.Log("IsWritten");
                    // File.Move throws when the destination exists, so the old save is deleted
                    // first; File.Delete does not throw when the file is missing, as on the very
                    // first save.
                    File.Delete(Application.persistentDataPath + "/savedGames.gd");
                    File.Move(Application.persistentDataPath + "/savedGames.gd.tmp", Application.persistentDataPath + "/savedGames.gd");
                }
            }
        }

        public void CreateCopy()
        {
            // Random.Range with int arguments excludes the upper bound, so the suffix is 0 to 99;
            // afterwards no savedGames.gd exists until the next Save.
            File.Move(Application.persistentDataPath + "/savedGames.gd", Application.persistentDataPath + "/savedGames.gd.tmp."+Random.Range(0,100));
        }

        public void Load()
        {
            try
            {
                if (File.Exists(Application.persistentDataPath + "/savedGames.gd"))
                {
                    var serializer = new BinaryFormatter();
                    serializer.Binder = new SaveGameBinder();
                    using (var tempFile = File.Open(Application.persistentDataPath + "/savedGames.gd", FileMode.Open))
                    {
                        // Any type outside SaveGameBinder's list makes this throw, which lands in
                        // the catch below and yields a fresh save.
                        saveGame = (SaveGameData)serializer.Deserialize(tempFile);
                        tempFile.Close();
                    }

                    // A stored assemble version that differs from the current constant means all
                    // stored progress is replaced by defaults.
                    if (saveGame.NeedRewriteSavegameAndLoosAllProgress())
                    {
                        saveGame = new SaveGameData();
                    }

                    saveGame.CheckForUpdates();

                }
            }
            catch (System.Exception e)
            {
                Debug.Log("Load save game exception" + e);

                saveGame = new SaveGameData();
            }
            
        }


        /// <summary>
        /// The completed flag doubles as the unlock flag in SaveGameData.IsLevelOpen, so finishing
        /// level 12 opens 13 and 14, and finishing 20 opens 21. A save is written each time one of
        /// these levels is found completed, even when its targets were already open.
        /// </summary>
        public void CheckOpenAfterPartyLevels()
        {
            if (saveGame == null)
                return;

            foreach (var level in saveGame.GetLevelPool())
            {
                if (level.LevelNumber == 12)
                {
                    if (level.IsCompleted)
                    {
                        saveGame.CompleteLevel(13);
                        saveGame.CompleteLevel(14);
                        Save();
                    }
                }
                if (level.LevelNumber == 20)
                {
                    if (level.IsCompleted)
                    {
                        saveGame.CompleteLevel(21);
                        Save();
                    }
                    
                }
            }
        }

        /// <summary>
        /// Limits deserialization to the listed save-game classes, their enums, int and string; a
        /// file that names any other type is rejected with a SerializationException.
        /// </summary>
        private sealed class SaveGameBinder : SerializationBinder
        {
            private static readonly System.Type[] AllowedTypes =
            {
                typeof(SaveGameData), typeof(SaveGameData.SaveVersionList), typeof(SaveGameLevelData),
                typeof(SaveGameItemData), typeof(SaveGameCharacterData), typeof(LevelManager.Levels),
                typeof(NpcStatusData.PlayerTypeE), typeof(Item.ItemTemplate.ItemTidE), typeof(int), typeof(string)
            };

            public override System.Type BindToType(string assemblyName, string typeName)
            {
                // Resolved from the names stored in the file; a name that does not resolve gives
                // null and is rejected in the same way as a disallowed type.
                var type = System.Type.GetType(typeName + ", " + assemblyName);
                if (type == null || !IsAllowed(type))
                    throw new SerializationException("Unexpected type in save game: " + typeName);
                return type;
            }

            private static bool IsAllowed(System.Type type)
            {
                // Arrays and List<T> pass when their element type passes, checked recursively:
                // List<SaveGameLevelData> is accepted, while List<float> or a Dictionary is not.
                if (type.IsArray)
                    return IsAllowed(type.GetElementType());
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                    return IsAllowed(type.GetGenericArguments()[0]);
                return System.Array.IndexOf(AllowedTypes, type) >= 0;
            }
        }
    }
}
