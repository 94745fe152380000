using System.IO;
using Assets.Scripts.Controllers.Engine;
using Assets.Scripts.Controllers.Engine.SteamWorkshop;
using Steamworks;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class WorkshopPublishingTests : EngineTest
    {
        /// <summary>Loads the workshop's lists, as its menu does, to the end of the query.</summary>
        internal static void LoadTheWorkshopLists()
        {
            bool loaded = false;
            WorkshopContentController.LoadWorkshopUGC(() => loaded = true);
            Assert.True(PlayerLoop.RunUntil(() => loaded, 60));
        }

        /// <summary>Publishes a level folder (the workshop's sample level) as the editor's publish does, to the end of its sequence.</summary>
        internal static PublishedFileId_t Publish(string title, string description)
        {
            string folder = Path.Combine(Application.persistentDataPath, "Workshop", title);
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "level"), Resources.Load<TextAsset>("Workshop/BasicLevel1/level").text);
            File.WriteAllBytes(Path.Combine(folder, "preview.png"), new byte[] { 137, 80, 78, 71 });

            // The workshop's menu loads the lists before the editor can publish.
            LoadTheWorkshopLists();

            var published = PublishedFileId_t.Invalid;
            bool updated = false;
            WorkshopContentController.SetOnCreateItemAction(() => published = WorkshopContentController.GetPublishedFileId());
            WorkshopContentController.SetOnUpdateItemAction(() => updated = true);
            WorkshopContentController.CreateNewItemAndUpdate(folder, new[] { "Beach" }, title, description);
            // The sequence ends by subscribing to the new item and forgetting its id.
            Assert.True(PlayerLoop.RunUntil(() => updated && WorkshopContentController.GetPublishedFileId() == PublishedFileId_t.Invalid, 20));
            return published;
        }

        [Fact]
        public void PublishedLevelIsFoundInstalledByTheWorkshopQuery()
        {
            PublishedFileId_t published = Publish("Beach party", "Sand and screams");

            LoadTheWorkshopLists();

            WorkshopItem item = Assert.Single(WorkshopContentController.GetWorkshopUGCList());
            Assert.Equal(published, item.publishedFileId);
            Assert.Equal("Beach party", item.title);
            Assert.Equal("Sand and screams", item.description);
            Assert.True(item.IsReadyToUse());
            Assert.True(File.Exists(Path.Combine(item.itemPath, "level")));
            Assert.Contains(WorkshopContentController.GetSubscribedWorkshopUGCList(), i => i.publishedFileId == item.publishedFileId);
            Assert.Empty(PlayerLoop.Exceptions);
        }
    }
}
