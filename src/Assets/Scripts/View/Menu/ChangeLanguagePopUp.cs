using App.View;
using App.View.Interface;
using Assets.Scripts.Controllers.Game;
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
            _forvardButton = AddButton(0, "Yes", OnClickYes);
            _backButton = AddButton(1, "No", OnClickNo);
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
