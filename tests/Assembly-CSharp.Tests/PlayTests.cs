using App.View;
using Assets.Scripts.Controllers.Engine;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Npc;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class PlayTests : EngineTest, System.IDisposable
    {
        /// <summary>A workshop level played leaves its choice and its loaded data, which a new process has not.</summary>
        public new void Dispose()
        {
            GameController.Instance.playWorkshopLevel = false;
            LevelManager.LastLoadedData = null;
            base.Dispose();
        }

        /// <summary>Presses the keys one after another, each past the key mapper's repeat delay for menu keys (15 frames).</summary>
        private static void Press(params KeyCode[] keys)
        {
            foreach (KeyCode key in keys)
            {
                Input.PressKey(key);
                PlayerLoop.Run(17);
            }
        }

        /// <summary>The main menu scene as the Player loads it, then PLAY, which opens the board behind the fading shadow.</summary>
        private static void OpenTheBoard()
        {
            AppLoaderMainMenu.appLoaderAction = AppLoaderMainMenu.AppLoaderAction.OpenTitleMenu;
            Assert.True(Program.Load("MainMenu"));
            PlayerLoop.Run(5);
            Press(KeyCode.Return);
            Assert.True(PlayerLoop.RunUntil(() => Gui.CurrentScreen == Gui.BoardScrn, 100));
            PlayerLoop.Run(30);
        }

        [Fact]
        public void PlayOnTheTitleMenuStartsTheSavedLevelWithThePlayerUnderControl()
        {
            OpenTheBoard();
            // There level 1 is chosen, then the first skin.
            Press(KeyCode.Return);
            Assert.True(Gui.BoardScrn.boardItemsMenu.IsShow());
            Press(KeyCode.Return);
            Assert.Equal(NpcStatusData.PlayerTypeE.Common, GameController.CurrentPlayerType);

            Assert.True(PlayerLoop.RunUntil(() => Gui.GameScrn.IsShow() && NpcController.GetPlayer() != null, 200));
            Assert.False(Gui.BoardScrn.IsShow());
            Assert.Equal(LevelManager.Levels.Lvl01, LevelManager.Level);
            Assert.Equal(1, GameController.Instance.currentLevelNum);
            Assert.True(GameController.Instance.PlayerCanControll);
            Assert.True(GameController.Instance.MainScreenScore.gameObject.activeInHierarchy);
            Assert.NotNull(GameObject.Find("AssetRoot/Level/NpcContainer"));

            // Held, the key that walks right moves the character right.
            PlayerLoop.Run(20);
            NpcBase player = NpcController.GetPlayer();
            float x = player.GetReyCastPosition().x;
            Input.SetKey(KeyCode.RightArrow, true);
            PlayerLoop.Run(30);
            Input.SetKey(KeyCode.RightArrow, false);
            Assert.True(player.GetReyCastPosition().x > x + 1);
            Assert.Empty(PlayerLoop.Exceptions);
        }

        [Fact]
        public void AWorkshopLevelPickedOnTheBoardStartsWithItsObjects()
        {
            // The workshop's lists are loaded before a level is published, as the workshop's menu does.
            bool loaded = false;
            WorkshopContentController.LoadWorkshopUGC(() => loaded = true);
            Assert.True(PlayerLoop.RunUntil(() => loaded, 60));
            EndOfLevelTests.Publish("Pool party");
            OpenTheBoard();

            // W slides out the board's workshop list; there the level, then a skin, which starts
            // it behind the server's shadow.
            Press(KeyCode.W);
            PlayerLoop.Run(40);
            Press(KeyCode.DownArrow, KeyCode.Return, KeyCode.Return);

            Assert.True(PlayerLoop.RunUntil(() => Gui.GameScrn.IsShow(), 100));
            Assert.False(Gui.BoardScrn.IsShow());
            Assert.True(GameController.Instance.playWorkshopLevel);
            Assert.Equal(LevelManager.Levels.BasicWorkshop, LevelManager.Level);
            Assert.NotNull(GameObject.Find("AssetRoot/Level/UObjectsContainer/DynamicZ/Telephone"));
            Assert.True(PlayerLoop.RunUntil(() => !Gui.Shadow.IsShow(), 100));
            Assert.Empty(PlayerLoop.Exceptions);
        }
    }
}
