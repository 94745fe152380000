/*
 * Shows the end-of-level offer to play the next Steam Workshop level, and starts that level.
 * ShowWindow takes the first item of the latest workshop list. If there is none, it quits to the
 * main menu. Otherwise it queues, on one shared task queue, the preview load, the reveal of the
 * clip and the styling of the image. The main-menu and play actions are wired both to the NGUI
 * buttons and to the menu object's two callbacks. Playing subscribes first when needed, waits, and
 * ends in PrepareStartLevel, which writes the level number into the save data and the game
 * controller and then reloads.
 */
using System;
using System.Linq;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Game.SaveGame;
using Assets.Scripts.Controllers.Engine;
using Assets.Scripts.Controllers.Engine.SteamWorkshop;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Core.TaskManager;
using Assets.Scripts.View.Menu;
using Steamworks;
using UnityEngine;
using App.View.Screens;
using App.Core.ImageManager;

namespace App.View.Interface
{
    public class WinPlayNextWindow : ScreenComponent
    {
        /// <summary>
        /// Resolved to Camera/MainScreen/Background under the clip, and the title label, preview
        /// parent and both buttons are looked up beneath it.
        /// </summary>
        private GameObject _mainPanel;

        private GameObject _previewParent;
        private NGUITextLabel _levelName;
        private GameObject _levelPreview;
        private GameObject _webImage;

        private UIButton _mainMenuButton;
        private UIButton _playNextButton;

        /// <summary>
        /// The item offered by the last ShowWindow call; PlayNextEvent returns at once while it is
        /// null, and PrepareStartLevel reads its id and path.
        /// </summary>
        private WorkshopItem _currentItem;

        private GameObject _xboxBtnA;
        private GameObject _xboxBtnB;

        /// <summary>
        /// The same queue receives the preview tasks from ShowWindow and the subscribe and loading
        /// tasks from PlayNextEvent.
        /// </summary>
        TaskExecutor taskManager = new TaskExecutor();
        WinPlayNextWindowMenu menu = new WinPlayNextWindowMenu();

        public WinPlayNextWindow()
            : base(string.Empty)
        {
        }

        public override void PreInit()
        {
            SetBundlPrefab("screen", "WinPlayNextWindow");
        }

        protected override void InitChilds()
        {
            // InitMainPanel has to run first, because the title, preview parent and button lookups
            // that follow all read _mainPanel.
            InitMainPanel();
            InitTitleLabel();
            InitPreviewParent();
            InitButtons();

            menu.Init();
            // Menu callback 0 and callback 1 reach the same handlers as the main-menu and play
            // NGUI buttons.
            menu.onClickButton0 = MainMenuEvent;
            menu.onClickButton1 = PlayNextEvent;
        }

        void InitTitleLabel()
        {
            _levelName = new NGUITextLabel(_mainPanel.GetChildByName("TitleLabel"));
        }

        void InitMainPanel()
        {
            // Each later lookup in this class depends on this three-level child path existing in
            // the prefab.
            _mainPanel = _clip.gameObject.GetChildByName("Camera");
            _mainPanel = _mainPanel.GetChildByName("MainScreen");
            _mainPanel = _mainPanel.GetChildByName("Background");
        }
        void InitPreviewParent()
        {
            _previewParent = _mainPanel.GetChildByName("PreviewParent");
        }

        void InitButtons()
        {
            _mainMenuButton = _mainPanel.GetChildByName("MainMenuButton").GetComponent<UIButton>();
            NGUITextLabel mainMenuButtonLabel = new NGUITextLabel(_mainMenuButton.gameObject.GetChildByName("Label"));
            mainMenuButtonLabel.SetText(Lang.Transl("Main Menu").ToUpper());
            EventDelegate.Add(_mainMenuButton.onClick, MainMenuEvent);

            _playNextButton = _mainPanel.GetChildByName("PlayNextButton").GetComponent<UIButton>();
            NGUITextLabel playNextButtonLabel = new NGUITextLabel(_playNextButton.gameObject.GetChildByName("Label"));
            playNextButtonLabel.SetText(Lang.Transl("play").ToUpper());
            EventDelegate.Add(_playNextButton.onClick, PlayNextEvent);

            // The controller glyphs start hidden; SelectLikeDislikeButtons turns them on when
            // ShowWindow finds an active input device.
            _xboxBtnB = _mainMenuButton.gameObject.GetChildByName("XboxBtnB");
            _xboxBtnB.SetActive(false);
            _xboxBtnA = _playNextButton.gameObject.GetChildByName("XboxBtnA");
            _xboxBtnA.SetActive(false);
        }

        public void MainMenuEvent()
        {
            // The window is hidden first, then the level is quit with the action that opens the
            // board screen of the main menu.
            _clip.SetActive(false);
            GameController.Instance.QuitLevel(AppLoaderMainMenu.AppLoaderAction.OpenBoardScreen, "MainMenu");
        }

