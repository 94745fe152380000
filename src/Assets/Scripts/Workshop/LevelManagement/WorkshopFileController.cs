using System;
using System.Collections.Generic;
using System.IO;
using Assets.Scripts.AppData;
using Assets.Scripts.Controllers.Engine;
using Assets.Scripts.Controllers.Game;
using Steamworks;
using UnityEngine;

namespace Assets.Scripts.Workshop.LevelManagement
{
    /// <summary>
    /// The workshop's files on the player's machine. Each level made here has a folder under
    /// workshopFilesDataPath holding "level" (the level's XML) and "preview.png"; the list of
    /// what is known about levels (title, published id, the player's vote, completion) is kept in
    /// "levels.xml" there. Publishing hands the level's folder to the workshop item creator.
    /// </summary>
    public class WorkshopFileController
    {
        public const string LevelFileName = "level";
        public const string PreviewFileName = "preview.png";
        private const string LevelListFileName = "levels.xml";

        private static readonly WorkshopFileController _instance = new WorkshopFileController();

        private List<LocalFileLevelData> _localFiles;

        public static WorkshopFileController Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// The folder of the workshop files, ending with a separator.
        /// </summary>
        public string workshopFilesDataPath
        {
            get { return Application.persistentDataPath + "/Workshop/"; }
        }

        /// <summary>
        /// Writes the level being edited to its folder (a new folder the first time) and records
        /// its title and description in the list.
        /// </summary>
        public static void Save(string title, string description)
        {
            var ugc = WorkshopController.Instance.workshopUGCData;
            if (ugc.isNew || string.IsNullOrEmpty(ugc.path))
            {
                ugc.path = DateTime.Now.ToString("yyyyMMddHHmmssfff");
                ugc.isNew = false;
            }
            ugc.title = title;
            ugc.description = description;

            string folder = GetLevelFolder(ugc.path);
            Directory.CreateDirectory(folder);
            new Serializator<WorkshopLevelData>(Path.Combine(folder, LevelFileName)).Save(CollectLevelData());
            Application.CaptureScreenshot(Path.Combine(folder, PreviewFileName));

            var list = LoadLocalFileLevelDataList();
            var entry = list.Find(e => e.id == ugc.path);
            if (entry == null)
            {
                entry = new LocalFileLevelData { id = ugc.path };
                list.Add(entry);
            }
            entry.title = title;
            entry.description = description;
            entry.publishedFileId = ugc.publishedFileId.m_PublishedFileId.ToString();
            entry.itemPreviewPath = Path.Combine(folder, PreviewFileName);
            SaveLocalFileLevelDataList(list);
        }

        /// <summary>
        /// Saves the level and publishes it as a new workshop item; the item's id is recorded
        /// once the workshop has made it.
        /// </summary>
        public static void PublishNew(string title, string description)
        {
            WorkshopController.Instance.workshopUGCData.publishedFileId = new PublishedFileId_t(0);
            Save(title, description);
            CreateItem(title, description);
        }

        /// <summary>
        /// Saves the level and publishes it: an update of its workshop item when it has one, a new
        /// item otherwise.
        /// </summary>
        public static void SaveAndPublish(string title, string description)
        {
            Save(title, description);
            var ugc = WorkshopController.Instance.workshopUGCData;
            if (ugc.publishedFileId.m_PublishedFileId == 0)
            {
                CreateItem(title, description);
                return;
            }
            WorkshopContentController.UpdateExistedItem(ugc.publishedFileId, GetLevelFolder(ugc.path), GetTags(), title, description);
        }

        private static void CreateItem(string title, string description)
        {
            var ugc = WorkshopController.Instance.workshopUGCData;
            string id = ugc.path;
            WorkshopContentController.SetOnCreateItemAction(delegate
            {
                ugc.publishedFileId = WorkshopContentController.GetPublishedFileId();
                var list = LoadLocalFileLevelDataList();
                var entry = list.Find(e => e.id == id);
                entry.publishedFileId = ugc.publishedFileId.m_PublishedFileId.ToString();
                SaveLocalFileLevelDataList(list);
            });
            WorkshopContentController.CreateNewItemAndUpdate(GetLevelFolder(id), GetTags(), title, description);
        }

        /// <summary>
        /// The workshop tags of the level: its background.
        /// </summary>
        private static string[] GetTags()
        {
            return new[] { ApploaderWorkshop.Level.ToString() };
        }

        private static string GetLevelFolder(string id)
        {
            return _instance.workshopFilesDataPath + id;
        }

