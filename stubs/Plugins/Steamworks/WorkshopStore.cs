// Stand-in for the Steam client API (Steamworks): a plain stand-in for the workshop's server side.
// Items live under Application.persistentDataPath in "SteamWorkshopStandIn/": items/<id>/item.json
// (title, description, tags, owner, times, subscribers, votes), items/<id>/content/ (the uploaded
// folder's files) and items/<id>/preview.*; an item that the local user has downloaded is copied to
// installed/<id>/.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace Steamworks
{
    /// <summary>One stored workshop item, as the workshop keeps it.</summary>
    internal sealed class WorkshopRecord
    {
        public ulong Id;
        public ulong Owner;
        public uint CreatorApp;
        public uint ConsumerApp;
        public EWorkshopFileType FileType;
        public string Title = string.Empty;
        public string Description = string.Empty;
        public ERemoteStoragePublishedFileVisibility Visibility;
        public List<string> Tags = new List<string>();
        public string PreviewFile = string.Empty;
        public uint Created;
        public uint Updated;
        /// <summary>Subscribed users and when each subscribed.</summary>
        public Dictionary<ulong, uint> Subscribers = new Dictionary<ulong, uint>();
        /// <summary>Every user that has ever subscribed: Steam's total unique subscriptions.</summary>
        public List<ulong> EverSubscribed = new List<ulong>();
        public List<ulong> VotesUp = new List<ulong>();
        public List<ulong> VotesDown = new List<ulong>();
        /// <summary>The Updated time of the installed copy, 0 when none is installed.</summary>
        public uint InstalledVersion;
    }

    internal static class WorkshopStore
    {
        /// <summary>Ids start high, as Steam's do, so that they do not meet the game's own level numbers.</summary>
        private const ulong FirstId = 100000001;

        private static readonly JsonSerializerOptions Json = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };

        internal static string Root
        {
            get { return Path.Combine(Application.persistentDataPath, "SteamWorkshopStandIn"); }
        }

        internal static string ItemFolder(ulong id)
        {
            return Path.Combine(Root, "items", id.ToString());
        }

        internal static string ContentFolder(ulong id)
        {
            return Path.Combine(ItemFolder(id), "content");
        }

        internal static string InstallFolder(ulong id)
        {
            return Path.Combine(Root, "installed", id.ToString());
        }

        internal static uint Now()
        {
            return (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }

        internal static WorkshopRecord Create(AppId_t app, EWorkshopFileType type, ulong owner)
        {
            // Each new item gets the highest stored id plus one, or FirstId when none is stored:
            // with items 100000001 and 100000002 stored, the next is 100000003. In Steam, by
            // contrast, the workshop's servers assign the id of an item created through the
            // client.
            ulong id = All().Select(r => r.Id + 1).DefaultIfEmpty(FirstId).Max();
            uint now = Now();
            var record = new WorkshopRecord
            {
                Id = id,
                Owner = owner,
                CreatorApp = app.m_AppId,
                ConsumerApp = app.m_AppId,
                FileType = type,
                Created = now,
                Updated = now
            };
            Save(record);
            return record;
        }

        internal static WorkshopRecord Load(PublishedFileId_t id)
        {
            string file = Path.Combine(ItemFolder(id.m_PublishedFileId), "item.json");
            if (!File.Exists(file))
                return null;
            return JsonSerializer.Deserialize<WorkshopRecord>(File.ReadAllText(file), Json);
        }

        internal static void Save(WorkshopRecord record)
        {
            string folder = ItemFolder(record.Id);
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "item.json"), JsonSerializer.Serialize(record, Json));
        }

        internal static List<WorkshopRecord> All()
        {
            var records = new List<WorkshopRecord>();
            string items = Path.Combine(Root, "items");
            if (!Directory.Exists(items))
                return records;
            foreach (string folder in Directory.GetDirectories(items))
            {
                if (ulong.TryParse(Path.GetFileName(folder), out ulong id))
                {
                    WorkshopRecord record = Load(new PublishedFileId_t(id));
                    if (record != null)
                        records.Add(record);
                }
            }
            return records;
        }

        /// <summary>Replaces the item's content with the files of the folder, sub-folders included.</summary>
        internal static void StoreContent(WorkshopRecord record, string folder)
        {
            string content = ContentFolder(record.Id);
            if (Directory.Exists(content))
                Directory.Delete(content, true);
            CopyFolder(folder, content);
        }

        internal static void StorePreview(WorkshopRecord record, string file)
        {
            string folder = ItemFolder(record.Id);
            if (record.PreviewFile.Length > 0)
                File.Delete(Path.Combine(folder, record.PreviewFile));
            record.PreviewFile = "preview" + Path.GetExtension(file);
            File.Copy(file, Path.Combine(folder, record.PreviewFile), true);
        }

        internal static string PreviewPath(WorkshopRecord record)
        {
            return record.PreviewFile.Length == 0 ? string.Empty : Path.Combine(ItemFolder(record.Id), record.PreviewFile);
        }

        /// <summary>Copies the item's current content to the local user's install folder.</summary>
        internal static void Install(WorkshopRecord record)
        {
            string target = InstallFolder(record.Id);
            if (Directory.Exists(target))
                Directory.Delete(target, true);
            string content = ContentFolder(record.Id);
            if (Directory.Exists(content))
                CopyFolder(content, target);
            else
                Directory.CreateDirectory(target);
            record.InstalledVersion = record.Updated;
        }

        internal static void Uninstall(WorkshopRecord record)
        {
            string target = InstallFolder(record.Id);
            if (Directory.Exists(target))
                Directory.Delete(target, true);
            record.InstalledVersion = 0;
        }

        internal static bool IsInstalled(WorkshopRecord record)
        {
            return record.InstalledVersion != 0 && Directory.Exists(InstallFolder(record.Id));
        }

        internal static long FolderSize(string folder)
        {
            if (!Directory.Exists(folder))
                return 0;
            return Directory.GetFiles(folder, "*", SearchOption.AllDirectories).Sum(f => new FileInfo(f).Length);
        }

        private static void CopyFolder(string source, string target)
        {
            Directory.CreateDirectory(target);
            foreach (string file in Directory.GetFiles(source))
                File.Copy(file, Path.Combine(target, Path.GetFileName(file)), true);
            foreach (string folder in Directory.GetDirectories(source))
                CopyFolder(folder, Path.Combine(target, Path.GetFileName(folder)));
        }
    }
}
