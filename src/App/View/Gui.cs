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

        public static readonly Color GuiTextGreen = new Color(0.76f, 0.93f, 0.25f);
        public static readonly Color GuiTextBlue = new Color(0.12f, 0.2f, 0.45f);
        public static readonly Color GuiTextRed = new Color(0.93f, 0.2f, 0.25f);
        public static readonly Color GuiTextUltramarine = new Color(0.07f, 0.04f, 0.45f);
        public static readonly Color GuiGamePauseMenu = new Color(1f, 1f, 1f);
        public static readonly Color GuiGamePauseMenuShadow = new Color(0.3f, 0.12f, 0.4f);
        public static readonly Color GuiGamePauseMenuActiveShadow = new Color(0.45f, 0.05f, 0.1f);
        public static readonly Color GuiPupUpRedShadow = new Color(0.93f, 0.2f, 0.25f);
        public static readonly Color GuiPupUpUltramarineShadow = new Color(0.07f, 0.04f, 0.45f);

        public static GameObject Root;

        public static GameShadow Shadow;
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
        /// Shows the screen of the given type. With instant the change happens at once; otherwise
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

            if (instant || Shadow == null || !Shadow.IsInit())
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
