/*
 * Shows Steam Workshop levels in three tabs (top, subscribed and latest, labelled "suggested"). It
 * fills a title/description panel and a preview image for the chosen row, and starts the play,
 * edit or create flows. InitChilds finds the prefab's children by name and wires the button
 * handlers. Each time the screen is shown, OnShow clears the old rows and queues a sequence on
 * taskManager: fetch the UGC lists through WorkshopContentController, wait for them, then let
 * LoadMenu copy one list into an array and build a ButtonItem row per entry. The nested ButtonItem
 * class drives like, dislike and subscribe for one row. It queues its long steps on this screen's
 * executor through Gui.WorkshopMainScrn, so one queue orders preview loads, subscriptions and
 * level starts.
 */
using App.View.Screens;
using System;
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using App.Core.ImageManager;
using Steamworks;
using Assets.Scripts.Workshop;
using Assets.Scripts.View.Menu;
using Assets.Scripts.Controllers.Engine.SteamWorkshop;
using Assets.Scripts.Controllers.Game.SaveGame;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.InputButton;
using Assets.Scripts.Npc;
using Assets.Scripts.Controllers.Engine;
using Assets.Scripts.Core.TaskManager;
using Assets.Scripts.Controllers.Audio;

namespace App.View.Interface
{
	public class WorkshopMainScreen : ScreenComponent
	{
		#region LevelList
		/// <summary>
		/// Single queue for every multi-step flow on this screen. ButtonItem rows also append to it
		/// through Gui.WorkshopMainScrn, so CancelTasks drops their pending steps as well.
		/// TaskFunction steps are used as waits that the queue polls until they return true.
		/// </summary>
		private TaskExecutor taskManager = new TaskExecutor();

		/// <summary>
		/// Every row currently built, whichever list it came from. DeactivateToggles and
		/// RefreshVoteState scan it, and CheckWorkshopItems and RefreshItemsState use it to refresh
		/// data. The Clear* methods and CheckWorkshopItems remove entries from it.
		/// </summary>
		private List<ButtonItem> allButtonItems = new List<ButtonItem>();

		/// <summary>
		/// Tab currently shown. SetListButtonsColliders and ClearMenu read it, and it starts at the
		/// same value LoadMenu uses by default.
		/// </summary>
		private BoardWorkshopMenu.LevelsListType _activeList = BoardWorkshopMenu.LevelsListType.SuggestedLevels;
        #endregion

        /// <summary>
        /// Animators for the on-screen input hints. PlayCurrentInputSignAnimation replays them with
        /// the clips InputButtonSignController returns.
        /// </summary>
        tk2dSpriteAnimator infoSignSelectAnimation;
        tk2dSpriteAnimator infoSignBackAnimation;
        tk2dSpriteAnimator infoSignChangeAnimation;

		private UIPanel _mainScreenPanel = null;
		private GameObject _itemsContainer = null;
		private List<ButtonItem> _itemsTop = null;
		private List<ButtonItem> _itemsSubscribed = null;
		private List<ButtonItem> _itemsSuggested = null;
		private NGUITextLabel _authorLabel = null;
		private UIGrid _scrollGrid = null;
		private NGUITextLabel _descriptionLabel = null;
		/// <summary>
		/// Public because ButtonItem.SubscribeItem re-enables this collider at the end of an
		/// edit-after-subscribe sequence.
		/// </summary>
		public UIButton _editButton = null;
		public UIButton _createButton = null;
		public UIButton _playButton = null;

		private UIButton _upScrollButton = null;
		private UIButton _downScrollButton = null;
		private UIScrollBar _scrollBar = null;
		private UIScrollView _scrollView = null;

		private GameObject _previewParent = null;
		private GameObject _levelPreview = null;
		private GameObject _webImage = null;

		/// <summary>
		/// Snapshots of the controller's lists. Load*Items allocates them again, sized to the list,
		/// each time a tab is loaded, and the Init*ButtonItems methods read them to build rows.
		/// </summary>
		private WorkshopItem[] _itemTopArray;
		private WorkshopItem[] _itemSubscribeArray;
		private WorkshopItem[] _itemSuggestedArray;

		/// <summary>
		/// Row that play, edit and the preview loader act on. When it is null, TryPlay and TryEdit
		/// do nothing.
		/// </summary>
		private ButtonItem _currentItem;

		private WorkshopScreenMenu menu = new WorkshopScreenMenu();

		private UIButton _topLevelsListButton;
		private UIButton _subscribedLevelsListButton;
		private UIButton _suggestedLevelsListButton;

		private GameObject _topLevelsHeader;
		private GameObject _subscribedLevelsHeader;
		private GameObject _suggestedLevelsHeader;

		private GameObject _loadingHeader;

		private int currentTopItemIndex = 0;
		private int currentSubscribedItemIndex = 0;
		private int currentSuggestedItemIndex = 0;

		private bool selectedTopItems = false;
		private bool selectedSubscribedItems = false;
		private bool selectedSuggestedItems = false;

		/// <summary>
		/// Set true by the last step that OnShow queues. It goes back to false on hide and when a
		/// create, edit or play flow starts.
		/// </summary>
		public bool completeLoad = false;
		private bool isSelectedItem = false;

		/// <summary>
		/// True from the moment LoadPreviewImage starts a download until SetWebImage has laid the
		/// image out. ClearPreview resets it, which makes the preview steps still in the queue pass
		/// without effect.
		/// </summary>
		private bool _loadingPreview = false;

		public WorkshopMainScreen()
			: base(string.Empty, 200)
		{

		}

		public override void PreInit()
		{
			SetBundlPrefab("screen", "WorkshopMainScreen");
		}

		/// <summary>
		/// InitMainPanel must run first, because every later Init* looks up its children under
		/// _mainScreenPanel. InitScrollView must also come before InitListHeaders, which searches
		/// _scrollGrid and _scrollView.
		/// </summary>
		protected override void InitChilds()
		{
			InitMainPanel();
			InitListButtons();
			InitDescription();
			InitEditButton();
			InitPlayButton();
			InitCreateButton();
			InitPreview();
			InitScrollView();
			InitScrollBarButtons();
			InitListHeaders();

			// The main header is two levels deep: the "MainHeader" object holds a "Label" child
			// that receives the text.
			GameObject label = GOManager.GetChildByName(_mainScreenPanel.gameObject, "MainHeader");
			label = GOManager.GetChildByName(label.gameObject, "Label");
			NGUITextLabel mainHeader = new NGUITextLabel(label);
			mainHeader.SetText(Lang.Transl("workshop").ToUpper());

            // Each hint sign has a "UObjSign" animator that shows the button and a "Title" text
            // mesh. The text meshes need Commit to rebuild after their text changes.
            GameObject infoSigns = GOManager.GetChildByName(_mainScreenPanel.gameObject, "InfoSigns");
            GameObject infoSignSelect = GOManager.GetChildByName(infoSigns, "InfoSignSelect");

            infoSignSelectAnimation = GOManager.GetChildByName(infoSignSelect, "UObjSign").GetComponent<tk2dSpriteAnimator>();
            infoSignSelectAnimation.Play(InputButtonSignController.Instance.GetAdvanceButton());
            infoSignSelectAnimation.gameObject.SetActive(true);

            tk2dTextMesh playLabel = GOManager.GetChildByName(infoSignSelect, "Title").GetComponent<tk2dTextMesh>();
            playLabel.text = Lang.Transl("select").ToUpper();
            playLabel.Commit();

            GameObject infoSignBack = GOManager.GetChildByName(infoSigns, "InfoSignBack");
            infoSignBackAnimation = GOManager.GetChildByName(infoSignBack, "UObjSign").GetComponent<tk2dSpriteAnimator>();
            infoSignBackAnimation.Play(InputButtonSignController.Instance.GetBackButton());

            tk2dTextMesh backLabel = GOManager.GetChildByName(infoSignBack, "Title").GetComponent<tk2dTextMesh>();
            backLabel.text = Lang.Transl("back").ToUpper();
            backLabel.Commit();

			menu.Init(59);
		}

		private void InitMainPanel()
		{
			// _clip comes from ScreenComponent. The panel is found under its "Camera" child by the
			// prefab's exact object name.
			GameObject camera = GOManager.GetChildByName(_clip, "Camera");
			_mainScreenPanel = GOManager.GetChildByName(camera, "WorkshopMainScreen(new)").GetComponent<UIPanel>();
		}

		#region TextLabels/BoardLabel
		/// <summary>
		/// Finds the two value labels that DeselectItem, SelectItem and LoadItem later write to,
		/// and sets the two static captions beside them.
		/// </summary>
		private void InitDescription()
		{
			GameObject label = GOManager.GetChildByName(_mainScreenPanel.gameObject, "DescriptionPanel");

			_authorLabel = new NGUITextLabel(GOManager.GetChildByName(label, "AuthorText"));
			_descriptionLabel = new NGUITextLabel(GOManager.GetChildByName(label, "DescriptionText"));

			GameObject parentToUpper = GOManager.GetChildByName(label.gameObject, "AuthorLabel");
			NGUITextLabel title = new NGUITextLabel(parentToUpper);
			title.SetText(Lang.Transl("title").ToUpper() + ": ");

			GameObject description = GOManager.GetChildByName(label.gameObject, "DescriptionLabel");
			NGUITextLabel descr = new NGUITextLabel(description);
			descr.SetText(Lang.Transl("description").ToUpper() + ": ");
		}
		#endregion

		#region ButtonsSetUp

		private void InitCreateButton()
		{
			_createButton = GOManager.GetChildByName(_mainScreenPanel.gameObject, "CreateButton").GetComponent<UIButton>();

			NGUITextLabel nigL = new NGUITextLabel(GOManager.GetChildByName(_createButton.gameObject, "Label"));
			nigL.SetText(Lang.Transl("create").ToUpper());

			#region Add Event Listener
			// The count check keeps a second InitChilds from adding a duplicate handler. A button
			// that already holds any handler gets none from here.
			if (_createButton.onClick.Count == 0)
			{
				EventDelegate.Add(_createButton.onClick, TryCreate);
			}
			#endregion
		}

