using App.View;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Game.SaveGame;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Npc;
using Assets.Scripts.Weapons;
using Assets.Scripts.View.Menu;
using System.IO;
using System.Linq;
using Assets.Scripts.Controllers.Engine;
using Assets.Scripts.Controllers.Engine.SteamWorkshop;
using Steamworks;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class EndOfLevelTests : EngineTest
    {
        [Fact]
        public void WinningShowsTheScoreAndContinueGoesOn()
        {
            RunningLevel.Start();
            PlayerLoop.Run(2);
            RunningLevel.KillEveryGuest();
            Assert.True(GameController.Instance.IsWinGame);

            // What the player's authored win dance ends with (the tree is content): the score.
            GameController.Instance.ShowMessage(GameController.ShowMessageE.Score);
            Assert.True(Gui.WinScrn.IsShow());
            Assert.True(PlayerLoop.RunUntil(() => MenuInputManager.Instance.menu is WinScreenMenu, 600));

            // The score lines were counted into the overall, which is the score the level saved.
            SaveGameData save = SaveGameController.Instance.GetSaveGameData();
            int saved = save.FindLevelData(1).Score;
            // The level's three guests, 40 points a kill.
            Assert.Equal(120 + GameController.Instance.ScoreTimeBonus, saved);
            GameObject line = GameObject.Find("WinScreen/ScoreContainer/Line5/Score/Label");
            Assert.Equal(saved.ToString(), line.GetComponent<tk2dTextMesh>().text);
            Assert.Equal("120", GameObject.Find("WinScreen/ScoreContainer/Line0/Score/Label").GetComponent<tk2dTextMesh>().text);
            // The title of the level played, alone.
            Assert.True(GameObject.Find("WinScreen/LevelTitle/Level1").activeSelf);
            Assert.Null(GameObject.Find("WinScreen/LevelTitle/Level0"));
            Assert.Null(GameObject.Find("WinScreen/LevelTitle/Level2"));

            // Continue goes on to the level's cutscene, which returns to the board.
            Input.PressKey(KeyCode.Return);
            RunUntilSceneRequested("cutscene");
            Assert.Equal(AppLoaderMainMenu.AppLoaderAction.OpenBoardScreen, AppLoaderMainMenu.appLoaderAction);
            Assert.Equal(2, save.CurrentLevelNum);
            Assert.Empty(PlayerLoop.Exceptions);
        }

        /// <summary>
        /// Two levels in the workshop, its lists loaded, the first of them played and won; runs
        /// until the rating asks for the vote. Gives the two levels' ids.
        /// </summary>
        private static (PublishedFileId_t played, PublishedFileId_t next) WinAWorkshopLevel()
        {
            PublishedFileId_t played = WorkshopPublishingTests.Publish("First party", "");
            PublishedFileId_t next = WorkshopPublishingTests.Publish("Second party", "");
            WorkshopPublishingTests.LoadTheWorkshopLists();

            RunningLevel.Start();
            // The level is played as the first workshop level, as the workshop screen starts it
            // (its content here is level 1's: the end of the level reads the level's number).
            SaveGameController.Instance.GetSaveGameData().CurrentLevelNum = (int)played.m_PublishedFileId;
            GameController.Instance.currentLevelNum = (int)played.m_PublishedFileId;
            GameController.Instance.playWorkshopLevel = true;
            PlayerLoop.Run(2);
            RunningLevel.KillEveryGuest();
            Assert.True(GameController.Instance.IsWinGame);
            GameController.Instance.ShowMessage(GameController.ShowMessageE.Score);
            Assert.True(PlayerLoop.RunUntil(() => MenuInputManager.Instance.menu is WinRateWindowMenu, 600));
            return (played, next);
        }

        [Fact]
        public void WinningAWorkshopLevelAsksForARatingThenOffersTheNextLevel()
        {
            var (played, next) = WinAWorkshopLevel();

            // After the score, the level's rating.
            // The window opens with the level's preview.
            Assert.True(PlayerLoop.RunUntil(() => GameObject.Find("WinRateWindow/Camera/MainScreen/Background/PreviewParent/ImageLoader/WebImage") != null, 100));
            Assert.Equal("FIRST PARTY", GameObject.Find("WinRateWindow/Camera/MainScreen/Background/TitleLabel").GetComponent<UILabel>().text);
            Press(KeyCode.Return);
            WorkshopItem rated = WorkshopContentController.GetSubscribedWorkshopUGCList().Single(item => item.publishedFileId == played);
            Assert.True(rated.IsUpVote());

            // Then the next level, which PLAY starts.
            Assert.IsType<WinPlayNextWindowMenu>(MenuInputManager.Instance.menu);
            Assert.Equal("SECOND PARTY", GameObject.Find("WinPlayNextWindow/Camera/MainScreen/Background/TitleLabel").GetComponent<UILabel>().text);
            Press(KeyCode.Return);
            RunUntilSceneRequested("MainMenu");
            // The LOADING console, up while the level was readied, is gone once it is asked for.
            PlayerLoop.Run(3);
            Assert.False(Gui.ConsoleScreen.IsShow());
            Assert.Equal(AppLoaderMainMenu.AppLoaderAction.OpenGame, AppLoaderMainMenu.appLoaderAction);
            Assert.Equal((int)next.m_PublishedFileId, SaveGameController.Instance.GetSaveGameData().CurrentLevelNum);
            Assert.True(File.Exists(Path.Combine(GameController.Instance.workshopLevelPath, "level")));
            Assert.Empty(PlayerLoop.Exceptions);
        }

        [Fact]
        public void AVoteBeforeThePreviewHasComeClosesTheRating()
        {
            WinAWorkshopLevel();
            Assert.Null(GameObject.Find("WinRateWindow/Camera/MainScreen/Background/PreviewParent/ImageLoader/WebImage"));
            Press(KeyCode.Escape);

            Assert.IsType<WinPlayNextWindowMenu>(MenuInputManager.Instance.menu);
            Assert.Null(GameObject.Find("WinRateWindow"));
            Assert.NotNull(GameObject.Find("WinPlayNextWindow"));
            Assert.Empty(PlayerLoop.Exceptions);
        }

        [Fact]
        public void ThePlayersDeathEndsTheLevelAndAKeyRestartsIt()
        {
            RunningLevel.Start();
            NpcBase player = NpcController.GetPlayer();
            PlayerLoop.Run(2);

            // A trap's blow where the player stands.
            DamageController.PlayDamageInPosition(player.GetNpcCompsData().Clip.transform.position, new Weapon(Weapon.WeaponTypeE.InflictDamage));
            Assert.True(player.StatusData.IsDead);
            Assert.True(PlayerLoop.RunUntil(() => GameController.Instance.IsLoosedGame, 200));
            Assert.False(GameController.Instance.IsWinGame);
            Assert.Equal(0, GameController.Instance.ScoreTimeBonus);
            GameObject hint = GameObject.Find("Dead(Clone)/ContinueText");
            Assert.Equal("PRESS ANY KEY TO RESTART", hint.GetComponent<tk2dTextMesh>().text);

            // Once the title has played, a key restarts the level through the main menu scene.
            PlayerLoop.Run(100);
            Input.PressKey(KeyCode.Space);
            RunUntilSceneRequested("MainMenu");
            Assert.Equal(AppLoaderMainMenu.AppLoaderAction.OpenGame, AppLoaderMainMenu.appLoaderAction);
            Assert.Equal(1, SaveGameController.Instance.GetSaveGameData().CurrentLevelNum);
            Assert.Empty(PlayerLoop.Exceptions);
        }

        /// <summary>A level with the player and its guests, running, paused by Escape.</summary>
        private static void PauseARunningLevel()
        {
            RunningLevel.Start();
            PlayerLoop.Run(2);
            Press(KeyCode.Escape);
        }

        [Fact]
        public void EscapePausesTheLevelAndResumeGoesOn()
        {
            PauseARunningLevel();
            Assert.True(Gui.GamePauseScrn.IsShow());
            Assert.True(GameController.Instance.Paused);
            Assert.Equal(0f, Time.timeScale);
            float timeScore = GameController.Instance.TimeScore;
            float paused = Time.time;
            PlayerLoop.Run(10);
            Assert.Equal(paused, Time.time);
            Assert.Equal(timeScore, GameController.Instance.TimeScore);

            Press(KeyCode.Return);
            Assert.False(Gui.GamePauseScrn.IsShow());
            Assert.False(GameController.Instance.Paused);
            Assert.Equal(1f, Time.timeScale);
            PlayerLoop.Run(10);
            Assert.True(Time.time > paused);
            Assert.True(GameController.Instance.TimeScore < timeScore);

            // Paused again, Escape (back) resumes too, and no menu is left to take the keys.
            Press(KeyCode.Escape);
            Assert.True(Gui.GamePauseScrn.IsShow());
            Press(KeyCode.Escape);
            Assert.False(Gui.GamePauseScrn.IsShow());
            Assert.Equal(1f, Time.timeScale);
            Assert.Null(MenuInputManager.Instance.menu);
            Assert.Empty(PlayerLoop.Exceptions);
        }

        [Fact]
        public void QuitFromThePauseGoesBackToTheTitle()
        {
            PauseARunningLevel();
            Press(KeyCode.S, KeyCode.S, KeyCode.S, KeyCode.Return);
            Assert.True(Gui.GamePauseScrn.quitPopUp.IsShow());
            Press(KeyCode.S, KeyCode.Return);

            RunUntilSceneRequested("MainMenu");
            Assert.Equal(AppLoaderMainMenu.AppLoaderAction.OpenTitleMenu, AppLoaderMainMenu.appLoaderAction);
            Assert.Equal(1f, Time.timeScale);
            Assert.Empty(PlayerLoop.Exceptions);
        }
    }
}
