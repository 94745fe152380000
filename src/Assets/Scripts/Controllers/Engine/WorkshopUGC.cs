/*
 * Loads several Steam Workshop item lists for the running app and keeps them as WorkshopItem
 * models for the UI: top rated by votes, most subscribed, the user's subscriptions, newest, and a
 * featured set. Load queues one query at a time on a TaskExecutor, with a CanLoad gate after each
 * one. The gate is needed because every query writes the single shared query handle and
 * currentState, and the completion callback uses currentState to pick which list to fill. Each
 * callback copies results into its list and returns currentState to defaultState, which makes
 * CanLoad true again. Vote, download and removal calls later edit the loaded lists in place and
 * persist through WorkshopFileController and SaveGameController.
 */
using Assets.Scripts.Controllers.Game.SaveGame;
using Assets.Scripts.Controllers.Engine.SteamWorkshop;
using static App.View.Gui;
using Assets.Scripts.Core.TaskManager;
using Steamworks;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using System.Linq;
using Assets.Scripts.Workshop.LevelManagement;

namespace Assets.Scripts.Controllers.Engine
{
	public class WorkshopUGC : MonoBehaviour
	{
		/// <summary>
		/// Records which query is in flight so OnSteamUGCQueryCompleted can route its result;
		/// defaultState means no query is pending, which is what CanLoad and IsLoadAllComplete
		/// test.
		/// </summary>
		public enum UGSState
		{
			defaultState,
			downloadTopRate,
			downloadLatest,
			downloadSubscribed,
			downloadTopSubscribed,
			downloadFeatured,
		}

		/// <summary>
		/// Cap on models kept from one result page for the top-rated and latest lists.
		/// </summary>
		const int MAX_STORED_ITEMS = 30;

		/// <summary>
		/// Handle of the one query in flight: each Load method overwrites it and the callbacks read
		/// results from it, so a new query must not start before the previous callback has run.
		/// </summary>
		private UGCQueryHandle_t m_UGCQueryHandle;
        /// <summary>
        /// Receives the ranked and subscribed query results; the featured details query goes
        /// through OnSteamQueryUGCDetailsCallRequest instead.
        /// </summary>
        CallResult<SteamUGCQueryCompleted_t> OnSteamUGCQueryCompletedCallResult;
        CallResult<SteamUGCQueryCompleted_t> OnSteamQueryUGCDetailsCallRequest;

        private List<WorkshopItem> topRatedItems;
        private List<WorkshopItem> gameSubscribedItems;
        private List<WorkshopItem> latestItems;
        /// <summary>
        /// Filled from the most-subscribed query; it has no getter and only feeds
        /// AddItemsToLatestListFromTopSubscribedList.
        /// </summary>
        private List<WorkshopItem> topSubscribedItems;
        private List<WorkshopItem> featuredItems;
        /// <summary>
        /// Raw IDs from SteamUGC.GetSubscribedItems, refilled each time the top-rated query
        /// returns.
        /// </summary>
        private List<PublishedFileId_t> allSubscribedItems;
        /// <summary>
        /// Featured IDs from WorkshopFeaturedController; null means no featured query is sent.
        /// </summary>
        private List<ulong> _featuredItemsList = null;

		private TaskExecutor taskManager = new TaskExecutor ();

		private bool loadTopRatedComplete = false;
		private bool loadSubscribedComplete = false;
		private bool loadLatestComplete = false;
		private bool loadTopSubscribedComplete = false;
		private bool loadFeaturedComplete = false;

		/// <summary>
		/// One-based page number for the next subscribed query; reset to 1 once all pages are in.
		/// </summary>
		private int _subPage = 1;
		/// <summary>
		/// Running total of subscribed results received across pages, compared with the total match
		/// count to decide whether to request another page.
		/// </summary>
		private uint _subReceived = 0;
		private int _featuredItemIndex = 0;

		private UGSState currentState = UGSState.defaultState;
		
		public void Init()
		{
			
		}