		private void InitEditButton()
		{
			_editButton = GOManager.GetChildByName(_mainScreenPanel.gameObject, "EditButton").GetComponent<UIButton>();

			NGUITextLabel nigL = new NGUITextLabel(GOManager.GetChildByName(_editButton.gameObject, "Label"));
			nigL.SetText(Lang.Transl("edit").ToUpper());

			#region Add Event Listener
			if (_editButton.onClick.Count == 0)
			{
				EventDelegate.Add(_editButton.onClick, TryEdit);
			}
			#endregion
		}

		private void InitPlayButton()
		{
			_playButton = GOManager.GetChildByName(_mainScreenPanel.gameObject, "PlayButton").GetComponent<UIButton>();

			NGUITextLabel nigL = new NGUITextLabel(GOManager.GetChildByName(_playButton.gameObject, "Label"));
			nigL.SetText(Lang.Transl("play").ToUpper());

			#region Add Event Listener
			if (_playButton.onClick.Count == 0)
			{
				EventDelegate.Add(_playButton.onClick, TryPlay);
			}
			#endregion
		}

		/// <summary>
		/// Each tab button rebuilds the list through LoadMenu with its own list type. Once a list
		/// is loaded, SetListButtonsColliders keeps the active tab's button from being clicked
		/// again.
		/// </summary>
		private void InitListButtons()
		{
			GameObject top10ListButton = GOManager.GetChildByName(_mainScreenPanel.gameObject, "Top10ListButton");
			_topLevelsListButton = top10ListButton.GetComponent<UIButton>();

			NGUITextLabel topBL = new NGUITextLabel(GOManager.GetChildByName(_topLevelsListButton.gameObject, "Label"));
			topBL.SetText(Lang.Transl("top").ToUpper());

			#region TopLevels
			if (_topLevelsListButton.onClick.Count == 0)
			{
				EventDelegate.Add(_topLevelsListButton.onClick, delegate
				{
					LoadMenu(BoardWorkshopMenu.LevelsListType.TopLevels);
				});
			}
			#endregion


			GameObject subscribedLevelsListButton = GOManager.GetChildByName(_mainScreenPanel.gameObject, "SubscribedListButton");
			_subscribedLevelsListButton = subscribedLevelsListButton.GetComponent<UIButton>();

			NGUITextLabel subscribedL = new NGUITextLabel(GOManager.GetChildByName(_subscribedLevelsListButton.gameObject, "Label"));
			subscribedL.SetText(Lang.Transl("subscribed").ToUpper());

			#region SubscribedLevels
			if (_subscribedLevelsListButton.onClick.Count == 0)
			{
				EventDelegate.Add(_subscribedLevelsListButton.onClick, delegate
				{
					LoadMenu(BoardWorkshopMenu.LevelsListType.SubscribedLevels);
				});
			}
			#endregion

			GameObject suggestedLevelsListButton = GOManager.GetChildByName(_mainScreenPanel.gameObject, "SuggestedListButton");
			_suggestedLevelsListButton = suggestedLevelsListButton.GetComponent<UIButton>();

			NGUITextLabel suggestedL = new NGUITextLabel(GOManager.GetChildByName(_suggestedLevelsListButton.gameObject, "Label"));
			suggestedL.SetText(Lang.Transl("suggested").ToUpper());

			#region SuggestedLevels
			if(_suggestedLevelsListButton.onClick.Count == 0)
			{
				EventDelegate.Add(_suggestedLevelsListButton.onClick, delegate
				{
					LoadMenu(BoardWorkshopMenu.LevelsListType.SuggestedLevels);
				});
			}
			#endregion
		}

		/// <summary>
		/// The arrows shift the scroll bar's normalized value: the up arrow by -0.1 and the down
		/// arrow by +0.1. This takes about ten clicks to cross the whole range.
		/// </summary>
		private void InitScrollBarButtons()
		{
			GameObject objectPanel = GOManager.GetChildByName(_mainScreenPanel.gameObject, "ObjectPanel");
			objectPanel = GOManager.GetChildByName(objectPanel, "Background");
			objectPanel = GOManager.GetChildByName(objectPanel, "Scroll Bar");
			_scrollBar = objectPanel.GetComponent<UIScrollBar>();
			_upScrollButton = GOManager.GetChildByName(objectPanel, "UpArrow").GetComponent<UIButton>();
			_downScrollButton = GOManager.GetChildByName(objectPanel, "DownArrow").GetComponent<UIButton>();

			EventDelegate.Add(_upScrollButton.onClick, delegate
			{
				TryScroll(false);
			});

			EventDelegate.Add(_downScrollButton.onClick, delegate
			{
				TryScroll(true);
			});
		}
		#endregion

		/// <summary>
		/// _previewParent is the object that WebImageLoader.Load fills. IsPreviewLoaded and
		/// SetWebImage look for the loader's children under it.
		/// </summary>
		private void InitPreview()
		{
			GameObject preview = GOManager.GetChildByName(_mainScreenPanel.gameObject, "LevelPreview");
			_previewParent = GOManager.GetChildByName(preview, "PreviewTexture");

			GameObject parentSorting = GOManager.GetChildByName(preview.gameObject, "Label");
			NGUITextLabel lvlPreview = new NGUITextLabel(parentSorting);
			lvlPreview.SetText(Lang.Transl("preview").ToUpper());
		}

		#region ScrollView
		/// <summary>
		/// The grid starts inactive. LoadMenu activates it only after it has filled the grid with
		/// rows.
		/// </summary>
		private void InitScrollView()
		{
			GameObject objectPanel = GOManager.GetChildByName(_mainScreenPanel.gameObject, "ObjectPanel");
			objectPanel = GOManager.GetChildByName(objectPanel, "Background");
			objectPanel = GOManager.GetChildByName(objectPanel, "Scroll View");
			_scrollView = objectPanel.GetComponent<UIScrollView>();

			GameObject scroll = GOManager.GetChildByName(objectPanel, "Grid");
			_scrollGrid = scroll.GetComponent<UIGrid>();
			_itemsContainer = scroll;

			GOManager.SetActive(_itemsContainer, false);
		}
		#endregion

		/// <summary>
		/// OnShow and OnHide recognise these headers among the grid children only by these exact
		/// names, so a renamed header in the prefab would be destroyed along with the rows.
		/// </summary>
		private void InitListHeaders()
		{
			_topLevelsHeader = GOManager.GetChildByName(_scrollGrid.gameObject, "0_Top10Header");
			NGUITextLabel tbL = new NGUITextLabel(GOManager.GetChildByName(_topLevelsHeader.gameObject, "Label"));
			tbL.SetText(Lang.Transl("top").ToUpper());

			_subscribedLevelsHeader = GOManager.GetChildByName(_scrollGrid.gameObject, "1_SubscribedHeader");
			NGUITextLabel sbL = new NGUITextLabel(GOManager.GetChildByName(_subscribedLevelsHeader.gameObject, "Label"));
			sbL.SetText(Lang.Transl("subscribed").ToUpper());

			_suggestedLevelsHeader = GOManager.GetChildByName(_scrollGrid.gameObject, "0_SuggestedHeader");
			NGUITextLabel slbL = new NGUITextLabel(GOManager.GetChildByName(_suggestedLevelsHeader.gameObject, "Label"));
			slbL.SetText(Lang.Transl("suggested").ToUpper());

			// The loading label sits under the scroll view rather than the grid, so the grid
			// cleanup passes in OnShow never touch it.
			_loadingHeader = GOManager.GetChildByName(_scrollView.gameObject, "LoadingLabel");
			NGUITextLabel slLbL = new NGUITextLabel(_loadingHeader);
			slLbL.SetText(Lang.Transl("loading").ToUpper());
		}

		private void ShowHideLoadingLabel(bool state)
		{
			_loadingHeader.SetActive(state);
		}

		/// <summary>
		/// Copies the vote toggles and their collider states from the clicked row onto every row in
		/// allButtonItems with the same publishedFileId, including the clicked row itself.
		/// </summary>
		public void RefreshVoteState(ButtonItem item)
		{
			foreach (ButtonItem checkedItem in allButtonItems)
			{
				if (checkedItem.publishedFileId == item.publishedFileId)
				{
					checkedItem.likeToggle.value = item.likeToggle.value;
					checkedItem.dislikeToggle.value = item.dislikeToggle.value;
					checkedItem.likeToggle.GetComponent<Collider>().enabled = item.likeToggle.GetComponent<Collider>().enabled;
					checkedItem.dislikeToggle.GetComponent<Collider>().enabled = item.dislikeToggle.GetComponent<Collider>().enabled;
				}
			}
		}

		/// <summary>
		/// Builds one row per usable entry in _itemTopArray. An entry is skipped when it is null or
		/// its title or preview path is empty. The row is named from its array index, but the shown
		/// number counts only the rows kept. Example: if the second of four entries has an empty
		/// title, the rows come from array slots 0, 2 and 3 and read " 1. ", " 2. ", " 3. ".
		/// </summary>
		private void InitTopButtonItems()
		{
			int count = _itemTopArray.Length;
			_itemsTop = new List<ButtonItem>();
			for (int i = 0; i < count; i++)
			{
				// Top entries also need a preview path, because selecting a row hands
				// itemPrewiewPath to the web image loader.
				if(_itemTopArray[i] == null || _itemTopArray[i].title == string.Empty || _itemTopArray[i].itemPrewiewPath == string.Empty)
				{
					continue;
				}

				// A firstIndex of 0 makes ButtonItem name this row "0_Top10HeaderItem" followed by
				// i. Example: i = 2 gives "0_Top10HeaderItem2".
				ButtonItem orderItem = new ButtonItem(_itemTopArray[i], _scrollGrid, i + 1, 0);
				_itemsTop.Add(orderItem);
				orderItem.InitChild();

				allButtonItems.Add(orderItem);
			}

			int checkItem = 1;
			for(int i = 0; i < _itemsTop.Count; i++)
			{
				if(_itemsTop[i] == null || _itemsTop[i].workshopItem == null)
				{
					continue;
				}
				_itemsTop[i].titleLabel.SetText(" " + checkItem + ". " + _itemsTop[i].workshopItem.title);
				// The whole label, number included, is upper-cased after it is set, so " 1. my
				// level" becomes " 1. MY LEVEL".
				_itemsTop[i].titleLabel.SetText(_itemsTop[i].titleLabel.GetText().ToUpper());

				checkItem += 1;
			}
		}

