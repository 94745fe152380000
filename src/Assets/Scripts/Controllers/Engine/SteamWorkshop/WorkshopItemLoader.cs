/*
 * Wraps Steam Workshop item operations: the public methods start subscribe, unsubscribe, download,
 * vote and detail requests through SteamUGC, and the outcomes come back asynchronously to the
 * private handlers. Call results are tied to the handle that a given request returns. Download and
 * install notices arrive instead as broadcast callbacks that are not tied to any one request. The
 * handlers log each outcome, show non-OK results in the error window, and pass finished downloads
 * and failed votes to WorkshopContentController. No handler runs until the application pumps Steam
 * callbacks.
 */
using App;
using Steamworks;
using UnityEngine;


namespace Assets.Scripts.Controllers.Engine.SteamWorkshop
{
	public class WorkshopItemLoader
	{
		/// <summary>
		/// Broadcast registration: it fires for each download result Steam reports, not only for
		/// downloads started through DownloadItem.
		/// </summary>
		private Callback<DownloadItemResult_t> m_DownloadItemResult;

		private CallResult<SteamUGCRequestUGCDetailsResult_t> OnSteamUGCRequestUGCDetailsResultCallResult;

		private CallResult<RemoteStorageSubscribePublishedFileResult_t> OnRemoteStorageSubscribePublishedFileResultCallResult;

		private CallResult<RemoteStorageUnsubscribePublishedFileResult_t> OnRemoteStorageUnsubscribePublishedFileResultCallResult;

		private Callback<ItemInstalled_t> m_ItemInstalled;

		/// <summary>
		/// Shared by VoteUp and VoteDown. Calling Set again replaces any pending call, so a second
		/// vote sent before the first result arrives drops the first result.
		/// </summary>
		private CallResult<SetUserItemVoteResult_t> OnSetUserItemVoteResultCallResult;

		/// <summary>
		/// All handlers are registered once, up front, so results of later requests and any
		/// download or install events reach this instance.
		/// </summary>
		public WorkshopItemLoader()
		{
			m_DownloadItemResult = Callback<DownloadItemResult_t>.Create(OnDownloadItemResult);
			m_ItemInstalled = Callback<ItemInstalled_t>.Create(OnItemInstalled);
			OnSteamUGCRequestUGCDetailsResultCallResult = CallResult<SteamUGCRequestUGCDetailsResult_t>.Create(OnSteamUGCRequestUGCDetailsResult);
			OnRemoteStorageSubscribePublishedFileResultCallResult = CallResult<RemoteStorageSubscribePublishedFileResult_t>.Create(OnRemoteStorageSubscribePublishedFileResult);
			OnRemoteStorageUnsubscribePublishedFileResultCallResult = CallResult<RemoteStorageUnsubscribePublishedFileResult_t>.Create(OnRemoteStorageUnsubscribePublishedFileResult);
			OnSetUserItemVoteResultCallResult = CallResult<SetUserItemVoteResult_t>.Create(OnSetUserItemVoteResult);
		}

		public void RequestUGCDetails(Steamworks.PublishedFileId_t publishedFileId)
		{
			// The 60 is the maximum age in seconds of cached details that Steam may return instead
			// of querying again.
			SteamAPICall_t hAPICall = SteamUGC.RequestUGCDetails(publishedFileId, 60);
			OnSteamUGCRequestUGCDetailsResultCallResult.Set(hAPICall, null);
		}

		public void SubscribeItem(Steamworks.PublishedFileId_t publishedFileId)
		{
			SteamAPICall_t hAPICall = SteamUGC.SubscribeItem(publishedFileId);
			OnRemoteStorageSubscribePublishedFileResultCallResult.Set(hAPICall, null);
		}

		public void UnsubscribeItem(Steamworks.PublishedFileId_t publishedFileId)
		{
			SteamAPICall_t hAPICall = SteamUGC.UnsubscribeItem(publishedFileId);
			OnRemoteStorageUnsubscribePublishedFileResultCallResult.Set(hAPICall, null);
		}