		/// <summary>
		/// Resets the completion flags and replaces every list object, then queues the five queries
		/// in order with OnComplete as the last task. Lists handed out earlier by the getters are
		/// old objects and are not refilled.
		/// </summary>
		public void Load(Action OnComplete = null)
		{
			loadTopRatedComplete = false;
			loadSubscribedComplete = false;
			loadLatestComplete = false;
			loadTopSubscribedComplete = false;
			loadFeaturedComplete = false;

            // The CallResults are created here, not in Init, so Load must run before any query
            // method is called.
            OnSteamUGCQueryCompletedCallResult = CallResult<SteamUGCQueryCompleted_t>.Create(OnSteamUGCQueryCompleted);
            OnSteamQueryUGCDetailsCallRequest = CallResult<SteamUGCQueryCompleted_t>.Create(OnSteamQueryUGCDetailsComplete);

            _featuredItemsList = WorkshopFeaturedController.GetPublishedFileIdWithDateFilter();

            topRatedItems = new List<WorkshopItem>();
            allSubscribedItems = new List<PublishedFileId_t>();
            gameSubscribedItems = new List<WorkshopItem>();
            topSubscribedItems = new List<WorkshopItem>();
            featuredItems = new List<WorkshopItem>();
            latestItems = new List<WorkshopItem>();

			// Local items go into gameSubscribedItems before any query, so the subscribed query
			// appends to them rather than replacing them.
			LoadLocalItems();

			// Each Load method moves currentState away from defaultState, so the CanLoad task
			// after it stays false until that query's callback resets the state. Top-subscribed
			// must finish before latest, because the latest parser merges topSubscribedItems into
			// its list.
			taskManager.AddInstantTask (LoadTopUGC);
			taskManager.AddTask (CanLoad);
			taskManager.AddInstantTask (LoadTopSubscribed);
			taskManager.AddTask (CanLoad);
			taskManager.AddInstantTask (LoadSubscribedUGC);
			taskManager.AddTask (CanLoad);
			taskManager.AddInstantTask (LoadLatestUGC);
			taskManager.AddTask (CanLoad);
			taskManager.AddInstantTask (LoadFeaturedUGC);
			taskManager.AddTask (CanLoad);
			taskManager.AddInstantTask (() => { OnComplete?.Invoke(); });
		}

        /// <summary>
        /// Requests page 1 of this app's items ranked by up-votes; the result is handled in
        /// OnSteamUGCQueryCompleted, routed by currentState.
        /// </summary>
        void LoadTopUGC()
        {
            currentState = UGSState.downloadTopRate;
            m_UGCQueryHandle = SteamUGC.CreateQueryAllUGCRequest(EUGCQuery.k_EUGCQuery_RankedByVotesUp, EUGCMatchingUGCType.k_EUGCMatchingUGCType_Items, AppId_t.Invalid, SteamUtils.GetAppID(), 1);
            SteamAPICall_t steamAPICall = SteamUGC.SendQueryUGCRequest(m_UGCQueryHandle);
            OnSteamUGCQueryCompletedCallResult.Set(steamAPICall);
        }

        /// <summary>
        /// Requests page 1 ranked by total unique subscribers; the parsed items end up only in the
        /// latest list.
        /// </summary>
        void LoadTopSubscribed()
        {
            currentState = UGSState.downloadTopSubscribed;
            m_UGCQueryHandle = SteamUGC.CreateQueryAllUGCRequest(EUGCQuery.k_EUGCQuery_RankedByTotalUniqueSubscriptions,
                EUGCMatchingUGCType.k_EUGCMatchingUGCType_Items, AppId_t.Invalid, SteamUtils.GetAppID(), 1);
            SteamAPICall_t steamAPICall = SteamUGC.SendQueryUGCRequest(m_UGCQueryHandle);
            OnSteamUGCQueryCompletedCallResult.Set(steamAPICall);
        }

        /// <summary>
        /// Requests page 1 ordered by publication date; its parser filters these items and then
        /// tops the list up from topSubscribedItems.
        /// </summary>
        void LoadLatestUGC()
        {
            currentState = UGSState.downloadLatest;
            m_UGCQueryHandle = SteamUGC.CreateQueryAllUGCRequest(EUGCQuery.k_EUGCQuery_RankedByPublicationDate, EUGCMatchingUGCType.k_EUGCMatchingUGCType_Items, AppId_t.Invalid, SteamUtils.GetAppID(), 1);
            SteamAPICall_t steamAPICall = SteamUGC.SendQueryUGCRequest(m_UGCQueryHandle);
            OnSteamUGCQueryCompletedCallResult.Set(steamAPICall);
        }

