/*
 * Pause-screen controls menu with a single Back button, which closes the controls view through
 * GamePauseScrn.HideControls.
 */
using App.Core.ButtonsManager;
using static App.View.Gui;
using App.View.Interface;
using Assets.Scripts.Controllers.Engine;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using UnityEngine;

namespace Assets.Scripts.View.Menu
{
    public class GamePauseControlsMenu : MenuContext
    {
        public GamePauseControlsMenu()
        {
        }

        public override void PreInit()
        {
            SetBundlPrefab("menu", "ControlsMenu");
        }

        protected override void OnShow()
        {
            if (!buttonsCreated)
            {
                buttonsCreated = true;
                CreateButtons();
            }
            UpdateMenu(false);
            MenuInputManager.Instance.SetMenuContext(this);
            // SelectFirstActive runs after the input manager has been given this menu, so Back is
            // hovered straight away.
            SelectFirstActive();
        }

        /// <summary>
        /// This private method is not the virtual CreateButtons that the base InitChilds calls. The
        /// Back button is therefore built from OnShow on first show, guarded by buttonsCreated.
        /// </summary>
        private void CreateButtons()
        {
            GestureButton back = new GestureButton(_menuButtonsGO[0], OnClickBack);
            back.SetLabel(Lang.Transl("Back").ToUpper());
            back.SetLabelColors(TitleScrn.GuiTextGreen, TitleScrn.GuiTextBlue);
            _menuButtons.Add(back);
            _backButton = back;
        }

        private void OnClickBack()
        {
			GamePauseScrn.HideControls();
        }
    }
}