		/// <summary>
		/// The loop bound is read from the controller's subscribed list again instead of from the
		/// array. The two are the same length right after LoadSubscribeItems has filled the array
		/// from that list.
		/// </summary>
		private void InitSubscribedButtonItems()
		{
			int count = WorkshopContentController.GetSubscribedWorkshopUGCList().Count;
			_itemsSubscribed = new List<ButtonItem>();
			for (int i = 0; i < count; i++)
			{
				if(_itemSubscribeArray[i] == null || _itemSubscribeArray[i].title == string.Empty)
				{
					continue;
				}

				// A firstIndex of 1 with index i + 2 names the row "1_SubscribeItem" followed by
				// the index while the index is below 10. Example: i = 8 gives index 10, and
				// ButtonItem turns that into "2_SubscribeItem10".
				ButtonItem orderItem = new ButtonItem(_itemSubscribeArray[i], _scrollGrid, i + 2, 1);
				_itemsSubscribed.Add(orderItem);
				orderItem.InitChild();

				allButtonItems.Add(orderItem);
			}

			int checkItem = 0;
			for(int i = 0; i < _itemsSubscribed.Count; i++)
			{
				if(_itemsSubscribed[i] == null || _itemsSubscribed[i] == null)
				{
					continue;
				}
				string localLabel = string.Empty;
				// Local copies get a "[local] " prefix, which the upper-casing that follows turns
				// into "[LOCAL] ".
				if (_itemsSubscribed[i].workshopItem.isLocal)
				{
					localLabel = "[local] ";
				}
				_itemsSubscribed[i].titleLabel.SetText(" " + (checkItem + 1) + ". " + localLabel + _itemsSubscribed[i].workshopItem.title);
				_itemsSubscribed[i].titleLabel.SetText(_itemsSubscribed[i].titleLabel.GetText().ToUpper());

				checkItem++;
			}
		}

		/// <summary>
		/// Works like InitSubscribedButtonItems, but it also drops local items from the latest list
		/// and adds no prefix.
		/// </summary>
		private void InitSuggestedButtonItems()
		{
			_itemsSuggested = new List<ButtonItem>();
			int count = WorkshopContentController.GetLatestWorkshopUGCList().Count;
			for (int i = 0; i < count; i++)
			{
				if(_itemSuggestedArray[i] == null || _itemSuggestedArray[i].isLocal || _itemSuggestedArray[i].title == string.Empty)
				{
					continue;
				}

				ButtonItem orderItem = new ButtonItem(_itemSuggestedArray[i], _scrollGrid, i + 2, 1);
				_itemsSuggested.Add(orderItem);
				orderItem.InitChild();

				allButtonItems.Add(orderItem);
			}

			int checkItem = 0;
			for (int i = 0; i < _itemsSuggested.Count; i++)
			{
				if(_itemsSuggested[i] == null || _itemsSuggested[i] == null)
				{
					continue;
				}

				_itemsSuggested[i].titleLabel.SetText(" " + (checkItem + 1) + ". " + _itemsSuggested[i].workshopItem.title);
				_itemsSuggested[i].titleLabel.SetText(_itemsSuggested[i].titleLabel.GetText().ToUpper());

				checkItem++;
			}
		}

		/// <summary>
		/// Moves the bar only when UIScrollView reports that the content is taller than the view.
		/// With a list that fits, the arrows do nothing.
		/// </summary>
		private void TryScroll(bool down = true)
		{
			if (down)
			{
				if (_scrollView.shouldMoveVertically)
				{
					_scrollBar.value += 0.1f;
				}
			}
			else
			{
				if (_scrollView.shouldMoveVertically)
				{
					_scrollBar.value -= 0.1f;
				}
			}
		}

		/// <summary>
		/// index copies i so that each closure captures its own row. Rows whose button already has
		/// a click handler are left as they are, so running this again adds no duplicates.
		/// </summary>
		private void SetTopToggleEvents()
		{
			for(int i = 0; i < _itemsTop.Count; i++)
			{
				int index = i;
				if(_itemsTop[i] != null && _itemsTop[i].mainButton.onClick.Count == 0)
				{
					EventDelegate.Add(_itemsTop[i].mainButton.onClick, delegate
					{
						ItemAction(_itemsTop[index]);
					});
				}
			}
		}

