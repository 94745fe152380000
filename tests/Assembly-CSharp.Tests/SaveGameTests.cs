/*
 * Checks that SaveGameController reads back the save data it wrote, both into a new controller and
 * after an older save version is upgraded on load. The version field is private, so it is set and
 * read through reflection.
 */
using System.Reflection;
using Assets.Scripts.Controllers.Game.SaveGame;
using Assets.Scripts.Item;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class SaveGameTests : EngineTest
    {
        [Fact]
        public void ProgressIsSavedAndLoadedBack()
        {
            SaveGameController saves = SaveGameController.Instance;
            saves.CreateNewSaveGameData();
            saves.GetSaveGameData().NextLevel();
            saves.GetSaveGameData().OpenItem(ItemTemplate.ItemTidE.Baton);
            var level = saves.GetSaveGameData().GetLevel();
            saves.Save();

            // A second controller, not the shared Instance, so the level and the item can only
            // come from the file.
            var restarted = new SaveGameController();
            restarted.Load();

            Assert.Equal(level, restarted.GetSaveGameData().GetLevel());
            Assert.True(restarted.GetSaveGameData().IsOpenItem(ItemTemplate.ItemTidE.Baton));
        }

        [Fact]
        public void AnOlderSaveIsUpgradedOnLoadWithOneEntryOfLevel21()
        {
            // currentVersion is a private instance field, written here to make the save look
            // older.
            FieldInfo version = typeof(SaveGameData).GetField("currentVersion", BindingFlags.NonPublic | BindingFlags.Instance);
            // A v1 save, made before the bonus levels (14 and up), then a save of no stored version.
            foreach (var stored in new[] { SaveGameData.SaveVersionList.v1, SaveGameData.SaveVersionList.def })
            {
                SaveGameController saves = SaveGameController.Instance;
                saves.CreateNewSaveGameData();
                // Stamping an old version on new data makes the saved file look written by that
                // version.
                version.SetValue(saves.GetSaveGameData(), stored);
                // A level reached, which tells the loaded save from a new one.
                saves.GetSaveGameData().CurrentLevelNum = 3;
                // The levels from 14 up are removed as such a save would lack them; after loading,
                // level 21 must be there exactly once.
                saves.GetSaveGameData().LevelPool.RemoveAll(level => level.LevelNumber >= 14);
                saves.Save();

                saves.Load();

                Assert.Equal(3, saves.GetSaveGameData().CurrentLevelNum);
                // Both older versions end up at v3 once loaded.
                Assert.Equal(SaveGameData.SaveVersionList.v3, version.GetValue(saves.GetSaveGameData()));
                Assert.Single(saves.GetSaveGameData().LevelPool, level => level.LevelNumber == 21);
            }
        }
    }
}