        /// <summary>
        /// Requests page 1 of the current user's subscriptions, newest first; later pages come from
        /// LoadSubscribedUGCAdditional using _subPage.
        /// </summary>
        void LoadSubscribedUGC()
        {
            currentState = UGSState.downloadSubscribed;
            m_UGCQueryHandle = SteamUGC.CreateQueryUserUGCRequest(SteamUser.GetSteamID().GetAccountID(), EUserUGCList.k_EUserUGCList_Subscribed, EUGCMatchingUGCType.k_EUGCMatchingUGCType_Items, EUserUGCListSortOrder.k_EUserUGCListSortOrder_CreationOrderDesc, AppId_t.Invalid, SteamUtils.GetAppID(), 1);
            SteamAPICall_t steamAPICall = SteamUGC.SendQueryUGCRequest(m_UGCQueryHandle);
            OnSteamUGCQueryCompletedCallResult.Set(steamAPICall);
        }

        /// <summary>
        /// Same query as LoadSubscribedUGC but for page _subPage; it is queued by
        /// GetSubscribedWorkshopItems while results remain.
        /// </summary>
        void LoadSubscribedUGCAdditional()
        {
			currentState = UGSState.downloadSubscribed;
			m_UGCQueryHandle = SteamUGC.CreateQueryUserUGCRequest(SteamUser.GetSteamID().GetAccountID(), EUserUGCList.k_EUserUGCList_Subscribed, EUGCMatchingUGCType.k_EUGCMatchingUGCType_Items, EUserUGCListSortOrder.k_EUserUGCListSortOrder_CreationOrderDesc, AppId_t.Invalid, SteamUtils.GetAppID(), (uint)_subPage);
            SteamAPICall_t steamAPICall = SteamUGC.SendQueryUGCRequest(m_UGCQueryHandle);
            OnSteamUGCQueryCompletedCallResult.Set(steamAPICall);
		}

		void LoadFeaturedUGC ()
		{
            // With no featured IDs nothing is sent and currentState stays defaultState, so CanLoad
            // stays true. However, loadFeaturedComplete stays false, so IsLoadAllComplete keeps
            // returning false for this load.
            if (_featuredItemsList == null)
            {
                return;
            }
            currentState = UGSState.downloadFeatured;
            // Converts each stored ulong into a PublishedFileId_t and asks for details of exactly
            // those files.
            var publishedFiles = _featuredItemsList.ConvertAll(e => { return new PublishedFileId_t(e); }).ToArray();
            m_UGCQueryHandle = SteamUGC.CreateQueryUGCDetailsRequest(publishedFiles, (uint)publishedFiles.Length);
            SteamAPICall_t steamAPICall = SteamUGC.SendQueryUGCRequest(m_UGCQueryHandle);
            OnSteamQueryUGCDetailsCallRequest.Set(steamAPICall);
        }

		public List<WorkshopItem> GetTopRatedItemList()
		{
			return topRatedItems;
		}

		public List<WorkshopItem> GetSubscribedItemList()
		{
			return gameSubscribedItems;
		}

		public List<WorkshopItem> GetLatestItemList()
		{
			return latestItems;
		}

		public List<WorkshopItem> GetFeaturedItemList()
		{
			return featuredItems;
		}

		/// <summary>
		/// Linear scan by published file ID; the other GetIf methods do the same on their own
		/// lists.
		/// </summary>
		public bool GetIfItemSubscribed(PublishedFileId_t publishedFileIdT)
		{
			return gameSubscribedItems.Where(item => item.publishedFileId == publishedFileIdT).Count() > 0;
		}

		public bool GetIfLatestItem(PublishedFileId_t publishedFileIdT)
		{
			return latestItems.Where(item => item.publishedFileId == publishedFileIdT).Count() > 0;
		}

		public bool GetIfTopItem(PublishedFileId_t publishedFileIdT)
		{
			return topRatedItems.Where(item => item.publishedFileId == publishedFileIdT).Count() > 0;
		}

