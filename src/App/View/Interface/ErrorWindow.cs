/*
 * A modal error window that shows a fixed translated "error" heading and an error code. ShowError
 * rebinds the OK button for each call. On click, HideAndReturn hides any open shadow, console,
 * board and workshop screens. It returns to the title screen when asked, then hides itself.
 */
using App.View.Screens;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Core.GameObjectManager;
using UnityEngine;

namespace App.View.Interface
{
    public class ErrorWindow : ScreenComponent
    {
        #region references

        private GameObject _mainPanel;
        private NGUITextLabel _errorCodeLabel;
        private UIButton _okButton;

        #endregion references

        #region constructor

        public ErrorWindow()
            : base(string.Empty, 50)
        {
        }

        #endregion constructor

        #region methods

        public override void PreInit()
        {
            SetBundlPrefab("screen", "ErrorWindow");
        }

        protected override void InitChilds()
        {
            InitMainPanel();
            InitLabel();
            InitButton();
        }

        private void InitMainPanel()
        {
            GameObject camera = GOManager.GetChildByName(_clip, "Camera");
            _mainPanel = GOManager.GetChildByName(camera, "MainScreen");
            // _mainPanel is reassigned to Background, so InitLabel and InitButton, which run after
            // this, look up their children under Background, not MainScreen.
            _mainPanel = GOManager.GetChildByName(_mainPanel, "Background");
            GameObject errorLabel = GOManager.GetChildByName(_mainPanel, "ErrorLabel");
            var errorForm1 = new NGUITextLabel(errorLabel);

            // The heading is set once at init. Only the code label changes per error.
            errorForm1.SetText("error".Transl().ToUpper());
        }

        private void InitButton()
        {
            GameObject button = GOManager.GetChildByName(_mainPanel, "OKButton");
            _okButton = button.GetComponent<UIButton>();
        }

        private void InitLabel()
        {
            _errorCodeLabel = new NGUITextLabel(GOManager.GetChildByName(_mainPanel, "ErrorCodeLabel"));
        }

        public void ShowError(string errorText, bool goToMain = true)
        {
            _errorCodeLabel.SetText(errorText);
            // Clearing before adding keeps a single handler, so repeated ShowError calls don't
            // stack and the click uses the goToMain of the latest call.
            _okButton.onClick.Clear();
            EventDelegate.Add(_okButton.onClick, () => HideAndReturn(goToMain));
            Show();
        }

        private void HideAndReturn(bool goToMain)
        {
            // Each screen is touched only if it is showing, so a plain error from the title screen
            // closes nothing else.
            if (Gui.Shadow.IsShow())
            {
                Gui.Shadow.HideServerShadow();
            }
            if (Gui.ConsoleScreen.IsShow())
            {
                Gui.ConsoleScreen.Hide();
            }
            if (Gui.BoardScrn.IsShow())
            {
                // The workshop menu is cleaned and hidden before its board screen is hidden.
                Gui.BoardScrn.boardWorkshopMenu.CleanBoardWorkshopMenu();
                Gui.BoardScrn.boardWorkshopMenu.Hide();
                Gui.BoardScrn.Hide();
            }
            if (Gui.WorkshopMainScrn.IsShow())
            {
                Gui.WorkshopMainScrn.Hide();
            }
            if (goToMain)
            {
                Gui.ShowScreen(Gui.ScreenType.TitleScreen, null, false, true, false);
            }
            // The window hides itself last, after any title screen has been requested.
            Hide();
        }

        #endregion methods
    }
}
