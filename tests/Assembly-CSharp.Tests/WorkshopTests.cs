using System.IO;
using System.Linq;
using Assets.Scripts.Controllers.Engine;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Workshop;
using Assets.Scripts.Workshop.LevelManagement;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class WorkshopTests : EngineTest
    {
        /// <summary>Loads the editor's scene as the Player does: the objects that the code looks up, then its entry.</summary>
        private static void OpenWorkshop()
        {
            PlayerLoop.ClearScene();
            PlayerLoop.SceneLoaded("Workshop");
            Object.Instantiate(Resources.Load<GameObject>("Scenes/Workshop/AssetRoot")).name = "AssetRoot";
            var camera = new GameObject("tk2dCamera") { tag = "MainCamera" };
            camera.AddComponent<Camera>();
            camera.AddComponent<tk2dCamera>();
            new GameObject("KeyboardMapper") { tag = "KeyboardMapper" }.AddComponent<KeyboardInputMapper>();
            new GameObject("EnterPoint").AddComponent<EnterPointWorkshop>();
            PlayerLoop.Run(2);
        }

        [Fact]
        public void LevelMadeInTheEditorIsSavedAndOpensAgainWithItsItemsAndTracks()
        {
            // The editor is opened from the main menu, whose entry gets the level's background.
            var menuEntry = new GameObject("EnterPoint");
            menuEntry.SetActive(false);
            AppLoaderMainMenu.enterPoint = menuEntry.AddComponent<EnterPointMainMenu>();

            // "Create": the editor starts on the sample level.
            ApploaderWorkshop.workshopLevelPath = string.Empty;
            ApploaderWorkshop.WorkshopTextAsset = Resources.Load("Workshop/BasicLevel1/level") as TextAsset;
            WorkshopController.Instance.workshopUGCData = new WorkshopUGCData();
            OpenWorkshop();
            Assert.Empty(PlayerLoop.Exceptions);
            Assert.Equal(LevelManager.Levels.BasicWorkshop, AppLoaderMainMenu.enterPoint.Level);
            Assert.Equal(6, WorkshopController.GetItemsList().Count);

            // Edit: a second guest walking a new track, the first guest moved.
            int trackId = TrackController.AddNewTrack(new WorkshopTrackData { Name = "Node 2", TypeTrack = WorkshopTrackData.TypeTrackE.Node });
            var guest = SpawnerController.CreateNpcSpawner(new NpcSpawnerData { Name = "Guest 2", Pathes = new[] { "Npc/Guest" }, TrackIdList = { trackId }, Position = new Vector3(100, 50, 0) });
            WorkshopController.AddNewEditItem(new WorkshopEditItem(guest.gameObject));
            WorkshopEditItem first = WorkshopController.GetItemsList().First(i => i.GetData().ItemType == ScrollItemBase.ItemTypeE.NpcSpawnerItem);
            first.Clip.transform.position = new Vector3(-40, -20, 0);

            WorkshopFileController.Save("Two guests", "A walk");
            string folder = WorkshopFileController.Instance.workshopFilesDataPath + WorkshopController.Instance.workshopUGCData.path;
            Assert.True(File.Exists(Path.Combine(folder, WorkshopFileController.LevelFileName)));

            // "Edit": the editor opens the saved folder.
            ApploaderWorkshop.WorkshopTextAsset = null;
            ApploaderWorkshop.workshopLevelPath = folder;
            TrackController.SetTrackList(new System.Collections.Generic.List<WorkshopTrackData>());
            OpenWorkshop();
            Assert.Empty(PlayerLoop.Exceptions);

            var items = WorkshopController.GetItemsList();
            Assert.Equal(7, items.Count);
            var spawners = items.Where(i => i.GetData().ItemType == ScrollItemBase.ItemTypeE.NpcSpawnerItem).Select(i => i.GetData().NpcSpawnerRef).ToList();
            Assert.Equal(new[] { "Guest", "Guest 2" }, spawners.Select(s => s.GetSpawnerData().Name).OrderBy(n => n));
            var moved = spawners.Single(s => s.GetSpawnerData().Name == "Guest");
            Assert.Equal(new Vector3(-40, -20, 0), moved.transform.position);
            Assert.Equal(new[] { 1, 2 }, moved.GetSpawnerData().TrackIdList);
            var added = spawners.Single(s => s.GetSpawnerData().Name == "Guest 2");
            Assert.Equal(TrackController.GetNodeId("Node 2"), added.GetSpawnerData().TrackIdList.Single());
            Assert.Equal(new[] { "Node", "Node 2" }, TrackController.GetTrack(1).NodesList.Select(n => n.Name));
        }
    }
}
