/*
 * Boots a level scene in a fixed order: it finds the EnterPoint component, starts the object,
 * frame, input-sign and display managers, creates the item templates, then loads the level named
 * on the EnterPoint. Area, target, aligner, NPC, object, vehicle and spawner controllers start
 * only after LevelManager.LoadLevel, and GameController last. appIsInit is set and the level list
 * is built only once all of them have run.
 */
using UnityEngine;
using Assets.Scripts.Controllers.Engine;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Game.AchievementController;
using Assets.Scripts.Controllers.Game.SaveGame;
using Assets.Scripts.Controllers.InputButton;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Controllers.UObjects;
using Assets.Scripts.Core.AlignManager;
using Assets.Scripts.Core.DisplayManager;
using Assets.Scripts.Core.FrameManager;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.TaskManager;
using Assets.Scripts.Item;
using App.Core.InputManager;
using App.View;
using Assets.Scripts.Controllers.Audio;
using Steamworks;

public static class AppLoader  
{
    public static bool Init()
    {
        // Throws if no object named EnterPoint exists or it lacks the component; there is no false
        // return, so reaching the end always yields true.
        var ep = GameObject.Find("EnterPoint").GetComponent<EnterPoint>();

        // GOManager
        GOManager.Init();

        // FrameController
        FrameCreator.Init();

        // InputButtonSignController
        InputButtonSignController.Instance.Init();

        // DisplayController
        DisplayController.Init(ep.Override, (int) ep.ScreenOverride.x, (int) ep.ScreenOverride.y, 1f);

        // Create objects of all items
        ItemTemplateList.Instance.Create();

        // LevelManager
        LevelManager.LoadLevel(ep.Level);

        // Aligners
        AlignerController.UpdateEditorScene();

        // AreaController
        AreaManager.Init();

        // TargetController
        TargetController.Init();

        // AlignerController
        AlignerController.Init();

        // NpcController
        NpcController.Init();

        // UObjectsController
        UObjectsController.Init();

        // NpcVehicleController
        NpcVehicleController.Instance.Init();

        // SpawnerController
        SpawnerController.Init();

        // GameController
        GameController.Init();

        // Set only after every controller above has been initialised.
        EnterPoint.appIsInit = true;
        LevelManager.InitLevelList();

        return true;
    }
}
