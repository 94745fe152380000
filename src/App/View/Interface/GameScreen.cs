using App.View.Screens;

namespace App.View.Interface
{
    /// <summary>
    /// The screen of a level being played: showing it starts the game (AppLoaderMainMenu.StartGame)
    /// with the pause screen ready; LevelIsInit tells it the level is set up.
    /// </summary>
    public class GameScreen : ScreenComponent
    {
        public GameScreen()
            : base(string.Empty, 100)
        {
        }

        public override void PreInit()
        {
            SetBundlPrefab("screen", "GameScreen");
        }

        protected override void OnShow()
        {
            Gui.GamePauseScrn.Init();
            AppLoaderMainMenu.StartGame();
        }

        /// <summary>The level is ready: a shadow still up from loading goes.</summary>
        public void LevelIsInit()
        {
            if (Gui.Shadow.IsShow())
                Gui.Shadow.HideServerShadow();
        }
    }
}
