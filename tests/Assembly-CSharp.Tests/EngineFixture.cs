using System;
using System.IO;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Cutscene;
using Assets.Scripts.Npc;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AssemblyCSharp.Tests
{
    /// <summary>Each test starts on an empty scene with its own save folder.</summary>
    public abstract class EngineTest : IDisposable
    {
        protected readonly string DataPath;

        protected EngineTest()
        {
            DataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(DataPath);
            Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", DataPath);
            PlayerLoop.Reset();
        }

        /// <summary>
        /// Also puts back the process-wide choices that a test's scenes leave (a workshop level
        /// being played and its loaded data, the cutscene to play, the character played) to a new
        /// process's, for the tests after.
        /// </summary>
        public void Dispose()
        {
            GameController.Instance.playWorkshopLevel = false;
            LevelManager.LastLoadedData = null;
            EnterPointCutscene.Cutscene = CutsceneController.CutscenesEn.Intro;
            GameController.CurrentPlayerType = NpcStatusData.PlayerTypeE.Common;
            PlayerLoop.Reset();
            Directory.Delete(DataPath, true);
        }

        /// <summary>Presses the keys one after another, each past the key mapper's repeat delay for menu keys (15 frames).</summary>
        protected static void Press(params KeyCode[] keys)
        {
            foreach (KeyCode key in keys)
            {
                Input.PressKey(key);
                PlayerLoop.Run(17);
            }
        }

        /// <summary>Loads the scene that the game asked for, as the Player does.</summary>
        protected static void LoadRequestedScene(string scene)
        {
            Assert.True(PlayerLoop.RunUntil(() => PlayerLoop.RequestedLevel != null, 200));
            Assert.Equal(scene, PlayerLoop.RequestedLevel);
            Assert.True(Program.Load(scene));
            PlayerLoop.Run(5);
        }

        /// <summary>Clicks the widget, as the Player's `click` does.</summary>
        protected static void Click(string name)
        {
            Assert.True(Program.Click(name));
            PlayerLoop.Run(2);
        }
    }
}
