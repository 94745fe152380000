/*
 * Gives the win screen a single Continue button that hides this menu and then runs the win
 * screen's OnContinue callback, if one is set.
 */
using App.View;
using App.View.Interface;
using Assets.Scripts.Controllers.Game;

namespace Assets.Scripts.View.Menu
{
    /// <summary>The win screen's Continue: it runs the win screen's OnContinue.</summary>
    public class WinScreenMenu : MenuContext
    {
        public override void PreInit()
        {
            SetBundlPrefab("menu", "WinScreenMenu");
        }

        protected override void OnShow()
        {
            if (!buttonsCreated)
                CreateButtons();
            MenuInputManager.Instance.SetMenuContext(this);
            SelectFirstActive();
        }

        /// <summary>
        /// Clears the menu input on hide, so no menu takes input until another sets itself as the
        /// context.
        /// </summary>
        protected override void OnHide()
        {
            MenuInputManager.Instance.SetMenuContext(null);
        }

        protected override void CreateButtons()
        {
            _forvardButton = AddButton(0, "Continue", OnClickContinue);
            buttonsCreated = true;
        }

        private void OnClickContinue()
        {
            Hide();
            // If OnContinue is unset, Continue only hides the menu.
            if (Gui.WinScrn.OnContinue != null)
                Gui.WinScrn.OnContinue();
        }
    }
}
