// Stand-in for the Steam client API (Steamworks): a plain stand-in for SteamUGC, the workshop.
// Items are kept by WorkshopStore under Application.persistentDataPath; creating, updating,
// querying, subscribing, downloading and voting read and change what is stored there, and the
// asynchronous calls' results come through CallResult and Callback on the next frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Steamworks
{
    public static class SteamUGC
    {
        /// <summary>Results a query page holds, as on Steam.</summary>
        private const int PageSize = 50;

        private sealed class Update
        {
            public AppId_t app;
            public PublishedFileId_t item;
            public string title;
            public string description;
            public ERemoteStoragePublishedFileVisibility? visibility;
            public List<string> tags;
            public string content;
            public string preview;
        }

        private sealed class Query
        {
            public bool byUser;
            public EUGCQuery order;
            public AccountID_t account;
            public AppId_t creator;
            public AppId_t consumer;
            public uint page;
            public PublishedFileId_t[] ids;
            public readonly List<SteamUGCDetails_t> results = new List<SteamUGCDetails_t>();
            public readonly List<string> previews = new List<string>();
        }

        private static ulong _lastHandle;
        private static readonly Dictionary<ulong, Update> _updates = new Dictionary<ulong, Update>();
        private static readonly Dictionary<ulong, Query> _queries = new Dictionary<ulong, Query>();

        private static ulong LocalUser
        {
            get { return SteamUser.GetSteamID().m_SteamID; }
        }

        // ---- publishing ----

        public static SteamAPICall_t CreateItem(AppId_t nConsumerAppId, EWorkshopFileType eFileType)
        {
            // Always reports success, with the legal-agreement flag left false; Steam itself can
            // fail here or ask the user to accept the workshop agreement first.
            WorkshopRecord record = WorkshopStore.Create(nConsumerAppId, eFileType, LocalUser);
            return CallbackDispatcher.Complete(new CreateItemResult_t
            {
                m_eResult = EResult.k_EResultOK,
                m_nPublishedFileId = new PublishedFileId_t(record.Id)
            });
        }

        public static UGCUpdateHandle_t StartItemUpdate(AppId_t nConsumerAppId, PublishedFileId_t nPublishedFileID)
        {
            ulong handle = ++_lastHandle;
            _updates[handle] = new Update { app = nConsumerAppId, item = nPublishedFileID };
            return new UGCUpdateHandle_t(handle);
        }

        private static bool Change(UGCUpdateHandle_t handle, Action<Update> change)
        {
            if (!_updates.TryGetValue(handle.m_UGCUpdateHandle, out Update update))
                return false;
            change(update);
            return true;
        }

        public static bool SetItemTitle(UGCUpdateHandle_t handle, string pchTitle)
        {
            return Change(handle, u => u.title = pchTitle);
        }

        public static bool SetItemDescription(UGCUpdateHandle_t handle, string pchDescription)
        {
            return Change(handle, u => u.description = pchDescription);
        }

        /// <summary>The workshop here keeps no language: true for a handle being updated.</summary>
        public static bool SetItemUpdateLanguage(UGCUpdateHandle_t handle, string pchLanguage)
        {
            return _updates.ContainsKey(handle.m_UGCUpdateHandle);
        }

        /// <summary>The workshop here keeps no metadata: true for a handle being updated.</summary>
        public static bool SetItemMetadata(UGCUpdateHandle_t handle, string pchMetaData)
        {
            return _updates.ContainsKey(handle.m_UGCUpdateHandle);
        }

        public static bool SetItemVisibility(UGCUpdateHandle_t handle, ERemoteStoragePublishedFileVisibility eVisibility)
        {
            return Change(handle, u => u.visibility = eVisibility);
        }

        public static bool SetItemTags(UGCUpdateHandle_t updateHandle, IList<string> pTags)
        {
            return Change(updateHandle, u => u.tags = new List<string>(pTags));
        }

        /// <summary>The workshop here keeps no key-value tags: true for a handle being updated.</summary>
        public static bool AddItemKeyValueTag(UGCUpdateHandle_t handle, string pchKey, string pchValue)
        {
            return _updates.ContainsKey(handle.m_UGCUpdateHandle);
        }

        /// <summary>The folder whose files become the item's content when the update is submitted.</summary>
        public static bool SetItemContent(UGCUpdateHandle_t handle, string pszContentFolder)
        {
            // Steam takes an absolute path for the content folder; here a relative one is also
            // accepted and made absolute against the working directory.
            return Change(handle, u => u.content = System.IO.Path.GetFullPath(pszContentFolder));
        }

        public static bool SetItemPreview(UGCUpdateHandle_t handle, string pszPreviewFile)
        {
            return Change(handle, u => u.preview = System.IO.Path.GetFullPath(pszPreviewFile));
        }

        /// <summary>
        /// Stores what was set on the handle. Fails as a whole with FileNotFound when the item, the
        /// content folder or the preview file is missing, and with Fail for an unknown handle.
        /// </summary>
        public static SteamAPICall_t SubmitItemUpdate(UGCUpdateHandle_t handle, string pchChangeNote)
        {
            // The change note is ignored and the legal-agreement flag stays false, unlike Steam,
            // which keeps the note with the item's history.
            var result = new SubmitItemUpdateResult_t { m_eResult = EResult.k_EResultOK };
            if (!_updates.TryGetValue(handle.m_UGCUpdateHandle, out Update update))
            {
                result.m_eResult = EResult.k_EResultFail;
                return CallbackDispatcher.Complete(result);
            }
            _updates.Remove(handle.m_UGCUpdateHandle);
            WorkshopRecord record = WorkshopStore.Load(update.item);
            if (record == null || record.ConsumerApp != update.app.m_AppId
                || (update.content != null && !System.IO.Directory.Exists(update.content))
                || (update.preview != null && !System.IO.File.Exists(update.preview)))
            {
                result.m_eResult = EResult.k_EResultFileNotFound;
                return CallbackDispatcher.Complete(result);
            }
            if (update.title != null)
                record.Title = update.title;
            if (update.description != null)
                record.Description = update.description;
            if (update.visibility.HasValue)
                record.Visibility = update.visibility.Value;
            if (update.tags != null)
                record.Tags = update.tags;
            if (update.content != null)
                WorkshopStore.StoreContent(record, update.content);
            if (update.preview != null)
                WorkshopStore.StorePreview(record, update.preview);
            // Each update is a new version, later than the one a user may have installed.
            record.Updated = Math.Max(WorkshopStore.Now(), record.Updated + 1);
            WorkshopStore.Save(record);
            return CallbackDispatcher.Complete(result);
        }

        // ---- queries ----

        public static UGCQueryHandle_t CreateQueryAllUGCRequest(EUGCQuery eQueryType, EUGCMatchingUGCType eMatchingeMatchingUGCTypeFileType, AppId_t nCreatorAppID, AppId_t nConsumerAppID, uint unPage)
        {
            // The matching-type argument is ignored: Matching keeps community items only, whatever
            // type is asked for.
            return AddQuery(new Query { order = eQueryType, creator = nCreatorAppID, consumer = nConsumerAppID, page = unPage });
        }

        /// <summary>The items the user has subscribed to, newest first (the only list and order the enums name).</summary>
        public static UGCQueryHandle_t CreateQueryUserUGCRequest(AccountID_t unAccountID, EUserUGCList eListType, EUGCMatchingUGCType eMatchingUGCType, EUserUGCListSortOrder eSortOrder, AppId_t nCreatorAppID, AppId_t nConsumerAppID, uint unPage)
        {
            return AddQuery(new Query { byUser = true, account = unAccountID, creator = nCreatorAppID, consumer = nConsumerAppID, page = unPage });
        }

        public static UGCQueryHandle_t CreateQueryUGCDetailsRequest(PublishedFileId_t[] pvecPublishedFileID, uint unNumPublishedFileIDs)
        {
            return AddQuery(new Query { ids = pvecPublishedFileID.Take((int)unNumPublishedFileIDs).ToArray() });
        }

        private static UGCQueryHandle_t AddQuery(Query query)
        {
            ulong handle = ++_lastHandle;
            _queries[handle] = query;
            return new UGCQueryHandle_t(handle);
        }

        /// <summary>Runs the query on what is stored now; the page comes back on the next frame.</summary>
        public static SteamAPICall_t SendQueryUGCRequest(UGCQueryHandle_t handle)
        {
            if (!_queries.TryGetValue(handle.m_UGCQueryHandle, out Query query))
                return SteamAPICall_t.Invalid;
            query.results.Clear();
            query.previews.Clear();
            uint total;
            if (query.ids != null)
            {
                foreach (PublishedFileId_t id in query.ids)
                {
                    WorkshopRecord record = WorkshopStore.Load(id);
                    query.results.Add(record != null ? Details(record) : NotFound(id));
                    query.previews.Add(record != null ? PreviewUrl(record) : string.Empty);
                }
                total = (uint)query.results.Count;
            }
            else
            {
                List<WorkshopRecord> matching = Matching(query);
                total = (uint)matching.Count;
                foreach (WorkshopRecord record in matching.Skip(((int)query.page - 1) * PageSize).Take(PageSize))
                {
                    query.results.Add(Details(record));
                    query.previews.Add(PreviewUrl(record));
                }
            }
            return CallbackDispatcher.Complete(new SteamUGCQueryCompleted_t
            {
                m_handle = handle,
                m_eResult = EResult.k_EResultOK,
                m_unNumResultsReturned = (uint)query.results.Count,
                m_unTotalMatchingResults = total
            });
        }

        private static List<WorkshopRecord> Matching(Query query)
        {
            IEnumerable<WorkshopRecord> items = WorkshopStore.All().Where(r =>
                r.FileType == EWorkshopFileType.k_EWorkshopFileTypeCommunity
                && r.ConsumerApp == query.consumer.m_AppId
                && (query.creator == AppId_t.Invalid || r.CreatorApp == query.creator.m_AppId));
            if (query.byUser)
            {
                return items.Where(r => r.Subscribers.Keys.Any(u => new CSteamID(u).GetAccountID().m_AccountID == query.account.m_AccountID))
                    .OrderByDescending(r => r.Created).ThenByDescending(r => r.Id).ToList();
            }
            IOrderedEnumerable<WorkshopRecord> ranked;
            switch (query.order)
            {
                case EUGCQuery.k_EUGCQuery_RankedByVotesUp:
                    ranked = items.OrderByDescending(r => r.VotesUp.Count);
                    break;
                case EUGCQuery.k_EUGCQuery_RankedByTotalUniqueSubscriptions:
                    ranked = items.OrderByDescending(r => r.EverSubscribed.Count);
                    break;
                default:
                    ranked = items.OrderByDescending(r => r.Created);
                    break;
            }
            return ranked.ThenByDescending(r => r.Created).ThenByDescending(r => r.Id).ToList();
        }

        public static bool GetQueryUGCResult(UGCQueryHandle_t handle, uint index, out SteamUGCDetails_t pDetails)
        {
            pDetails = default(SteamUGCDetails_t);
            if (!_queries.TryGetValue(handle.m_UGCQueryHandle, out Query query) || index >= query.results.Count)
                return false;
            pDetails = query.results[(int)index];
            return true;
        }

        public static bool GetQueryUGCPreviewURL(UGCQueryHandle_t handle, uint index, out string pchURL, uint cchURLSize)
        {
            pchURL = string.Empty;
            if (!_queries.TryGetValue(handle.m_UGCQueryHandle, out Query query) || index >= query.previews.Count)
                return false;
            pchURL = query.previews[(int)index];
            return true;
        }

        public static bool ReleaseQueryUGCRequest(UGCQueryHandle_t handle)
        {
            return _queries.Remove(handle.m_UGCQueryHandle);
        }

        public static SteamAPICall_t RequestUGCDetails(PublishedFileId_t nPublishedFileID, uint unMaxAgeSeconds)
        {
            // unMaxAgeSeconds is ignored and m_bCachedData stays false: the details are always
            // read fresh from the store.
            WorkshopRecord record = WorkshopStore.Load(nPublishedFileID);
            return CallbackDispatcher.Complete(new SteamUGCRequestUGCDetailsResult_t
            {
                m_details = record != null ? Details(record) : NotFound(nPublishedFileID)
            });
        }

        private static SteamUGCDetails_t Details(WorkshopRecord record)
        {
            uint votesUp = (uint)record.VotesUp.Count;
            uint votesDown = (uint)record.VotesDown.Count;
            string preview = WorkshopStore.PreviewPath(record);
            // The file handles are always Invalid, the file name and URL empty, and banned,
            // accepted-for-use, tags-truncated and child count stay false or zero, whatever Steam
            // would report for the item.
            return new SteamUGCDetails_t
            {
                m_nPublishedFileId = new PublishedFileId_t(record.Id),
                m_eResult = EResult.k_EResultOK,
                m_eFileType = record.FileType,
                m_nCreatorAppID = new AppId_t(record.CreatorApp),
                m_nConsumerAppID = new AppId_t(record.ConsumerApp),
                m_rgchTitle = record.Title,
                m_rgchDescription = record.Description,
                m_ulSteamIDOwner = record.Owner,
                m_rtimeCreated = record.Created,
                m_rtimeUpdated = record.Updated,
                m_rtimeAddedToUserList = record.Subscribers.TryGetValue(LocalUser, out uint since) ? since : 0,
                m_eVisibility = record.Visibility,
                m_rgchTags = string.Join(",", record.Tags),
                m_hFile = UGCHandle_t.Invalid,
                m_hPreviewFile = UGCHandle_t.Invalid,
                m_pchFileName = string.Empty,
                m_nFileSize = (int)WorkshopStore.FolderSize(WorkshopStore.ContentFolder(record.Id)),
                m_nPreviewFileSize = preview.Length == 0 ? 0 : (int)new System.IO.FileInfo(preview).Length,
                m_rgchURL = string.Empty,
                m_unVotesUp = votesUp,
                m_unVotesDown = votesDown,
                m_flScore = votesUp + votesDown == 0 ? 0f : (float)votesUp / (votesUp + votesDown)
            };
        }

        private static SteamUGCDetails_t NotFound(PublishedFileId_t id)
        {
            return new SteamUGCDetails_t { m_nPublishedFileId = id, m_eResult = EResult.k_EResultFileNotFound };
        }

        private static string PreviewUrl(WorkshopRecord record)
        {
            string preview = WorkshopStore.PreviewPath(record);
            return preview.Length == 0 ? string.Empty : "file://" + preview;
        }

        // ---- the local user's items ----

        /// <summary>Subscribes the local user and installs the item; ItemInstalled_t follows the subscribe result.</summary>
        public static SteamAPICall_t SubscribeItem(PublishedFileId_t nPublishedFileID)
        {
            WorkshopRecord record = WorkshopStore.Load(nPublishedFileID);
            var result = new RemoteStorageSubscribePublishedFileResult_t { m_nPublishedFileId = nPublishedFileID, m_eResult = EResult.k_EResultFileNotFound };
            if (record == null)
                return CallbackDispatcher.Complete(result);
            if (!record.Subscribers.ContainsKey(LocalUser))
                record.Subscribers[LocalUser] = WorkshopStore.Now();
            if (!record.EverSubscribed.Contains(LocalUser))
                record.EverSubscribed.Add(LocalUser);
            WorkshopStore.Install(record);
            WorkshopStore.Save(record);
            result.m_eResult = EResult.k_EResultOK;
            SteamAPICall_t call = CallbackDispatcher.Complete(result);
            CallbackDispatcher.Broadcast(new ItemInstalled_t { m_unAppID = new AppId_t(record.ConsumerApp), m_nPublishedFileId = nPublishedFileID });
            return call;
        }

        /// <summary>Unsubscribes the local user; the installed copy is removed.</summary>
        public static SteamAPICall_t UnsubscribeItem(PublishedFileId_t nPublishedFileID)
        {
            WorkshopRecord record = WorkshopStore.Load(nPublishedFileID);
            var result = new RemoteStorageUnsubscribePublishedFileResult_t { m_nPublishedFileId = nPublishedFileID, m_eResult = EResult.k_EResultFileNotFound };
            if (record != null)
            {
                record.Subscribers.Remove(LocalUser);
                WorkshopStore.Uninstall(record);
                WorkshopStore.Save(record);
                result.m_eResult = EResult.k_EResultOK;
            }
            return CallbackDispatcher.Complete(result);
        }

        /// <summary>The subscribed items of the running app, by id; returns how many were written.</summary>
        public static uint GetSubscribedItems(PublishedFileId_t[] pvecPublishedFileID, uint cMaxEntries)
        {
            uint app = SteamUtils.GetAppID().m_AppId;
            List<ulong> ids = WorkshopStore.All().Where(r => r.ConsumerApp == app && r.Subscribers.ContainsKey(LocalUser))
                .Select(r => r.Id).OrderBy(id => id).ToList();
            uint count = (uint)Math.Min(ids.Count, Math.Min(cMaxEntries, pvecPublishedFileID.Length));
            for (int i = 0; i < count; i++)
                pvecPublishedFileID[i] = new PublishedFileId_t(ids[i]);
            return count;
        }

        /// <summary>Installs the item's current version; DownloadItemResult_t follows. False for an unknown item.</summary>
        public static bool DownloadItem(PublishedFileId_t nPublishedFileID, bool bHighPriority)
        {
            // bHighPriority is ignored, and the copy is in place before this returns rather than
            // after a download.
            WorkshopRecord record = WorkshopStore.Load(nPublishedFileID);
            if (record == null)
                return false;
            WorkshopStore.Install(record);
            WorkshopStore.Save(record);
            CallbackDispatcher.Broadcast(new DownloadItemResult_t
            {
                m_unAppID = new AppId_t(record.ConsumerApp),
                m_nPublishedFileId = nPublishedFileID,
                m_eResult = EResult.k_EResultOK
            });
            return true;
        }

        /// <summary>EItemState flags: subscribed, installed, and needs update when a newer version was submitted.</summary>
        public static uint GetItemState(PublishedFileId_t nPublishedFileID)
        {
            WorkshopRecord record = WorkshopStore.Load(nPublishedFileID);
            // Steam can also report downloading or download-pending flags; here an install
            // finishes within the call, so neither is ever set.
            EItemState state = EItemState.k_EItemStateNone;
            if (record == null)
                return (uint)state;
            if (record.Subscribers.ContainsKey(LocalUser))
                state |= EItemState.k_EItemStateSubscribed;
            if (WorkshopStore.IsInstalled(record))
            {
                state |= EItemState.k_EItemStateInstalled;
                if (record.InstalledVersion < record.Updated)
                    state |= EItemState.k_EItemStateNeedsUpdate;
            }
            return (uint)state;
        }

        /// <summary>The install folder, its size and the installed version's time; false and an empty folder when not installed.</summary>
        public static bool GetItemInstallInfo(PublishedFileId_t nPublishedFileID, out ulong punSizeOnDisk, out string pchFolder, uint cchFolderSize, out uint punTimeStamp)
        {
            // cchFolderSize is ignored: the folder path comes back whole rather than cut to the
            // buffer size.
            WorkshopRecord record = WorkshopStore.Load(nPublishedFileID);
            punSizeOnDisk = 0;
            pchFolder = string.Empty;
            punTimeStamp = 0;
            if (record == null || !WorkshopStore.IsInstalled(record))
                return false;
            pchFolder = WorkshopStore.InstallFolder(record.Id);
            punSizeOnDisk = (ulong)WorkshopStore.FolderSize(pchFolder);
            punTimeStamp = record.InstalledVersion;
            return true;
        }

        /// <summary>Records the local user's vote on the item, replacing an earlier one.</summary>
        public static SteamAPICall_t SetUserItemVote(PublishedFileId_t nPublishedFileID, bool bVoteUp)
        {
            WorkshopRecord record = WorkshopStore.Load(nPublishedFileID);
            var result = new SetUserItemVoteResult_t { m_nPublishedFileId = nPublishedFileID, m_bVoteUp = bVoteUp, m_eResult = EResult.k_EResultFileNotFound };
            if (record != null)
            {
                record.VotesUp.Remove(LocalUser);
                record.VotesDown.Remove(LocalUser);
                (bVoteUp ? record.VotesUp : record.VotesDown).Add(LocalUser);
                WorkshopStore.Save(record);
                result.m_eResult = EResult.k_EResultOK;
            }
            return CallbackDispatcher.Complete(result);
        }
    }
}