		/// <summary>
		/// True only when no query is pending and all five flags are set; the subscribed flag waits
		/// for the last page.
		/// </summary>
		public bool IsLoadAllComplete()
		{
			return currentState == UGSState.defaultState && 
				loadLatestComplete && 
				loadSubscribedComplete && 
				loadTopRatedComplete && 
				loadTopSubscribedComplete && 
				loadFeaturedComplete;
		}

		public bool CanLoad()
		{
			return currentState == UGSState.defaultState;
		}

        /// <summary>
        /// Builds featured WorkshopItems from the details query result, then marks the featured
        /// load done and returns currentState to defaultState.
        /// </summary>
        void OnSteamQueryUGCDetailsComplete(SteamUGCQueryCompleted_t pCallback, bool bIOFailure)
        {
			// On failure this clears currentState and counts the featured list as loaded, empty.
			if (pCallback.m_eResult != EResult.k_EResultOK)
            {
                Debug.Log("Fail request !!!");
                loadFeaturedComplete = true;
                currentState = UGSState.defaultState;
                return;
            }
            for (uint i = 0; i < pCallback.m_unNumResultsReturned; i++)
			{
				SteamUGCDetails_t pDetails;
				bool bResult = SteamUGC.GetQueryUGCResult(m_UGCQueryHandle, i, out pDetails);
				if (!bResult)
					continue;

				// Items whose creator app is not this app are dropped.
				if (pDetails.m_nCreatorAppID != SteamUtils.GetAppID())
					continue;

				string previewUrl;
				// Items without a preview URL are skipped, so they never reach the list.
				bResult = SteamUGC.GetQueryUGCPreviewURL(m_UGCQueryHandle, i, out previewUrl, 1024);
				if (!bResult)
					continue;

				var state = (EItemState)SteamUGC.GetItemState(pDetails.m_nPublishedFileId);

				var widgetModel = new WorkshopItem(pDetails, previewUrl);

				ulong folderSize;
				string path;
				uint unTimeStamp;

				// The install folder path goes to the model together with the item's Steam state.
				bResult = SteamUGC.GetItemInstallInfo(pDetails.m_nPublishedFileId, out folderSize, out path, 1024, out unTimeStamp);
				widgetModel.SetCurrentState(state, path);

				// Applies the vote the player stored locally for this file.
				widgetModel.Vote(WorkshopFileController.GetVoteLocalFileLevelData(pDetails.m_nPublishedFileId));

				featuredItems.Add(widgetModel);
			}
            loadFeaturedComplete = true;
            currentState = UGSState.defaultState;
			Debug.Log("GetFeaturesWorkshopItems =" + featuredItems.Count);
        }

		void OnSteamUGCQueryCompleted(SteamUGCQueryCompleted_t pCallback, bool bIOFailure)
		{
            Debug.Log("[" + SteamUGCQueryCompleted_t.k_iCallback + " - SteamUGCQueryCompleted_t] - " + pCallback.m_handle + " -- " + pCallback.m_eResult + " -- " + pCallback.m_unNumResultsReturned + " -- " + pCallback.m_unTotalMatchingResults + " -- " + pCallback.m_bCachedData);
            var result = pCallback.m_eResult;
            // A failed result only shows an error window; the parsing and state reset below still
            // run.
            if (result != EResult.k_EResultOK)
            {
                ErrorWindow.ShowError(pCallback.m_eResult.ToString(), true);
            }
			// currentState picks the parser, and each branch releases the handle and resets
			// currentState. For any other state, including downloadFeatured, the callback does
			// nothing.
			if (currentState == UGSState.downloadTopRate)
			{
				ParseTopUGC (pCallback);
				SteamUGC.ReleaseQueryUGCRequest(m_UGCQueryHandle);
				currentState = UGSState.defaultState;
				return;
			}

			if (currentState == UGSState.downloadTopSubscribed)
			{
				ParseTopSubscribedUGC (pCallback);
				SteamUGC.ReleaseQueryUGCRequest(m_UGCQueryHandle);
				currentState = UGSState.defaultState;
				return;
			}

			if (currentState == UGSState.downloadSubscribed)
			{
				ParseSubscribedUGC (pCallback);
				SteamUGC.ReleaseQueryUGCRequest(m_UGCQueryHandle);
				currentState = UGSState.defaultState;
				return;
			}

			if (currentState == UGSState.downloadLatest)
			{
				ParseLatestUGC(pCallback);
				SteamUGC.ReleaseQueryUGCRequest(m_UGCQueryHandle);
				currentState = UGSState.defaultState;
				return;
			}
		}

