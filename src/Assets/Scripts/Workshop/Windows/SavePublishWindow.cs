/*
 * Workshop window for saving, publishing or updating a level with a title and description. Init
 * loads the prefab under the workshop UI root, wires buttons and localised labels, and hides the
 * three action buttons. ShowWindow then reveals only the button for the requested mode and fills
 * both inputs from the current UGC data. Each action trims both inputs and goes on only if neither
 * is empty. Save finishes at once, while publish and update block the window behind a loading
 * overlay until WorkshopContentController invokes OnFinishPublishing.
 */
using System;
using Assets.Scripts.Controllers.Engine;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Workshop.LevelManagement;
using Assets.Scripts.Workshop.WallsManager;
using UnityEngine;
using App.View;

namespace Assets.Scripts.Workshop.Windows
{
	public class SavePublishWindow : WindowBase
	{
		/// <summary>
		/// Picks which single action button ShowWindow shows and which header text it uses.
		/// </summary>
		public enum SavePublishType
		{	
			SaveType,
			PublishType,
			UpdateType
		}

		private ButtonBase _saveLevelButton;
		private ButtonBase _publishLevelButton;
		private ButtonBase _updateLevelButton;
		private ButtonBase _cancelButton;
		private ButtonBase _closeWindowButton;

		private UIPanel _titlePanel;
		private UIInput _titleInput;

		private UIPanel _descriptionPanel;
		private UIInput _descriptionInput;

		private NGUITextLabel _windowHeader;

		/// <summary>
		/// Overlay shown while a publish or update runs; Init hides it before the window is first
		/// shown.
		/// </summary>
		private GameObject _loadingWindow;


		public SavePublishWindow()
		{

		}

		/// <summary>
		/// Must run before any other member; the prefab needs every child looked up here by name,
		/// or this throws.
		/// </summary>
		public WindowBase Init(WindowsController.WindowTidE windowtid)
		{	
			var window = NGUITools.AddChild(WorkshopController.Instance.UiRoot.gameObject, 
			                            Resources.Load<GameObject>("Workshop/SavePublishWindow")).GetComponent<UIPanel>();
			base.Init(window, windowtid);

			_windowHeader = new NGUITextLabel(DragContent.gameObject.GetChildByName("Header"));
			_loadingWindow = DragContent.gameObject.GetChildByName("LoadingWindow");

			// The overlay holds a nested child also named "LoadingWindow", which carries the
			// label.
			var loadingwindow = _loadingWindow.gameObject.GetChildByName("LoadingWindow");
			var loadingWindowLabel = new NGUITextLabel(loadingwindow.gameObject.GetChildByName("LoadingLabel"));
			loadingWindowLabel.SetText(Lang.Transl("loading").ToUpper());
			GOManager.SetActive(_loadingWindow, false);

			_saveLevelButton = AddButton(DragContent.gameObject.GetChildByName("SaveButton").GetComponent<UIButton>(), SaveAction);
			var saveLevelLabel = new NGUITextLabel(_saveLevelButton.GetButtonComp().gameObject.GetChildByName("Label"));
			saveLevelLabel.SetText(Lang.Transl("save").ToUpper());

			_publishLevelButton = AddButton(DragContent.gameObject.GetChildByName("PublishButton").GetComponent<UIButton>(), PublishAction);
			var publishLevelLabel = new NGUITextLabel(_publishLevelButton.GetButtonComp().gameObject.GetChildByName("Label"));
			publishLevelLabel.SetText(Lang.Transl("publish new").ToUpper());

			_updateLevelButton = AddButton(DragContent.gameObject.GetChildByName("UpdateButton").GetComponent<UIButton>(), UpdateAction);
			var saveUpdateLabel = new NGUITextLabel(_updateLevelButton.GetButtonComp().gameObject.GetChildByName("Label"));
			saveUpdateLabel.SetText(Lang.Transl("update").ToUpper());

			_closeWindowButton = AddButton(DragContent.gameObject.GetChildByName("CloseWindowButton").GetComponent<UIButton>(), CloseWindowAction);

			HideButtons();

			// Cancel and the close button share CloseWindowAction, so both hide the action buttons
			// and the window.
			_cancelButton = AddButton(DragContent.gameObject.GetChildByName("CancelButton").GetComponent<UIButton>(), CloseWindowAction);
			var cancelLabel = new NGUITextLabel(_cancelButton.GetButtonComp().gameObject.GetChildByName("Label"));
			cancelLabel.SetText(Lang.Transl("cancel").ToUpper());

			_titlePanel = DragContent.gameObject.GetChildByName("TitlePanel").GetComponent<UIPanel>();
			_titleInput = _titlePanel.gameObject.GetChildByName("TitleInput").GetComponent<UIInput>();
			var titleLabel = new NGUITextLabel(_titlePanel.gameObject.GetChildByName("TitleLabel"));
			titleLabel.SetText(Lang.Transl("title").ToUpper());


			_descriptionPanel = DragContent.gameObject.GetChildByName("DescriptionPanel").GetComponent<UIPanel>();
			_descriptionInput = _descriptionPanel.gameObject.GetChildByName("DescriptionInput").GetComponent<UIInput>();
			var descriptionLabel = new NGUITextLabel(_descriptionPanel.gameObject.GetChildByName("DescriptionLabel"));
			descriptionLabel.SetText(Lang.Transl("description").ToUpper());
			
			CanShowInPlayMode = true;

			SetPosition(new Vector3(0, 210, -100));

			return this;
		}

		private void SaveAction()
		{
			// Trimming first means whitespace-only fields count as empty; a title of "  " becomes
			// "" and nothing is saved.
			TrimText();
			if (_titleInput.value.Length > 0 &&
			    _descriptionInput.value.Length > 0)
			{
				SavingLevel();
			}
		}