		private void SetSubscribeToggleEvents()
		{
			for(int i = 0; i < _itemsSubscribed.Count; i++)
			{
				int index = i;
				if (_itemsSubscribed[i] != null && _itemsSubscribed[i].mainButton.onClick.Count == 0)
				{
					EventDelegate.Add(_itemsSubscribed[i].mainButton.onClick, delegate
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
				int index = i;
				if(_itemsSuggested[i].mainButton.onClick.Count == 0)
				{
					EventDelegate.Add(_itemsSuggested[i].mainButton.onClick, delegate
					{
						ItemAction(_itemsSuggested[index]);
					});
				}
			}
		}

        /// <summary>
        /// Обработка нажатия итемов из списка
        /// </summary>
        /// <param name="buttonItem">Нажатый итем списка</param>
		private void ItemAction(ButtonItem buttonItem)
		{
			// Deselecting first destroys the old preview and clears the labels, and
			// DeactivateToggles then turns every other row off. Only a row whose toggle still
			// reads on after this gets its details and preview loaded, so a click that leaves the
			// row's toggle off ends with nothing selected.
			DeselectItem();
			DeactivateToggles(buttonItem);
			if (buttonItem.mainToggle.value)
			{
				LoadItem(buttonItem);
			}
		}

		/// <summary>
		/// ClearPreview runs first, so steps still queued from the previous selection stop waiting
		/// and skip their layout step.
		/// </summary>
		private void DeselectItem()
		{
			ClearPreview();
			if(_currentItem != null)
			{
				_currentItem.mainToggle.value = false;
			}
			_currentItem = null;
			_authorLabel.SetText(string.Empty);
			_descriptionLabel.SetText(string.Empty);
		}

		private void SelectItem(ButtonItem item)
		{
			// This path comes from a like or dislike click rather than the row's own toggle, so
			// the toggle is forced on here. LoadItem does not do this.
			if (item != null)
			{
				item.mainToggle.value = true;
				_currentItem = item;
				// The author label shows the item's title, matching the "title:" caption that
				// InitDescription sets beside it.
				_authorLabel.SetText(item.workshopItem.title.ToUpper());
				_descriptionLabel.SetText(string.Empty + item.workshopItem.description.ToUpper());

				// Selecting a row queues three steps on the shared executor: start the download,
				// wait until the loader has created the "WebImage" child, then lay it out. Steps
				// of an earlier selection that are still queued stop waiting once ClearPreview has
				// reset _loadingPreview.
				taskManager.AddInstantTask(new TaskAction(LoadPreviewImage));
				taskManager.AddTask(new TaskFunction(IsPreviewLoaded));
				taskManager.AddInstantTask(new TaskAction(SetWebImage));
			}
		}

		/// <summary>
		/// SubscribeItem turns the tab buttons off at the start of a subscribe or unsubscribe
		/// sequence and back on at its end, so the list cannot be rebuilt while the sequence runs.
		/// </summary>
		public void ChangeHeaderCollidersState(bool state)
		{
			_topLevelsListButton.GetComponent<Collider>().enabled = state;
			_subscribedLevelsListButton.GetComponent<Collider>().enabled = state;
			_suggestedLevelsListButton.GetComponent<Collider>().enabled = state;
		}

		/// <summary>
		/// DestroyImmediate removes the old "ImageLoader" child at once, so the next
		/// IsPreviewLoaded lookup cannot find it and report a stale image as ready.
		/// </summary>
		private void ClearPreview()
		{
			if (_levelPreview != null)
			{
				GameObject.DestroyImmediate(_levelPreview);
				_levelPreview = null;
			}
			_loadingPreview = false;
		}

		/// <summary>
		/// Same steps as SelectItem, except the row's toggle is left as the click set it.
		/// </summary>
		private void LoadItem(ButtonItem item)
		{
			_currentItem = item;
			_authorLabel.SetText(item.workshopItem.title.ToUpper());
			_descriptionLabel.SetText(string.Empty + item.workshopItem.description.ToUpper());

			taskManager.AddInstantTask(new TaskAction(LoadPreviewImage));
			taskManager.AddTask(new TaskFunction(IsPreviewLoaded));
			taskManager.AddInstantTask(new TaskAction(SetWebImage));
		}

		private void LoadPreviewImage()
		{
			// With no current row, nothing is requested and _loadingPreview stays false. The
			// following wait and layout steps then pass straight through.
			if (_currentItem != null)
			{
				// IsPreviewLoaded then waits until a "WebImage" child shows up under the preview
				// parent.
				App.Core.ImageManager.WebImageLoader.Load(_previewParent, _currentItem.workshopItem.itemPrewiewPath);
				_loadingPreview = true;
			}
		}
		
		/// <summary>
		/// Used as a wait step. It returns true at once when no load is pending. Otherwise it looks
		/// up the loader's objects on every poll, and it stores them in _levelPreview and _webImage
		/// for SetWebImage.
		/// </summary>
		private bool IsPreviewLoaded()
		{
			if (!_loadingPreview)
			{
				return true;
			}
			_levelPreview = GOManager.GetChildByName(_previewParent, "ImageLoader");
			_webImage = GOManager.GetChildByName(_levelPreview, "WebImage");
			return _webImage != null;
		}

		private void SetWebImage()
		{
			// A selection change in between has already destroyed the objects found by
			// IsPreviewLoaded, so the layout is skipped.
			if (!_loadingPreview)
			{
				return;
			}
			// Устанавливаем слой картинки и ее родителя
			_levelPreview.layer = _previewParent.layer;
			_webImage.layer = _previewParent.layer;

			// Уменьшаем картинку вдвое
			GOManager.SetScale(_webImage, new Vector3(0.5f, 0.5f, 0.5f));

			// Выдвигаем картинку вперед
			GOManager.SetZ(_webImage, -2, true);

			// Clearing the flag marks the preview as finished, so a later ClearPreview only has
			// _levelPreview to destroy.
			_loadingPreview = false;
		}

		/// <summary>
		/// Rows are matched by the toggle's GameObject name rather than by reference. Any row whose
		/// name equals the clicked row's name is left untouched.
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

        protected override void DestructChilds()
        {
        }

        public override void OnCompleteShow()
        {
            base.OnCompleteShow();
			// Reached as a queued step at the end of OnShow's load sequence, after the list has
			// been built.
			menu.Show();
        }

		protected override void OnShow()
        {
			// Without an initialised Steam client the screen stays empty. No load is queued, and
			// completeLoad remains false.
			if (!SteamManager.Initialized)
			{
				return;
			}

			#region SetListButtonsColliders

			// All three tab buttons start disabled. LoadMenu later enables the two that are not
			// active through SetListButtonsColliders.
			_editButton.state = UIButtonColor.State.Normal;
			_createButton.state = UIButtonColor.State.Normal;
			_editButton.GetComponent<Collider>().enabled = true;
			_createButton.GetComponent<Collider>().enabled = true;
			_topLevelsListButton.GetComponent<Collider>().enabled = false;
			_topLevelsListButton.state = UIButtonColor.State.Disabled;
			_subscribedLevelsListButton.GetComponent<Collider>().enabled = false;
			_subscribedLevelsListButton.state = UIButtonColor.State.Disabled;
			_suggestedLevelsListButton.GetComponent<Collider>().enabled = false;
			_suggestedLevelsListButton.state = UIButtonColor.State.Disabled;
			#endregion
			#region ClearArray
			if (_itemTopArray != null && _itemTopArray.Length > 0)
			{
				Array.Clear(_itemTopArray, 0, _itemTopArray.Length);
			}
			if (_itemSubscribeArray != null && _itemSubscribeArray.Length > 0)
			{
				Array.Clear(_itemSubscribeArray, 0, _itemSubscribeArray.Length);
			}

			if (_itemSuggestedArray != null && _itemSuggestedArray.Length > 0)
			{
				Array.Clear(_itemSuggestedArray, 0, _itemSuggestedArray.Length);
			}
			#endregion
			#region ClearList
			allButtonItems.Clear();
			ClearSubscribeList();
			ClearTopList();
			ClearSuggestedList();

			// Every grid child other than the three headers is destroyed. The headers are only
			// hidden, and LoadMenu activates the needed one again.
			if(_scrollGrid.GetChildList().Count > 0)
			{
				foreach (Transform t in _scrollGrid.GetChildList())
				{
					if (t.name != "0_Top10Header" && t.name != "1_SubscribedHeader" && t.name != "0_SuggestedHeader")
					{
						GOManager.Destroy(t.gameObject);
					}
					else
					{
						if (t.name != "0_Top10Header" || t.name != "1_SubscribedHeader" || t.name != "0_SuggestedHeader")
						{
							t.gameObject.SetActive(false);
						}

					}
				}
			}
			#endregion

			_currentItem = null;
			_authorLabel.SetText(string.Empty);
			_descriptionLabel.SetText(string.Empty);
			// Queued order: show the loading label, start the fetch, wait until
			// CheckLoadWorkshopUGC returns true, hide the label, build the default (suggested)
			// list, hide the server shadow, run OnCompleteShow, wait until the shadow is gone,
			// then set completeLoad. Each step runs only after the one before it has finished.
			taskManager.AddInstantTask(new TaskAction(delegate
			{
				ShowHideLoadingLabel(true);
			}));
			taskManager.AddInstantTask(new TaskAction(WorkshopContentController.LoadWorkshopUGC));
			taskManager.AddTask(new TaskFunction(WorkshopContentController.CheckLoadWorkshopUGC));
			taskManager.AddInstantTask(new TaskAction(delegate
			{
				ShowHideLoadingLabel(false);
			}));
			taskManager.AddInstantTask(new TaskAction(delegate
			{
				LoadMenu();
			}));
			taskManager.AddInstantTask(new TaskAction(delegate
			{
				Gui.Shadow.HideServerShadow();
			}));
			taskManager.AddInstantTask(new TaskAction(OnCompleteShow));
			taskManager.AddTask(new TaskFunction(delegate
			{
				return !Gui.Shadow.IsShow();
			}));
			taskManager.AddInstantTask(new TaskAction(delegate
			{
				completeLoad = true;
			}));
        }

		/// <summary>
		/// The queue is kept while the server shadow is showing. A create, play or edit sequence
		/// that has already put up its shadow therefore keeps running even when OnHide calls this.
		/// </summary>
		public void CancelTasks()
		{
			if (!Gui.Shadow.IsShow())
			{
				taskManager.Stop();
				taskManager.Clean();
			}
		}

		/// <summary>
		/// Stops pending steps, subject to the shadow condition in CancelTasks, and hides the menu.
		/// It then empties the top and subscribed arrays and lists and destroys every grid child
		/// except the headers and LoadingLabel. Suggested rows therefore go with the grid cleanup.
		/// </summary>
		protected override void OnHide()
        {
			CancelTasks();
			menu.Hide();

			#region Clear
			//Clear arrays
			if (_itemTopArray != null && _itemTopArray.Length > 0)
			{
				Array.Clear(_itemTopArray, 0, _itemTopArray.Length);
			}
			if (_itemSubscribeArray != null && _itemSubscribeArray.Length > 0)
			{
				Array.Clear(_itemSubscribeArray, 0, _itemSubscribeArray.Length);
			}

			//Clear list
			allButtonItems.Clear();
			ClearSubscribeList();
			ClearTopList();

			if (_scrollGrid.GetChildList().Count > 0)
			{
				foreach (Transform t in _scrollGrid.GetChildList())
				{
					if (t.name != "0_Top10Header" && t.name != "1_SubscribedHeader" && t.name != "0_SuggestedHeader" && t.name != "LoadingLabel")
					{
						GOManager.Destroy(t.gameObject);
					}
				}
			}

			_currentItem = null;
			_authorLabel.SetText(string.Empty);
			_descriptionLabel.SetText(string.Empty);

			completeLoad = false;
			#endregion
        }

        #region MenuControl

        public void Continue()
        {

        }

        #endregion

        /// <summary>
        /// Returns without playing any clip when any of the three animators is null.
        /// </summary>
        public void PlayCurrentInputSignAnimation()
        {
            if (infoSignSelectAnimation == null || infoSignBackAnimation == null || infoSignChangeAnimation == null)
            {
                return;
            }

            infoSignSelectAnimation.Play(InputButtonSignController.Instance.GetAdvanceButton());
            infoSignBackAnimation.Play(InputButtonSignController.Instance.GetBackButton());
            infoSignChangeAnimation.Play(InputButtonSignController.Instance.GetHorizontalSelectorButton());
        }

        /// <summary>
        /// Hides all three list headers. LoadMenu calls this before activating the header of the
        /// tab it builds.
        /// </summary>
        private void ClearHeaders()
        {
            if (_topLevelsHeader != null)
            {
                _topLevelsHeader.SetActive(false);
            }
            if (_subscribedLevelsHeader != null)
            {
                _subscribedLevelsHeader.SetActive(false);
            }
            if (_suggestedLevelsHeader != null)
            {
                _suggestedLevelsHeader.SetActive(false);
            }
        }

		/// <summary>
		/// The active tab's button is shown Pressed with its collider off, so it cannot be clicked
		/// again. The other two are Normal and clickable.
		/// </summary>
		public void SetListButtonsColliders()
		{
			switch(_activeList)
			{
				case BoardWorkshopMenu.LevelsListType.SubscribedLevels:
				{
					_topLevelsListButton.GetComponent<Collider>().enabled = true;
					_topLevelsListButton.state = UIButtonColor.State.Normal;
					_subscribedLevelsListButton.GetComponent<Collider>().enabled = false;
					_subscribedLevelsListButton.state = UIButtonColor.State.Pressed;
					_suggestedLevelsListButton.GetComponent<Collider>().enabled = true;
					_suggestedLevelsListButton.state = UIButtonColor.State.Normal;
				}
				break;
				case BoardWorkshopMenu.LevelsListType.TopLevels:
				{
					_topLevelsListButton.GetComponent<Collider>().enabled = false;
					_topLevelsListButton.state = UIButtonColor.State.Pressed;
					_subscribedLevelsListButton.GetComponent<Collider>().enabled = true;
					_subscribedLevelsListButton.state = UIButtonColor.State.Normal;
					_suggestedLevelsListButton.GetComponent<Collider>().enabled = true;
					_suggestedLevelsListButton.state = UIButtonColor.State.Normal;
				}
				break;
				case BoardWorkshopMenu.LevelsListType.SuggestedLevels:
				{
					_topLevelsListButton.GetComponent<Collider>().enabled = true;
					_topLevelsListButton.state = UIButtonColor.State.Normal;
					_subscribedLevelsListButton.GetComponent<Collider>().enabled = true;
					_subscribedLevelsListButton.state = UIButtonColor.State.Normal;
					_suggestedLevelsListButton.GetComponent<Collider>().enabled = false;
					_suggestedLevelsListButton.state = UIButtonColor.State.Pressed;
				}
				break;
			}
		}

		/// <summary>
		/// Destroys the GameObject of every row in allButtonItems, whichever list it came from. It
		/// then empties only the array and row list of the tab in _activeList. LoadMenu calls this
		/// before it updates _activeList, so the tab being cleared is the one that was shown
		/// before.
		/// </summary>
		private void ClearMenu()
		{
			foreach (ButtonItem button in allButtonItems)
			{
				GOManager.Destroy(button.myGameObject);
			}
			allButtonItems.Clear();

			switch (_activeList)
			{
				case BoardWorkshopMenu.LevelsListType.TopLevels: ClearTopListLevels(); break;
				case BoardWorkshopMenu.LevelsListType.SubscribedLevels: ClearSubscribedListLevels(); break;
				case BoardWorkshopMenu.LevelsListType.SuggestedLevels: ClearSuggestedListLevels(); break;
			}
		}

		private void ClearTopListLevels()
		{
			if (_itemTopArray != null)
			{
				Array.Clear(_itemTopArray, 0, _itemTopArray.Length);
			}
			if(_itemsTop != null)
			{
				_itemsTop.Clear();
			}
		}

		private void ClearSubscribedListLevels()
		{
			if (_itemSubscribeArray != null)
			{
				Array.Clear(_itemSubscribeArray, 0, _itemSubscribeArray.Length);
			}
			if(_itemsSubscribed != null)
			{
				_itemsSubscribed.Clear();
			}
		}

		private void ClearSuggestedListLevels()
		{
			if (_itemSuggestedArray != null)
			{
				Array.Clear(_itemSuggestedArray, 0, _itemSuggestedArray.Length);
			}
			if(_itemsSuggested != null)
			{
				_itemsSuggested.Clear();
			}
		}

		/// <summary>
		/// Order matters: InitTopButtonItems reads the array that LoadTopItems fills, and
		/// SetTopToggleEvents reads the _itemsTop list that InitTopButtonItems builds.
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

		/// <summary>
		/// Unlike the other two loaders, this one checks the header for null before activating it.
		/// </summary>
		private void LoadSuggestedLevels()
		{
			if(_suggestedLevelsHeader != null)
			{
				_suggestedLevelsHeader.SetActive(true);
			}
			LoadSuggestedItems();
			InitSuggestedButtonItems();
			SetSuggestedToggleEvents();
		}

		private void SetStartScrollPosition()
		{
			_scrollBar.value = 0;
		}

		/// <summary>
		/// Resets the scroll position and selection, tears down the previous tab, and switches the
		/// tab buttons. It hides the grid while the rows are rebuilt. After showing the grid again,
		/// it sets repositionNow so that NGUI lays the new rows out on its next update.
		/// </summary>
		public void LoadMenu(BoardWorkshopMenu.LevelsListType type = BoardWorkshopMenu.LevelsListType.SuggestedLevels)
		{
			SetStartScrollPosition();
			DeselectItem();
			ClearMenu();
			_activeList = type;
			SetListButtonsColliders();
			GOManager.SetActive(_itemsContainer, false);
			ClearHeaders();
			
			switch (type)
			{
				case BoardWorkshopMenu.LevelsListType.TopLevels:
				{
					LoadTopLevels();
				}
				break;
				case BoardWorkshopMenu.LevelsListType.SubscribedLevels:
				{
					LoadSubscribedLevels();
				}
				break;
				case BoardWorkshopMenu.LevelsListType.SuggestedLevels:
				{
					LoadSuggestedLevels();
				}
				break;
			}

			GOManager.SetActive(_itemsContainer, true);
			_scrollGrid.repositionNow = true;
		}

		private void LoadTopItems()
		{
			// The array is sized from one call to the list getter and filled by enumerating a
			// second call, so both calls must return a list of the same length.
			_itemTopArray = new WorkshopItem[WorkshopContentController.GetWorkshopUGCList().Count];
			int i = 0;
			foreach (WorkshopItem lvl in WorkshopContentController.GetWorkshopUGCList())
			{
				_itemTopArray[i] = lvl;
				i++;
			}
		}

		private void LoadSubscribeItems()
		{
			_itemSubscribeArray = new WorkshopItem[WorkshopContentController.GetSubscribedWorkshopUGCList().Count];
			int i = 0;
			foreach(WorkshopItem lvl in WorkshopContentController.GetSubscribedWorkshopUGCList())
			{
				_itemSubscribeArray[i] = lvl;
				i++;
			}
		}

		private void LoadSuggestedItems()
		{
			_itemSuggestedArray = new WorkshopItem[WorkshopContentController.GetLatestWorkshopUGCList().Count];
			int i = 0;
			foreach (WorkshopItem lvl in WorkshopContentController.GetLatestWorkshopUGCList())
			{
				_itemSuggestedArray[i] = lvl;
				i++;
			}
		}

		public void CreateButtonClick()
		{
			WorkshopContentController.EditWorkshopLevel();
		}

		/// <summary>
		/// Used when a like or dislike is clicked, which makes the voted row the current selection
		/// with its preview.
		/// </summary>
		public void SetCurrentItem(ButtonItem item)
		{
			DeselectItem();
			SelectItem(item);
		}

		/// <summary>
		/// Starts a new level from the bundled template "Workshop/BasicLevel1/level". It disables
		/// edit and create, then queues: loading console, server shadow, a pause of 15, a reset of
		/// workshopUGCData to a blank item with id 0, then the "Workshop" scene load, and finally
		/// the console-hide step.
		/// </summary>
		private void TryCreate()
		{
			completeLoad = false;
			ApploaderWorkshop.WorkshopTextAsset = Resources.Load("Workshop/BasicLevel1/level") as TextAsset;

			_editButton.GetComponent<Collider>().enabled = false;
			_createButton.GetComponent<Collider>().enabled = false;

			taskManager.AddInstantTask(new TaskAction(delegate
			{
				Gui.ConsoleScreen.ShowConsole("LOADING");
			}));
			taskManager.AddInstantTask(new TaskAction(delegate
			{
				Gui.Shadow.ShowServerShadow();
			}));
			taskManager.Pause(15);
			taskManager.AddInstantTask(new TaskAction(delegate
			{
				ApploaderWorkshop.workshopLevelPath = string.Empty;
				// An id of 0 and isNew = true describe a level that has not been published yet,
				// which is the same pair StartEditWorkshopLevel sets for items the user cannot
				// edit.
				WorkshopController.Instance.workshopUGCData.publishedFileId = new PublishedFileId_t(0);
				WorkshopController.Instance.workshopUGCData.title = "Empty";
				WorkshopController.Instance.workshopUGCData.isNew = true;
				WorkshopController.Instance.workshopUGCData.path = string.Empty;
				WorkshopController.Instance.workshopUGCData.description = "Description";

				// The menu input target is cleared before the scene changes.
				MenuInputManager.Instance.menu = null;
				Application.LoadLevel("Workshop");
			}));
			taskManager.AddInstantTask(new TaskAction(delegate
			{
				Gui.ConsoleScreen.HideAndReturn();
			}));
		}

		/// <summary>
		/// If the current row is already subscribed, ShowShadowAndLoad opens it in the editor.
		/// Otherwise the row subscribes first: SubscribeItem(true, true) queues the subscribe
		/// steps, then ShowShadowAndLoad, then a step that re-enables the edit button's collider.
		/// </summary>
		private void TryEdit()
		{
			Debug.Log("WorkshopMainScreen::TryEdit");
			if (_currentItem != null)
			{
				Debug.Log("WorkshopMainScreen::TryEdit item not null");
				completeLoad = false;
				if (WorkshopContentController.GetIfSubscribedItem(_currentItem.workshopItem))
				{
                    Debug.Log("WorkshopMainScreen::TryEdit item subscribed");
					_currentItem.ShowShadowAndLoad();
				}
				else
				{
					_editButton.GetComponent<Collider>().enabled = false;
					_createButton.GetComponent<Collider>().enabled = false;
					// The toggle is set to on before SubscribeItem runs, because SubscribeItem
					// decides between subscribing and unsubscribing by reading this value.
					_currentItem.subscribeToggle.value = true;
					_currentItem.SubscribeItem(true, true);
				}
			}
		}

		#region RefreshMainWorkshop

		/// <summary>
		/// Destroys only the row's GameObject. CheckWorkshopItems removes the row from the lists
		/// after it has finished enumerating them.
		/// </summary>
		private void DeleteFromSuggestedItem(ButtonItem item)
		{
			Assets.Scripts.Core.GameObjectManager.GOManager.Destroy(item.myGameObject);
		}

		private void DeleteFromTopItem(ButtonItem item)
		{
			Assets.Scripts.Core.GameObjectManager.GOManager.Destroy(item.myGameObject);
		}

		/// <summary>
		/// Queues a fresh fetch of the UGC lists, a wait until it completes, then
		/// CheckWorkshopItems to reconcile the rows with the new data.
		/// </summary>
		public void RefreshMainWorkshop(ButtonItem buttonItem)
		{
			taskManager.AddInstantTask(new TaskAction(WorkshopContentController.LoadWorkshopUGC));
			taskManager.AddTask(new TaskFunction(WorkshopContentController.CheckLoadWorkshopUGC));
			taskManager.AddInstantTask(new TaskAction(CheckWorkshopItems));
		}

		/// <summary>
		/// Drops each built row whose item is no longer in its controller list. Rows are collected
		/// while a list is enumerated and removed afterwards, so no list changes during its own
		/// foreach. deleteList is shared across the three passes, and List.Remove simply returns
		/// false for rows that are not present. It then copies fresh itemPath values by id and
		/// renumbers the subscribed rows.
		/// </summary>
		private void CheckWorkshopItems()
		{
			List<ButtonItem> deleteList = new List<ButtonItem>();
			if (_itemsSubscribed != null)
			{
				foreach (ButtonItem item in _itemsSubscribed)
				{
					if (!WorkshopContentController.GetIfSubscribedItem(item.workshopItem))
					{
						deleteList.Add(item);
						DeleteFromSubscribeItem(item);
					}
				}
				foreach (ButtonItem item in deleteList)
				{
					_itemsSubscribed.Remove(item);
					allButtonItems.Remove(item);
				}
			}

			if (_itemsSuggested != null)
			{
				foreach (ButtonItem item in _itemsSuggested)
				{
					if (!WorkshopContentController.GetIfLatestItem(item.workshopItem))
					{
						deleteList.Add(item);
						DeleteFromSuggestedItem(item);
					}
				}
				foreach (ButtonItem item in deleteList)
				{
					_itemsSuggested.Remove(item);
					allButtonItems.Remove(item);
				}
			}

			if (_itemsTop != null)
			{
				foreach (ButtonItem item in _itemsTop)
				{
					if (!WorkshopContentController.GetIfTopItem(item.workshopItem))
					{
						deleteList.Add(item);
						DeleteFromTopItem(item);
					}
				}
				foreach (ButtonItem item in deleteList)
				{
					_itemsTop.Remove(item);
					allButtonItems.Remove(item);
				}
			}

			// A row that stays keeps its WorkshopItem object, and only itemPath is refreshed from
			// the entry in the public list with the same id.
			foreach (WorkshopItem publicItem in WorkshopContentController.GetWorkshopUGCList())
			{
				foreach (ButtonItem item in allButtonItems)
				{
					if (publicItem.publishedFileId == item.workshopItem.publishedFileId)
					{
						if (item.workshopItem.itemPath != publicItem.itemPath)
						{
							item.workshopItem.itemPath = publicItem.itemPath;
						}
					}
				}
			}
			ReorganizeSubscribeList();
		}

		/// <summary>
		/// Appends a row to the subscribed list. Count + 2 follows the same index offset
		/// InitSubscribedButtonItems uses. Top rows for the same id get the item's new path.
		/// </summary>
		private void AddToSubscribeItem(WorkshopItem item)
		{
			ButtonItem subscribedItem = new ButtonItem(item, _scrollGrid, _itemsSubscribed.Count + 2, 1);
			foreach(ButtonItem button in _itemsTop)
			{
				if(button.publishedFileId == item.publishedFileId)
				{
					button.workshopItem.itemPath = item.itemPath;
				}
			}
			_itemsSubscribed.Add(subscribedItem);
			subscribedItem.InitChild();

			allButtonItems.Add(subscribedItem);
		}

		/// <summary>
		/// Top rows for the same level have their subscribe toggle turned off, so they stop showing
		/// it as subscribed, before this row's object is destroyed.
		/// </summary>
		private void DeleteFromSubscribeItem(ButtonItem item)
		{
			if (_itemsTop != null)
			{
				foreach(ButtonItem button in _itemsTop)
				{
					if(button.publishedFileId == item.publishedFileId)
					{
						button.subscribeToggle.value = false;
					}
				}
			}

			Assets.Scripts.Core.GameObjectManager.GOManager.Destroy(item.myGameObject);
		}

		/// <summary>
		/// Numbers the remaining subscribed rows from 1 again. Example: after the second of three
		/// rows is removed, the labels read " 1. " and " 2. ". It then asks the grid to close the
		/// gap.
		/// </summary>
		private void ReorganizeSubscribeList()
		{
			if (_itemsSubscribed != null)
			{
				int checkItem = 0;
				for (int i = 0; i < _itemsSubscribed.Count; i++)
				{
					if (_itemsSubscribed[i] != null && _itemsSubscribed[i].workshopItem != null)
					{
						string localLabel = string.Empty;
						if (_itemsSubscribed[i].workshopItem.isLocal)
						{
							localLabel = "[local] ";
						}
						_itemsSubscribed[i].titleLabel.SetText(" " + (checkItem + 1) + ". " + localLabel + _itemsSubscribed[i].workshopItem.title);
						_itemsSubscribed[i].titleLabel.SetText(_itemsSubscribed[i].titleLabel.GetText().ToUpper());
						checkItem++;
					}
				}
			}
			_scrollGrid.repositionNow = true;
		}

		/// <summary>
		/// Each row is taken out of allButtonItems before its object is destroyed, so the shared
		/// list holds no destroyed rows.
		/// </summary>
		private void ClearSubscribeList()
		{
			if (_itemsSubscribed != null)
			{
				foreach (ButtonItem item in _itemsSubscribed)
				{
					allButtonItems.Remove(item);
					if (item != null)
					{
						Assets.Scripts.Core.GameObjectManager.GOManager.Destroy(item.myGameObject);
					}
				}
				_itemsSubscribed.Clear();
			}
		}

		private void ClearTopList()
		{
			if (_itemsTop != null)
			{
				foreach (ButtonItem item in _itemsTop)
				{
					allButtonItems.Remove(item);
					if(item != null)
					{
						Assets.Scripts.Core.GameObjectManager.GOManager.Destroy(item.myGameObject);
					}
				}
				_itemsTop.Clear();
			}
		}

		private void ClearSuggestedList()
		{
			if (_itemsSuggested != null)
			{
				foreach (ButtonItem item in _itemsSuggested)
				{
					allButtonItems.Remove(item);
					if(item != null)
					{
						Assets.Scripts.Core.GameObjectManager.GOManager.Destroy(item.myGameObject);
					}
				}
				_itemsSuggested.Clear();
			}
		}

		/// <summary>
		/// Swaps every row's WorkshopItem for the entry in the public UGC list with the same id,
		/// then reports whether the given row's item is ready to use. SubscribeItem queues it as a
		/// wait step, so it repeats on each poll until the download is usable.
		/// </summary>
		public bool RefreshItemsState(ButtonItem button)
		{
			foreach(ButtonItem item in allButtonItems)
			{
				foreach (WorkshopItem workItem in WorkshopContentController.GetWorkshopUGCList())
				{
					if (item.workshopItem.publishedFileId == workItem.publishedFileId)
					{
						item.workshopItem = workItem;
					}
				}
			}
			return button.workshopItem.IsReadyToUse();
		}

		/// <summary>
		/// Puts the level's path into GameController and resets audio, then switches to the game
		/// screen and removes the server shadow that the play flow put up.
		/// </summary>
		public void StartWorkshopLevel(WorkshopItem workshopItemLvl)
		{
			GameController.Instance.playWorkshopLevel = true;
			GameController.Instance.workshopLevelPath = workshopItemLvl.itemPath;
			AudioController.Instance.ResetController();
			Gui.ShowScreen(Gui.ScreenType.GameScreen);
			Gui.Shadow.HideServerShadow();
		}

		public void StartEditWorkshopLevel(WorkshopItem workshopItem)
		{
			// The path is taken before CheckWorkshopItemExistsLocaly can swap in a local copy. The
			// remaining fields below therefore come from the local copy, while workshopLevelPath
			// keeps the path of the item that was passed in.
			ApploaderWorkshop.workshopLevelPath = workshopItem.itemPath;
			ApploaderWorkshop.WorkshopTextAsset = null;
			CheckWorkshopItemExistsLocaly(ref workshopItem);
			if (workshopItem.CheckCanEdit())
			{
				//Если результат workshopItem.CheckCanEdit() == true, то текущий юзер может редактировать файл в мастерской.
				WorkshopController.Instance.workshopUGCData.publishedFileId = workshopItem.publishedFileId;
			}
			else
			{
				//Если результат workshopItem.CheckCanEdit() == false, то текущий юзер НЕ может редактировать файл в мастерской.
				WorkshopController.Instance.workshopUGCData.publishedFileId = new PublishedFileId_t(0);
			}

			// A local copy is opened as an existing file at its localPath. Any other item is
			// opened as a new, unsaved level.
			if (workshopItem.IsLocal())
			{
				WorkshopController.Instance.workshopUGCData.isNew = false;
				WorkshopController.Instance.workshopUGCData.path = workshopItem.localPath;
			}
			else
			{	
				WorkshopController.Instance.workshopUGCData.isNew = true;
				WorkshopController.Instance.workshopUGCData.path = string.Empty;
			}
			WorkshopController.Instance.workshopUGCData.title = workshopItem.title;
			WorkshopController.Instance.workshopUGCData.description = workshopItem.description;
			MenuInputManager.Instance.menu = null;
			Application.LoadLevel("Workshop");
		}

		/// <summary>
		/// ref lets the local subscribed copy with the same id replace the caller's item. When no
		/// such copy exists, the caller's item stays unchanged.
		/// </summary>
		private void CheckWorkshopItemExistsLocaly(ref WorkshopItem workshopItem)
		{
			if(workshopItem.IsLocal())
			{
				return;                                                                                 //Если файл локальный выходим из метода.
			}
			foreach (WorkshopItem lvl in WorkshopContentController.GetSubscribedWorkshopUGCList())          // Ищем среди подписок локальную копию этого файла
			{
				if (lvl.isLocal && workshopItem.publishedFileId.Equals(lvl.publishedFileId))
				{
					workshopItem = lvl;
					return;
				}
			}
		}

		private void TryPlay()
		{
			if (_currentItem == null)
			{
				return;
			}

			completeLoad = false;

			// The Steam id is cast to int and stored as both the current and the played level
			// number, then saved before the flow continues.
			int id = (int)_currentItem.publishedFileId.m_PublishedFileId;
			SaveGameData saveGameData = SaveGameController.Instance.GetSaveGameData();
			saveGameData.CurrentLevelNum = id;
			saveGameData.PlayedLevelNum = id;
			SaveGameController.Instance.Save();
      GameController.CurrentPlayerType = NpcStatusData.PlayerTypeE.Common;

			Assets.Scripts.Controllers.Audio.AudioController.Instance.FadeOutChannel(Assets.Scripts.Controllers.Audio.AudioController.Instance.M_MAIN_MENU, false);
			// A subscribed level starts after the shadow, a pause of 15 and the console hide. An
			// unsubscribed one is subscribed first, and the queue then waits on IsReadyToUse of
			// the WorkshopItem held at queue time before starting.
			if (WorkshopContentController.GetIfSubscribedItem(_currentItem.workshopItem))
			{
				taskManager.AddInstantTask(new TaskAction(delegate
				{
					Gui.ConsoleScreen.ShowConsole("LOADING");
					Gui.Shadow.ShowServerShadow();
				}));
				taskManager.Pause(15);
				taskManager.AddInstantTask(new TaskAction(delegate
				{
					Gui.ConsoleScreen.HideAndReturn();
				}));
				taskManager.AddInstantTask(new TaskAction(delegate
				{
					Gui.WorkshopMainScrn.StartWorkshopLevel(_currentItem.workshopItem);
				}));
			}
			else
			{
				// The toggle is switched on here so the row reflects the subscription the queued
				// step is about to request.
				_currentItem.subscribeToggle.value = true;
				taskManager.AddInstantTask(new TaskAction(delegate
				{
					WorkshopContentController.SubscribeItem(_currentItem.publishedFileId);
					Gui.Shadow.ShowServerShadow();
				}));
				taskManager.Pause(15);
				taskManager.AddTask(new TaskFunction(_currentItem.workshopItem.IsReadyToUse));
				taskManager.AddInstantTask(new TaskAction(delegate
				{
					Gui.ConsoleScreen.ShowConsole("LOADING");
				}));
				taskManager.AddInstantTask(new TaskAction(delegate
				{
					Gui.ConsoleScreen.HideAndReturn();
					Gui.WorkshopMainScrn.StartWorkshopLevel(_currentItem.workshopItem);
				}));
			}
		}


		#endregion

		/// <summary>
		/// One list row. It wraps a WorkshopItem and the instantiated "Gui/Screen/ButtonItem"
		/// prefab with its main, like, dislike and subscribe toggles. The same class serves the
		/// board workshop menu, which is chosen through the mainWorkshop flags.
		/// </summary>
		public class ButtonItem
		{
			/// <summary>
			/// Copied from the item at construction. RefreshVoteState and the subscribe sync match
			/// rows by this id, and Destruct replaces it with Invalid.
			/// </summary>
			public PublishedFileId_t publishedFileId;

			public GameObject myGameObject;
			public UIToggle mainToggle;
			public UIButton mainButton;
			public UIToggle likeToggle;
			private UIButton likeButton;
			public UIToggle dislikeToggle;
			private UIButton dislikeButton;
			public UIToggle subscribeToggle;
			private UIButton subscribeButton;
			public NGUITextLabel titleLabel;

			public WorkshopItem workshopItem;

			private bool _isInit = false;

			/// <summary>
			/// Separate from the screen's executor. It only runs the deferred handler setup started
			/// by InitChild.
			/// </summary>
			private TaskExecutor taskManager = new TaskExecutor();

			/// <summary>
			/// Places the new row one cell height below each grid child before it. The header
			/// counts as a child, so the count is reduced by one. Example: a header plus two rows
			/// gives 3 children, so totalItems is 2 and y is -2 * cellHeight. x moves half a cell
			/// to the left.
			/// </summary>
			public ButtonItem(WorkshopItem item, UIGrid parent, int index, int firstIndex)
			{
				myGameObject = GOManager.Instantiate(Resources.Load("Gui/Screen/ButtonItem") as GameObject);

				int totalItems = parent.GetChildList().Count - 1;
				Vector3 variablePosition = Vector3.zero;
				if(totalItems > 0)
				{
					variablePosition.y -= (totalItems * parent.cellHeight);
				}
				variablePosition.x -= (parent.cellWidth / 2);

				parent.AddChild(myGameObject.transform, true);
				GOManager.SetPosition(myGameObject, variablePosition, true);
				GOManager.SetScale(myGameObject, Vector3.one);
				// From index 10 on, index / 10 is added to the name prefix. Example: a subscribed
				// row with index 12 becomes "2_SubscribeItem12", while a top row with index 3
				// becomes "0_Top10HeaderItem2".
				if(firstIndex == 0)
				{
					if(index >= 10)
					{
						firstIndex += (index/10);
					}
					myGameObject.name = firstIndex + "_Top10HeaderItem" + (index-1);
				}
				if(firstIndex == 1)
				{
					if(index >= 10)
					{
						firstIndex += (index/10);
					}
					myGameObject.name = firstIndex + "_SubscribeItem" + (index);
				}

				mainToggle = myGameObject.GetComponent<UIToggle>();
				mainButton = myGameObject.GetComponent<UIButton>();

				publishedFileId = item.publishedFileId;

				workshopItem = item;
			}

			/// <summary>
			/// Data-only row with no GameObject. Because mainToggle stays null, InitChild does
			/// nothing for it.
			/// </summary>
			public ButtonItem(WorkshopItem item)
			{
				publishedFileId = item.publishedFileId;
				workshopItem = item;
			}

			/// <summary>
			/// Queues on the screen's executor: server shadow, loading console, a pause of 15,
			/// PrintOut, then the console hide.
			/// </summary>
			public void ShowShadowAndLoad()
			{
				Gui.WorkshopMainScrn.taskManager.AddInstantTask(new TaskAction(delegate
				{
					Gui.Shadow.ShowServerShadow();
				}));
				Gui.WorkshopMainScrn.taskManager.AddInstantTask(new TaskAction(delegate
				{
					Gui.ConsoleScreen.ShowConsole("LOADING");
				}));
				Gui.WorkshopMainScrn.taskManager.Pause(15);
				Gui.WorkshopMainScrn.taskManager.AddInstantTask(new TaskAction(PrintOut));
				Gui.WorkshopMainScrn.taskManager.AddInstantTask(new TaskAction(delegate
				{
					Gui.ConsoleScreen.HideAndReturn();
				}));
			}

			/// <summary>
			/// A ready item opens in the editor at once. A valid item that is not ready is
			/// subscribed, waited on and then opened. These steps are appended after the
			/// console-hide step already queued by ShowShadowAndLoad. An item that is neither ready
			/// nor valid gets no further step.
			/// </summary>
			public void PrintOut()
			{
				if (workshopItem.IsReadyToUse())
				{
					Gui.WorkshopMainScrn.StartEditWorkshopLevel(workshopItem);
				}
				else
				{
					if (workshopItem.IsValid())
					{
						Gui.WorkshopMainScrn.taskManager.AddInstantTask(new TaskAction(delegate
						{
							WorkshopContentController.SubscribeItem(workshopItem.publishedFileId);
						}));
						Gui.WorkshopMainScrn.taskManager.AddTask(new TaskFunction(workshopItem.IsReadyToUse));
						Gui.WorkshopMainScrn.taskManager.AddInstantTask(new TaskAction(delegate
						{
							Gui.WorkshopMainScrn.StartEditWorkshopLevel(workshopItem);
						}));
					}
				}
			}

			/// <summary>
			/// Sets up the toggles and the title at once. Attaching the click handlers goes through
			/// this row's own executor, which then waits until all three toggles have at least one
			/// onChange entry before setting _isInit.
			/// </summary>
			public void InitChild(bool mainWorkShop = true)
			{
				if (mainToggle != null)
				{
					InitToggles();
					InitTitle();
					taskManager.AddInstantTask(new TaskAction(delegate
					{
						InitToggleEvents(mainWorkShop);
					}));										
					taskManager.AddTask(new TaskFunction(IsInited));
					taskManager.AddInstantTask(new TaskAction(SetInited));
				}
			}


			/// <summary>
			/// The like and dislike toggles start from the item's vote state. A toggle that is on
			/// has its collider turned off, so the same vote cannot be sent twice. Local items hide
			/// all three buttons, since they have no Workshop entry to vote on or subscribe to.
			/// </summary>
			private void InitToggles()
			{
				likeToggle = GOManager.GetChildByName(mainToggle.gameObject, "LikeToggle").GetComponent<UIToggle>();
				likeToggle.value = workshopItem.IsUpVote();
				likeToggle.GetComponent<Collider>().enabled = !likeToggle.value;
				likeButton = likeToggle.GetComponent<UIButton>();

				dislikeToggle = GOManager.GetChildByName(mainToggle.gameObject, "DislikeToggle").GetComponent<UIToggle>();
				dislikeToggle.value = workshopItem.IsDownVote();
				dislikeToggle.GetComponent<Collider>().enabled = !dislikeToggle.value;
				dislikeButton = dislikeToggle.GetComponent<UIButton>();

				subscribeToggle = GOManager.GetChildByName(mainToggle.gameObject, "SubscribeToggle").GetComponent<UIToggle>();
				subscribeToggle.value = GetSubscribeStatus();
				subscribeButton = subscribeToggle.GetComponent<UIButton>();

				if (workshopItem.isLocal)
				{
					likeButton.gameObject.SetActive(false);
					dislikeButton.gameObject.SetActive(false);
					subscribeButton.gameObject.SetActive(false);
				}
			}

			private bool IsInited()
			{
				if (likeToggle.onChange.Count > 0 && dislikeToggle.onChange.Count > 0 && subscribeToggle.onChange.Count > 0)
				{
					return true;
				}
				return false;
			}

			private void SetInited()
			{
				_isInit = true;
			}

			/// <summary>
			/// The vote handlers act only if the toggle reads on after the click. The subscribe
			/// handler always runs, and SubscribeItem reads the toggle to choose a direction.
			/// </summary>
			private void InitToggleEvents(bool mainWorkshop = true)
			{
				EventDelegate.Add(likeButton.onClick, delegate
				{
					if (likeToggle.value)
					{
						LikeItem(mainWorkshop);
					}
				});

				EventDelegate.Add(dislikeButton.onClick, delegate
				{
					if (dislikeToggle.value)
					{
						DislikeItem(mainWorkshop);
					}
				});

				EventDelegate.Add(subscribeButton.onClick, delegate
				{
					SubscribeItem(mainWorkshop);
				});
			}

			#region ButtonAction
			public bool GetSubscribeStatus()
			{
				bool subscribeStatus = WorkshopContentController.GetIfSubscribedItem(workshopItem);
				return subscribeStatus;
			}

			public void CallSubscribe()
			{
				WorkshopContentController.SubscribeItem(workshopItem.publishedFileId);
			}

			public void CallUnsubscribe()
			{
				WorkshopContentController.UnsubscribeItem(workshopItem.publishedFileId);
			}

			public void CallVote()
			{
				WorkshopContentController.UpVoteItem(workshopItem.publishedFileId, false, true);
			}

			public void CallDownVote()
			{
				WorkshopContentController.DownVoteItem(workshopItem.publishedFileId, false, true);
			}

			/// <summary>
			/// Spins the subscribe button from 0 to 360 degrees every 2 seconds in a loop, as a
			/// busy indicator until ResetButtonRotation stops it.
			/// </summary>
			private void RotateButton(TweenRotation tweener)
			{
				tweener.enabled = true;
				Vector3 newRotateToAngle = Vector3.zero;
				newRotateToAngle.z = 360;
				tweener.duration = 2f;
				tweener.style = UITweener.Style.Loop;
				tweener.to = newRotateToAngle;
				tweener.PlayForward();
			}

			private void ResetButtonRotation(TweenRotation tweener)
			{
				tweener.ResetToBeginning();
				tweener.enabled = false;
			}

			public void RefreshMainWorkshop()
			{
				Gui.WorkshopMainScrn.RefreshMainWorkshop(this);
			}

			public void RefreshBoardWorkshop()
			{
				Gui.BoardScrn.boardWorkshopMenu.RefreshBoardWorkshop(this);
			}


			/// <summary>
			/// The click has already flipped subscribeToggle, and its value chooses between
			/// subscribing and unsubscribing. mainWorkshop chooses whether this screen or the board
			/// menu is locked and refreshed. In both cases the steps go on this screen's executor.
			/// </summary>
			public void SubscribeItem(bool mainWorkshop = true, bool tryEdit = false)
			{
				TweenRotation tweener = subscribeButton.GetComponent<TweenRotation>();
				// The button stays unclickable while it spins. The final queued step re-enables it
				// only when the row ended up subscribed.
				subscribeButton.GetComponent<Collider>().enabled = false;
				RotateButton(tweener);
				if (mainWorkshop)
				{
					if (subscribeToggle.value)
					{
						//GUI
						Gui.WorkshopMainScrn.taskManager.AddInstantTask(new TaskAction(delegate
						{
							Gui.WorkshopMainScrn.ChangeHeaderCollidersState(false);
						}));
						Gui.WorkshopMainScrn.taskManager.AddInstantTask(new TaskAction(delegate
						{
							Gui.ConsoleScreen.ShowConsole("SUBSCRIBING");
						}));
						// When editing, the shadow and a pause come before the subscribe call so
						// that the editor-loading flow queued at the end starts behind the shadow.
						if (tryEdit)
						{
							Gui.WorkshopMainScrn.taskManager.AddInstantTask(new TaskAction(delegate
							{
								Gui.Shadow.ShowServerShadow();
							}));
							Gui.WorkshopMainScrn.taskManager.Pause(15);
						}
						//Steam
						Gui.WorkshopMainScrn.taskManager.AddInstantTask(new TaskAction(delegate
						{
							CallSubscribe();
						}));
						//Рефреш локального меню кнопки
						Gui.WorkshopMainScrn.taskManager.AddTask(new TaskFunction(delegate
						{
							// RefreshItemsState replaces this row's item with fresh data and stays
							// false until the download is usable, which holds the queue here.
							return Gui.WorkshopMainScrn.RefreshItemsState(this);
						}));
						//GUI или последующее обновление главного меню
						Gui.WorkshopMainScrn.taskManager.AddInstantTask(new TaskAction(RefreshMainWorkshop));
						//GUI
						Gui.WorkshopMainScrn.taskManager.AddInstantTask(new TaskAction(delegate
						{
							Gui.ConsoleScreen.HideAndReturn();
						}));
						Gui.WorkshopMainScrn.taskManager.AddInstantTask(new TaskAction(delegate
						{
							Gui.WorkshopMainScrn.ChangeHeaderCollidersState(true);
						}));
					}
					else
					{
						//GUI
						Gui.WorkshopMainScrn.taskManager.AddInstantTask(new TaskAction(delegate
						{
							Gui.WorkshopMainScrn.ChangeHeaderCollidersState(false);
						}));
						Gui.WorkshopMainScrn.taskManager.AddInstantTask(new TaskAction(delegate
						{
							Gui.ConsoleScreen.ShowConsole("UNSUBSCRIBING");
						}));
						//Отписка по состоянию
						Gui.WorkshopMainScrn.taskManager.AddInstantTask(new TaskAction(CallUnsubscribe));
						//Проверка готово ли
						Gui.WorkshopMainScrn.taskManager.AddTask(new TaskFunction(workshopItem.IsReadyToUse));
						//GUI или последующее обновление списка
						Gui.WorkshopMainScrn.taskManager.AddInstantTask(new TaskAction(RefreshMainWorkshop));
						//GUI
						Gui.WorkshopMainScrn.taskManager.AddInstantTask(new TaskAction(delegate
						{
							Gui.ConsoleScreen.HideAndReturn();
						}));
						Gui.WorkshopMainScrn.taskManager.AddInstantTask(new TaskAction(delegate
						{
							Gui.WorkshopMainScrn.ChangeHeaderCollidersState(true);
						}));
					}
					// These steps come after the whole subscribe or unsubscribe sequence, so the
					// editor opens only once the item has been refreshed.
					if (tryEdit)
					{
						Gui.WorkshopMainScrn.taskManager.AddInstantTask(new TaskAction(ShowShadowAndLoad));
						Gui.WorkshopMainScrn.taskManager.AddInstantTask(new TaskAction(delegate
						{
							Gui.WorkshopMainScrn._editButton.GetComponent<Collider>().enabled = true;
						}));
					}

					//Восстановление локального меню кнопок
					Gui.WorkshopMainScrn.taskManager.AddInstantTask(new TaskAction(delegate
					{
						if (subscribeToggle.value && subscribeButton != null)
						{
							subscribeButton.GetComponent<Collider>().enabled = true;
						}
						if (tweener != null)
						{
							ResetButtonRotation(tweener);
						}
					}));
				}
				else
				{
					if (subscribeToggle.value)
					{
						//GUI
						Gui.WorkshopMainScrn.taskManager.AddInstantTask(new TaskAction(delegate
						{
							Gui.BoardScrn.boardWorkshopMenu.ChangeHeaderCollidersState(false);
						}));
						Gui.WorkshopMainScrn.taskManager.AddInstantTask(new TaskAction(delegate
						{
							Gui.ConsoleScreen.ShowConsole("SUBSCRIBING");
						}));
						//Steam
						Gui.WorkshopMainScrn.taskManager.AddInstantTask(new TaskAction(delegate
						{
							CallSubscribe();
						}));
						Gui.WorkshopMainScrn.taskManager.AddTask(new TaskFunction(delegate
						{
							return Gui.BoardScrn.boardWorkshopMenu.RefreshItemsState(this);
						}));
						Gui.WorkshopMainScrn.taskManager.AddInstantTask(new TaskAction(RefreshBoardWorkshop));
						//GUI
						Gui.WorkshopMainScrn.taskManager.AddInstantTask(new TaskAction(delegate
						{
							Gui.ConsoleScreen.HideAndReturn();
						}));
						Gui.WorkshopMainScrn.taskManager.AddInstantTask(new TaskAction(delegate
						{
							Gui.BoardScrn.boardWorkshopMenu.ChangeHeaderCollidersState(true);
						}));
					}
					else
					{
						Gui.WorkshopMainScrn.taskManager.AddInstantTask(new TaskAction(delegate
						{
							Gui.BoardScrn.boardWorkshopMenu.ChangeHeaderCollidersState(false);
						}));
						Gui.WorkshopMainScrn.taskManager.AddInstantTask(new TaskAction(delegate
						{
							Gui.ConsoleScreen.ShowConsole("UNSUBSCRIBING");
						}));
						Gui.WorkshopMainScrn.taskManager.AddInstantTask(new TaskAction(CallUnsubscribe));
						Gui.WorkshopMainScrn.taskManager.AddTask(new TaskFunction(workshopItem.IsReadyToUse));
						Gui.WorkshopMainScrn.taskManager.AddInstantTask(new TaskAction(RefreshBoardWorkshop));
						//GUI
						Gui.WorkshopMainScrn.taskManager.AddInstantTask(new TaskAction(delegate
						{
							Gui.ConsoleScreen.HideAndReturn();
						}));
						Gui.WorkshopMainScrn.taskManager.AddInstantTask(new TaskAction(delegate
						{
							Gui.BoardScrn.boardWorkshopMenu.ChangeHeaderCollidersState(true);
						}));
					}
					Gui.WorkshopMainScrn.taskManager.AddInstantTask(new TaskAction(delegate
					{
						if (subscribeToggle.value && subscribeButton != null)
						{
							subscribeButton.GetComponent<Collider>().enabled = true;
						}
						if (tweener != null)
						{
							ResetButtonRotation(tweener);
						}
					}));
				}
			}

			/// <summary>
			/// Locks the like toggle, clears and unlocks dislike, makes this row the current
			/// selection and copies the vote to rows with the same id. It then sends the up-vote
			/// with the arguments false and true.
			/// </summary>
			private void LikeItem(bool mainWorkshop = true)
			{
				if (likeToggle.value)
				{
					likeToggle.GetComponent<Collider>().enabled = false;
					dislikeToggle.value = false;
					dislikeToggle.GetComponent<Collider>().enabled = true;
					if (mainWorkshop)
					{
						Gui.WorkshopMainScrn.SetCurrentItem(this);
						Gui.WorkshopMainScrn.RefreshVoteState(this);
					}
					else
					{
						Gui.BoardScrn.boardWorkshopMenu.SetCurrentItem(this);
						Gui.BoardScrn.boardWorkshopMenu.RefreshVoteState(this);
					}

					WorkshopContentController.UpVoteItem(workshopItem.publishedFileId, false, true);
				}
			}

			/// <summary>
			/// Mirror of LikeItem: locks the dislike toggle, clears and unlocks like, selects and
			/// syncs the row, then sends the down-vote.
			/// </summary>
			private void DislikeItem(bool mainWorkshop = true)
			{
				if (dislikeToggle.value)
				{
					dislikeToggle.GetComponent<Collider>().enabled = false;
					likeToggle.value = false;
					likeToggle.GetComponent<Collider>().enabled = true;
					if (mainWorkshop)
					{
						Gui.WorkshopMainScrn.SetCurrentItem(this);
						Gui.WorkshopMainScrn.RefreshVoteState(this);
					}
					else
					{
						Gui.BoardScrn.boardWorkshopMenu.SetCurrentItem(this);
						Gui.BoardScrn.boardWorkshopMenu.RefreshVoteState(this);
					}

					WorkshopContentController.DownVoteItem(workshopItem.publishedFileId, false, true);
				}
			}
			#endregion
			private void InitTitle()
			{
				titleLabel = new NGUITextLabel(GOManager.GetChildByName(myGameObject, "Label"));
			}

			public void Destruct()
			{
				publishedFileId = PublishedFileId_t.Invalid;
			}

		}
	}
}
