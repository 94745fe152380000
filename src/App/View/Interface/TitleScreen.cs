using App.View.Screens;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.View.Menu;
using UnityEngine;

namespace App.View.Interface
{
    /// <summary>
    /// The title screen: its main menu, and the options menu with the menus that open from it
    /// (video and audio, languages with the change-language question, controls, credits,
    /// cutscenes, twitch settings, achievements).
    /// </summary>
    public class TitleScreen : ScreenComponent
    {
        private const int MENU_DEPTH = 99;

        public TitleScreenMenu mainMenu = new TitleScreenMenu();
        public MenuContext optionsMenu = new OptionsMenu();
        public MenuContext videoAudioOptionsMenu = new VideoAudioOptionsMenu();
        public LanguagesMenu languagesMenu = new LanguagesMenu();
        public ChangeLanguagePopUp changeLanguagePopUp = new ChangeLanguagePopUp();
        public MenuContext controlsMenu = new GamePauseControlsMenu();
        public MenuContext gameControlsOptions = new GameControlsOptions();
        public MenuContext creditsMenu = new CreditsMenu();
        public MenuContext cutsceneMenu = new CutsceneMenu();
        public MenuContext twitchConfigPopup = new TwitchConfigPopup();
        public MenuContext achievementsMenu = new AchievementsMenu();

        public TitleScreen()
            : base(string.Empty, 100)
        {
        }

        /// <summary>The menus' label colour, as the title screen's menus name it.</summary>
        public Color GuiTextGreen
        {
            get { return Gui.GuiTextGreen; }
        }

        /// <summary>The menus' label shadow colour.</summary>
        public Color GuiTextBlue
        {
            get { return Gui.GuiTextBlue; }
        }

        public override void PreInit()
        {
            SetBundlPrefab("screen", "TitleScreen");
        }

        protected override void InitChilds()
        {
            foreach (MenuContext menu in AllMenus())
                menu.Init(MENU_DEPTH);
        }

        private MenuContext[] AllMenus()
        {
            return new MenuContext[]
            {
                mainMenu, optionsMenu, videoAudioOptionsMenu, languagesMenu, changeLanguagePopUp, controlsMenu,
                gameControlsOptions, creditsMenu, cutsceneMenu, twitchConfigPopup, achievementsMenu
            };
        }

        protected override void OnShow()
        {
            // Back from a cutscene the options are open before the screen shows (AppLoaderMainMenu),
            // with the cutscene menu over them taking the keys.
            if (optionsMenu.IsShow())
                return;
            mainMenu.Show();
            mainMenu.SelectFirstActive();
        }

        protected override void OnHide()
        {
            foreach (MenuContext menu in AllMenus())
                menu.Hide();
            MenuInputManager.Instance.SetSubmenuContext(null);
            MenuInputManager.Instance.SetMenuContext(null);
        }

        /// <summary>Leaves the main menu for the options menu, which takes the input.</summary>
        public void ShowOptions()
        {
            mainMenu.Hide();
            optionsMenu.Show();
            optionsMenu.SelectFirstActive();
            MenuInputManager.Instance.SetMenuContext(optionsMenu);
        }

        /// <summary>Closes the options menu and every menu opened from it; the main menu takes the input again.</summary>
        public void HideOptions()
        {
            foreach (MenuContext menu in AllMenus())
            {
                if (menu != mainMenu)
                    menu.Hide();
            }
            MenuInputManager.Instance.SetSubmenuContext(null);
            mainMenu.Show();
            mainMenu.SelectFirstActive();
            MenuInputManager.Instance.SetMenuContext(mainMenu);
        }
    }
}
