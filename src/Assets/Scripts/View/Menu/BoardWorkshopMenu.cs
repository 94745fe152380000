/*
 * Drives a sliding panel that browses Steam Workshop levels in four lists (top, subscribed,
 * suggested, featured) and lets the player pick one to play. PreInit names the prefab and
 * InitChilds finds every child object; both must run before OnShow or any list is loaded. Opening
 * the panel queues a workshop refresh on the shared TaskExecutor, and when that finishes LoadMenu
 * copies one controller list into an array, builds ButtonItem rows into a single grid and wires
 * their clicks. While the panel is in use, GetRawKeyboard polls keyboard and gamepad each fixed
 * frame through FrameCreator to move the selection, close the panel or confirm a level. Selecting
 * a row queues a preview-image download, and confirming or clicking a row writes its published
 * file id into the save data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Core.ImageManager;
using App.View;
using App.View.Interface;
using static App.View.Interface.WorkshopMainScreen;
using Assets.Scripts.Controllers.Engine;
using Assets.Scripts.Controllers.Engine.SteamWorkshop;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Game.SaveGame;
using Assets.Scripts.Core;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Core.TaskManager;
using UnityEngine;
using InControl;
using Assets.Scripts.Core.FrameManager;
using Steamworks;
using GameObjectManager = Assets.Scripts.Core.GameObjectManager;

namespace Assets.Scripts.View.Menu
{
    /// <summary>
    /// Only one list is built into the grid at a time; _activeList records which, and the four
    /// selected*Items flags with their index fields record where keyboard navigation is within it.
    /// </summary>
    public class BoardWorkshopMenu : MenuContext
    {
        /// <summary>
        /// Order matches the four list buttons and headers; LoadMenu and ClearMenu switch on it to
        /// pick the load or clear routine.
        /// </summary>
        public enum LevelsListType
        {
            TopLevels,
            SubscribedLevels,
            SuggestedLevels,
            FeaturedLevels
        }

        private GameObject _mainPanel;
        /// <summary>
        /// One queue serves both workshop loading and preview loading, so a list refresh and a
        /// preview chain run one after another in the order they were added; CancelTasks stops and
        /// empties it.
        /// </summary>
        private TaskExecutor taskManager = new TaskExecutor();

        #region UI GUI elements

        #region NGUI

        private NGUITextLabel _descriptionLabel;

        #endregion

        #region tk2dUI

        private UIButton _playButton;
        private UIButton _showHideButton;
        private UIButton _getMoreButton;
        private UIButton _upScrollButton;
        private UIButton _downScrollButton;

        #endregion

        #region GameObj

        /// <summary>
        /// Every row built by the Init*ButtonItems methods, with at most one row per
        /// publishedFileId; ClearMenu destroys their GameObjects, and DeactivateToggles,
        /// RefreshVoteState and RefreshItemsState walk this list.
        /// </summary>
        private List<ButtonItem> allButtonItems = new List<ButtonItem>();

        /// <summary>
        /// Rows in display order for each list; navigation indexes into these, and a list is null
        /// until its list has been loaded once.
        /// </summary>
        private List<ButtonItem> _itemsTop;
        private List<ButtonItem> _itemsSubscribed;
        private List<ButtonItem> _itemsSuggested;
        private List<ButtonItem> _itemsFeatured;

        private UIToggle _currentToggle;
        private UIGrid _scrollGrid;

        private GameObject _levelPreview;
        private GameObject _webImage;

        #endregion

        #endregion

        private GameObject _itemsContainer;
        private GameObject _previewParent;
        /// <summary>
        /// True while the panel is slid out; TweenPanel chooses show or hide from it and OnHide
        /// only does its full reset while it is still true.
        /// </summary>
        private bool _isShowPanel;

        // Tween position of main panel
        private GameObject _boardPanel;

        private UIScrollBar _scrollBar;
        private UIScrollView _scrollView;
        private List<GameObject> _previewCleanList = new List<GameObject>();

        private GameObject _topLevelsHeader;
        private GameObject _subscribedLevelsHeader;
        private GameObject _suggestedLevelsHeader;
        private GameObject _featuredLevelsHeader;
        private GameObject _loadingHeader;

        // Current active list
        private LevelsListType _activeList = LevelsListType.SuggestedLevels;

        private UIButton _topLevelsListButton;
        private UIButton _subscribedLevelsListButton;
        private UIButton _suggestedLevelsListButton;
        private UIButton _featuredLevelsListButton;

        #region Steam

        /// <summary>
        /// Snapshots of the WorkshopContentController lists, refilled by the Load*Items methods
        /// each time a list is shown; Array.Clear in the Clear routines nulls the entries but keeps
        /// the length.
        /// </summary>
        private WorkshopItem[] _itemTopArray;
        private WorkshopItem[] _itemSubscribeArray;
        private WorkshopItem[] _itemSuggestedArray;
        private WorkshopItem[] _itemFeaturedArray;

        #endregion

        /// <summary>
        /// Set once a preview download starts and cleared by SetWebImage or ClearPreview; queued
        /// IsPreviewLoaded and SetWebImage steps read it to decide whether they still have work.
        /// </summary>
        private bool _loadingPreview;

        /// <summary>
        /// The row whose description and preview are shown; null after DeselectItem, and Enter only
        /// saves a level when it is set.
        /// </summary>
        public ButtonItem currentItem;

        public BoardWorkshopMenu() {}

        /// <summary>
        /// Per-list cursor into _itemsTop, _itemsSubscribed and so on; every Init*ButtonItems call
        /// that builds a non-empty list resets all four to 0.
        /// </summary>
        private int currentTopItemIndex = 0;
        private int currentSubscribedItemIndex = 0;
        private int currentSuggestedItemIndex = 0;
        private int currentFeaturedItemIndex = 0;

        /// <summary>
        /// Each Init*ButtonItems call that builds rows sets exactly one of these true and the
        /// others false, so at most one is true; MoveDown and MoveUp dispatch on the first true one
        /// and do nothing to the selection when all are false.
        /// </summary>
        private bool selectedTopItems = false;
        private bool selectedSubscribedItems = false;
        private bool selectedSuggestedItems = false;
        private bool selectedFeaturedItems = false;
        private bool isSelectedItem = false;

        #region MenuContext overrides

        public override void PreInit()
        {
            // Only records which bundle and prefab to use; the objects looked up in InitChilds
            // come from that prefab.
            SetBundlPrefab("menu", "BoardWorkshopMenu");

        }

        /// <summary>
        /// Order matters: InitMainPanel sets _mainPanel and _boardPanel, which every later lookup
        /// searches under; InitItemsParent must come before InitListHeaders because the headers are
        /// found under _scrollGrid and _scrollView; ResetScrollPanel runs last because it uses
        /// _boardPanel's tween and, through DeselectItem, _previewParent and _descriptionLabel.
        /// </summary>
        protected override void InitChilds()
        {
            InitMainPanel();

            InitDescriptionLabel();
            InitPreviewParent();
            InitItemsParent();
            InitScrollBar();
            InitButtons();
            InitListHeaders();

            ResetScrollPanel();
        }

        /// <summary>
        /// _mainPanel is used as a walking cursor down Camera, BoardPanel, ObjectPanel and
        /// Background and ends on Background, while _boardPanel keeps the BoardPanel object because
        /// its TweenPosition slides the whole panel.
        /// </summary>
        private void InitMainPanel()
        {
            _mainPanel = GameObjectManager.GOManager.GetChildByName(_clip, "Camera");

            _boardPanel = GameObjectManager.GOManager.GetChildByName(_mainPanel, "BoardPanel");
            _mainPanel = GameObjectManager.GOManager.GetChildByName(_boardPanel, "ObjectPanel");
            _mainPanel = GameObjectManager.GOManager.GetChildByName(_mainPanel, "Background");
        }

        private void InitDescriptionLabel()
        {
            var previewParent = GameObjectManager.GOManager.GetChildByName(_mainPanel, "PreviewPanel");

            var descriptionLbl = GameObjectManager.GOManager.GetChildByName(previewParent, "DescriptionLabel");
            _descriptionLabel = new NGUITextLabel(descriptionLbl);
        }

        private void InitPreviewParent()
        {
            var previewParent = GameObjectManager.GOManager.GetChildByName(_mainPanel, "PreviewPanel");

            _previewParent = GameObjectManager.GOManager.GetChildByName(previewParent, "PreviewImage");
        }

        #endregion

        /// <summary>
        /// Each handler is added only while the button's onClick list is empty, so running
        /// InitChilds again on the same objects does not attach a second copy; labels are
        /// translated with Lang.Transl and upper-cased.
        /// </summary>
        private void InitButtons()
        {
            GameObject showHideBtnObject = GameObjectManager.GOManager.GetChildByName(_mainPanel, "ShowHideButton");
            _showHideButton = showHideBtnObject.GetComponent<UIButton>();

            var lbl = new NGUITextLabel(GameObjectManager.GOManager.GetChildByName(_showHideButton.gameObject, "DescriptionLabel"));
            lbl.SetText(Lang.Transl("additional levels").ToUpper());

            if (_showHideButton.onClick.Count == 0)
            {
                EventDelegate.Add(_showHideButton.onClick, ShowHideMenu);
            }

            GameObject getMoreBtnObject = GameObjectManager.GOManager.GetChildByName(_mainPanel, "MoreLevelsButton");
            _getMoreButton = getMoreBtnObject.GetComponent<UIButton>();

            var lbl2 = new NGUITextLabel(GameObjectManager.GOManager.GetChildByName(_getMoreButton.gameObject, "DescriptionLabel"));
            lbl2.SetText(Lang.Transl("get more").ToUpper());

            if (_getMoreButton.onClick.Count == 0)
            {
                EventDelegate.Add(_getMoreButton.onClick, GetMoreLevels);
            }

            GameObject topListBtnObject = GameObjectManager.GOManager.GetChildByName(_mainPanel, "Top10ListButton");
            _topLevelsListButton = topListBtnObject.GetComponent<UIButton>();

            var topLbl = new NGUITextLabel(GameObjectManager.GOManager.GetChildByName(_topLevelsListButton.gameObject, "Label"));
            topLbl.SetText(Lang.Transl("top").ToUpper());

            if(_topLevelsListButton.onClick.Count == 0)
            {
              EventDelegate.Add(_topLevelsListButton.onClick, () => { LoadMenu(LevelsListType.TopLevels); });
            }

            GameObject subsListBtnObject = GameObjectManager.GOManager.GetChildByName(_mainPanel, "SubscribedListButton");
            _subscribedLevelsListButton = subsListBtnObject.GetComponent<UIButton>();

            var subLbl = new NGUITextLabel(GameObjectManager.GOManager.GetChildByName(_subscribedLevelsListButton.gameObject, "Label"));
            subLbl.SetText(Lang.Transl("subscribed").ToUpper());

            if(_subscribedLevelsListButton.onClick.Count == 0)
            {
              EventDelegate.Add(_subscribedLevelsListButton.onClick, () => { LoadMenu(LevelsListType.SubscribedLevels); });
            }

            GameObject suggestedListBtnObject = GameObjectManager.GOManager.GetChildByName(_mainPanel, "SuggestedListButton");
            _suggestedLevelsListButton = suggestedListBtnObject.GetComponent<UIButton>();

            var susLbl = new NGUITextLabel(GameObjectManager.GOManager.GetChildByName(_suggestedLevelsListButton.gameObject, "Label"));

            susLbl.SetText(Lang.Transl("suggested").ToUpper());

            if(_suggestedLevelsListButton.onClick.Count == 0)
            {
              EventDelegate.Add(_suggestedLevelsListButton.onClick, () => { LoadMenu(LevelsListType.SuggestedLevels); });
            }
            GameObject featuredListBtnObject = GameObjectManager.GOManager.GetChildByName(_mainPanel, "FeaturedListButton");
            _featuredLevelsListButton = featuredListBtnObject.GetComponent<UIButton>();

            var feaLbl = new NGUITextLabel(GameObjectManager.GOManager.GetChildByName(_featuredLevelsListButton.gameObject, "Label"));

            feaLbl.SetText(Lang.Transl("featured").ToUpper());

            if(_featuredLevelsListButton.onClick.Count == 0)
            {
              EventDelegate.Add(_featuredLevelsListButton.onClick, () => { LoadMenu(LevelsListType.FeaturedLevels); });
            }

            // The play button sits under the Camera root, outside Background, so it is found from
            // _clip rather than from _mainPanel.
            var campObj = GameObjectManager.GOManager.GetChildByName(_clip, "Camera");

            GameObject playBtnObject = GameObjectManager.GOManager.GetChildByName(campObj , "PlayButton");
            _playButton = playBtnObject.GetComponent<UIButton>();

            var playLbl = new NGUITextLabel(GameObjectManager.GOManager.GetChildByName(_playButton.gameObject, "DescriptionLabel"));
            playLbl.SetText(Lang.Transl("play").ToUpper());

            // Starts hidden; it stays hidden until ShowPlayBtn is called, and OnHide hides it
            // again.
            HidePlayBtn();

            if(_playButton.onClick.Count == 0)
            {
              EventDelegate.Add(_playButton.onClick, () =>
                                                       {
                                                         PlayBtnClick();
                                                       });
            }
        }

        private void PlayBtnClick()
        {
          // Delegates to the board screen's items menu, so a level starts only through that menu's
          // start path.
          App.View.Gui.BoardScrn.boardItemsMenu.OnClickStart();
        }

        private void GetMoreLevels()
        {
          // Builds the Workshop page address for this app from SteamUtils.GetAppID and opens it in
          // the Steam overlay browser.
          var url = "http://steamcommunity.com/app/" + SteamUtils.GetAppID() + "/workshop/";
          SteamFriends.ActivateGameOverlayToWebPage(url);
        }

        /// <summary>
        /// Walks ObjectPanel, Scroll View and Grid; the grid is both the layout component and the
        /// parent of the rows, and it stays inactive until LoadMenu fills it.
        /// </summary>
        private void InitItemsParent()
        {
            GameObject scrollViewObject = GameObjectManager.GOManager.GetChildByName(_mainPanel, "ObjectPanel");
            scrollViewObject = GameObjectManager.GOManager.GetChildByName(scrollViewObject, "Scroll View");
            _scrollView = scrollViewObject.GetComponent<UIScrollView>();

            scrollViewObject = GameObjectManager.GOManager.GetChildByName(scrollViewObject, "Grid");
            _scrollGrid = scrollViewObject.GetComponent<UIGrid>();

            _itemsContainer = scrollViewObject;
            GameObjectManager.GOManager.SetActive(_itemsContainer, false);
        }

        /// <summary>
        /// The three list headers and the featured header are children of the grid, so the grid
        /// lays them out with the rows; the loading label hangs off the scroll view instead.
        /// </summary>
        private void InitListHeaders()
        {
            _topLevelsHeader = GameObjectManager.GOManager.GetChildByName(_scrollGrid.gameObject, "0_Top10Header");

            var topLblHeader = new NGUITextLabel(GameObjectManager.GOManager.GetChildByName(_topLevelsHeader.gameObject, "Label"));
            topLblHeader.SetText(Lang.Transl("top").ToUpper());

            _subscribedLevelsHeader = GameObjectManager.GOManager.GetChildByName(_scrollGrid.gameObject, "1_SubscribedHeader");

            var subLblHeader = new NGUITextLabel(GameObjectManager.GOManager.GetChildByName(_subscribedLevelsHeader.gameObject, "Label"));
            subLblHeader.SetText(Lang.Transl("subscribed").ToUpper());

            _suggestedLevelsHeader = GameObjectManager.GOManager.GetChildByName(_scrollGrid.gameObject, "0_SuggestedHeader");

            var suggsLblHeader = new NGUITextLabel(GameObjectManager.GOManager.GetChildByName(_suggestedLevelsHeader.gameObject, "Label"));

            suggsLblHeader.SetText(Lang.Transl("suggested").ToUpper());

            _featuredLevelsHeader = GameObjectManager.GOManager.GetChildByName(_scrollGrid.gameObject, "0_FeaturedHeader");

            var feaLblHeader = new NGUITextLabel(GameObjectManager.GOManager.GetChildByName(_featuredLevelsHeader.gameObject, "Label"));
            feaLblHeader.SetText(Lang.Transl("featured").ToUpper());

            _loadingHeader = GameObjectManager.GOManager.GetChildByName(_scrollView.gameObject, "LoadingLabel");

            var loadLblHeader = new NGUITextLabel(_loadingHeader);
            loadLblHeader.SetText(Lang.Transl("loading").ToUpper());
        }

        /// <summary>
        /// Builds one row per usable top entry. An entry is skipped when it is null, its title is
        /// empty or its preview path is empty, so rows can be fewer than array entries. If the list
        /// ends up non-empty, its first row becomes the selection and navigation switches to this
        /// list.
        /// </summary>
        private void InitTopButtonItems()
        {
            var itemCount = _itemTopArray.Length;

            _itemsTop = new List<ButtonItem>();

            for (int i = 0; i < itemCount; i++)
            {
                if (_itemTopArray[i] == null || _itemTopArray[i].title == string.Empty || _itemTopArray[i].itemPrewiewPath == string.Empty) continue;

                // The row's GameObject is created under _scrollGrid; the two trailing arguments
                // are passed as i + 1 and 0.
                ButtonItem item = new ButtonItem(_itemTopArray[i], _scrollGrid, i + 1, 0);
                _itemsTop.Add(item);
                item.InitChild(false);
                // When a row with the same publishedFileId is already tracked, this row is still
                // shown in _itemsTop but ClearMenu will not find it through allButtonItems.
                if (allButtonItems.Count(lvl => lvl.publishedFileId == item.publishedFileId) == 0) //если нет такого уровня
                    allButtonItems.Add(item);
            }

            // k counts only rows that get a title, so numbering stays consecutive: three kept rows
            // from array positions 0, 2 and 3 read " 1. …", " 2. …", " 3. …", then the whole label
            // is upper-cased.
            int k = 0;
            for(int i = 0; i < _itemsTop.Count; i++)
            {
              if (_itemsTop[i] != null && _itemsTop[i].workshopItem != null)
              {
                  _itemsTop[i].titleLabel.SetText(" " + (k + 1) + ". " + _itemsTop[i].workshopItem.title);
                  _itemsTop[i].titleLabel.SetText(_itemsTop[i].titleLabel.GetText().ToUpper());
                  k++;
              }
            }

            if (_itemsTop.Count > 0)
            {
              SetCurrentItem(_itemsTop[0]);

              selectedTopItems = true;
              selectedSubscribedItems = false;
              selectedSuggestedItems = false;
              selectedFeaturedItems = false;

              currentTopItemIndex = 0;
              currentSubscribedItemIndex = 0;
              currentSuggestedItemIndex = 0;
              currentFeaturedItemIndex = 0;

              // Clears selection in the board's levels and items menus and sets the
              // MenuInputManager context to null.
              App.View.Gui.BoardScrn.boardLevelsMenu.DeselectButtons();
              App.View.Gui.BoardScrn.boardItemsMenu.DeselectButtons();
              MenuInputManager.Instance.SetMenuContext(null);
            }

        }

        private void InitSubscribedButtonItems()
        {
          _itemsSubscribed = new List<ButtonItem>();

          // The bound comes from the controller's current subscribed list rather than the array;
          // on the LoadMenu path the array was just filled from that same list, so the two counts
          // match.
          int itemCount = WorkshopContentController.GetSubscribedWorkshopUGCList().Count;

          for (int i = 0; i < itemCount; i++)
          {
              // Subscribed rows skip null entries, local items and empty titles; unlike the top
              // list, an empty preview path does not exclude a row.
              if (_itemSubscribeArray[i] == null || _itemSubscribeArray[i].isLocal || _itemSubscribeArray[i].title == string.Empty) continue;

              ButtonItem item = new ButtonItem(_itemSubscribeArray[i], _scrollGrid, i + 2, 1);
              _itemsSubscribed.Add(item);
              item.InitChild(false);
              if (allButtonItems.Count(lvl => lvl.publishedFileId == item.publishedFileId) == 0) //если нет такого уровня
                  allButtonItems.Add(item);
          }

          // Same numbering as the top list: k starts at 0 and the printed number is k + 1.
          int k = 0;
          for(int i = 0; i < _itemsSubscribed.Count; i++)
          {
              if (_itemsSubscribed[i] != null && _itemsSubscribed[i] != null)
              {
                  _itemsSubscribed[i].titleLabel.SetText(" " + (k + 1) + ". " + _itemsSubscribed[i].workshopItem.title);
                  _itemsSubscribed[i].titleLabel.SetText(_itemsSubscribed[i].titleLabel.GetText().ToUpper());
                  k++;
              }
          }

          if (_itemsSubscribed.Count > 0)
          {
            SetCurrentItem(_itemsSubscribed[0]);

            selectedTopItems = false;
            selectedSubscribedItems = true;
            selectedSuggestedItems = false;
            selectedFeaturedItems = false;

            currentTopItemIndex = 0;
            currentSubscribedItemIndex = 0;
            currentSuggestedItemIndex = 0;
            currentFeaturedItemIndex = 0;

            App.View.Gui.BoardScrn.boardLevelsMenu.DeselectButtons();
            App.View.Gui.BoardScrn.boardItemsMenu.DeselectButtons();
            MenuInputManager.Instance.SetMenuContext(null);
          }
        }

        private void InitSuggestedButtonItems()
        {
          _itemsSuggested = new List<ButtonItem>();

          // Suggested rows are built from the controller's latest list, the same list
          // LoadSuggestedItems copied into _itemSuggestedArray.
          int itemCount = WorkshopContentController.GetLatestWorkshopUGCList().Count;

          for (int i = 0; i < itemCount; i++)
          {
              if (_itemSuggestedArray[i] == null || _itemSuggestedArray[i].isLocal || _itemSuggestedArray[i].title == string.Empty) continue;

              ButtonItem item = new ButtonItem(_itemSuggestedArray[i], _scrollGrid, i + 2, 1);
              _itemsSuggested.Add(item);
              item.InitChild(false);
              if (allButtonItems.Count(lvl => lvl.publishedFileId == item.publishedFileId) == 0) //если нет такого уровня
                  allButtonItems.Add(item);
          }

          // Here k starts at 1 and is printed as is, which gives the same 1, 2, 3… sequence as the
          // other lists.
          int k = 1;
          for(int i = 0; i < _itemsSuggested.Count; i++)
          {
              if (_itemsSuggested[i] != null && _itemsSuggested[i] != null)
              {
                  _itemsSuggested[i].titleLabel.SetText(" " + (k) + ". " + _itemsSuggested[i].workshopItem.title);
                  _itemsSuggested[i].titleLabel.SetText(_itemsSuggested[i].titleLabel.GetText().ToUpper());
                  k++;
              }
          }

          if (_itemsSuggested.Count > 0)
          {
            SetCurrentItem(_itemsSuggested[0]);

            selectedTopItems = false;
            selectedSubscribedItems = false;
            selectedSuggestedItems = true;
            selectedFeaturedItems = false;

            currentTopItemIndex = 0;
            currentSubscribedItemIndex = 0;
            currentSuggestedItemIndex = 0;
            currentFeaturedItemIndex = 0;

            App.View.Gui.BoardScrn.boardLevelsMenu.DeselectButtons();
            App.View.Gui.BoardScrn.boardItemsMenu.DeselectButtons();
            MenuInputManager.Instance.SetMenuContext(null);
          }
        }

        private void InitFeaturedButtonItems()
        {
          _itemsFeatured = new List<ButtonItem>();

          // The loop bound is the controller's featured list count, matching _itemFeaturedArray as
          // filled by LoadFeaturedItems.
          int itemCount = WorkshopContentController.GetFeaturedItemList().Count;
          for (int i = 0; i < itemCount; i++)
          {
              if (_itemFeaturedArray[i] == null || _itemFeaturedArray[i].isLocal || _itemFeaturedArray[i].title == string.Empty) continue;

              ButtonItem item = new ButtonItem(_itemFeaturedArray[i], _scrollGrid, i + 2, 1);
              _itemsFeatured.Add(item);
              item.InitChild(false);
              if (allButtonItems.Count(lvl => lvl.publishedFileId == item.publishedFileId) == 0) //если нет такого уровня
                  allButtonItems.Add(item);
          }

          // Numbering uses the list position i + 1; since only built rows are in _itemsFeatured,
          // this gives consecutive numbers just like the k counters elsewhere.
          for(int i = 0; i < _itemsFeatured.Count; i++)
          {
              if (_itemsFeatured[i] != null)
              {
                  _itemsFeatured[i].titleLabel.SetText(" " + (i + 1) + ". " + _itemsFeatured[i].workshopItem.title);
                  _itemsFeatured[i].titleLabel.SetText(_itemsFeatured[i].titleLabel.GetText().ToUpper());
              }
          }

          if (_itemsFeatured.Count > 0)
          {
            SetCurrentItem(_itemsFeatured[0]);

            selectedTopItems = false;
            selectedSubscribedItems = false;
            selectedSuggestedItems = false;
            selectedFeaturedItems = true;

            currentTopItemIndex = 0;
            currentSubscribedItemIndex = 0;
            currentSuggestedItemIndex = 0;
            currentFeaturedItemIndex = 0;

            App.View.Gui.BoardScrn.boardLevelsMenu.DeselectButtons();
            App.View.Gui.BoardScrn.boardItemsMenu.DeselectButtons();
            MenuInputManager.Instance.SetMenuContext(null);
          }
        }

        /// <summary>
        /// The arrow buttons step the scroll bar through TryScroll; these handlers are added
        /// without the empty-list check used in InitButtons.
        /// </summary>
        private void InitScrollBar()
        {
          var mainPanel = GameObjectManager.GOManager.GetChildByName(_mainPanel, "ObjectPanel");

          var scrollBarObject = GameObjectManager.GOManager.GetChildByName(mainPanel, "Scroll Bar");

          _scrollBar = scrollBarObject.GetComponent<UIScrollBar>();

          _upScrollButton = GameObjectManager.GOManager.GetChildByName(scrollBarObject, "UpArrow").GetComponent<UIButton>();
          _downScrollButton = GameObjectManager.GOManager.GetChildByName(scrollBarObject, "DownArrow").GetComponent<UIButton>();

          EventDelegate.Add(_upScrollButton.onClick, () => { TryScroll(false); });
          EventDelegate.Add(_downScrollButton.onClick, () => { TryScroll(true); });
        }

        private void ShowHideMenu()
        {
            TweenPanel();
        }

        public void HideMenu()
        {
          // Does nothing when the panel is already hidden, so callers can invoke it without
          // checking state.
          if (!_isShowPanel) return;
          TweenPanel();
        }

        /// <summary>
        /// Toggles the panel. Showing starts input polling, empties the grid, resets scrolling,
        /// queues a load of the suggested list and plays the tween forward. Hiding returns input to
        /// the board levels menu, plays the tween in reverse and calls OnHide, which clears
        /// _isShowPanel and resets the panel, so the flag is flipped here only on the show path.
        /// Either way the preview is cleared first and the board's items container is disabled
        /// afterwards.
        /// </summary>
        private void TweenPanel()
        {
            ClearPreview();
            var pos = _boardPanel.GetComponent<TweenPosition>();

            if (!_isShowPanel)
            {
                ReadRawInput();

                // Finish callbacks left on the shared tween are dropped before replaying it, so
                // nothing from an earlier slide fires at the end of this one.
                if (pos.onFinished.Count > 0)
                {
                    pos.onFinished.Clear();
                }
                ClearMenu();
                DeselectItem();
                SetStartScrollPosition();

                // Loading is queued rather than run here, so the tween starts at once while the
                // workshop data is still loading.
                LoadItemsInfo(LevelsListType.SuggestedLevels);

                pos.PlayForward();
                _getMoreButton.gameObject.SetActive(true);
                _isShowPanel = !_isShowPanel;
            }
            else
            {
                Debug.Log("__Hide ");
                if (pos.onFinished.Count > 0)
                {
                    pos.onFinished.Clear();
                }
                ClearMenu();
                MenuInputManager.Instance.SetMenuContext(App.View.Gui.BoardScrn.boardLevelsMenu);

                pos.PlayReverse();
                _getMoreButton.gameObject.SetActive(false);
                OnHide();
            }

            App.View.Gui.BoardScrn.DisableItemsContainer();
        }

        public void ReadRawInput()
        {
          // Registers the per-frame poll; OnShow registers the same method, and Enter, OnHide and
          // CleanBoardWorkshopMenu remove it.
          FrameCreator.AddFixed(GetRawKeyboard, 0f, false);
        }

        /// <summary>
        /// The open and close check runs before the _isShowPanel guard, so W, either Shift or
        /// gamepad Action3 can open the panel while it is hidden; all other keys only act while it
        /// is shown. Keys react on press, while D-pad and left stick react on release, so holding
        /// the stick moves the selection once.
        /// </summary>
        private void GetRawKeyboard()
        {
          if(Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.LeftShift) || Input.GetKeyDown(KeyCode.RightShift) || InputManager.ActiveDevice.Action3.WasPressed)
          {
            ShowHideMenu();
          }

          if(_isShowPanel == false) return;

          if(Input.GetKeyDown(KeyCode.DownArrow) || InputManager.ActiveDevice.DPadDown.WasReleased || InputManager.ActiveDevice.LeftStickDown.WasReleased)
          {
            MoveDown();
          }
          else if(Input.GetKeyDown(KeyCode.UpArrow) || InputManager.ActiveDevice.DPadUp.WasReleased || InputManager.ActiveDevice.LeftStickUp.WasReleased)
          {
            MoveUp();
          }
          else if(Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Backslash) || InputManager.ActiveDevice.Action2.WasPressed)
          {
            // Back path: hands input to the board levels menu, reselects its last active entry,
            // then slides this panel away through TweenPanel.
            MenuInputManager.Instance.SetSkipFrame();
            MenuInputManager.Instance.SetMenuContext(App.View.Gui.BoardScrn.boardLevelsMenu);

            App.View.Gui.BoardScrn.boardLevelsMenu.SelectLastActive();

            TweenPanel();
          }
          else if(Input.GetKeyDown(KeyCode.Return) || InputManager.ActiveDevice.Action1.WasPressed)
          {
            // Confirm path: moves focus to the board items menu, stores the current row's
            // published file id as both current and played level, saves, and stops this poll so
            // the panel no longer reacts to keys.
            MenuInputManager.Instance.SetSkipFrame();
            App.View.Gui.BoardScrn.SelectItemsMenu();

            Debug.Log("_____ SAVE current level");
            if (currentItem != null)
            {
              int id = (int)currentItem.publishedFileId.m_PublishedFileId;

              SaveGameController.Instance.GetSaveGameData().CurrentLevelNum = id;
              SaveGameController.Instance.GetSaveGameData().PlayedLevelNum = id;
              SaveGameController.Instance.Save();
            }

            FrameCreator.RemoveFixed(GetRawKeyboard);
            isSelectedItem = false;
          }
        }

        /// <summary>
        /// Moves one row down and wraps to the top. With 3 rows, index 1 goes to 2; index 2 goes to
        /// 0 and the scroll bar is set to 0. On an empty list Count - 1 is -1, neither branch
        /// matches and nothing changes.
        /// </summary>
        private void MoveDownItems(List<ButtonItem> itemsArray, ref int currentItemIndex)
        {
          if (currentItemIndex < itemsArray.Count - 1)
          {
            currentItemIndex++;
            SetCurrentItem(itemsArray[currentItemIndex]);
          }
          else if (currentItemIndex == itemsArray.Count - 1)
          {
            currentItemIndex = 0;
            SetCurrentItem(itemsArray[currentItemIndex]);
            _scrollBar.value = 0;
          }
        }

        /// <summary>
        /// Moves one row up and wraps to the bottom. With 3 rows, index 0 goes to 2 and the scroll
        /// bar is set to 1. Both branches require Count &gt; 0, so an empty list is left alone.
        /// </summary>
        private void MoveUpItems(List<ButtonItem> itemsArray, ref int currentItemIndex)
        {
          if (currentItemIndex > 0 && itemsArray.Count > 0)
          {
            currentItemIndex--;
            SetCurrentItem(itemsArray[currentItemIndex]);
          }
          else if (currentItemIndex == 0 && itemsArray.Count > 0)
          {
            currentItemIndex = itemsArray.Count - 1;
            SetCurrentItem(itemsArray[currentItemIndex]);
            _scrollBar.value = 1;
          }
        }

        /// <summary>
        /// The index is passed by ref so the field for the active list is updated in place.
        /// TryScroll runs after the move in every case, including after a wrap and when no list is
        /// active.
        /// </summary>
        private void MoveDown()
        {
          if(selectedTopItems)
          {
            MoveDownItems(_itemsTop, ref currentTopItemIndex);
          }
          else if (selectedSubscribedItems)
          {
            MoveDownItems(_itemsSubscribed, ref currentSubscribedItemIndex);
          }
          else if (selectedSuggestedItems)
          {
            MoveDownItems(_itemsSuggested, ref currentSuggestedItemIndex);
          }
          else if (selectedFeaturedItems)
          {
            MoveDownItems(_itemsFeatured, ref currentFeaturedItemIndex);
          }

          TryScroll();
        }

        private void MoveUp()
        {
          if(selectedTopItems)
          {
            MoveUpItems(_itemsTop, ref currentTopItemIndex);
          }
          else if (selectedSubscribedItems)
          {
            MoveUpItems(_itemsSubscribed, ref currentSubscribedItemIndex);
          }
          else if (selectedSuggestedItems)
          {
            MoveUpItems(_itemsSuggested, ref currentSuggestedItemIndex);
          }
          else if (selectedFeaturedItems)
          {
            MoveUpItems(_itemsFeatured, ref currentFeaturedItemIndex);
          }

          TryScroll(false);
        }

        /// <summary>
        /// Moves the bar by one step of 1 / (grid children - 2); with 12 grid children each press
        /// shifts it by 1/10 = 0.1. Nothing happens when the scroll view reports that its content
        /// does not need vertical movement.
        /// </summary>
        private void TryScroll(bool down = true)
        {
          if(down)
          {
              if(_scrollView.shouldMoveVertically)
              {
                _scrollBar.value += 1.0f / ((_scrollGrid.GetChildList().Count - 2));
              }
          }
          else
          {
              if(_scrollView.shouldMoveVertically)
              {
                _scrollBar.value -= 1.0f / ((_scrollGrid.GetChildList().Count - 2));
              }
          }
        }

        private void SetStartScrollPosition()
        {
            // Zero is the top of the list, matching the wrap to the first row in MoveDownItems.
            _scrollBar.value = 0;
        }

        #region Events

        /// <summary>
        /// Showing starts polling and turns on the gamepad icon when InControl reports an active
        /// device other than InputDevice.Null. All four list buttons are made unclickable and shown
        /// disabled until a list has loaded and SetListButtonsColliders enables every button except
        /// the active one.
        /// </summary>
        protected override void OnShow()
        {
          FrameCreator.AddFixed(GetRawKeyboard, 0, false);

          GameObject icon = GameObjectManager.GOManager.GetChildByName(_mainPanel, "XboxXButton");

          if(InputManager.ActiveDevice != null && InputManager.ActiveDevice != InputDevice.Null)
          {
            icon.SetActive(true);
          }

          _topLevelsListButton.GetComponent<Collider>().enabled = false;
          _topLevelsListButton.state = UIButtonColor.State.Disabled;
          
          _subscribedLevelsListButton.GetComponent<Collider>().enabled = false;
          _subscribedLevelsListButton.state = UIButtonColor.State.Disabled;

          _suggestedLevelsListButton.GetComponent<Collider>().enabled = false;
          _suggestedLevelsListButton.state = UIButtonColor.State.Disabled;

          _featuredLevelsListButton.GetComponent<Collider>().enabled = false;
          _featuredLevelsListButton.state = UIButtonColor.State.Disabled;
        }

        /// <summary>
        /// Queued steps in order: show the loading label, start the workshop load, the
        /// CheckLoadWorkshopUGC step, hide the label, then build the requested list from whatever
        /// the controller now holds.
        /// </summary>
        private void LoadItemsInfo(LevelsListType type = LevelsListType.SuggestedLevels)
        {
          taskManager.AddInstantTask(new TaskAction(() => ShowHideLoadingLabel(true)));
          taskManager.AddInstantTask(new TaskAction(WorkshopContentController.LoadWorkshopUGC));
          taskManager.AddTask(new TaskFunction(WorkshopContentController.CheckLoadWorkshopUGC));
          taskManager.AddInstantTask(new TaskAction(() => ShowHideLoadingLabel(false)));
          taskManager.AddInstantTask(new TaskAction(() => LoadMenu(type)));
        }

        private void ShowHideLoadingLabel(bool state)
        {
          _loadingHeader.SetActive(state);
        }

        /// <summary>
        /// Destroys every tracked row's GameObject, then clears only the data of the list that is
        /// still active; that clear sets the list's button to Normal, but the lines below set all
        /// four to Disabled and hide all headers, so the Normal state does not survive.
        /// </summary>
        private void ClearMenu()
        {
          foreach (var item in allButtonItems)
          {
            GameObjectManager.GOManager.Destroy(item.myGameObject);
          }
          allButtonItems.Clear();

          switch (_activeList)
          {
            case LevelsListType.TopLevels:
              ClearTopListLevels();
              break;
            case LevelsListType.SubscribedLevels:
              ClearSubscribedListLevels();
              break;
            case LevelsListType.SuggestedLevels:
              ClearSuggestedListLevels();
              break;
            case LevelsListType.FeaturedLevels:
              ClearFeaturedListLevels();
              break;
          }

          _topLevelsHeader.SetActive(false);
          _topLevelsListButton.state = UIButtonColor.State.Disabled;

          _subscribedLevelsHeader.SetActive(false);
          _subscribedLevelsListButton.state = UIButtonColor.State.Disabled;

          _suggestedLevelsHeader.SetActive(false);
          _suggestedLevelsListButton.state = UIButtonColor.State.Disabled;

          _featuredLevelsHeader.SetActive(false);
          _featuredLevelsListButton.state = UIButtonColor.State.Disabled;
        }

        /// <summary>
        /// Array.Clear nulls the snapshot entries without resizing, and the row list is emptied
        /// without destroying objects; ClearMenu has already destroyed the tracked rows.
        /// </summary>
        private void ClearTopListLevels()
        {
          _topLevelsListButton.state = UIButtonColor.State.Normal;

          if (_itemTopArray != null)
          {
            Array.Clear(_itemTopArray, 0, _itemTopArray.Length);
          }

          if (_itemsTop != null)
          {
            _itemsTop.Clear();
          }
        }

        private void ClearSubscribedListLevels()
        {
          _subscribedLevelsListButton.state = UIButtonColor.State.Normal;

          if (_itemSubscribeArray != null)
          {
            Array.Clear(_itemSubscribeArray, 0, _itemSubscribeArray.Length);
          }

          if (_itemsSubscribed != null)
          {
            _itemsSubscribed.Clear();
          }
        }

        private void ClearSuggestedListLevels()
        {
          _suggestedLevelsListButton.state = UIButtonColor.State.Normal;

          if (_itemSuggestedArray != null)
          {
            Array.Clear(_itemSuggestedArray, 0, _itemSuggestedArray.Length);
          }

          if (_itemsSuggested != null)
          {
            _itemsSuggested.Clear();
          }
        }

        private void ClearFeaturedListLevels()
        {
          _featuredLevelsListButton.state = UIButtonColor.State.Normal;

          if (_itemFeaturedArray != null)
          {
            Array.Clear(_itemFeaturedArray, 0, _itemFeaturedArray.Length);
          }

          if (_itemsFeatured != null)
          {
            _itemsFeatured.Clear();
          }
        }

        /// <summary>
        /// The active list's button is disabled and shown pressed so it cannot be reloaded by
        /// clicking, and the other three become clickable; for example, with FeaturedLevels active,
        /// only the featured button's collider is off.
        /// </summary>
        public void SetListButtonsColliders()
        {
          switch (_activeList)
          {
            case LevelsListType.SubscribedLevels:
              SetSubscribedPressedState(false);
              SetSuggestedPressedState(true);
              SetTopPressedState(true);
              SetFeaturedPressedState(true);
              break;
            case LevelsListType.TopLevels:
              SetSubscribedPressedState(true);
              SetSuggestedPressedState(true);
              SetTopPressedState(false);
              SetFeaturedPressedState(true);
              break;
            case LevelsListType.SuggestedLevels:
              SetSubscribedPressedState(true);
              SetSuggestedPressedState(false);
              SetTopPressedState(true);
              SetFeaturedPressedState(true);
              break;
            case LevelsListType.FeaturedLevels:
              SetSubscribedPressedState(true);
              SetSuggestedPressedState(true);
              SetTopPressedState(true);
              SetFeaturedPressedState(false);
              break;
          }
        }

        /// <summary>
        /// true means clickable: collider on and state Normal; false means collider off and state
        /// Pressed. The three methods below follow the same rule for their buttons.
        /// </summary>
        private void SetSubscribedPressedState(bool state)
        {
          _subscribedLevelsListButton.GetComponent<Collider>().enabled = state;
          _subscribedLevelsListButton.state = (state) ? UIButtonColor.State.Normal : UIButtonColor.State.Pressed;
        }

        private void SetSuggestedPressedState(bool state)
        {
          _suggestedLevelsListButton.GetComponent<Collider>().enabled = state;
          _suggestedLevelsListButton.state = (state) ? UIButtonColor.State.Normal : UIButtonColor.State.Pressed;
        }

        private void SetTopPressedState(bool state)
        {
          _topLevelsListButton.GetComponent<Collider>().enabled = state;
          _topLevelsListButton.state = (state) ? UIButtonColor.State.Normal : UIButtonColor.State.Pressed;
        }

        private void SetFeaturedPressedState(bool state)
        {
          _featuredLevelsListButton.GetComponent<Collider>().enabled = state;
          _featuredLevelsListButton.state = (state) ? UIButtonColor.State.Normal : UIButtonColor.State.Pressed;
        }

        private void ClearHeaders()
        {
          _topLevelsHeader.SetActive(false);
          _subscribedLevelsHeader.SetActive(false);
          _suggestedLevelsHeader.SetActive(false);
          _featuredLevelsHeader.SetActive(false);
        }

        /// <summary>
        /// Rebuilds the grid for one list. ClearMenu must run before _activeList changes because it
        /// uses the old value to pick which list's data to clear. The container stays inactive
        /// while rows are created and is reactivated afterwards, and repositionNow asks the UIGrid
        /// to lay the new rows out again.
        /// </summary>
        public void LoadMenu(LevelsListType type = LevelsListType.SuggestedLevels)
        {
          SetStartScrollPosition();
          DeselectItem();
          ClearMenu();
          _activeList = type;
          SetListButtonsColliders();

          GameObjectManager.GOManager.SetActive(_itemsContainer, false);
          ClearHeaders();

          switch (type)
          {
            case LevelsListType.TopLevels:
              LoadTopLevels();
              break;
            case LevelsListType.SubscribedLevels:
              LoadSubscribedLevels();
              break;
            case LevelsListType.SuggestedLevels:
              LoadSuggestedLevels();
              break;
            case LevelsListType.FeaturedLevels:
              LoadFeaturedLevels();
              break;
          }

          GameObjectManager.GOManager.SetActive(_itemsContainer, true);

          _scrollGrid.repositionNow = true;
        }

        /// <summary>
        /// Order matters: the snapshot must exist before rows are built from it, and click handlers
        /// can only be wired once the rows exist. The other three Load*Levels methods follow the
        /// same order.
        /// </summary>
        private void LoadTopLevels()
        {
          _topLevelsHeader.SetActive(true);

          LoadTopItems();
          InitTopButtonItems();
          SetTopToggleEvents();
        }

        private void LoadSubscribedLevels()
        {
          _subscribedLevelsHeader.SetActive(true);

          LoadSubscribeItems();
          InitSubscribedButtonItems();
          SetSubscribeToggleEvents();
        }

        private void LoadSuggestedLevels()
        {
          _suggestedLevelsHeader.SetActive(true);

          LoadSuggestedItems();
          InitSuggestedButtonItems();
          SetSuggestedToggleEvents();
        }

        private void LoadFeaturedLevels()
        {
          _featuredLevelsHeader.SetActive(true);

          LoadFeaturedItems();
          InitFeaturedButtonItems();
          SetFeaturedToggleEvents();
        }

        private void LoadTopItems()
        {
          // Sizes the array from the controller's list and then enumerates it again, so both reads
          // have to see the same list for the indexes to fit.
          _itemTopArray = new WorkshopItem[WorkshopContentController.GetWorkshopUGCList().Count];

          var i = 0;
          foreach (var item in WorkshopContentController.GetWorkshopUGCList())
          {
            _itemTopArray[i] = item;
            i++;
          }
        }

        private void LoadSubscribeItems()
        {
          _itemSubscribeArray = new WorkshopItem[WorkshopContentController.GetSubscribedWorkshopUGCList().Count];

          var i = 0;
          foreach (var item in WorkshopContentController.GetSubscribedWorkshopUGCList())
          {
            _itemSubscribeArray[i] = item;
            i++;
          }
        }

        private void LoadSuggestedItems()
        {
          _itemSuggestedArray = new WorkshopItem[WorkshopContentController.GetLatestWorkshopUGCList().Count];

          var i = 0;
          foreach (var item in WorkshopContentController.GetLatestWorkshopUGCList())
          {
            _itemSuggestedArray[i] = item;
            i++;
          }
        }

        private void LoadFeaturedItems()
        {
          _itemFeaturedArray = new WorkshopItem[WorkshopContentController.GetFeaturedItemList().Count];

          // Logs the featured count and each item's published file id to the Unity console.
          Debug.Log("_______itemFeaturedArray.length = " + _itemFeaturedArray.Length);

          var i = 0;
          foreach (var item in WorkshopContentController.GetFeaturedItemList())
          {
            _itemFeaturedArray[i] = item;
            Debug.Log("_______FFF=" + item.publishedFileId.m_PublishedFileId.ToString());
            i++;
          }
        }

        /// <summary>
        /// index is a fresh copy on each pass; capturing i itself would give every handler the
        /// single shared loop variable. The handler reads _itemsTop[index] when it is clicked, so
        /// it refers to whatever row holds that slot at that time.
        /// </summary>
        private void SetTopToggleEvents()
        {
          for(int i = 0; i < _itemsTop.Count; i++)
          {
            var index = i;

            if (_itemsTop[i] != null)
            {
              // A handler is added only to an empty onClick, so rebuilding the same rows does not
              // stack handlers; ResetToggles clears these for the top list.
              if (_itemsTop[i].mainButton.onClick.Count == 0)
              {
                EventDelegate.Add(_itemsTop[i].mainButton.onClick, () =>
                {
                  ItemAction(_itemsTop[index]);
                });

              }
            }
          }
        }

        private void SetSubscribeToggleEvents()
        {
          for(int i = 0; i < _itemsSubscribed.Count; i++)
          {
            var index = i;

            if (_itemsSubscribed[i].mainButton.onClick.Count == 0)
            {
              EventDelegate.Add(_itemsSubscribed[i].mainButton.onClick, () =>
              {
                ItemAction(_itemsSubscribed[index]);
              });
            }
          }
        }

        private void SetSuggestedToggleEvents()
        {
          for(int i = 0; i < _itemsSuggested.Count; i++)
          {
            var index = i;

            if (_itemsSuggested[i].mainButton.onClick.Count == 0)
            {
              EventDelegate.Add(_itemsSuggested[i].mainButton.onClick, () =>
              {
                ItemAction(_itemsSuggested[index]);
              });
            }
          }
        }

        private void SetFeaturedToggleEvents()
        {
          for(int i = 0; i < _itemsFeatured.Count; i++)
          {
            var index = i;

            if (_itemsFeatured[i].mainButton.onClick.Count == 0)
            {
              EventDelegate.Add(_itemsFeatured[i].mainButton.onClick, () =>
              {
                ItemAction(_itemsFeatured[index]);
              });
            }
          }
        }

        /// <summary>
        /// Clears the levels menu and the previous selection, turns off every other row's toggle,
        /// then either loads the clicked row or hides the play button and items menu, depending on
        /// the row's toggle value at this point. In both cases the row's id is saved as current and
        /// played level, and if saved data exists for that level its score and time are shown on
        /// the board.
        /// </summary>
        private void ItemAction( ButtonItem buttonItem)
        {
          App.View.Gui.BoardScrn.boardLevelsMenu.DeselectButtons();

          DeselectItem();
          DeactivateToggles(buttonItem);

          if(buttonItem.mainToggle.value)
          {
            LoadItem(buttonItem);
          }
          else
          {
            HidePlayBtn();
            App.View.Gui.BoardScrn.boardItemsMenu.Hide();

            App.View.Gui.BoardScrn.itemsContainer.SetActive(false);
          }

          int id = (int)buttonItem.workshopItem.publishedFileId.m_PublishedFileId;

          SaveGameController.Instance.GetSaveGameData().CurrentLevelNum = id;
          SaveGameController.Instance.GetSaveGameData().PlayedLevelNum = id;
          SaveGameController.Instance.Save();
          // FindLevelData returns null for a level with no stored result, in which case the
          // board's score and time are left as they are.
          SaveGameLevelData data = SaveGameController.Instance.GetSaveGameData().FindLevelData(id);
          if(data != null)
          {
            App.View.Gui.BoardScrn.UpdateScoreAndTime(data.Score, data.Time);
          }
        }

        /// <summary>
        /// Always deselects first, so the old toggle is turned off and its preview removed before
        /// the new row is marked.
        /// </summary>
        public void SetCurrentItem(ButtonItem item)
        {
          DeselectItem();
          SelectItem(item);
        }

        /// <summary>
        /// With no current item only the preview and description are cleared; a current item's
        /// toggle is turned off only when it has one.
        /// </summary>
        public void DeselectItem()
        {
          ClearPreview();

          if (currentItem != null)
          {
            if (currentItem.mainToggle != null)
            {
              currentItem.mainToggle.value = false;
            }
          }

          currentItem = null;
          _descriptionLabel.SetText(string.Empty);
        }

        /// <summary>
        /// A null item is ignored and leaves nothing selected. Otherwise the row is marked, its
        /// description shown upper-cased, and a preview chain queued: start the download, the
        /// IsPreviewLoaded step, then SetWebImage.
        /// </summary>
        private void SelectItem(ButtonItem item)
        {
          if (item != null)
          {
            isSelectedItem = true;
            item.mainToggle.value = true;
            currentItem = item;

            _descriptionLabel.SetText(string.Empty + item.workshopItem.description.ToUpper());

            // Steps of an earlier selection that are still queued stop waiting once ClearPreview has
            // reset _loadingPreview.
            taskManager.AddInstantTask(new TaskAction(LoadPreviewImage));
            taskManager.AddTask(new TaskFunction(IsPreviewLoaded));
            taskManager.AddInstantTask(new TaskAction(SetWebImage));
          }
        }

        /// <summary>
        /// Enables or disables clicking on the top, subscribed and suggested list buttons together;
        /// their visual state is left unchanged.
        /// </summary>
        public void ChangeHeaderCollidersState(bool state)
        {
            _topLevelsListButton.GetComponent<Collider>().enabled = state;
            _subscribedLevelsListButton.GetComponent<Collider>().enabled = state;
            _suggestedLevelsListButton.GetComponent<Collider>().enabled = state;
        }

        /// <summary>
        /// GetComponentsInChildren also returns the parent's own Transform, so the name comparison
        /// keeps the parent and destroys every descendant; descendants that share the parent's name
        /// are kept too. Clearing _loadingPreview here makes any preview steps still in the queue
        /// finish without touching objects that were just destroyed.
        /// </summary>
        public void ClearPreview()
        {
          if (_previewParent != null)
          {
            var arr = _previewParent.GetComponentsInChildren<Transform>();

            if(arr.Length > 0)
            {
              for (var i = 0; i < arr.Length; i++)
              {
                if (arr[i].name != _previewParent.name)
                {
                  GameObjectManager.GOManager.Destroy(arr[i].gameObject);
                }
              }
            }

          }

          if (_levelPreview != null)
          {
            GameObject.DestroyImmediate(_levelPreview);
            _levelPreview = null;
          }
          _loadingPreview = false;
        }

        /// <summary>
        /// Unlike SelectItem it does not set the row's toggle (ItemAction only calls this when the
        /// toggle is already on) and it adds a final step that moves focus to the board items menu
        /// after the preview is placed.
        /// </summary>
        private void LoadItem(ButtonItem item)
        {
          currentItem = item;
          _descriptionLabel.SetText(string.Empty + item.workshopItem.description.ToUpper());

          taskManager.AddInstantTask(new TaskAction(LoadPreviewImage));
          taskManager.AddTask(new TaskFunction(IsPreviewLoaded));
          taskManager.AddInstantTask(new TaskAction(SetWebImage));
          taskManager.AddInstantTask(new TaskAction(App.View.Gui.BoardScrn.SelectItemsMenu));
        }

        /// <summary>
        /// The loading flag is set when the download starts and cleared in SetWebImage and
        /// ClearPreview.
        /// </summary>
        private void LoadPreviewImage()
        {
          // With no current item nothing is downloaded and the flag stays false, so the queued
          // IsPreviewLoaded and SetWebImage steps pass straight through.
          if (currentItem != null)
          {
            WebImageLoader.Load(_previewParent, currentItem.workshopItem.itemPrewiewPath);
            _loadingPreview = true;
          }
        }

        /// <summary>
        /// Returns true at once when no download is pending; otherwise looks for an ImageLoader
        /// child under the preview parent and a WebImage under it, and reports done only once
        /// WebImage exists. The found objects are kept in fields for SetWebImage.
        /// </summary>
        private bool IsPreviewLoaded()
        {
          if (!_loadingPreview)
          {
            return true;
          }
          _levelPreview = GameObjectManager.GOManager.GetChildByName(_previewParent, "ImageLoader");
          _webImage = GameObjectManager.GOManager.GetChildByName(_levelPreview, "WebImage");

          return _webImage != null;
        }

        private void SetWebImage()
        {
          // Returns early when ClearPreview cancelled the download in between, since _levelPreview
          // and _webImage may then refer to destroyed objects.
          if (!_loadingPreview)
          {
            return;
          }
          // Puts the loaded image on the preview's layer so the same camera renders it, in front
          // through sorting order 10 and z -2, at half scale, and records the loader object in
          // _previewCleanList before clearing the flag.
          _levelPreview.layer = _previewParent.layer;
          _webImage.layer = _previewParent.layer;
          _webImage.GetComponent<tk2dSprite>().SortingOrder = 10;
          _previewCleanList.Add(_levelPreview);
          GameObjectManager.GOManager.SetScale(_webImage, new Vector3(0.5f, 0.5f, 0.5f));
          GameObjectManager.GOManager.SetZ(_webImage, -2, true);
          _loadingPreview = false;
        }
        #endregion

      /// <summary>
      /// Queues a workshop reload, the CheckLoadWorkshopUGC step, and then CheckWorkshopItems,
      /// which prunes and updates the rows already built.
      /// </summary>
      public void RefreshBoardWorkshop(ButtonItem buttonItem)
        {
          taskManager.AddInstantTask(new TaskAction(WorkshopContentController.LoadWorkshopUGC));
          taskManager.AddTask(new TaskFunction(WorkshopContentController.CheckLoadWorkshopUGC));
          taskManager.AddInstantTask(new TaskAction(CheckWorkshopItems));
        }

        /// <summary>
        /// For the subscribed, suggested and top lists, rows whose item the controller no longer
        /// reports in that list are destroyed and removed from it and from allButtonItems. Then
        /// every remaining row whose published file id matches a controller item takes that item's
        /// itemPath, and subscribed rows are renumbered.
        /// </summary>
        private void CheckWorkshopItems()
        {
          List<ButtonItem> itemsForDelete = new List<ButtonItem>();

          if(_itemsSubscribed != null)
          {
              foreach (var item in _itemsSubscribed)
              {
                if (WorkshopContentController.GetIfSubscribedItem(item.workshopItem) == false)
                {
                  itemsForDelete.Add(item);
                  DeleteFromSubscribeItem(item);
                }
              }

              // Removal is done after the scan because a List cannot change while foreach
              // enumerates it. itemsForDelete keeps growing across the three passes; List.Remove
              // of a row that a list does not hold returns false and changes nothing.
              foreach (var item in itemsForDelete)
              {
                _itemsSubscribed.Remove(item);
                allButtonItems.Remove(item);
              }
          }

          if(_itemsSuggested != null)
          {
              foreach (var item in _itemsSuggested)
              {
                if (WorkshopContentController.GetIfLatestItem(item.workshopItem) == false)
                {
                  itemsForDelete.Add(item);
                  DeleteFromSuggestedItem(item);
                }
              }

              foreach (var item in itemsForDelete)
              {
                _itemsSuggested.Remove(item);
                allButtonItems.Remove(item);
              }
          }

          if(_itemsTop != null)
          {
              foreach (var item in _itemsTop)
              {
                if (WorkshopContentController.GetIfTopItem(item.workshopItem) == false)
                {
                  itemsForDelete.Add(item);
                  DeleteFromTopItem(item);
                }
              }

              foreach (var item in itemsForDelete)
              {
                _itemsTop.Remove(item);
                allButtonItems.Remove(item);
              }
          }

          foreach (var item in WorkshopContentController.GetWorkshopUGCList())
          {
            foreach (var button in allButtonItems)
            {
              if (item.publishedFileId == button.workshopItem.publishedFileId && button.workshopItem.itemPath != item.itemPath)
              {
                button.workshopItem.itemPath = item.itemPath;
              }
            }
          }

          ReorganizeSubscribeList();
        }

        /// <summary>
        /// Only the GameObject is destroyed; CheckWorkshopItems removes the row from its lists
        /// afterwards. The two methods below do the same.
        /// </summary>
        private void DeleteFromSubscribeItem(ButtonItem item)
        {
          GameObjectManager.GOManager.Destroy(item.myGameObject);
        }

        private void DeleteFromSuggestedItem(ButtonItem item)
        {
          GameObjectManager.GOManager.Destroy(item.myGameObject);
        }

        private void DeleteFromTopItem(ButtonItem item)
        {
          GameObjectManager.GOManager.Destroy(item.myGameObject);
        }

        /// <summary>
        /// Copies the like and dislike toggle values and their collider enables onto every tracked
        /// row with the same publishedFileId, which can include item itself.
        /// </summary>
        public void RefreshVoteState(ButtonItem item)
        {
          foreach (var button in allButtonItems)
          {
            if (button.publishedFileId == item.publishedFileId)
            {
              button.likeToggle.value = item.likeToggle.value;
              button.dislikeToggle.value = item.dislikeToggle.value;

              button.likeToggle.GetComponent<Collider>().enabled = item.likeToggle.GetComponent<Collider>().enabled;
              button.dislikeToggle.GetComponent<Collider>().enabled = item.dislikeToggle.GetComponent<Collider>().enabled;
            }
          }
        }

        /// <summary>
        /// Renumbers by list position after removals: rows titled 1, 2 and 3 with the second
        /// removed become 1 and 2. Then the grid re-lays out the remaining rows.
        /// </summary>
        private void ReorganizeSubscribeList()
        {
          if (_itemsSubscribed != null)
          {
            for (var i = 0; i < _itemsSubscribed.Count; i++)
            {
              if (_itemsSubscribed[i] != null)
              {
                if (_itemsSubscribed[i].workshopItem != null)
                {
                  _itemsSubscribed[i].titleLabel.SetText(" " + (i + 1) + ". " + _itemsSubscribed[i].workshopItem.title);
                  _itemsSubscribed[i].titleLabel.SetText(_itemsSubscribed[i].titleLabel.GetText().ToUpper());
                }
              }
            }
          }

          _scrollGrid.repositionNow = true;
        }

        /// <summary>
        /// Unlike ClearMenu this destroys only subscribed rows, skipping null entries, and
        /// unregisters each from allButtonItems before emptying the list.
        /// </summary>
        private void ClearSubscribeList()
        {
          if (_itemsSubscribed != null)
          {
            foreach (var item in _itemsSubscribed)
            {
              allButtonItems.Remove(item);
              if (item != null)
              {
                GameObjectManager.GOManager.Destroy(item.myGameObject);
              }
            }
            _itemsSubscribed.Clear();
          }
        }

        /// <summary>
        /// Same as ClearSubscribeList for the top list.
        /// </summary>
        private void ClearTopList()
        {
          if (_itemsTop != null)
          {
            foreach (var item in _itemsTop)
            {
                allButtonItems.Remove(item);
                GameObjectManager.GOManager.Destroy(item.myGameObject);
            }
            _itemsTop.Clear();
          }
        }

        /// <summary>
        /// Rows are matched by their toggle's GameObject name, so any row whose toggle has the same
        /// name as the clicked one keeps its value.
        /// </summary>
        private void DeactivateToggles(ButtonItem checkedToggle)
        {
            for (int i = 0; i < allButtonItems.Count; i++)
            {
                if (allButtonItems[i].mainToggle.name != checkedToggle.mainToggle.name)
                {
                    allButtonItems[i].mainToggle.value = false;
                }
            }
        }

        /// <summary>
        /// Replaces each tracked row's workshopItem with the controller's current object for the
        /// same published file id, then reports whether button's item is ready; button only gets
        /// the refreshed object if it is one of the tracked rows.
        /// </summary>
        public bool RefreshItemsState(ButtonItem button)
        {
          foreach (var ugcButton in allButtonItems)
          {
            foreach (var item in WorkshopContentController.GetWorkshopUGCList())
            {
              if(ugcButton.workshopItem.publishedFileId == item.publishedFileId)
              {
                ugcButton.workshopItem = item;
              }
            }
          }

          return button.workshopItem.IsReadyToUse();
        }

        /// <summary>
        /// Puts the panel back in its hidden state without animating: the flag is cleared, pending
        /// tween callbacks dropped, the selection and scroll reset, and ResetToBeginning snaps the
        /// tween to its start.
        /// </summary>
        private void ResetScrollPanel()
        {
          _isShowPanel = false;

          var pos = _boardPanel.GetComponent<TweenPosition>();
          if (pos.onFinished.Count > 0)
          {
              pos.onFinished.Clear();
          }
          DeselectItem();
          SetStartScrollPosition();

          pos.ResetToBeginning();
        }

        /// <summary>
        /// Clearing onClick lets a later SetTopToggleEvents, which only registers on an empty list,
        /// attach fresh handlers.
        /// </summary>
        private void ResetToggles()
        {
          if (_itemsTop != null)
          {
            for (int i = 0; i < _itemsTop.Count; i++)
            {
              if (_itemsTop[i] != null)
              {
                  _itemsTop[i].mainButton.onClick.Clear();
              }
            }
          }
        }

        /// <summary>
        /// ClearPreview runs first so preview steps still queued see the loading flag cleared; then
        /// the executor is stopped and its queue emptied.
        /// </summary>
        private void CancelTasks()
        {
          ClearPreview();
          taskManager.Stop();
          taskManager.Clean();
        }

        #region Events

        /// <summary>
        /// Always stops polling, hides the get-more and play buttons and destroys the tracked rows.
        /// The full reset below runs only while _isShowPanel is still true, which holds when
        /// TweenPanel's hide path calls this method.
        /// </summary>
        protected override void OnHide()
        {
          CancelTasks();

          FrameCreator.RemoveFixed(GetRawKeyboard);

          _getMoreButton.gameObject.SetActive(false);
          _playButton.gameObject.SetActive(false);

          //Destroy all button items

          foreach (var item in allButtonItems)
          {
            if(item.myGameObject != null)
            {
              GameObjectManager.GOManager.Destroy(item.myGameObject);
            }
          }



          if (_isShowPanel == true)
          {

            ResetScrollPanel();
            ResetToggles();

            ClearSubscribeList();
            ClearTopList();

            allButtonItems.Clear();

            if (_itemTopArray != null)
            {
              Array.Clear(_itemTopArray, 0, _itemTopArray.Length);
            }

            if (_itemSubscribeArray != null)
            {
              Array.Clear(_itemSubscribeArray, 0, _itemSubscribeArray.Length);
            }

            if (_itemsSubscribed != null)
            {
              _itemsSubscribed.Clear();
            }


            _isShowPanel = false;
          }
        }

        /// <summary>
        /// Tears the panel down no matter whether it is shown. Every grid child except the named
        /// headers and the loading label is destroyed, so rows not tracked in allButtonItems are
        /// removed as well, and then the same reset as OnHide follows.
        /// </summary>
        public void CleanBoardWorkshopMenu()
        {
          CancelTasks();

          FrameCreator.RemoveFixed(GetRawKeyboard);

          _getMoreButton.gameObject.SetActive(false);

          if(_scrollGrid.GetChildList().Count > 0)
          {
              foreach (var child in _scrollGrid.GetChildList())
              {
                  if(child.name != "0_Top10Header" && child.name != "1_SubscribedHeader"
                     && child.name != "0_SuggestedHeader" && child.name != "0_FeaturedHeader"
                     && child.name != "LoadingLabel")
                      GameObjectManager.GOManager.Destroy(child.gameObject);
              }


          }

          ResetScrollPanel();
          ResetToggles();

          ClearSubscribeList();
          ClearTopList();

          allButtonItems.Clear();

          if (_itemTopArray != null)
          {
              Array.Clear(_itemTopArray, 0, _itemTopArray.Length);
          }

          if (_itemSubscribeArray != null)
          {
              Array.Clear(_itemSubscribeArray, 0, _itemSubscribeArray.Length);
          }

          if (_itemsSubscribed != null)
          {
              _itemsSubscribed.Clear();
          }

          _isShowPanel = false;
        }

        public bool IsShowPanel()
        {
            // TweenPanel flips this to true on show; OnHide and CleanBoardWorkshopMenu reset it to
            // false.
            return _isShowPanel;
        }

        public void ShowPlayBtn()
        {
            // Nothing in this class calls it; InitButtons and OnHide hide the play button again.
            _playButton.gameObject.SetActive(true);
        }

        public void HidePlayBtn()
        {
            _playButton.gameObject.SetActive(false);
        }
        #endregion
    }
}
