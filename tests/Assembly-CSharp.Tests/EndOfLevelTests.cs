using App.View;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Game.SaveGame;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Npc;
using Assets.Scripts.Weapons;
using Assets.Scripts.View.Menu;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class EndOfLevelTests : EngineTest
    {
        [Fact]
        public void WinningShowsTheScoreAndContinueGoesOn()
        {
            RunningLevel.Start(("Player", Vector3.zero, NpcAiController.NpcAiTypeE.Player, 1),
                ("Guests", new Vector3(8, 0, 0), NpcAiController.NpcAiTypeE.Normal, 1));
            PlayerLoop.Run(2);
            RunningLevel.Attack();
            Assert.True(GameController.Instance.IsWinGame);

            // What the player's authored win dance ends with (the tree is content): the score.
            GameController.Instance.ShowMessage(GameController.ShowMessageE.Score);
            Assert.True(Gui.WinScrn.IsShow());
            Assert.True(PlayerLoop.RunUntil(() => MenuInputManager.Instance.menu is WinScreenMenu, 600));

            // The score lines were counted into the overall, which is the score the level saved.
            SaveGameData save = SaveGameController.Instance.GetSaveGameData();
            int saved = save.FindLevelData(1).Score;
            Assert.Equal(40 + GameController.Instance.ScoreTimeBonus, saved);
            GameObject line = GameObject.Find("WinScreen/ScoreContainer/Line5/Score/Label");
            Assert.Equal(saved.ToString(), line.GetComponent<tk2dTextMesh>().text);
            Assert.Equal("40", GameObject.Find("WinScreen/ScoreContainer/Line0/Score/Label").GetComponent<tk2dTextMesh>().text);
            Assert.True(GameObject.Find("WinScreen/LevelTitle/Level1").activeSelf);

            // Continue goes on to the level's cutscene, which returns to the board.
            Input.PressKey(KeyCode.Return);
            Assert.True(PlayerLoop.RunUntil(() => PlayerLoop.RequestedLevel != null, 200));
            Assert.Equal("cutscene", PlayerLoop.RequestedLevel);
            Assert.Equal(AppLoaderMainMenu.AppLoaderAction.OpenBoardScreen, AppLoaderMainMenu.appLoaderAction);
            Assert.Equal(2, save.CurrentLevelNum);
            Assert.Empty(PlayerLoop.Exceptions);
        }

        [Fact]
        public void ThePlayersDeathEndsTheLevelAndAKeyRestartsIt()
        {
            RunningLevel.Start(("Player", Vector3.zero, NpcAiController.NpcAiTypeE.Player, 1),
                ("Guests", new Vector3(300, 0, 0), NpcAiController.NpcAiTypeE.Normal, 1));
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
            Assert.True(PlayerLoop.RunUntil(() => PlayerLoop.RequestedLevel != null, 200));
            Assert.Equal("MainMenu", PlayerLoop.RequestedLevel);
            Assert.Equal(AppLoaderMainMenu.AppLoaderAction.OpenGame, AppLoaderMainMenu.appLoaderAction);
            Assert.Equal(1, SaveGameController.Instance.GetSaveGameData().CurrentLevelNum);
            Assert.Empty(PlayerLoop.Exceptions);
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

        /// <summary>A level with the player and a guest, running, paused by Escape.</summary>
        private static void PauseARunningLevel()
        {
            RunningLevel.Start(("Player", Vector3.zero, NpcAiController.NpcAiTypeE.Player, 1),
                ("Guests", new Vector3(100, 0, 0), NpcAiController.NpcAiTypeE.Normal, 1));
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
            Assert.Empty(PlayerLoop.Exceptions);
        }

        [Fact]
        public void QuitFromThePauseGoesBackToTheTitle()
        {
            PauseARunningLevel();
            Press(KeyCode.S, KeyCode.S, KeyCode.S, KeyCode.Return);
            Assert.True(Gui.GamePauseScrn.quitPopUp.IsShow());
            Press(KeyCode.S, KeyCode.Return);

            Assert.True(PlayerLoop.RunUntil(() => PlayerLoop.RequestedLevel != null, 200));
            Assert.Equal("MainMenu", PlayerLoop.RequestedLevel);
            Assert.Equal(AppLoaderMainMenu.AppLoaderAction.OpenTitleMenu, AppLoaderMainMenu.appLoaderAction);
            Assert.Equal(1f, Time.timeScale);
            Assert.Empty(PlayerLoop.Exceptions);
        }
    }
}
