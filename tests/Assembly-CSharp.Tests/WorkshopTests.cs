using System.IO;
using System.Linq;
using Assets.Scripts.Controllers.Engine;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.SceneObjects;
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

        /// <summary>Clicks the item list's entry, then the mouse's button with the pointer at the screen point, which is that point of the level.</summary>
        private static Vector3 PlaceAt(string entry, float x, float y)
        {
            Click(entry);
            Program.Mouse(x, y);
            Input.PressKey(KeyCode.Mouse0);
            PlayerLoop.Run(3);
            return new Vector3(x, y);
        }

        private static bool HasObjectAt(UObjectBase.ObjectAiTypeE type, Vector3 at)
        {
            return WorkshopController.GetItemsList().Any(i => i.GetData().UobjRef != null && i.GetData().UobjRef.aiType == type && (Vector2)i.Clip.transform.position == (Vector2)at);
        }

        [Fact]
        public void ItemsPlacedFromTheItemListAreSavedFromTheSaveWindowAndOpenAgain()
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

            // A guest and a telephone, each clicked in the item list and put down where the pointer is; a wall and a floor built where it is.
            Vector3 guestAt = PlaceAt("ItemList/Guest", 500, 300);
            Vector3 telephoneAt = PlaceAt("ItemList/Telephone", 200, 100);
            Vector3 wallAt = PlaceAt("ItemList/Wall", 300, 400);
            Vector3 floorAt = PlaceAt("ItemList/Floor", 700, 400);
            // The level goes onto another background (the same one, the only one here), with its items.
            Click("ItemList/Background");

            // Saved from the menu's save window, which refuses an empty title.
            Click("SaveMenuButton");
            GameObject.Find("TitleInput").GetComponent<UIInput>().value = " ";
            Click("SaveButton");
            Assert.False(Directory.Exists(WorkshopFileController.Instance.workshopFilesDataPath));
            GameObject.Find("TitleInput").GetComponent<UIInput>().value = "Two guests";
            Click("SaveButton");
            Assert.Null(GameObject.Find("SaveButton"));
            string folder = WorkshopFileController.Instance.workshopFilesDataPath + WorkshopController.Instance.workshopUGCData.path;
            Assert.Equal("Two guests", WorkshopFileController.GetLocalFileLevelData(WorkshopController.Instance.workshopUGCData.path).title);

            // "Edit": the editor opens the saved folder.
            ApploaderWorkshop.WorkshopTextAsset = null;
            ApploaderWorkshop.workshopLevelPath = folder;
            TrackController.SetTrackList(new System.Collections.Generic.List<WorkshopTrackData>());
            OpenWorkshop();
            Assert.Empty(PlayerLoop.Exceptions);

            var items = WorkshopController.GetItemsList();
            Assert.Equal(10, items.Count);
            var spawners = items.Where(i => i.GetData().ItemType == ScrollItemBase.ItemTypeE.NpcSpawnerItem).Select(i => i.GetData().NpcSpawnerRef).ToList();
            Assert.Equal(new[] { "Guest", "Guest" }, spawners.Select(s => s.GetSpawnerData().Name));
            var placed = spawners.Single(s => s.transform.position == guestAt);
            Assert.Empty(placed.GetSpawnerData().TrackIdList);
            Assert.Equal(new[] { 1, 2 }, spawners.Single(s => s != placed).GetSpawnerData().TrackIdList);
            Assert.True(HasObjectAt(UObjectBase.ObjectAiTypeE.Telephone, telephoneAt));
            Assert.True(HasObjectAt(UObjectBase.ObjectAiTypeE.ConstructionWall, wallAt));
            Assert.True(HasObjectAt(UObjectBase.ObjectAiTypeE.ConstructionFloor, floorAt));
            Assert.Equal(new[] { "Node", "Node 2" }, TrackController.GetTrack(1).NodesList.Select(n => n.Name));
        }
    }
}