		void ParseTopUGC (SteamUGCQueryCompleted_t pCallback)
		{
			// Refreshes the raw subscribed ID list, sizing the buffer by the number of results on
			// this page.
			GetSubscribedItems ((int)pCallback.m_unNumResultsReturned);
			GetTopWorkshopItems (pCallback);
			loadTopRatedComplete = true;
		}

		void ParseTopSubscribedUGC (SteamUGCQueryCompleted_t pCallback)
		{
			GetTopSubscribedWorkshopItems (pCallback);
			loadTopSubscribedComplete = true;
		}

		/// <summary>
		/// Does not set loadSubscribedComplete; GetSubscribedWorkshopItems sets it once the last
		/// page is in.
		/// </summary>
		void ParseSubscribedUGC (SteamUGCQueryCompleted_t pCallback)
		{
			GetSubscribedWorkshopItems (pCallback);
		}

		void ParseLatestUGC (SteamUGCQueryCompleted_t pCallback)
		{
			GetLatestWorkshopItems (pCallback);
			loadLatestComplete = true;
		}

		void GetTopWorkshopItems(SteamUGCQueryCompleted_t pCallback)
		{
			Debug.Log ("GetTopWorkshopItems");
			for (uint i = 0; i < pCallback.m_unNumResultsReturned; i++)
			{
				// Stops at MAX_STORED_ITEMS models; results skipped below do not count towards the
				// cap.
				if (topRatedItems.Count >= MAX_STORED_ITEMS)
					break;

				SteamUGCDetails_t pDetails;
				bool bResult = SteamUGC.GetQueryUGCResult(m_UGCQueryHandle, i, out pDetails);
				if (!bResult)
					continue;

				string previewUrl;
				bResult = SteamUGC.GetQueryUGCPreviewURL(m_UGCQueryHandle, i, out previewUrl, 1024);
				if (!bResult)
					continue;

				var state = (EItemState)SteamUGC.GetItemState(pDetails.m_nPublishedFileId);

                var widgetModel = new WorkshopItem(pDetails, previewUrl);

                ulong folderSize;
                string path;
                uint unTimeStamp;

                bResult = SteamUGC.GetItemInstallInfo(pDetails.m_nPublishedFileId, out folderSize, out path, 1024, out unTimeStamp);
                widgetModel.SetCurrentState(state, path);

				widgetModel.Vote(WorkshopFileController.GetVoteLocalFileLevelData(pDetails.m_nPublishedFileId));

				topRatedItems.Add(widgetModel);
			}
			Debug.Log ("GetTopWorkshopItems =" + topRatedItems.Count);
        }

		void GetSubscribedWorkshopItems (SteamUGCQueryCompleted_t pCallback)
		{
			Debug.Log ("GetSubscribedWorkshopItems");
			// Loops over the total match count across all pages, not over the count returned on
			// this page.
			for (uint i = 0; i < pCallback.m_unTotalMatchingResults; i++)
			{
				SteamUGCDetails_t pDetails;
				bool bResult = SteamUGC.GetQueryUGCResult(m_UGCQueryHandle, i, out pDetails);
				if (!bResult)
					continue;

				string previewUrl;
				bResult = SteamUGC.GetQueryUGCPreviewURL(m_UGCQueryHandle, i, out previewUrl, 1024);
				if (!bResult)
					continue;

				var state = (EItemState)SteamUGC.GetItemState(pDetails.m_nPublishedFileId);

				var widgetModel = new WorkshopItem(pDetails, previewUrl);

				ulong folderSize;
				string path;
				uint unTimeStamp;

				bResult = SteamUGC.GetItemInstallInfo(pDetails.m_nPublishedFileId, out folderSize, out path, 1024, out unTimeStamp);
				widgetModel.SetCurrentState(state, path);

				widgetModel.Vote(WorkshopFileController.GetVoteLocalFileLevelData(pDetails.m_nPublishedFileId));

				gameSubscribedItems.Add(widgetModel);
			}

			// Paging example: with 120 matches and 50 per page, _subReceived goes 50, 100, 120.
			// The first two values are below 120, so pages 2 and 3 are queued; at 120 the counters
			// reset and the flag is set. A page with zero results also ends paging.
			_subReceived += pCallback.m_unNumResultsReturned;
			if (pCallback.m_unNumResultsReturned > 0 && pCallback.m_unTotalMatchingResults > _subReceived)
			{
				_subPage ++;

				// The CanLoad gate is queued before the next page request; currentState is reset
				// by OnSteamUGCQueryCompleted after this method returns.
				taskManager.AddTask (CanLoad);
				taskManager.AddInstantTask (LoadSubscribedUGCAdditional);
			}
			else
			{
				_subPage = 1;
				_subReceived = 0;
				loadSubscribedComplete = true;
			}
			Debug.Log ("GetSubscribedWorkshopItems =" + gameSubscribedItems.Count);
		}

