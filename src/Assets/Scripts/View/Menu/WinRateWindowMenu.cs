/*
 * Binds the rate window's two buttons to the actions the window stores in onClickButton0 and
 * onClickButton1, and hands the menu input to this window when it is shown.
 */
using System;
using App.Core.ButtonsManager;
using App.View.Interface;
using Assets.Scripts.Controllers.Game;

namespace Assets.Scripts.View.Menu
{
    /// <summary>
    /// The rate window's keys: button 0 (back) dislikes, button 1 (advance) rates the level. The window sets
    /// onClickButton0 and onClickButton1.
    /// </summary>
    public class WinRateWindowMenu : MenuContext
    {
        public Action onClickButton0;
        public Action onClickButton1;

        public override void PreInit()
        {
            SetBundlPrefab("menu", "WinRateWindowMenu");
        }

        /// <summary>
        /// No button is selected on show, unlike most menus here.
        /// </summary>
        protected override void OnShow()
        {
            if (!buttonsCreated)
                CreateButtons();
            MenuInputManager.Instance.SetMenuContext(this);
        }

        protected override void CreateButtons()
        {
            // The lambda reads the field at click time, so the window can set or replace the
            // actions after the buttons exist, but each must be set before its button is clicked.
            _backButton = new GestureButton(_menuButtonsGO[0], () => onClickButton0());
            _menuButtons.Add(_backButton);
            _forvardButton = new GestureButton(_menuButtonsGO[1], () => onClickButton1());
            _menuButtons.Add(_forvardButton);
            buttonsCreated = true;
        }
    }
}
