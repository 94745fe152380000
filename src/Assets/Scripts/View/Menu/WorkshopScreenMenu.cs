/*
 * Builds its two buttons once, on the first show, from the first two button objects of the prefab
 * named in PreInit; it takes menu input on show and sets the menu context to null on hide.
 */
using App.Core.ButtonsManager;
using App.View;
using App.View.Interface;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core.Localization;

namespace Assets.Scripts.View.Menu
{
    /// <summary>
    /// The workshop screen's menu keys: while it shows, menu input goes to it; Back returns to the
    /// title screen, and select with no button highlighted runs the workshop screen's Continue.
    /// </summary>
    public class WorkshopScreenMenu : MenuContext
    {
        public override void PreInit()
        {
            SetBundlPrefab("menu", "WorkshopScreenMenu");
        }

        protected override void OnShow()
        {
            // The buttonsCreated flag keeps a later show from adding the same buttons to
            // _menuButtons a second time.
            if (!buttonsCreated)
            {
                CreateButtons();
            }
            MenuInputManager.Instance.SetMenuContext(this);
        }

        protected override void OnHide()
        {
            // With the context set to null, no menu receives input once this screen is hidden.
            MenuInputManager.Instance.SetMenuContext(null);
        }

        protected override void CreateButtons()
        {
            // Prefab button 0 becomes back and button 1 becomes select; both labels are
            // translated, then upper-cased.
            GestureButton backButton = new GestureButton(_menuButtonsGO[0], OnClickBack);
            backButton.SetLabel(Lang.Transl("back").ToUpper());
            _menuButtons.Add(backButton);
            // Kept as the back button; the select button below is kept as the forward button.
            _backButton = backButton;

            GestureButton continueButton = new GestureButton(_menuButtonsGO[1], OnClickContinue);
            continueButton.SetLabel(Lang.Transl("select").ToUpper());
            _menuButtons.Add(continueButton);
            _forvardButton = continueButton;

            buttonsCreated = true;
        }

        private void OnClickBack()
        {
            Hide();
            Gui.ShowScreen(Gui.ScreenType.TitleScreen);
        }

        private void OnClickContinue()
        {
            Gui.WorkshopMainScrn.Continue();
        }
    }
}
