/*
 * Publishes a content folder to Steam Workshop in two asynchronous steps: it creates an item to
 * obtain an id, then submits an update that sets the title, description, tags, content folder and
 * preview image. CreateAndUpdateItem and UpdateExistedItem do not run these steps directly. They
 * enqueue them on a TaskExecutor, whose polling tasks wait on the isCreated and isUpdated flags
 * that the Steam result handlers set. The stored id, both flags and the registered listener
 * actions form the state of one run. Reset, queued at the end, clears them, after any newly
 * created item has been subscribed.
 */
using System;
using App;
using Assets.Scripts.Controllers.Engine.SteamWorkshop;
using Assets.Scripts.Core.TaskManager;
using Steamworks;
using UnityEngine;

namespace Assets.Scripts.Controllers.Engine
{
	public class WorkshopItemCreator
	{
		private Steamworks.PublishedFileId_t m_PublishedFileId;

		private Steamworks.UGCUpdateHandle_t m_UGCUpdateHandle;
		private string localPath = "template0";

		private CallResult<CreateItemResult_t> OnCreateItemResultCallResult;

		private CallResult<SubmitItemUpdateResult_t> OnSubmitItemUpdateResultCallResult;

		private bool isCreated;

		private bool isUpdated;

		/// <summary>
		/// Multicast listeners added through OnCreateItemAction and OnUpdateItemAction. Reset nulls
		/// them at the end of each queued run, so callers must register again for every run.
		/// </summary>
		private Action onCreateItemAction;

		private Action onUpdateItemAction;

		private TaskExecutor taskManager = new TaskExecutor();

		public WorkshopItemCreator()
		{
			OnCreateItemResultCallResult = CallResult<CreateItemResult_t>.Create(OnCreateItemResult);
			OnSubmitItemUpdateResultCallResult = CallResult<SubmitItemUpdateResult_t>.Create(OnSubmitItemUpdateResult);
		}

		/// <summary>
		/// Queue order: create, wait for the create result, update or skip, wait for the update
		/// result, subscribe if an id exists, then reset.
		/// </summary>
		public void CreateAndUpdateItem(string path, string[] tags, string title, string description)
		{
			taskManager.AddInstantTask(new TaskAction(CreateItem), false);
			// Blocks the queue until OnCreateItemResult sets isCreated, which happens even when
			// creation failed; a failed create leaves an invalid id, so update and subscribe are skipped.
			taskManager.AddTask(new TaskFunction(IsCreated), false);
			// On a failed create, this marks the update done and still notifies listeners, so the
			// IsUpdated wait passes without submitting anything. path, tags, title and description
			// are captured by this closure when it is queued.
			taskManager.AddInstantTask(new TaskAction(delegate
			{
				if (GetPublishedFileId() == Steamworks.PublishedFileId_t.Invalid)
				{
					isUpdated = true;
					if (onUpdateItemAction != null)
					{
						onUpdateItemAction();
					}
					return;
				}
				UpdateItem(GetPublishedFileId(), path, tags, title, description);
			}), false);
			taskManager.AddTask(new TaskFunction(IsUpdated), false);
			taskManager.AddInstantTask(new TaskAction(delegate
			{
				// Only a successfully created item is subscribed.
				if (GetPublishedFileId() != Steamworks.PublishedFileId_t.Invalid)
				{
					WorkshopContentController.SubscribeItem(GetPublishedFileId());
				}
			}), false);
			// Reset runs last so that the next queued run starts with cleared flags, id and
			// listeners.
			taskManager.AddInstantTask(new TaskAction(Reset), false);
		}

		/// <summary>
		/// Reuses the given id, so there is no create step, no isCreated wait and no subscription.
		/// </summary>
		public void UpdateExistedItem(Steamworks.PublishedFileId_t publishedFileId, string path, string[] tags, string title, string description)
		{
			taskManager.AddInstantTask(new TaskAction(delegate
			{
				UpdateItem(publishedFileId, path, tags, title, description);
			}), false);
			taskManager.AddTask(new TaskFunction(IsUpdated), false);
			taskManager.AddInstantTask(new TaskAction(Reset), false);
		}

		public void CreateItem()
		{
			SteamAPICall_t hAPICall = SteamUGC.CreateItem(SteamUtils.GetAppID(), EWorkshopFileType.k_EWorkshopFileTypeCommunity);
			OnCreateItemResultCallResult.Set(hAPICall, null);
		}

