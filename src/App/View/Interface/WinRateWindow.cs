/*
 * Shows a rating prompt for the workshop level just finished, then passes on to the play-next
 * window. ShowWindow looks up the finished level among the subscribed items and sets its title. It
 * then queues the preview load, the reveal and the image styling on its own task queue. Dislike
 * and like are reached from the NGUI buttons or the menu's two callbacks. Each removes the level
 * from the latest list, casts a vote and calls ClearWindow. ClearWindow tears down the menu, queue
 * and preview, and ends by opening WinPlayNextWindow.
 */
using System;
using System.Collections.Generic;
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
    public class WinRateWindow : ScreenComponent
    {
        private GameObject _mainPanel;

        private GameObject _previewParent;
        private NGUITextLabel _levelName;
        private GameObject _levelPreview;
        private GameObject _webImage;

        private UIButton _dislikeButton;
        private UIButton _rateButton;

        /// <summary>
        /// Keyboard and controller prompt images for each button; SelectLikeDislikeButtons always
        /// leaves exactly one of the two pairs visible.
        /// </summary>
        private GameObject _dislikeButtonImgKeyboard;
        private GameObject _likeButtonImgKeyboard;
        private GameObject _dislikeButtonImgXbox;
        private GameObject _likeButtonImgXbox;

        /// <summary>
        /// The item being rated, set by ShowWindow and read by both vote handlers before
        /// ClearWindow sets it back to null.
        /// </summary>
        private WorkshopItem _currentItem;
        private TaskExecutor _taskManager = new TaskExecutor();

        private WinRateWindowMenu menu = new WinRateWindowMenu();

        public WinRateWindow()
            : base(string.Empty)
        {
        }

        public override void PreInit()
        {
            SetBundlPrefab("screen", "WinRateWindow");
        }

        protected override void InitChilds()
        {
            // InitMainPanel runs first, because the preview parent, button and title lookups all
            // start from _mainPanel.
            InitMainPanel();
            InitPreviewParent();
            InitButtons();
            InitTitleLabel();

            menu.Init();
            // Menu callback 0 maps to dislike and callback 1 to like, matching the down-vote and
            // up-vote buttons.
            menu.onClickButton0 = DislikeEvent;
            menu.onClickButton1 = LikeEvent;
        }

        void InitTitleLabel()
        {
            _levelName = new NGUITextLabel(_mainPanel.GetChildByName("TitleLabel"));
        }

        void InitMainPanel()
        {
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
            _dislikeButton = _mainPanel.GetChildByName("DownVoteButton").GetComponent<UIButton>();
            NGUITextLabel dislikeButtonLabel = new NGUITextLabel(_dislikeButton.gameObject.GetChildByName("Label"));
            dislikeButtonLabel.SetText(Lang.Transl("Dislike").ToUpper());
            EventDelegate.Add(_dislikeButton.onClick, DislikeEvent);

            _rateButton = _mainPanel.GetChildByName("UpVoteButton").GetComponent<UIButton>();
            NGUITextLabel likeButtonLabel = new NGUITextLabel(_rateButton.gameObject.GetChildByName("Label"));
            likeButtonLabel.SetText(Lang.Transl("Rate it").ToUpper());

            EventDelegate.Add(_dislikeButton.onClick, DislikeEvent);
            EventDelegate.Add(_rateButton.onClick, LikeEvent);

            // All four prompt images start hidden until ShowWindow calls SelectLikeDislikeButtons.
            _dislikeButtonImgKeyboard = _dislikeButton.gameObject.GetChildByName("DownVoteImg");
            _dislikeButtonImgKeyboard.SetActive(false);
            _likeButtonImgKeyboard = _rateButton.gameObject.GetChildByName("UpVoteImg");
            _likeButtonImgKeyboard.SetActive(false);

            _dislikeButtonImgXbox = _dislikeButton.gameObject.GetChildByName("DownVoteImgB");
            _dislikeButtonImgXbox.SetActive(false);
            _likeButtonImgXbox = _rateButton.gameObject.GetChildByName("UpVoteImgA");
            _likeButtonImgXbox.SetActive(false);
        }

        void DislikeEvent()
        {
            // Removing the item from the latest list comes first, because ClearWindow ends by
            // opening the play-next window, which offers the first item of that list.
            WorkshopContentController.RemoveLevelFromLatest(_currentItem.publishedFileId);
            WorkshopContentController.DownVoteItem(_currentItem.publishedFileId, true, true);
            ClearWindow();
        }
        void LikeEvent()
        {
            WorkshopContentController.RemoveLevelFromLatest(_currentItem.publishedFileId);
            WorkshopContentController.UpVoteItem(_currentItem.publishedFileId, true, true);
            ClearWindow();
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
            // Same check as in the play-next window: it fills both preview fields and reports true
            // once a WebImage child exists under the loader.
            _levelPreview = _previewParent.GetChildByName("ImageLoader");
            _webImage = _levelPreview.GetChildByName("WebImage");

            return _webImage != null;
        }

        public void ShowWindow()
        {
            _currentItem = GetCurrentLevel();

            _levelName.SetText(_currentItem.title.ToUpper());

            _taskManager.AddInstantTask(new TaskAction(() =>
                {
                    LoadWebImage(_currentItem);
                }));
            _taskManager.AddInstantTask(new TaskAction(() =>
                {
                    _clip.SetActive(true);
                }));
            // SetWebImage reads the two fields the image check fills, so it is queued after that
            // check.
            _taskManager.AddTask(new TaskFunction(IfImageLoaded));
            _taskManager.AddInstantTask(new TaskAction(SetWebImage));
            SelectLikeDislikeButtons();
            menu.Show();
        }

        void SetWebImage()
        {
            _levelPreview.layer = _previewParent.layer;
            _webImage.layer = _previewParent.layer;

            _webImage.SetScale(new Vector3(0.5f, 0.5f, 0.5f));

            _webImage.gameObject.GetComponent<tk2dBaseSprite>().SortingOrder = 9;
        }

        WorkshopItem GetCurrentLevel()
        {
            // Looks for the subscribed item whose id is one less than the saved CurrentLevelNum.
            // For example, a CurrentLevelNum of 1001 matches id 1000. With no match, null is
            // returned.
            PublishedFileId_t tempID = new PublishedFileId_t((ulong)(SaveGameController.Instance.GetSaveGameData().CurrentLevelNum - 1));
            List<WorkshopItem> levelsList = WorkshopContentController.GetSubscribedWorkshopUGCList();
            foreach (WorkshopItem item in levelsList)
            {
                if (tempID == item.publishedFileId)
                {
                    return item;
                }
            }
            return null;
        }

        void SelectLikeDislikeButtons()
        {
            // An active InControl device other than InputDevice.Null selects the controller
            // images; otherwise the keyboard images show.
            if (InControl.InputManager.ActiveDevice != null && InControl.InputManager.ActiveDevice != InControl.InputDevice.Null)
            {
                _dislikeButtonImgKeyboard.SetActive(false);
                _likeButtonImgKeyboard.SetActive(false);
                _dislikeButtonImgXbox.SetActive(true);
                _likeButtonImgXbox.SetActive(true);
            }
            else
            {
                _dislikeButtonImgKeyboard.SetActive(true);
                _likeButtonImgKeyboard.SetActive(true);
                _dislikeButtonImgXbox.SetActive(false);
                _likeButtonImgXbox.SetActive(false);
            }
        }

        void ClearWindow()
        {
            // The menu context is cleared and this menu hidden before the play-next window shows
            // its own menu.
            MenuInputManager.Instance.SetMenuContext(null);
            menu.Hide();
            // The queue is cleaned before the preview fields are set to null, since a queued
            // SetWebImage reads them.
            _taskManager.Clean();
            _currentItem = null;
            if (_levelPreview != null)
            {
                GOManager.Destroy(_levelPreview);
            }
            _levelName.SetText(string.Empty);
            _levelPreview = null;
            _webImage = null;

            _clip.SetActive(false);

            // This is the last step of both vote handlers, so every vote leads on to the play-next
            // offer; that window quits to the main menu if the latest list is empty.
            Gui.WinPlayNextWindow.ShowWindow();


        }


    }
}