		void GetLatestWorkshopItems (SteamUGCQueryCompleted_t pCallback)
		{
			Debug.Log ("GetLatestWorkshopItems");
			for (uint i = 0; i < pCallback.m_unNumResultsReturned; i++)
			{
				if (latestItems.Count >= MAX_STORED_ITEMS)
					break;

				SteamUGCDetails_t pDetails;
				bool bResult = SteamUGC.GetQueryUGCResult(m_UGCQueryHandle, i, out pDetails);
				if (!bResult)
					continue;

				string previewUrl;
				bResult = SteamUGC.GetQueryUGCPreviewURL(m_UGCQueryHandle, i, out previewUrl, 1024);
				if (!bResult)
					continue;

				var state = (EItemState)SteamUGC.GetItemState(pDetails.m_nPublishedFileId);

                var widgetModel = new WorkshopItem(pDetails, previewUrl);

                ulong folderSize;
                string path;
                uint unTimeStamp;

                bResult = SteamUGC.GetItemInstallInfo(pDetails.m_nPublishedFileId, out folderSize, out path, 1024, out unTimeStamp);
                widgetModel.SetCurrentState(state, path);

				widgetModel.Vote(WorkshopFileController.GetVoteLocalFileLevelData(pDetails.m_nPublishedFileId));

				// Levels the player has completed and items the player has down-voted are left out
				// of the latest list.
				if (!WorkshopFileController.IsCompletedLevelLocalFileLevelData(pDetails.m_nPublishedFileId))
				{
					if(!widgetModel.IsDownVote())
						latestItems.Add(widgetModel);
				}
			}

			// Tops the list up with most-subscribed items that are not already in it.
			AddItemsToLatestListFromTopSubscribedList ();
			Debug.Log ("GetLatestWorkshopItems =" + latestItems.Count);
        }

        void GetTopSubscribedWorkshopItems(SteamUGCQueryCompleted_t pCallback)
        {
			Debug.Log ("GetTopSubscribedWorkshopItems");
			for (uint i = 0; i < pCallback.m_unNumResultsReturned; i++)
			{
				if (latestItems.Count >= MAX_STORED_ITEMS)
					break;

				SteamUGCDetails_t pDetails;
				bool bResult = SteamUGC.GetQueryUGCResult(m_UGCQueryHandle, i, out pDetails);
				if (!bResult)
					continue;

				string previewUrl;
				bResult = SteamUGC.GetQueryUGCPreviewURL(m_UGCQueryHandle, i, out previewUrl, 1024);
				if (!bResult)
					continue;

				var state = (EItemState)SteamUGC.GetItemState(pDetails.m_nPublishedFileId);

                var widgetModel = new WorkshopItem(pDetails, previewUrl);

                ulong folderSize;
                string path;
                uint unTimeStamp;

                bResult = SteamUGC.GetItemInstallInfo(pDetails.m_nPublishedFileId, out folderSize, out path, 1024, out unTimeStamp);
                widgetModel.SetCurrentState(state, path);

				// No local vote is applied to these models, unlike in the other lists.
				topSubscribedItems.Add(widgetModel);
			}
			Debug.Log ("GetTopSubscribedWorkshopItems =" + topSubscribedItems.Count);

		}

