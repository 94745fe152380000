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

            var restarted = new SaveGameController();
            restarted.Load();

            Assert.Equal(level, restarted.GetSaveGameData().GetLevel());
            Assert.True(restarted.GetSaveGameData().IsOpenItem(ItemTemplate.ItemTidE.Baton));
        }
    }
}