        public void PlayNextEvent()
        {
            if (_currentItem == null)
            {
                return;
            }
            // A subscribed item only gets the loading console, a pause and the start; an
            // unsubscribed one is subscribed first and its path is waited for.
            bool IfSubscribed = WorkshopContentController.GetIfSubscribedItem(_currentItem);
            if (IfSubscribed)
            {
                // The shadow, then the LOADING console, both before the pause.
                taskManager.AddInstantTask(new TaskAction(() =>
                {
                    Gui.Shadow.ShowServerShadow();
                    Gui.ConsoleScreen.ShowConsole("LOADING");
                }));
                taskManager.Pause(15);
                taskManager.AddInstantTask(new TaskAction(() =>
                {
                    Gui.ConsoleScreen.HideAndReturn();
                    PrepareStartLevel();
                }));
            }
            else
            {
                taskManager.AddInstantTask(new TaskAction(() =>
                {
                    Gui.ConsoleScreen.ShowConsole("SUBSCRIBING");
                }));
                taskManager.AddInstantTask(new TaskAction(() =>
                {
                    // The window is hidden in the same step that asks for the subscription by
                    // published file id.
                    _clip.SetActive(false);
                    WorkshopContentController.SubscribeItem(_currentItem.publishedFileId);
                    Gui.Shadow.ShowServerShadow();
                }));
                taskManager.Pause(15);
                taskManager.AddInstantTask(new TaskAction(() =>
                {
                    Gui.ConsoleScreen.ShowConsole("LOADING");
                }));
                // PrepareStartLevel reads itemPath, so this check that the path is no longer empty
                // is queued ahead of the start step.
                taskManager.AddTask(new TaskFunction(() =>
                {
                    return _currentItem.itemPath != String.Empty;
                }));
                taskManager.AddInstantTask(new TaskAction(() =>
                {
                    Gui.ConsoleScreen.HideAndReturn();
                    PrepareStartLevel();
                }));
            }
        }

        public void PrepareStartLevel()
        {
            // The published file id is cast to int to serve as the level number. For example, id
            // 1001 gives 1001, which is stored as both the current and the played level and saved.
            int levelNum = ((int)_currentItem.publishedFileId.m_PublishedFileId);

            SaveGameController.Instance.GetSaveGameData().CurrentLevelNum = levelNum;
            SaveGameController.Instance.GetSaveGameData().PlayedLevelNum = levelNum;
            SaveGameController.Instance.Save();

            // These controller fields are set before ReloadLevel(true) is called, so the reload is
            // reached with this item's path and number in place.
            GameController.Instance.playWorkshopLevel = true;
            GameController.Instance.workshopLevelPath = _currentItem.itemPath;
            GameController.Instance.currentLevelNum = levelNum;

            _clip.SetActive(false);
            GameController.Instance.ReloadLevel(true);
        }

        void LoadWebImage(WorkshopItem item)
        {
            if (item != null)
            {
                WebImageLoader.Load(_previewParent, item.itemPrewiewPath);
            }
        }

        bool IfImageLoaded()
        {
            // Fills _levelPreview and _webImage from the loader's children and reports true once a
            // WebImage child exists; SetWebImage depends on both fields being set here.
            _levelPreview = _previewParent.GetChildByName("ImageLoader");
            _webImage = _levelPreview.GetChildByName("WebImage");
            return _webImage != null;
        }

        void SetWebImage()
        {
            // Copying the preview parent's layer onto the loader and the image puts them on the
            // same layer as the window that holds them.
            _levelPreview.layer = _previewParent.layer;
            _webImage.layer = _previewParent.layer;

            _webImage.SetScale(new Vector3(0.5f, 0.5f, 0.5f));

            _webImage.gameObject.GetComponent<tk2dBaseSprite>().SortingOrder = 9;
        }

        public void ShowWindow()
        {
            // A null latest list and an empty one both give a null item here, and either leads to
            // quitting to the main menu.
            _currentItem = GetNextLevel();

            if (_currentItem == null)
            {
                GameController.Instance.QuitLevel(AppLoaderMainMenu.AppLoaderAction.OpenBoardScreen, "MainMenu");
                return;
            }

            // The title is set at once, while the image arrives through the queued tasks below.
            _levelName.SetText(_currentItem.title.ToUpper());

            taskManager.AddInstantTask(new TaskAction(() =>
                {
                    LoadWebImage(_currentItem);
                }));
            taskManager.AddInstantTask(new TaskAction(() =>
                {
                    _clip.SetActive(true);
                }));
            // The image check sits between the reveal and SetWebImage, so the styling step follows
            // the check that fills the fields it uses.
            taskManager.AddTask(new TaskFunction(IfImageLoaded));
            taskManager.AddInstantTask(new TaskAction(SetWebImage));
            SelectLikeDislikeButtons();
            menu.Show();
        }

        WorkshopItem GetNextLevel()
        {
            // The latest list is fetched twice, once for the null test and once to take its first
            // item.
            if (WorkshopContentController.GetLatestWorkshopUGCList() != null)
            {
                return WorkshopContentController.GetLatestWorkshopUGCList().FirstOrDefault();
            }

            return null;
        }

        /// <summary>
        /// Resets the item and preview fields, destroys the loaded preview object if there is one,
        /// and hides the window.
        /// </summary>
        void ClearWindow()
        {
            _currentItem = null;

            if (_levelPreview != null)
            {
                GOManager.Destroy(_levelPreview);
            }
            _levelName.SetText(string.Empty);
            _levelPreview = null;
            _webImage = null;

            _clip.SetActive(false);
        }

        void SelectLikeDislikeButtons()
        {
            // Both glyphs are hidden first. They are shown again only when InControl reports an
            // active device other than InputDevice.Null, and each access is guarded against a null
            // object.
            if (_xboxBtnA != null)
            {
                _xboxBtnA.SetActive(false);
            }
            if (_xboxBtnB != null)
            {
                _xboxBtnB.SetActive(false);
            }

            if (InControl.InputManager.ActiveDevice != null && InControl.InputManager.ActiveDevice != InControl.InputDevice.Null)
            {
                if (_xboxBtnA != null)
                {
                    _xboxBtnA.SetActive(true);
                }
                if (_xboxBtnB != null)
                {
                    _xboxBtnB.SetActive(true);
                }
            }
            else
            {
                if (_xboxBtnA != null)
                {
                    _xboxBtnA.SetActive(false);
                }
                if (_xboxBtnB != null)
                {
                    _xboxBtnB.SetActive(false);
                }
            }
        }
    }
}
