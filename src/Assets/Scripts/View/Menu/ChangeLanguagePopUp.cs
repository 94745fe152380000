using App.Core.ButtonsManager;
using App.View;
using App.View.Interface;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core.Localization;
using UnityEngine;

namespace Assets.Scripts.View.Menu
{
    /// <summary>
    /// Asks whether to change the language chosen in the languages menu: Yes saves it and
    /// reloads the main menu (which opens on the title menu), No forgets it and goes back to the
    /// languages.
    /// </summary>
    public class ChangeLanguagePopUp : MenuContext
    {
        public override void PreInit()
        {
            SetBundlPrefab("menu", "ChangeLanguagePopUp");
        }

        protected override void OnShow()
        {
            if (!buttonsCreated)
                CreateButtons();
            MenuInputManager.Instance.SetMenuContext(this);
            SelectFirstActive();
        }

        protected override void CreateButtons()
        {
            GestureButton yes = new GestureButton(_menuButtonsGO[0], OnClickYes);
            yes.SetLabel(Lang.Transl("Yes").ToUpper());
            yes.SetLabelColors(Gui.GuiTextGreen, Gui.GuiTextBlue);
            _menuButtons.Add(yes);
            _forvardButton = yes;

            GestureButton no = new GestureButton(_menuButtonsGO[1], OnClickNo);
            no.SetLabel(Lang.Transl("No").ToUpper());
            no.SetLabelColors(Gui.GuiTextGreen, Gui.GuiTextBlue);
            _menuButtons.Add(no);
            _backButton = no;
            buttonsCreated = true;
        }

        private void OnClickYes()
        {
            Gui.TitleScrn.languagesMenu.SaveAction();
            Application.LoadLevel("MainMenu");
        }

        private void OnClickNo()
        {
            Gui.TitleScrn.languagesMenu.ResetSaveAction();
            Hide();
            Gui.TitleScrn.languagesMenu.Show();
        }
    }
}
