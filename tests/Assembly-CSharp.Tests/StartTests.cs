/*
 * Starts scenes from nothing and checks that each reaches its first visible state with no frame
 * throwing. The main menu shows the splash and then the title by itself; the other scenes build
 * their root objects.
 */
using App.View;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class StartTests : EngineTest
    {
        [Fact]
        public void MainMenuSceneShowsTheSplashThenTheTitleScreen()
        {
            LoadMainMenu(AppLoaderMainMenu.AppLoaderAction.ShowSplash);
            Assert.True(PlayerLoop.RunUntil(() => Gui.SplashScrn.IsShow(), 100));

            // With no key pressed, the title comes only once the splash ends by itself, within 400
            // frames.
            Assert.True(PlayerLoop.RunUntil(() => Gui.TitleScrn.IsShow(), 400));
            Assert.False(Gui.SplashScrn.IsShow());
            Assert.Empty(PlayerLoop.Exceptions);
        }

        [Theory]
        [InlineData("test2", "AssetRoot/Level")]
        [InlineData("cutscene", "AssetRootCutscene/Cutscene")]
        public void OtherScenesStartFromTheirEntryComponents(string scene, string loaded)
        {
            Assert.True(Program.Load(scene));
            // A hundred frames for the scene's entry component to build the object named for that
            // scene.
            PlayerLoop.Run(100);

            Assert.NotNull(GameObject.Find(loaded));
            Assert.Empty(PlayerLoop.Exceptions);
        }
    }
}
