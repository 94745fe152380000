using App.View;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Game.SaveGame;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Npc;
using Assets.Scripts.View.Menu;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class PlayTests : EngineTest
    {
        /// <summary>The main menu scene as the Player loads it, then PLAY, until the board has come in.</summary>
        private static void OpenTheBoardFromTheTitle()
        {
            LoadMainMenu(AppLoaderMainMenu.AppLoaderAction.OpenTitleMenu);
            PlayerLoop.Run(5);
            Press(KeyCode.Return);
            Assert.True(PlayerLoop.RunUntil(() => Gui.CurrentScreen == Gui.BoardScrn, 100));
            PlayerLoop.Run(30);
        }

        [Fact]
        public void PlayOnTheTitleMenuStartsTheSavedLevelWithThePlayerUnderControl()
        {
            // PLAY opens the board behind the fading shadow; there level 1 is chosen, then the first skin.
            OpenTheBoardFromTheTitle();
            Press(KeyCode.Return);
            Assert.True(Gui.BoardScrn.boardItemsMenu.IsShow());
            // The character of an earlier play in the process, which the skin chosen replaces.
            GameController.CurrentPlayerType = NpcStatusData.PlayerTypeE.Ninja;
            Press(KeyCode.Return);
            Assert.Equal(NpcStatusData.PlayerTypeE.Common, GameController.CurrentPlayerType);

            Assert.True(PlayerLoop.RunUntil(() => Gui.GameScrn.IsShow() && NpcController.GetPlayer() != null, 200));
            Assert.False(Gui.BoardScrn.IsShow());
            Assert.Equal(LevelManager.Levels.Lvl01, LevelManager.Level);
            Assert.Equal(1, GameController.Instance.currentLevelNum);
            Assert.True(GameController.Instance.PlayerCanControll);
            Assert.True(GameController.Instance.MainScreenScore.gameObject.activeInHierarchy);
            Assert.NotNull(GameObject.Find("AssetRoot/Level/NpcContainer"));
            // No one has won yet, so no win star shows.
            Assert.Null(GameObject.Find("WinStar(Clone)"));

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
        public void EscapeInTheGameScenePausesAndEscapeAgainGoesOn()
        {
            // A new process started on the game scene.
            Assert.True(Program.Load("test2"));
            PlayerLoop.Run(5);

            Press(KeyCode.Escape);
            GameObject menu = GameController.Instance.PauseWindow;
            Assert.True(menu.activeSelf);
            Assert.True(GameController.Instance.Paused);
            Assert.Equal(0f, Time.timeScale);

            Press(KeyCode.Escape);
            Assert.False(menu.activeSelf);
            Assert.False(GameController.Instance.Paused);
            Assert.Equal(1f, Time.timeScale);
            Assert.Empty(PlayerLoop.Exceptions);
        }

        [Fact]
        public void AWorkshopLevelPickedOnTheBoardStartsWithItsObjects()
        {
            WorkshopPublishingTests.Publish("Pool party", "");
            OpenTheBoardFromTheTitle();

            // W slides out the board's workshop list on the level; Return picks it, then a skin,
            // which starts it behind the server's shadow.
            Press(KeyCode.W);
            Assert.True(PlayerLoop.RunUntil(() => Gui.BoardScrn.boardWorkshopMenu.currentItem != null, 100));
            Press(KeyCode.Return, KeyCode.Return);

            Assert.True(PlayerLoop.RunUntil(() => Gui.GameScrn.IsShow(), 100));
            Assert.False(Gui.BoardScrn.IsShow());
            Assert.True(GameController.Instance.playWorkshopLevel);
            Assert.Equal(LevelManager.Levels.BasicWorkshop, LevelManager.Level);
            Assert.NotNull(GameObject.Find("AssetRoot/Level/UObjectsContainer/DynamicZ/Telephone"));
            Assert.True(PlayerLoop.RunUntil(() => !Gui.Shadow.IsShow(), 100));
            Assert.Empty(PlayerLoop.Exceptions);
        }

        [Fact]
        public void OneDownMovesOneRowInTheBoardsWorkshopList()
        {
            // Of two rows, a second step would wrap back to the first.
            BoardWorkshopMenu list = OpenTheBoardsWorkshopListOfTwoLevels();
            string first = list.currentItem.workshopItem.title;
            Press(KeyCode.DownArrow);
            Assert.NotEqual(first, list.currentItem.workshopItem.title);
            // Back closes the list, and its keys go back to the levels menu.
            Press(KeyCode.Escape);
            Assert.Same(Gui.BoardScrn.boardLevelsMenu, MenuInputManager.Instance.menu);
            Assert.Empty(PlayerLoop.Exceptions);
        }

        [Fact]
        public void ClickingTheSecondRowOfTheBoardsWorkshopListOpensItsItemsMenu()
        {
            // The first row's preview is loading; a click on the second row replaces it.
            OpenTheBoardsWorkshopListOfTwoLevels();
            Click("1_SubscribeItem3");
            Assert.True(PlayerLoop.RunUntil(() => Gui.BoardScrn.boardItemsMenu.IsShow(), 100));
            Assert.Same(Gui.BoardScrn.boardItemsMenu, MenuInputManager.Instance.menu);
            Assert.Empty(PlayerLoop.Exceptions);
        }

        [Fact]
        public void UpAndReturnOnAnEmptyListOfTheBoardsWorkshopPanelThrowNothing()
        {
            // The featured list, chosen after a step down the first list, has no rows.
            OpenTheBoardsWorkshopListOfTwoLevels();
            Press(KeyCode.DownArrow);
            Click("FeaturedListButton");
            Assert.Null(Gui.BoardScrn.boardWorkshopMenu.currentItem);
            Press(KeyCode.UpArrow);
            Assert.Empty(PlayerLoop.Exceptions);
            Press(KeyCode.Return);
            Assert.Empty(PlayerLoop.Exceptions);
        }

        /// <summary>Two published levels, the board, then W: the board's workshop list opens on its first row.</summary>
        private static BoardWorkshopMenu OpenTheBoardsWorkshopListOfTwoLevels()
        {
            WorkshopPublishingTests.Publish("Beach party", "");
            WorkshopPublishingTests.Publish("Pool party", "");
            OpenTheBoardFromTheTitle();
            Press(KeyCode.W);
            Assert.True(PlayerLoop.RunUntil(() => Gui.BoardScrn.boardWorkshopMenu.currentItem != null, 100));
            return Gui.BoardScrn.boardWorkshopMenu;
        }

        /// <summary>
        /// A start of the main menu scene on the board, which shows levels 1 and 2 open, not 3 (a
        /// button's look: Normal open, Disable closed).
        /// </summary>
        private static void StartOnTheBoardWithLevel2Open()
        {
            LoadMainMenu(AppLoaderMainMenu.AppLoaderAction.OpenBoardScreen);
            Assert.True(PlayerLoop.RunUntil(() => Gui.BoardScrn.boardLevelsMenu.IsShow(), 100));
            PlayerLoop.Run(30);
            Assert.NotNull(GameObject.Find("BoardLevelsMenu/Menu/Buttons/Button1/Bg/Normal"));
            Assert.NotNull(GameObject.Find("BoardLevelsMenu/Menu/Buttons/Button2/Bg/Disable"));
        }

        [Fact]
        public void ReplayingALevelKeepsTheLevelsReachedOpenOnTheBoard()
        {
            // A save that has won level 1, as the end of the level leaves it.
            SaveGameController.Instance.CreateNewSaveGameData();
            SaveGameController.Instance.GetSaveGameData().CurrentLevelNum = 1;
            SaveGameController.Instance.GetSaveGameData().NextLevel();
            SaveGameController.Instance.Save();
            StartOnTheBoardWithLevel2Open();

            // Level 1 again, then the next save (a restart of the level saves the level played).
            Press(KeyCode.Return);
            Assert.Equal(1, SaveGameController.Instance.GetSaveGameData().CurrentLevelNum);
            SaveGameController.Instance.Save();

            StartOnTheBoardWithLevel2Open();

            // A click chooses level 2, which the keys have not selected (they stand on level 1).
            Click("BoardLevelsMenu/Menu/Buttons/Button1");
            Assert.Equal(2, SaveGameController.Instance.GetSaveGameData().CurrentLevelNum);
            Assert.True(Gui.BoardScrn.boardItemsMenu.IsShow());
            Assert.Empty(PlayerLoop.Exceptions);
        }
    }
}