		void AddItemsToLatestListFromTopSubscribedList ()
		{
			foreach (var workshopItem in topSubscribedItems) 
			{
				// The check comes before each add and uses >, so the list can end with
				// MAX_STORED_ITEMS + 1 entries: at 30 items, one more is still added.
				if (latestItems.Count > MAX_STORED_ITEMS)
					break;

				// Duplicates are detected by published file ID, not by object identity.
				if(!ItemExistsInList(latestItems, workshopItem.publishedFileId))
					latestItems.Add (workshopItem);
			}
		}

		bool ItemExistsInList (List<WorkshopItem> list, PublishedFileId_t id)
		{
			foreach (var item in list) 
			{
				if (item.publishedFileId == id)
					return true;
			}
			return false;
		}		

		/// <summary>
		/// Clears allSubscribedItems and refills it from SteamUGC.GetSubscribedItems, with room for
		/// at most max IDs.
		/// </summary>
		void GetSubscribedItems (int max)
		{
            allSubscribedItems.Clear();

            var items = new PublishedFileId_t[max];
			uint numItems = SteamUGC.GetSubscribedItems(items, (uint)items.Length);

			foreach (var item in items) 
			{
				allSubscribedItems.Add(item);
			}
		}

		/// <summary>
		/// Writes every field of a single-item details result to the log; it changes no state.
		/// </summary>
		void OnSteamUGCRequestUGCDetailsResult (SteamUGCRequestUGCDetailsResult_t pCallback, bool bIOFailure)
		{
			Debug.Log("[" + SteamUGCRequestUGCDetailsResult_t.k_iCallback + " - SteamUGCRequestUGCDetailsResult_t] - " + pCallback.m_details + " -- " + pCallback.m_bCachedData);
			Debug.Log ( pCallback.m_details.m_nPublishedFileId + " -- "
				+ pCallback.m_details.m_eResult + " -- "
				+ pCallback.m_details.m_eFileType + " -- "
				+ pCallback.m_details.m_nCreatorAppID + " -- "
				+ pCallback.m_details.m_nConsumerAppID + " -- "
				+ pCallback.m_details.m_rgchTitle + " -- "
				+ pCallback.m_details.m_rgchDescription + " -- "
				+ pCallback.m_details.m_ulSteamIDOwner + " -- "
				+ pCallback.m_details.m_rtimeCreated + " -- "
				+ pCallback.m_details.m_rtimeUpdated + " -- "
				+ pCallback.m_details.m_rtimeAddedToUserList + " -- "
				+ pCallback.m_details.m_eVisibility + " -- "
				+ pCallback.m_details.m_bBanned + " -- "
				+ pCallback.m_details.m_bAcceptedForUse + " -- "
				+ pCallback.m_details.m_bTagsTruncated + " -- "
				+ pCallback.m_details.m_rgchTags + " -- "
				+ pCallback.m_details.m_hFile + " -- "
				+ pCallback.m_details.m_hPreviewFile + " -- "
				+ pCallback.m_details.m_pchFileName + " -- "
				+ pCallback.m_details.m_nFileSize + " -- "
				+ pCallback.m_details.m_nPreviewFileSize + " -- "
				+ pCallback.m_details.m_rgchURL + " -- "
				+ pCallback.m_details.m_unVotesUp + " -- "
				+ pCallback.m_details.m_unVotesDown + " -- "
				+ pCallback.m_details.m_flScore + " -- "
				+ pCallback.m_details.m_unNumChildren);

        }

