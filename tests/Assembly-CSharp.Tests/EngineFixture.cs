using System;
using System.IO;
using App.View;
using App.View.Interface;
using Assets.Scripts.Controllers.Engine;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core.FrameManager;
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
        /// Also puts back what a new process starts with that a test's scenes leave, for the tests
        /// after: no workshop level being played or made and no loaded level data, the first
        /// cutscene to play, the common character, no guests counted on the score board (as leaving
        /// a level resets it), no frame callbacks, no interface's screens made
        /// (no pause screen, no fade shadow up), and the options of no options file (language,
        /// volumes, Twitch), read once the save folder is gone.
        /// </summary>
        public void Dispose()
        {
            GameController.Instance.playWorkshopLevel = false;
            GameController.Instance.IsWorkshop = false;
            LevelManager.LastLoadedData = null;
            EnterPointCutscene.Cutscene = CutsceneController.CutscenesEn.Intro;
            GameController.CurrentPlayerType = NpcStatusData.PlayerTypeE.Common;
            ScoreGui.ResetCounter();
            FrameCreator.CleanFixed();
            FrameCreator.CleanNormal();
            FrameCreator.CleanLateUpdate();
            Gui.GamePauseScrn = null;
            Gui.Shadow = new GameShadow();
            PlayerLoop.Reset();
            Directory.Delete(DataPath, true);
            // Reading them makes the save folder anew, empty.
            GameOptionsController.Instance.LoadGameOptions();
            Directory.Delete(DataPath, true);
        }

        /// <summary>The main menu scene as the Player loads it, opening on the given screen.</summary>
        internal static void LoadMainMenu(AppLoaderMainMenu.AppLoaderAction action)
        {
            AppLoaderMainMenu.appLoaderAction = action;
            Assert.True(Program.Load("MainMenu"));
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

        /// <summary>Runs until the game asks for a scene, which is to be that one.</summary>
        protected static void RunUntilSceneRequested(string scene)
        {
            Assert.True(PlayerLoop.RunUntil(() => PlayerLoop.RequestedLevel != null, 200));
            Assert.Equal(scene, PlayerLoop.RequestedLevel);
        }

        /// <summary>Loads the scene that the game asked for, as the Player does.</summary>
        protected static void LoadRequestedScene(string scene)
        {
            RunUntilSceneRequested(scene);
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
