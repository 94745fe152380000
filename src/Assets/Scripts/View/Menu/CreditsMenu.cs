/*
 * Shows the credits page and gives it the menu input; the one button it makes, Back, hides the
 * page and shows the title screen's options menu.
 */
using App.View;
using App.View.Interface;
using Assets.Scripts.Controllers.Game;

namespace Assets.Scripts.View.Menu
{
    /// <summary>The credits page of the options: its Back returns to the options menu.</summary>
    public class CreditsMenu : MenuContext
    {
        public override void PreInit()
        {
            SetBundlPrefab("menu", "CreditsMenu");
        }

        protected override void OnShow()
        {
            // Buttons are made on the first show only, and later shows reuse them.
            if (!buttonsCreated)
                CreateButtons();
            MenuInputManager.Instance.SetMenuContext(this);
            SelectFirstActive();
        }

        protected override void CreateButtons()
        {
            _backButton = AddButton(0, "Back", OnClickBack);
            buttonsCreated = true;
        }

        private void OnClickBack()
        {
            Hide();
            Gui.TitleScrn.optionsMenu.Show();
        }
    }
}
