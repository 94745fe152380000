using System;
using App.View.Interface;
using App.View.Screens;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core.GameObjectManager;
using UnityEngine;

namespace App.View
{
    /// <summary>
    /// The interface: the root object that every view hangs under, the screens and windows of the
    /// game (made by InitMainScreens), the one screen shown at a time (ShowScreen) and the text
    /// colours of the menus.
    /// </summary>
    public class Gui
    {
        public enum ScreenType
        {
            SplashScreen,
            TitleScreen,
            GameScreen,
            BoardSceeen,
            WinScreen,
            WorkshopMainScreen
        }

        // The menus' text colours: plain defaults, each the plain colour its name gives (black
        // for a shadow and white for a text whose name gives none).
        public static readonly Color GuiTextGreen = Color.green;
        public static readonly Color GuiTextBlue = Color.blue;
        public static readonly Color GuiTextRed = Color.red;
        public static readonly Color GuiTextUltramarine = Color.blue;
        public static readonly Color GuiGamePauseMenu = Color.white;
        public static readonly Color GuiGamePauseMenuShadow = Color.black;
        public static readonly Color GuiGamePauseMenuActiveShadow = Color.black;
        public static readonly Color GuiPupUpRedShadow = Color.red;
        public static readonly Color GuiPupUpUltramarineShadow = Color.blue;

        public static GameObject Root;

        // A scene that never makes the screens (the game's test scene) still has a shadow, not
        // shown, for GameController's pause check to ask.
        public static GameShadow Shadow = new GameShadow();
        public static SplashScreen SplashScrn;
        public static TitleScreen TitleScrn;
        public static GameScreen GameScrn;
        public static BoardSceeen BoardScrn;
        public static WinScreen WinScrn;
        public static GamePauseScreen GamePauseScrn;
        public static WorkshopMainScreen WorkshopMainScrn;
        public static ConsoleScreen ConsoleScreen;
        public static ErrorWindow ErrorWindow;
        public static WinRateWindow WinRateWindow;
        public static WinPlayNextWindow WinPlayNextWindow;
        public static TwitchUsersScreen TwitchUsersScrn;

        /// <summary>The screen that ShowScreen showed last.</summary>
        public static ScreenComponent CurrentScreen;

        /// <summary>Makes the root object "Gui" under EnterPoint, where every view is placed, with no menu taking input yet.</summary>
        public static void Init()
        {
            Root = new GameObject("Gui");
            GOManager.SetParent(GameObject.Find("EnterPoint"), Root, true);
            CurrentScreen = null;
            // A menu of the scene before (e.g. the play-next window's, which starting the next
            // level leaves in place) went with that scene's views.
            MenuInputManager.Instance.SetMenuContext(null);
            MenuInputManager.Instance.Init();
        }

        /// <summary>
        /// Makes every screen and window. The fade shadow, the splash, the title screen, the two
        /// message windows and the two windows after a workshop level (which open themselves
        /// rather than through Show) are initialised here; the rest load their views on first show.
        /// </summary>
        public static void InitMainScreens()
        {
            Shadow = new GameShadow();
            SplashScrn = new SplashScreen();
            TitleScrn = new TitleScreen();
            GameScrn = new GameScreen();
            BoardScrn = new BoardSceeen();
            WinScrn = new WinScreen();
            GamePauseScrn = new GamePauseScreen();
            WorkshopMainScrn = new WorkshopMainScreen();
            ConsoleScreen = new ConsoleScreen();
            ErrorWindow = new ErrorWindow();
            WinRateWindow = new WinRateWindow();
            WinPlayNextWindow = new WinPlayNextWindow();
            TwitchUsersScrn = new TwitchUsersScreen();

            Shadow.Init(0);
            SplashScrn.Init();
            TitleScrn.Init();
            ConsoleScreen.Init();
            ErrorWindow.Init();
            WinRateWindow.Init();
            WinPlayNextWindow.Init();
        }

        public static ScreenComponent GetScreen(ScreenType type)
        {
            switch (type)
            {
                case ScreenType.SplashScreen:
                    return SplashScrn;
                case ScreenType.TitleScreen:
                    return TitleScrn;
                case ScreenType.GameScreen:
                    return GameScrn;
                case ScreenType.BoardSceeen:
                    return BoardScrn;
                case ScreenType.WinScreen:
                    return WinScrn;
                case ScreenType.WorkshopMainScreen:
                    return WorkshopMainScrn;
            }
            return null;
        }

        /// <summary>
        /// Shows the screen of the given type. With instant, or behind a shadow already shown (the
        /// server shadow, which the caller hides), the change happens at once; otherwise
        /// the shadow fades in, the change happens behind it and the shadow fades out (with its
        /// title when showTitle), after which onComplete runs. With hidePrevious the screen shown
        /// before is hidden; without it the new screen opens over it.
        /// </summary>
        public static void ShowScreen(ScreenType type, Action onComplete = null, bool instant = false, bool hidePrevious = true, bool showTitle = false)
        {
            ScreenComponent next = GetScreen(type);
            Action change = () =>
            {
                if (hidePrevious && CurrentScreen != null && CurrentScreen != next)
                    CurrentScreen.Hide();
                CurrentScreen = next;
                next.Show();
            };

            if (instant || !Shadow.IsInit() || Shadow.IsShow())
            {
                change();
                if (onComplete != null)
                    onComplete();
                return;
            }
            Shadow.ShowAndHide(change, onComplete, showTitle);
        }
    }
}
