using App.Core.ButtonsManager;
using App.View;
using App.View.Interface;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core.Localization;

namespace Assets.Scripts.View.Menu
{
    /// <summary>The credits page of the options: its Back returns to the options menu.</summary>
    public class CreditsMenu : MenuContext
    {
        public override void PreInit()
        {
            SetBundlPrefab("menu", "CreditsMenu");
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
            GestureButton back = new GestureButton(_menuButtonsGO[0], OnClickBack);
            back.SetLabel(Lang.Transl("Back").ToUpper());
            back.SetLabelColors(Gui.GuiTextGreen, Gui.GuiTextBlue);
            _menuButtons.Add(back);
            _backButton = back;
            buttonsCreated = true;
        }

        private void OnClickBack()
        {
            Hide();
            Gui.TitleScrn.optionsMenu.Show();
        }
    }
}