		private void UpdateAction()
		{
			TrimText();
			if (_titleInput.value.Length > 0 &&
			    _descriptionInput.value.Length > 0)
			{
				UpdatingLevel();
			}
		}

		private void PublishAction()
		{
			TrimText();
			if (_titleInput.value.Length > 0 &&
			    _descriptionInput.value.Length > 0)
			{
				PublishingLevel();
			}
		}

		private void HideButtons()
		{	
			_publishLevelButton.GetButtonComp().gameObject.SetActive(false);
			_saveLevelButton.GetButtonComp().gameObject.SetActive(false);
			_updateLevelButton.GetButtonComp().gameObject.SetActive(false);
		}

		

		private void CloseWindowAction()
		{	
			HideButtons();
			HideOutWindow();
		}

		public void ShowWindow(Action onShow, SavePublishType type)
		{
			// The trim acts on values about to be replaced; the inputs are then refilled from
			// workshopUGCData, trimmed. A mode outside the three cases leaves the buttons as they
			// were.
			TrimText();
			switch (type)
			{
				case SavePublishType.PublishType:
					_publishLevelButton.GetButtonComp().gameObject.SetActive(true);
					_windowHeader.SetText(Lang.Transl("publish new").ToUpper());
					_saveLevelButton.GetButtonComp().gameObject.SetActive(false);
					_updateLevelButton.GetButtonComp().gameObject.SetActive(false);
					break;
				case SavePublishType.SaveType:
					_saveLevelButton.GetButtonComp().gameObject.SetActive(true);
					_windowHeader.SetText(Lang.Transl("save").ToUpper());
					_publishLevelButton.GetButtonComp().gameObject.SetActive(false);
					_updateLevelButton.GetButtonComp().gameObject.SetActive(false);
					break;
				case SavePublishType.UpdateType:
					_updateLevelButton.GetButtonComp().gameObject.SetActive(true);
					_windowHeader.SetText(Lang.Transl("update").ToUpper());
					_saveLevelButton.GetButtonComp().gameObject.SetActive(false);
					_publishLevelButton.GetButtonComp().gameObject.SetActive(false);
					break;
			}
			_titleInput.value = WorkshopController.Instance.workshopUGCData.title.Trim();
			_descriptionInput.value = WorkshopController.Instance.workshopUGCData.description.Trim();
			ShowInWindow(onShow);
		}

		private void DisableAllColliders()
		{
			// Disabling colliders on every button and both inputs keeps the window from being
			// clicked or edited while the overlay is up; EnableAllColliders reverses exactly this
			// set.
			_saveLevelButton.GetButtonComp().GetComponent<Collider>().enabled = false;
			_publishLevelButton.GetButtonComp().GetComponent<Collider>().enabled = false;
			_updateLevelButton.GetButtonComp().GetComponent<Collider>().enabled = false;
			_cancelButton.GetButtonComp().GetComponent<Collider>().enabled = false;
			_closeWindowButton.GetButtonComp().GetComponent<Collider>().enabled = false;
			_titleInput.GetComponent<Collider>().enabled = false;
			_descriptionInput.GetComponent<Collider>().enabled = false;
		}

		private void EnableAllColliders()
		{
			_saveLevelButton.GetButtonComp().GetComponent<Collider>().enabled = true;
			_publishLevelButton.GetButtonComp().GetComponent<Collider>().enabled = true;
			_updateLevelButton.GetButtonComp().GetComponent<Collider>().enabled = true;
			_cancelButton.GetButtonComp().GetComponent<Collider>().enabled = true;
			_closeWindowButton.GetButtonComp().GetComponent<Collider>().enabled = true;
			_titleInput.GetComponent<Collider>().enabled = true;
			_descriptionInput.GetComponent<Collider>().enabled = true;
		}

		private void TrimText()
		{
			_titleInput.value = _titleInput.value.Trim();
			_descriptionInput.value = _descriptionInput.value.Trim();
		}

		public void OnPublishing()
		{
			DisableAllColliders();
			GOManager.SetActive(_loadingWindow, true);
		}

		/// <summary>
		/// Restores colliders, hides the overlay and window, reopens the menu and gives input back
		/// to the workshop, the same closing path SavingLevel takes right away.
		/// </summary>
		public void OnFinishPublishing()
		{
			EnableAllColliders();
			GOManager.SetActive(_loadingWindow, false);
			CloseWindowAction();
			WindowsController.OpenMenu();
			WorkshopInputController.SetInputAccess(true,true);
		}

		private void SavingLevel()
		{	
			// Save runs without the overlay or a completion callback; the window closes and input
			// returns immediately after the call.
			WorkshopFileController.Save(_titleInput.value, _descriptionInput.value);
			CloseWindowAction();
			Assets.Scripts.Workshop.WindowsController.OpenMenu();
			WorkshopInputController.SetInputAccess(true,true);
		}

		private void PublishingLevel()
		{	
			OnPublishing();
			// The completion callback is registered before the publish call starts, so
			// OnFinishPublishing is in place whenever the content controller reports the item
			// update.
			WorkshopContentController.SetOnUpdateItemAction(OnFinishPublishing);
			WorkshopFileController.PublishNew(_titleInput.value, _descriptionInput.value);
		}

		private void UpdatingLevel()
		{
			OnPublishing();
			WorkshopContentController.SetOnUpdateItemAction(OnFinishPublishing);
			// Differs from PublishingLevel only in calling SaveAndPublish instead of PublishNew.
			WorkshopFileController.SaveAndPublish(_titleInput.value, _descriptionInput.value);
		}
	}
}
