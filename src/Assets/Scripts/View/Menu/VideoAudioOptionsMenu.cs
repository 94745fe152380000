using App.Core.ButtonsManager;
using App.View;
using App.View.Interface;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core.Localization;

namespace Assets.Scripts.View.Menu
{
    /// <summary>
    /// The title screen's audio options: music and sound volume pickers (each a submenu inside
    /// its entry, which takes left and right once the entry is clicked) and Back to the options.
    /// </summary>
    public class VideoAudioOptionsMenu : MenuContext
    {
        private SubmenuContext music;
        private SubmenuContext sound;

        public override void PreInit()
        {
            SetBundlPrefab("menu", "VideoAudioOptionsMenu");
        }

        protected override void OnShow()
        {
            if (!buttonsCreated)
                CreateButtons();
            foreach (SubmenuContext submenu in _submenuList)
            {
                submenu.ReadCurrentValueFromGameOptions();
                submenu.UpdateLabel();
            }
            MenuInputManager.Instance.SetMenuContext(this);
            SelectFirstActive();
            UpdateMenu(false);
        }

        protected override void CreateButtons()
        {
            music = new MusicSubmenu(_menuButtonsGO[0]);
            _submenuList.Add(music);
            AddButton(0, "Music", () => SelectSubmenu(music));

            sound = new SoundSubmenu(_menuButtonsGO[1]);
            _submenuList.Add(sound);
            AddButton(1, "Audio Options", () => SelectSubmenu(sound));

            _backButton = AddButton(2, "Back", OnClickBack);
            buttonsCreated = true;
        }

        private void OnClickBack()
        {
            DeselectButtons();
            Hide();
            Gui.TitleScrn.optionsMenu.Show();
        }
    }
}