        /// <summary>
        /// The level as the editor holds it now: where each item stands, the tracks, the node
        /// counts and the background.
        /// </summary>
        private static WorkshopLevelData CollectLevelData()
        {
            var data = new WorkshopLevelData { BackGroundName = ApploaderWorkshop.Level.ToString() };
            foreach (var item in WorkshopController.GetItemsList())
            {
                var itemData = item.GetData();
                itemData.UpdateSpawnerData();
                if (itemData.NpcSpawnerRef != null)
                {
                    data.NpcSpawnerList.Add(SpawnerConverterController.ConvertSpawnerNpc(itemData.NpcSpawnerRef));
                }
                else if (itemData.TargetRef != null)
                {
                    data.TargetsList.Add(itemData.TargetRef.GetTargetSpawnerData());
                }
                else if (itemData.UobjRef != null)
                {
                    data.UobjSpawnerList.Add(itemData.UobjRef.GetSpawnerData());
                }
            }
            data.TrackList.AddRange(TrackController.GetTrackList());
            foreach (var pair in WorkshopController.Instance.NodeCacheDict)
            {
                data.NodesIdDict.Add(new NodeIdData { NameTid = pair.Key, LastVal = pair.Value });
            }
            return data;
        }

        /// <summary>
        /// Reads the level in the folder at path; null when it has none.
        /// </summary>
        public static WorkshopLevelData LoadXmlLevel(string path)
        {
            return new Serializator<WorkshopLevelData>(Path.Combine(path, LevelFileName)).Load();
        }

        public static WorkshopLevelData LoadXmlLevelFromTextAsset(TextAsset textAsset)
        {
            return new Serializator<WorkshopLevelData>(string.Empty).LoadFromTextAsset(textAsset);
        }

        /// <summary>
        /// Reads the list of known levels from the disk (empty when there is none yet) and keeps it.
        /// </summary>
        public static List<LocalFileLevelData> LoadLocalFileLevelDataList()
        {
            string path = _instance.workshopFilesDataPath + LevelListFileName;
            _instance._localFiles = new Serializator<List<LocalFileLevelData>>(path).Load() ?? new List<LocalFileLevelData>();
            return _instance._localFiles;
        }

        private static void SaveLocalFileLevelDataList(List<LocalFileLevelData> list)
        {
            Directory.CreateDirectory(_instance.workshopFilesDataPath);
            new Serializator<List<LocalFileLevelData>>(_instance.workshopFilesDataPath + LevelListFileName).Save(list);
            _instance._localFiles = list;
        }

        private static List<LocalFileLevelData> LocalFiles
        {
            get { return _instance._localFiles ?? LoadLocalFileLevelDataList(); }
        }

        public static bool IsContainsLocalFileLevelDataInList(string id)
        {
            return LocalFiles.Exists(e => e.id == id);
        }

        public static LocalFileLevelData GetLocalFileLevelData(string id)
        {
            return LocalFiles.Find(e => e.id == id);
        }

        private static LocalFileLevelData FindPublished(List<LocalFileLevelData> list, PublishedFileId_t publishedFileId)
        {
            string id = publishedFileId.m_PublishedFileId.ToString();
            return list.Find(e => e.publishedFileId == id);
        }

        /// <summary>
        /// The player's vote on the level: 1, -1, or 0 when none.
        /// </summary>
        public static int GetVoteLocalFileLevelData(PublishedFileId_t publishedFileId)
        {
            var entry = FindPublished(LocalFiles, publishedFileId);
            return entry != null ? entry.userVote : 0;
        }

        public static bool IsCompletedLevelLocalFileLevelData(PublishedFileId_t publishedFileId)
        {
            var entry = FindPublished(LocalFiles, publishedFileId);
            return entry != null && entry.isCompleted;
        }

        /// <summary>
        /// Records the player's vote on the level, and that the player completed it when so.
        /// </summary>
        public static void VoteLocalFileData(PublishedFileId_t publishedFileId, int vote, bool isCompleted)
        {
            var list = LoadLocalFileLevelDataList();
            var entry = FindPublished(list, publishedFileId);
            if (entry == null)
            {
                string id = publishedFileId.m_PublishedFileId.ToString();
                entry = new LocalFileLevelData { id = id, publishedFileId = id };
                list.Add(entry);
            }
            entry.userVote = vote;
            entry.isCompleted = entry.isCompleted || isCompleted;
            SaveLocalFileLevelDataList(list);
        }

        public static void ResetVoteLocalFileData(PublishedFileId_t publishedFileId)
        {
            var list = LoadLocalFileLevelDataList();
            var entry = FindPublished(list, publishedFileId);
            if (entry == null)
            {
                return;
            }
            entry.userVote = 0;
            SaveLocalFileLevelDataList(list);
        }
    }
}
