using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Controllers.UObjects;
using Assets.Scripts.Core.FrameManager;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Workshop;
using Assets.Scripts.Workshop.Windows;
using UnityEngine;

/// <summary>
/// Start of the "Workshop" scene, the level editor: builds the editor's interface, sets the game's
/// controllers going in editor mode on the chosen background, then loads the level to edit (the
/// file of workshopLevelPath, else the text asset WorkshopTextAsset, else none) and puts its items
/// on the field. The menu sets these before it loads the scene; they keep their values across
/// scenes.
/// </summary>
public static class ApploaderWorkshop
{
    public static LevelManager.Levels Level = LevelManager.Levels.BasicWorkshop;
    public static string workshopLevelPath = string.Empty;
    public static TextAsset WorkshopTextAsset;

    public static bool Init()
    {
        Debug.Log("ApploaderWorkshop");
        Localisator.Init();
        FrameCreator.Init();
        GOManager.Init();
        AudioController.Instance.Init();

        GameController.Instance.IsWorkshop = true;
        GameController.Instance.IsWorkshopPlayMode = false;
        WorkshopController.Init();
        WorkshopInputController.Init();
        GameObject.Find("EnterPoint").AddComponent<WorkshopInputController>();
        BuildInterface();

        // The level's data names its background, so it is read before the background loads.
        if (workshopLevelPath != string.Empty)
        {
            LevelManager.LoadWorkshopXmlObjects(workshopLevelPath);
        }
        else if (WorkshopTextAsset != null)
        {
            LevelManager.LoadWorkshopXmlObjects(WorkshopTextAsset);
        }
        LevelManager.LoadLevel(Level);

        AreaManager.Init();
        TargetController.Init();
        NpcController.Init();
        UObjectsController.Init();
        SpawnerController.Init();
        GameController.Init();

        LevelManager.GeneretaWsItems();
        return true;
    }

    /// <summary>
    /// The editor's interface from its view Workshop/WorkshopUI: an entry of the item list for
    /// each child of its ItemList, the save / publish window, and the menu window, shown, whose
    /// buttons open that window to save, publish new or update.
    /// </summary>
    private static void BuildInterface()
    {
        var ui = NGUITools.AddChild(WorkshopController.Instance.UiRoot, Resources.Load<GameObject>("Workshop/WorkshopUI"));
        foreach (Transform entry in ui.GetChildByName("ItemList").transform)
        {
            new ScrollItemBase(entry.gameObject);
        }
        var savePublish = new SavePublishWindow();
        savePublish.Init(WindowsController.WindowTidE.SavePublish);
        var menu = new WindowBase();
        menu.Init(ui.GetChildByName("MenuWindow").GetComponent<UIPanel>(), WindowsController.WindowTidE.Menu);
        GameObject buttons = ui.GetChildByName("MenuWindow").GetChildByName("DragContent");
        menu.AddButton(buttons.GetChildByName("SaveMenuButton").GetComponent<UIButton>(), () => savePublish.ShowWindow(null, SavePublishWindow.SavePublishType.SaveType));
        menu.AddButton(buttons.GetChildByName("PublishMenuButton").GetComponent<UIButton>(), () => savePublish.ShowWindow(null, SavePublishWindow.SavePublishType.PublishType));
        menu.AddButton(buttons.GetChildByName("UpdateMenuButton").GetComponent<UIButton>(), () => savePublish.ShowWindow(null, SavePublishWindow.SavePublishType.UpdateType));
        WindowsController.OpenMenu();
    }

    /// <summary>
    /// Puts the level being edited on another background; its items stay where they are.
    /// </summary>
    public static void ChangeBackground(LevelManager.Levels level)
    {
        // Items loaded with the level stand in its containers, which go with it: they move to the
        // editor's roots, as items made in the editor stand.
        foreach (WorkshopEditItem item in WorkshopController.GetItemsList())
        {
            WorkshopEditItemData data = item.GetData();
            GameObject root = data.TargetRef != null ? WorkshopController.Instance.NodesRoot : data.NpcSpawnerRef != null ? WorkshopController.Instance.NpcRoot : WorkshopController.Instance.ObjectRoot;
            root.SetParent(item.Clip, false);
        }
        Level = level;
        LevelManager.LoadLevel(level);
    }
}
