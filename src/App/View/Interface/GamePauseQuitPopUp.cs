using App.View.Screens;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.View.Menu;
using UnityEngine;

namespace App.View.Interface
{
    /// <summary>
    /// The pause screen's question "quit to where?": Cancel returns to the pause menu, Main Menu
    /// leaves the level for the title screen, Desktop quits the game. Its buttons are the
    /// GamePauseQuitMenu.
    /// </summary>
    public class GamePauseQuitPopUp : ScreenComponent
    {
        private readonly GamePauseQuitMenu _menu = new GamePauseQuitMenu();

        public GamePauseQuitPopUp()
            : base(string.Empty)
        {
        }

        public override void PreInit()
        {
            SetBundlPrefab("screen", "GamePauseQuitPopUp");
        }

        protected override void InitChilds()
        {
            _menu.Init(_number - 1);
        }

        protected override void OnShow()
        {
            Gui.GamePauseScrn.gamePauseMenu.Hide();
            _menu.Show();
            _menu.SelectFirstActive();
        }

        protected override void OnHide()
        {
            _menu.Hide();
        }

        public void Cancel()
        {
            Hide();
            Gui.GamePauseScrn.gamePauseMenu.Show();
            Gui.GamePauseScrn.gamePauseMenu.SelectFirstActive();
            MenuInputManager.Instance.SetMenuContext(Gui.GamePauseScrn.gamePauseMenu);
        }

        public void QuitMainMenu()
        {
            Hide();
            Gui.GamePauseScrn.Hide();
            GameController.Instance.QuitLevel(AppLoaderMainMenu.AppLoaderAction.OpenTitleMenu, "MainMenu");
        }

        public void QuitDesktop()
        {
            Application.Quit();
        }
    }
}