		public void OnCreateItemResult(CreateItemResult_t pCallback, bool bIOFailure)
		{
			// The id (invalid on error) is stored and isCreated set before the result is checked,
			// so waiting tasks resume on error as well as on success.
			m_PublishedFileId = (bIOFailure || pCallback.m_eResult != EResult.k_EResultOK) ? Steamworks.PublishedFileId_t.Invalid : pCallback.m_nPublishedFileId;
			isCreated = true;
			if (onCreateItemAction != null)
			{
				onCreateItemAction();
			}
			Debug.Log("[" + 3403 + " - CreateItemResult_t] - " + pCallback.m_eResult + " -- " + pCallback.m_nPublishedFileId + " -- " + pCallback.m_bUserNeedsToAcceptWorkshopLegalAgreement);
			if (pCallback.m_eResult!=EResult.k_EResultOK)
			{
				App.View.Gui.ErrorWindow.ShowError(pCallback.m_eResult.ToString(), false);
			}
			// The legal-agreement flag is checked separately from the result, and the stored id
			// (which may be Invalid) is passed to the controller.
			if (pCallback.m_bUserNeedsToAcceptWorkshopLegalAgreement)
			{
				WorkshopContentController.ShowLegalAgreement(m_PublishedFileId);
			}
		}

		/// <summary>
		/// StartItemUpdate must supply the handle before any Set call. All edits are batched on
		/// that handle and sent together by SubmitItemUpdate. Storing the id makes
		/// GetPublishedFileId report the item being updated.
		/// </summary>
		public void UpdateItem(Steamworks.PublishedFileId_t publishedFileId, string path, string[] tags, string title, string description)
		{
			m_PublishedFileId = publishedFileId;
			m_UGCUpdateHandle = SteamUGC.StartItemUpdate(SteamUtils.GetAppID(), m_PublishedFileId);
			// Cleared before submitting, so IsUpdated waits for this submission's result rather
			// than an earlier one.
			isUpdated = false;
			Debug.Log("WorkshopCreateItem::UpdateItem publishedFileId=" + publishedFileId + " path=" + path);
			SteamUGC.SetItemTitle(m_UGCUpdateHandle, title);
			SteamUGC.SetItemDescription(m_UGCUpdateHandle, description);
			SteamUGC.SetItemUpdateLanguage(m_UGCUpdateHandle, "english");
			SteamUGC.SetItemMetadata(m_UGCUpdateHandle, string.Empty);
			SteamUGC.SetItemVisibility(m_UGCUpdateHandle, ERemoteStoragePublishedFileVisibility.k_ERemoteStoragePublishedFileVisibilityPublic);
			bool isKeyValueTag = SteamUGC.AddItemKeyValueTag(m_UGCUpdateHandle, "Level", "Miamy");
			Debug.Log("isKeyValueTag=" + isKeyValueTag);
			SteamUGC.SetItemTags(m_UGCUpdateHandle, tags);
			// For path "levels/a" the content folder is "levels/a/" and the preview is
			// "levels/a/preview.png", so the folder must hold preview.png.
			SteamUGC.SetItemContent(m_UGCUpdateHandle, path + "/");
			SteamUGC.SetItemPreview(m_UGCUpdateHandle, path + "/preview.png");
			SteamAPICall_t hAPICall = SteamUGC.SubmitItemUpdate(m_UGCUpdateHandle, string.Empty);
			OnSubmitItemUpdateResultCallResult.Set(hAPICall, null);
		}

		private void OnSubmitItemUpdateResult(SubmitItemUpdateResult_t pCallback, bool bIOFailure)
		{
			Debug.Log("[" + 3404 + " - SubmitItemUpdateResult_t] - " + pCallback.m_eResult + " -- " + pCallback.m_bUserNeedsToAcceptWorkshopLegalAgreement);
			if (pCallback.m_eResult!=EResult.k_EResultOK)
			{
				App.View.Gui.ErrorWindow.ShowError(pCallback.m_eResult.ToString(), false);
			}
			// Set whatever the result, so the queue does not stall on a failed submission.
			isUpdated = true;
			if (onUpdateItemAction != null)
			{
				onUpdateItemAction();
			}
		}

		public bool IsCreated()
		{
			return isCreated;
		}

		public bool IsUpdated()
		{
			return isUpdated;
		}

		public Steamworks.PublishedFileId_t GetPublishedFileId()
		{
			return m_PublishedFileId;
		}

		/// <summary>
		/// Also invalidates the update handle. Listeners are dropped here, not after they are
		/// invoked.
		/// </summary>
		public void Reset()
		{
			m_UGCUpdateHandle = Steamworks.UGCUpdateHandle_t.Invalid;
			m_PublishedFileId = Steamworks.PublishedFileId_t.Invalid;
			isCreated = false;
			isUpdated = false;
			onCreateItemAction = null;
			onUpdateItemAction = null;
		}

		public void OnCreateItemAction(Action act)
		{
			// Combine appends, so registering the same action twice invokes it twice per event
			// until Reset.
			onCreateItemAction = (Action)Delegate.Combine(onCreateItemAction, act);
		}

		public void OnUpdateItemAction(Action act)
		{
			onUpdateItemAction = (Action)Delegate.Combine(onUpdateItemAction, act);
		}
	}
}
