/*
 * Gives static access to the Steam Workshop features through one shared instance. That instance
 * owns an item loader (download, subscribe, vote), an item creator (create and update uploads) and
 * a UGC cache (query lists, subscription and vote state). Each static method forwards to one or
 * two of these helpers. Voting is sent to both the loader and the cached list, so the shown vote
 * changes along with the request.
 */
using System.Collections.Generic;
using Assets.Scripts.Controllers.Engine.SteamWorkshop;
using Assets.Scripts.Core.TaskManager;
using Assets.Scripts.Workshop.LevelManagement;
using Steamworks;
using UnityEngine;


using System.Collections.Generic;
using Assets.Scripts.Controllers.Engine.SteamWorkshop;
using Assets.Scripts.Core.TaskManager;
using Assets.Scripts.Workshop.LevelManagement;
using Steamworks;
using System;
using UnityEngine;


namespace Assets.Scripts.Controllers.Engine
{
    public class WorkshopContentController
    {
        private WorkshopItemLoader workshopItemLoader = new WorkshopItemLoader();
        private WorkshopItemCreator workshopItemCreator = new WorkshopItemCreator();
        private WorkshopUGC workshopUgc = new WorkshopUGC();
        private TaskExecutor taskManager = new TaskExecutor();
        private static WorkshopContentController instance = new WorkshopContentController();

        public static WorkshopContentController Instance
        {
            get { return WorkshopContentController.instance; }
        }

        public static void EditWorkshopLevel()
        {
            // Switches to the scene named "Workshop" by name.
            Application.LoadLevel("Workshop");
        }

        public static void CreateNewItemAndUpdate(string path, string[] tags, string title, string description)
        {
            WorkshopContentController.instance.workshopItemCreator.CreateAndUpdateItem(path, tags, title, description);
        }

        /// <summary>
        /// The callback is stored on the creator and used for its create result.
        /// </summary>
        public static void SetOnCreateItemAction(Action act)
        {
            WorkshopContentController.instance.workshopItemCreator.OnCreateItemAction(act);
        }

        public static void SetOnUpdateItemAction(Action act)
        {
            WorkshopContentController.instance.workshopItemCreator.OnUpdateItemAction(act);
        }

        public static PublishedFileId_t GetPublishedFileId()
        {
            return WorkshopContentController.instance.workshopItemCreator.GetPublishedFileId();
        }

        public static void UpdateExistedItem(PublishedFileId_t publishedFileId, string path, string[] tags, string title, string description)
        {
            WorkshopContentController.instance.workshopItemCreator.UpdateExistedItem(publishedFileId, path, tags, title, description);
        }

        /// <summary>
        /// Does nothing when Steam is not initialized, and OnComplete is then never invoked.
        /// Callers can poll CheckLoadWorkshopUGC instead.
        /// </summary>
        public static void LoadWorkshopUGC(Action OnComplete = null)
        {
            if (!SteamManager.Initialized)
            {
                return;
            }
            WorkshopContentController.instance.workshopUgc.Load(OnComplete);
        }

        public static bool CheckLoadWorkshopUGC()
        {
            return WorkshopContentController.instance.workshopUgc.IsLoadAllComplete();

        }

        public static List<WorkshopItem> GetWorkshopUGCList()
        {
            return WorkshopContentController.instance.workshopUgc.GetTopRatedItemList();
        }

        public static List<WorkshopItem> GetSubscribedWorkshopUGCList()
        {
            return WorkshopContentController.instance.workshopUgc.GetSubscribedItemList();
        }

        public static List<WorkshopItem> GetLatestWorkshopUGCList()
        {
            return WorkshopContentController.instance.workshopUgc.GetLatestItemList();
        }

        public static List<WorkshopItem> GetFeaturedItemList()
        {
            return WorkshopContentController.instance.workshopUgc.GetFeaturedItemList();
        }

        /// <summary>
        /// Looks the item up by its publishedFileId, so two WorkshopItem objects with the same id
        /// give the same answer.
        /// </summary>
        public static bool GetIfSubscribedItem(WorkshopItem item)
        {
            return WorkshopContentController.instance.workshopUgc.GetIfItemSubscribed(item.publishedFileId);
        }

        public static void DownloadItem(PublishedFileId_t publishedFileId)
        {
            WorkshopContentController.instance.workshopItemLoader.DownloadItem(publishedFileId);
        }

        public static void ShowLegalAgreement(PublishedFileId_t publishedFileId)
        {
            // Builds the Workshop legal agreement page address from the app id and the item id,
            // and opens it in the Steam overlay.
            string LegalAgreement = "http://steamcommunity.com/workshop/workshoplegalagreement/?appid=" + SteamUtils.GetAppID() + "&originpublishedfileid=" + publishedFileId;
            SteamFriends.ActivateGameOverlayToWebPage(LegalAgreement);
        }

        public static void OnDownloadItem(PublishedFileId_t publishedFileId)
        {
            WorkshopContentController.instance.workshopUgc.OnDownloadItem(publishedFileId);
        }

        /// <summary>
        /// Forwards to the same UGC handler that OnDownloadItem uses.
        /// </summary>
        public static void OnInstallItem(PublishedFileId_t publishedFileId)
        {
            WorkshopContentController.instance.workshopUgc.OnDownloadItem(publishedFileId);
        }

        public static bool GetIfLatestItem(WorkshopItem item)
        {
            return WorkshopContentController.instance.workshopUgc.GetIfLatestItem(item.publishedFileId);
        }

        public static bool GetIfTopItem(WorkshopItem item)
        {
            return WorkshopContentController.instance.workshopUgc.GetIfTopItem(item.publishedFileId);
        }

        public static void SubscribeItem(PublishedFileId_t publishedFileId)
        {
            WorkshopContentController.instance.workshopItemLoader.SubscribeItem(publishedFileId);
        }

        public static void UnsubscribeItem(PublishedFileId_t publishedFileId)
        {
            WorkshopContentController.instance.workshopItemLoader.UnsubscribeItem(publishedFileId);
        }

        /// <summary>
        /// The loader sends the vote and the UGC cache updates its own copy of the item's vote.
        /// </summary>
        public static void UpVoteItem(PublishedFileId_t publishedFileId, bool isCompleted = false, bool workshopMain = true)
        {
            WorkshopContentController.instance.workshopItemLoader.VoteUp(publishedFileId);
            WorkshopContentController.instance.workshopUgc.UpVote(publishedFileId, isCompleted);
        }

        public static void DownVoteItem(PublishedFileId_t publishedFileId, bool isCompleted = false, bool workshopMain = true)
        {
            WorkshopContentController.instance.workshopItemLoader.VoteDown(publishedFileId);
            WorkshopContentController.instance.workshopUgc.DownVote(publishedFileId, isCompleted);
        }

        public static void RemoveLevelFromLatest(PublishedFileId_t publishedFileId)
        {
            WorkshopContentController.instance.workshopUgc.RemoveFromLatest(publishedFileId);
        }

        /// <summary>
        /// Clears the locally stored vote data for the item through WorkshopFileController.
        /// </summary>
        public static void OnErrorVote(PublishedFileId_t publishedFileId)
        {
            WorkshopFileController.ResetVoteLocalFileData(publishedFileId);
        }
    }
}
