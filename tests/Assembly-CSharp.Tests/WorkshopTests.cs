using System.IO;
using System.Linq;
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
        public void CreateOpensTheSampleLevelWhoseItemsPlacedFromTheItemListAreSavedAndOpenAgainOnEdit()
        {
            // CREATE on the workshop screen: the editor starts on the sample level, a new one.
            WorkshopScreenTests.OpenWorkshopScreenFromTheTitle();
            Click("CreateButton");
            LoadRequestedScene("Workshop");
            Assert.Empty(PlayerLoop.Exceptions);
            Assert.Equal("Workshop", Application.loadedLevelName);
            Assert.True(WorkshopController.Instance.workshopUGCData.isNew);
            // The main menu's entry gets the level's background.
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
            Assert.True(Program.TypeInto("TitleInput", " "));
            Click("SaveButton");
            Assert.False(Directory.Exists(WorkshopFileController.Instance.workshopFilesDataPath));
            Assert.True(Program.TypeInto("TitleInput", "Two guests"));
            Click("SaveButton");
            Assert.Null(GameObject.Find("SaveButton"));
            string id = WorkshopController.Instance.workshopUGCData.path;
            Assert.Equal("Two guests", WorkshopFileController.GetLocalFileLevelData(id).title);

            // The editor has no way back to the menus: the game started again, EDIT on the level
            // selected in the workshop screen's list opens the saved folder.
            WorkshopScreenTests.OpenWorkshopScreenFromTheTitle();
            Click("SubscribedListButton");
            Click("1_SubscribeItem2");
            Assert.Equal("TWO GUESTS", GameObject.Find("AuthorText").GetComponent<UILabel>().text);
            Click("EditButton");
            LoadRequestedScene("Workshop");
            Assert.Empty(PlayerLoop.Exceptions);
            Assert.Equal("Workshop", Application.loadedLevelName);
            Assert.Equal(WorkshopFileController.Instance.workshopFilesDataPath + id, ApploaderWorkshop.workshopLevelPath);
            WorkshopUGCData edited = WorkshopController.Instance.workshopUGCData;
            Assert.Equal(id, edited.path);
            Assert.False(edited.isNew);
            Assert.Equal("Two guests", edited.title);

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