		/// <summary>
		/// Matching items in the top-rated and latest lists get the downloaded state, their current
		/// Steam state and install folder, and are added to gameSubscribedItems. The ID is then
		/// stored in the save data, which is saved.
		/// </summary>
		public void OnDownloadItem (PublishedFileId_t id)
		{
			ulong folderSize;
			string Folder;
			uint unTimeStamp;

			var state = (EItemState)SteamUGC.GetItemState(id);

			bool bResult = SteamUGC.GetItemInstallInfo(id, out folderSize, out Folder, 1024, out unTimeStamp);

            topRatedItems.ForEach(item =>
            {
                if (item.publishedFileId.Equals(id))
                {
                    item.SetDownloadedState();

					item.SetCurrentState(state, Folder);
					gameSubscribedItems.Add(item);
                }
            });

            latestItems.ForEach(item =>
            {
                if (item.publishedFileId.Equals(id))
                {
                    item.SetDownloadedState();
					item.SetCurrentState(state, Folder);
					gameSubscribedItems.Add(item);
                }
            });

			SaveGameController.Instance.GetSaveGameData().AddWorkshopLevel((int)id.m_PublishedFileId);
			SaveGameController.Instance.Save();
		}

		/// <summary>
		/// Builds subscribed models from disk without any Steam query: each subdirectory of the
		/// workshop data path that matches stored local level data becomes a WorkshopItem. It is
		/// owned by the current user, has state None and uses the folder as its path.
		/// </summary>
		public void LoadLocalItems()
		{
			Debug.Log ("LoadLocalItems");
			WorkshopFileController.LoadLocalFileLevelDataList ();

			if(Directory.Exists(WorkshopFileController.Instance.workshopFilesDataPath))
			{
                string[] dirs = Directory.GetDirectories(WorkshopFileController.Instance.workshopFilesDataPath);
                foreach (string s in dirs)
                {
					// The ID is the folder's full path with the data path removed; for example,
					// data path D/ and folder D/123 give 123.
					var id = s.Replace(WorkshopFileController.Instance.workshopFilesDataPath, string.Empty);
					bool isContainsItem = WorkshopFileController.IsContainsLocalFileLevelDataInList(id);
					if(isContainsItem)
					{
						var item = WorkshopFileController.GetLocalFileLevelData(id);
						if(item != null)
						{
							// The stored ID is a string, and ulong.Parse throws if it is not a
							// number.
							var pFileId = new PublishedFileId_t(ulong.Parse(item.publishedFileId));
							Debug.Log ("LoadLocalItems = " + item.itemPreviewPath);
							var widgetModel = new WorkshopItem(pFileId, item.title, item.description, item.itemPreviewPath, (ulong)SteamUser.GetSteamID(), id);
							widgetModel.SetCurrentState(EItemState.k_EItemStateNone, s);
							widgetModel.Vote(item.userVote);
							gameSubscribedItems.Add(widgetModel);
						}
					}
                }
			}
		}

		/// <summary>
		/// Updates matching models in the top-rated and subscribed lists only, then stores +1 for
		/// the file in local data along with the completed flag.
		/// </summary>
		public void UpVote(PublishedFileId_t publishedFileId, bool isCompleted = false)
		{
			topRatedItems.ForEach(item =>
			{
				if (item.publishedFileId.Equals(publishedFileId))
				{
					item.UpVote();
				}
			});

			gameSubscribedItems.ForEach(item =>
			{
				if (item.publishedFileId.Equals(publishedFileId))
				{
					item.UpVote();
				}
			});

			WorkshopFileController.VoteLocalFileData (publishedFileId, 1, isCompleted);
		}

		/// <summary>
		/// Mirror of UpVote that stores -1.
		/// </summary>
		public void DownVote(PublishedFileId_t publishedFileId, bool isCompleted = false)
		{
			topRatedItems.ForEach(item =>
			{
				if (item.publishedFileId.Equals(publishedFileId))
				{
					item.DownVote();
				}
			});

			gameSubscribedItems.ForEach(item =>
			{
				if (item.publishedFileId.Equals(publishedFileId))
				{
					item.DownVote();
				}
			});

			WorkshopFileController.VoteLocalFileData (publishedFileId, -1, isCompleted);
		}

		/// <summary>
		/// ForEach keeps overwriting extractItem, so the last item with the ID is picked and only
		/// that entry is removed; an absent ID changes nothing.
		/// </summary>
		public void RemoveFromLatest(PublishedFileId_t publishedFileId)
		{
			WorkshopItem extractItem = null;

			latestItems.ForEach(item =>
			{
				if (item.publishedFileId.Equals(publishedFileId))
				{
					extractItem = item;
				}
			});
			if(extractItem != null)
			{
				latestItems.Remove(extractItem);
			}
		}
	}
}
