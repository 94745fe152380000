/*
 * Shows a panel with a translated, upper-cased console message and clears it on hide. PreInit
 * names the prefab, InitChilds finds the label under Camera/MainScreen, and then ShowConsole and
 * HideAndReturn fill or empty the label around Show and Hide.
 */
using App.View.Interface;
using App.View.Screens;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using UnityEngine;

namespace App.View.Interface
{
    public class ConsoleScreen : ScreenComponent
    {
        #region references

        private GameObject _mainPanel;
        private NGUITextLabel _consoleCodeLabel;

        #endregion references

        #region constructor

        public ConsoleScreen()
            : base(string.Empty)
        {
        }

        #endregion constructor

        #region methods

        public override void PreInit()
        {
            SetBundlPrefab("screen", "ConsoleScreen");
        }

        protected override void InitChilds()
        {
            InitMainPanel();
            // InitMainPanel must run first, because _mainPanel is the root that InitLabel
            // searches.
            InitLabel();
        }

        private void InitMainPanel()
        {
            GameObject camera = GOManager.GetChildByName(_clip, "Camera");
            _mainPanel = GOManager.GetChildByName(camera, "MainScreen");
        }

        private void InitLabel()
        {
            _consoleCodeLabel = new NGUITextLabel(GOManager.GetChildByName(_mainPanel, "ConsoleCodeLabel"));
        }

        public void ShowConsole(string consoleText)
        {
            // The text is translated before it is upper-cased, so the lookup key is the raw
            // consoleText.
            _consoleCodeLabel.SetText(consoleText.Transl().ToUpper());
            Show();
        }

        public void HideAndReturn()
        {
            // Clearing the text means a later Show without ShowConsole displays nothing stale.
            _consoleCodeLabel.SetText(string.Empty);
            Hide();
        }

        #endregion methods
    }
}
