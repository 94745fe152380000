using App.Core.ButtonsManager;
using App.View;
using App.View.Interface;
using Assets.Scripts.Controllers.Engine;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;

namespace Assets.Scripts.View.Menu
{
    /// <summary>
    /// Shows the twitch settings read from the game options (on or off, vote and pause
    /// durations) over the options menu; Back closes it.
    /// </summary>
    public class TwitchConfigPopup : MenuContext
    {
        private App.View.TKText _status;

        public override void PreInit()
        {
            SetBundlPrefab("menu", "TwitchConfigPopup");
        }

        protected override void InitChilds()
        {
            base.InitChilds();
            _status = new App.View.TKText(GOManager.GetChildByName(_clip, "Status"));
        }

        protected override void OnShow()
        {
            if (!buttonsCreated)
                CreateButtons();
            GameOptionsController options = GameOptionsController.Instance;
            _status.SetText(Lang.Transl("Twitch").ToUpper() + ": " + (options.IsTwitchEnable() ? "ON" : "OFF")
                + "\n" + Lang.Transl("Vote").ToUpper() + ": " + options.GetTwitchVoteDurationInt()
                + "\n" + Lang.Transl("Pause").ToUpper() + ": " + options.GetTwitchPauseDurationInt());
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
            MenuInputManager.Instance.SetMenuContext(Gui.TitleScrn.optionsMenu);
        }
    }
}
