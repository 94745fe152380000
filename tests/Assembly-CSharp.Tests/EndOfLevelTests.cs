using App.View;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Game.SaveGame;
using Assets.Scripts.Controllers.Npc;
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
    }
}