		public void DownloadItem(Steamworks.PublishedFileId_t publishedFileId)
		{
			// There is no call result here; completion is reported through the
			// DownloadItemResult_t broadcast, and true asks for a high-priority download.
			SteamUGC.DownloadItem(publishedFileId, true);
		}

		public void VoteUp(Steamworks.PublishedFileId_t publishedFileId)
		{
			SteamAPICall_t hAPICall = SteamUGC.SetUserItemVote(publishedFileId, true);
			OnSetUserItemVoteResultCallResult.Set(hAPICall, null);
		}

		public void VoteDown(Steamworks.PublishedFileId_t publishedFileId)
		{
			SteamAPICall_t hAPICall = SteamUGC.SetUserItemVote(publishedFileId, false);
			OnSetUserItemVoteResultCallResult.Set(hAPICall, null);
		}

		private void OnRemoteStorageSubscribePublishedFileResult(RemoteStorageSubscribePublishedFileResult_t pCallback, bool bIOFailure)
		{
			Debug.Log("OnRemoteStorageSubscribePublishedFileResult [" + 1313 + " - RemoteStorageSubscribePublishedFileResult] - " + pCallback.m_eResult + " -- " + pCallback.m_nPublishedFileId);
			// Only non-OK results reach the error window; a successful subscription is just
			// logged.
			if (pCallback.m_eResult!=EResult.k_EResultOK)
			{
				App.View.Gui.ErrorWindow.ShowError(pCallback.m_eResult.ToString(), true);
			}
		}

		private void OnRemoteStorageUnsubscribePublishedFileResult(RemoteStorageUnsubscribePublishedFileResult_t pCallback, bool bIOFailure)
		{
			Debug.Log("[OnRemoteStorageUnsubscribePublishedFileResult" + 1315 + " - RemoteStorageUnsubscribePublishedFileResult] - " + pCallback.m_eResult + " -- " + pCallback.m_nPublishedFileId);
			if (pCallback.m_eResult!=EResult.k_EResultOK)
			{
				App.View.Gui.ErrorWindow.ShowError(pCallback.m_eResult.ToString(), true);
			}
		}

		private void OnDownloadItemResult(DownloadItemResult_t pCallback)
		{
			Debug.Log("OnDownloadItemResult [" + 3406 + " - DownloadItemResult_t] - " + pCallback.m_unAppID + " -- " + pCallback.m_nPublishedFileId + " -- " + pCallback.m_eResult);
			if (pCallback.m_eResult!=EResult.k_EResultOK)
			{
				App.View.Gui.ErrorWindow.ShowError(pCallback.m_eResult.ToString(), true);
			}
			// The controller is notified whatever the result, including failures already shown
			// above.
			WorkshopContentController.OnDownloadItem(pCallback.m_nPublishedFileId);
		}

		private void OnItemInstalled(ItemInstalled_t pCallback)
		{
			Debug.Log("OnItemInstalled [" + 3405 + " - ItemInstalled_t] - " + pCallback.m_unAppID + " -- " + pCallback.m_nPublishedFileId);
			// An install event takes the same path to the controller as a download result.
			WorkshopContentController.OnDownloadItem(pCallback.m_nPublishedFileId);
		}

		private void OnSetUserItemVoteResult(SetUserItemVoteResult_t pCallback, bool bIOFailure)
		{
			Debug.Log("[" + 3408 + " - SetUserItemVoteResult] - " + pCallback.m_nPublishedFileId + " -- " + pCallback.m_eResult + " -- " + pCallback.m_bVoteUp);
			// Only a failed vote reaches the error window and the controller; a successful vote is
			// just logged.
			if (pCallback.m_eResult!=EResult.k_EResultOK)
			{
				App.View.Gui.ErrorWindow.ShowError(pCallback.m_eResult.ToString(), false);
				WorkshopContentController.OnErrorVote(pCallback.m_nPublishedFileId);
			}
		}

		private void OnSteamUGCRequestUGCDetailsResult(SteamUGCRequestUGCDetailsResult_t Details, bool cashed)
		{
		}
	}
}
