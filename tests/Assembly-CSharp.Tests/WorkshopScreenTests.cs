/*
 * Drives the main menu to the workshop screen as a player would, then checks what its lists show
 * and where its buttons lead. A test first puts levels in place, either saved locally or published
 * through WorkshopPublishingTests.Publish, and only then opens the screen from the title. It reads
 * the result back as label text from the visible list rows.
 */
using System.Collections.Generic;
using System.Linq;
using App.View;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.View.Menu;
using Assets.Scripts.Workshop;
using Assets.Scripts.Workshop.LevelManagement;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class WorkshopScreenTests : EngineTest
    {
        /// <summary>A level made in the editor and saved: an empty one, titled as given.</summary>
        private static string SaveLocalLevel(string title, string description)
        {
            // Resets the controller and gives it fresh level data and an empty track list, so the
            // saved level is empty and carries only the given title and description.
            WorkshopController.Init();
            WorkshopController.Instance.workshopUGCData = new WorkshopUGCData();
            TrackController.SetTrackList(new List<WorkshopTrackData>());
            WorkshopFileController.Save(title, description);
            // Save fills in this path, which serves as the saved level's id.
            return WorkshopController.Instance.workshopUGCData.path;
        }

        /// <summary>The main menu scene as the Player loads it, then WORKSHOP (second on the title menu) until its lists are loaded.</summary>
        internal static void OpenWorkshopScreenFromTheTitle()
        {
            LoadMainMenu(AppLoaderMainMenu.AppLoaderAction.OpenTitleMenu);
            Assert.True(PlayerLoop.RunUntil(() => Gui.TitleScrn.IsShow(), 50));
            Press(KeyCode.DownArrow, KeyCode.Return);
            Assert.True(PlayerLoop.RunUntil(() => Gui.WorkshopMainScrn.completeLoad, 200));
        }

        private static List<string> ListedRows()
        {
            // Only active children that carry a UIToggle count as rows, and each row's text is
            // read from its "Label" child.
            return Object.FindObjectOfType<UIGrid>().GetChildList()
                .Where(row => row.gameObject.activeSelf && row.GetComponent<UIToggle>() != null)
                .Select(row => row.Find("Label").GetComponent<UILabel>().text).ToList();
        }

        [Fact]
        public void WorkshopFromTheTitleListsTheLocalLevelAndBackReturnsToTheTitle()
        {
            SaveLocalLevel("Pool party", "Splash");

            OpenWorkshopScreenFromTheTitle();
            Assert.Same(Gui.WorkshopMainScrn, Gui.CurrentScreen);
            // The list the screen opens on shows no rows, even with a local level saved.
            Assert.Empty(ListedRows());

            // Local levels are listed among the subscribed ones, marked as local.
            Click("SubscribedListButton");
            // The title is upper-cased and the row is numbered from 1.
            Assert.Equal(new[] { " 1. [LOCAL] POOL PARTY" }, ListedRows());

            Press(KeyCode.Escape);
            Assert.True(PlayerLoop.RunUntil(() => Gui.TitleScrn.IsShow(), 100));
            Assert.Same(Gui.TitleScrn, Gui.CurrentScreen);
            Assert.False(Gui.WorkshopMainScrn.IsShow());
            Assert.IsType<TitleScreenMenu>(MenuInputManager.Instance.menu);
            Assert.Empty(PlayerLoop.Exceptions);
        }

        [Fact]
        public void PlayOnAPublishedLevelStartsItAndLeavesNoWorkshopMenu()
        {
            // Both levels are published before the screen opens, because Publish itself loads the
            // workshop lists.
            WorkshopPublishingTests.Publish("Beach party", "");
            WorkshopPublishingTests.Publish("Pool party", "");
            OpenWorkshopScreenFromTheTitle();
            Click("SuggestedListButton");
            // A second row chosen while the first one's preview loads replaces it.
            Click("1_SubscribeItem2");
            Click("1_SubscribeItem3");

            Click("PlayButton");
            Assert.True(PlayerLoop.RunUntil(() => Gui.GameScrn.IsShow() && !Gui.Shadow.IsShow(), 200));
            Assert.False(Gui.WorkshopMainScrn.IsShow());
            // Playing removes the workshop menu object and leaves the input manager with no menu.
            Assert.Null(GameObject.Find("WorkshopScreenMenu"));
            Assert.Null(MenuInputManager.Instance.menu);
            Assert.NotNull(GameObject.Find("AssetRoot/Level/UObjectsContainer/DynamicZ/Telephone"));
            Assert.Empty(PlayerLoop.Exceptions);
        }
    }
}
