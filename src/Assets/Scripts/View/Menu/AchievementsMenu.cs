/*
 * Shows the achievements menu, which has a single back button that returns to the options menu.
 * The button is built only on the first show, guarded by buttonsCreated. Each show then refreshes
 * the menu, sends menu input to this context and selects the first active button.
 */
using System;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Game.SaveGame;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Npc;
using UnityEngine;
using App.Core.ButtonsManager;
using App.View.Interface;

namespace Assets.Scripts.View.Menu
{
    public class AchievementsMenu: MenuContext {
        public AchievementsMenu()
        {

        }

        public override void PreInit()
        {
            SetBundlPrefab("menu", "AchievementsMenu");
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

            SelectFirstActive();
        }

        private void CreateButtons()
        {

            // Wraps the first button object of the loaded prefab, since back is the only button
            // this menu creates.
            GestureButton backBtn = new GestureButton(_menuButtonsGO[0], OnClickBack);

            backBtn.SetLabel(Lang.Transl("Back").ToUpper());
            backBtn.SetLabelColors(App.View.Gui.GuiTextGreen, App.View.Gui.GuiTextBlue);
            _menuButtons.Add(backBtn);
            _backButton = backBtn;
        }

        private void OnClickBack()
        {
            App.View.Gui.TitleScrn.achievementsMenu.Hide();
            App.View.Gui.TitleScrn.optionsMenu.Show();
        }

    }
}
