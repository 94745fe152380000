/*
 * A pause overlay that freezes game time while shown and moves menu input between the pause menu
 * and the options menu. It also localizes the keyboard and gamepad control-help titles. InitChilds
 * builds the sub-menus and the info signs once. OnShow and OnHide set and reset time scale, input
 * context and the paused flag. Escape or the device Menu button closes options if they are open
 * and then resumes. LocalizeTitles is static so other components can reuse it on their own help
 * layouts.
 */
using System.Collections.Generic;
using System.Linq;
using App.View.Interface;
using App.View.Screens;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.View.Menu;
using UnityEngine;

namespace App.View.Interface
{
    public class GamePauseScreen : ScreenComponent
    {
        #region references

        private GameObject optionBg;
        private GameObject controlsHelp;
        private GameObject assetRoot;

        public GamePauseScreenMenu gamePauseMenu = new GamePauseScreenMenu();
        public MenuContext optionsMenu = new GamePauseOptionsMenu();
        public MenuContext controlsMenu = new GamePauseControlsMenu();
        private InfoSignsController infoSignController;

        public GamePauseQuitPopUp quitPopUp = new GamePauseQuitPopUp();

        #endregion references

        #region constructor

        public GamePauseScreen()
            : base(string.Empty, 60)
        {
        }

        #endregion constructor

        #region methods

        public override void PreInit()
        {
            SetBundlPrefab("screen", "GamePauseScreen");
        }

        protected override void InitChilds()
        {
            optionBg = GOManager.GetChildByName(_clip, "BgContainer");
            // The background and help are switched on at init. From then on controlsHelp's active
            // state marks whether options are hidden.
            optionBg.SetActive(true);

            controlsHelp = GOManager.GetChildByName(_clip, "ControlsHelp");
            controlsHelp.SetActive(true);
            LocalizeTitles(controlsHelp);

            gamePauseMenu.Init(59);
            // The pause menu gets a default selection before it is first shown, so input has a
            // target right away.
            gamePauseMenu.SelectFirstActive();
            gamePauseMenu.SetParentScreen(this);

            optionsMenu.Init(58);
            controlsMenu.Init(58);

            infoSignController = new InfoSignsController(isPause: true);
            infoSignController.Init(80);
            infoSignController.SetParent(_clip);

            quitPopUp.Init(0);

            assetRoot = GameObject.Find("AssetRoot");
        }

        internal static void LocalizeTitles(GameObject parent)
        {
            var keyboard = GOManager.GetChildByName(parent, "Keyboard");
            List<GameObject> keyboardTextGOs = GOManager.GetAllChilds(keyboard);

            var gamepad = GOManager.GetChildByName(parent, "Gamepad");
            List<GameObject> gamepadTextGOs = GOManager.GetAllChilds(gamepad);

            // Union drops duplicate GameObjects, so an object reached from both lists gets its
            // text set only once.
            IEnumerable<GameObject> all = keyboardTextGOs.Union(gamepadTextGOs);

            foreach(GameObject go in all)
            {
                var tkText = new TKText(go);

                // Each keyboard title and its gamepad counterpart map to the same key. For
                // example, TitleF and TitleRB both become the upper-cased translation of "Use
                // item". Names not listed keep their text.
                switch (go.gameObject.name)
                {
                    case "TitleF":
                    case "TitleRB":
                        tkText.SetText("Use item".Transl().ToUpper());
                        break;

                    case "TitleE":
                    case "TitleX":
                        tkText.SetText("Kill".Transl().ToUpper());
                        break;

                    case "TitleR":
                    case "TitleB":
                        tkText.SetText("Pick Body".Transl().ToUpper());
                        break;

                    case "TitleCtrl":
                    case "TitleLT":
                        tkText.SetText("Listen".Transl().ToUpper());
                        break;

                    case "TitleShift":
                    case "TitleRT":
                        tkText.SetText("Sprint".Transl().ToUpper());
                        break;

                    case "TitleWasd":
                    case "TitleLS":
                        tkText.SetText("Move".Transl().ToUpper());
                        break;

                    case "TitleSpace":
                    case "TitleY":
                        tkText.SetText("Use trap".Transl().ToUpper());
                        break;

                    case "TitleQ":
                    case "TitleA":
                        tkText.SetText("Dance".Transl().ToUpper());
                        break;
                }
            }
        }

        protected override void DestructChilds()
        {
        }

        public override void OnCompleteShow()
        {
            base.OnCompleteShow();
        }

        protected override void OnShow()
        {
            gamePauseMenu.Show();
            MenuInputManager.Instance.SetMenuContext(gamePauseMenu);
            // A time scale of 0 freezes time-scaled gameplay while paused. OnHide sets it back to
            // 1.
            Time.timeScale = 0.0f;

            string text = "options".Transl().ToUpper();
            tk2dTextMesh label = GOManager.GetChildByName(optionBg, "Label").GetComponent<tk2dTextMesh>();
            // Label and LabelShadow get the same text. Each needs Commit for the new text to be
            // built into its mesh.
            label.text = text;
            label.Commit();

            infoSignController.Show();

            tk2dTextMesh labelShadow = GOManager.GetChildByName(optionBg, "LabelShadow").GetComponent<tk2dTextMesh>();
            labelShadow.text = text;
            labelShadow.Commit();
        }

        protected override void OnHide()
        {
            // AssetRoot is put back at x 0 before play resumes.
            GOManager.SetX(assetRoot, 0f, true);

            gamePauseMenu.Hide();
            // A null context leaves no menu receiving input once the pause is closed.
            MenuInputManager.Instance.SetMenuContext(null);
            Time.timeScale = 1.0f;
            // Clearing Paused here means every hide path unpauses the game, not only Continue.
            GameController.Instance.Paused = false;
        }

        public void ShowOptions()
        {
            // Hiding the help panel both makes room for options and signals to Update that options
            // are open.
            controlsHelp.SetActive(false);
            optionsMenu.Show();
            optionsMenu.SelectFirstActive();
            MenuInputManager.Instance.SetMenuContext(optionsMenu);
        }

        public void HideOptions()
        {
            controlsHelp.SetActive(true);
            optionsMenu.Hide();
            optionsMenu.DeselectButtons();
            // Input returns to the pause menu, matching the context set in OnShow.
            MenuInputManager.Instance.SetMenuContext(gamePauseMenu);
        }

        public void ShowControls()
        {
        }

        public void HideControls()
        {
        }

        public void Continue()
        {
            // This hides through the shared Gui.GamePauseScrn instance, whose OnHide restores time
            // and input.
            Gui.GamePauseScrn.Hide();
            GameController.Instance.Paused = false;
        }

        private void Update()
        {
            if (Input.GetKeyDown("escape") || InControl.InputManager.ActiveDevice.MenuWasPressed)
            {
                // An inactive help panel means options are open. Closing them first restores the
                // help panel and input context before the pause is dismissed.
                if (!controlsHelp.activeSelf)
                {
                    HideOptions();
                }
                Continue();
            }
        }

        public void PlayCurrentInputSignAnimation()
        {
            infoSignController.UpdatePlayAnimation();
        }

        #endregion methods
    }
}
