/*
 * Boots the main menu scene, then opens the screen chosen by the static appLoaderAction, which
 * keeps its value between calls. Init starts localisation and the frame loop, queues achievement
 * setup on the task executor, and brings up input signs, objects, audio and display. It then loads
 * game options, creates item templates, aligns objects, builds the level list and loads save data,
 * all before building the GUI. StartGame later loads either a workshop level or the saved level
 * and initialises the level controllers in order. PlayMusic starts the main menu track.
 */
using UnityEngine;
using Assets.Scripts.Controllers.Engine;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Game.AchievementController;
using Assets.Scripts.Controllers.Game.SaveGame;
using Assets.Scripts.Controllers.InputButton;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Controllers.Touch;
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

public static class AppLoaderMainMenu
{
    /// <summary>
    /// Each value except No selects a screen for Init to open, and Init resets the field to No
    /// after acting, so a choice applies once.
    /// </summary>
    public enum AppLoaderAction
    {
        No,
        OpenTitleMenu,
        OpenGame,
        ShowSplash,
        OpenBoardScreen,
        WinScreen,
        CutsceneMenu,
        OpenWorkshopMainScreen
    }

    public static EnterPointMainMenu enterPoint;
    public static GameObject enterPointGO;
    public static TaskExecutor taskManager = new TaskExecutor();
    public static string workshopLevelPath = string.Empty;
    /// <summary>
    /// Defaults to ShowSplash, so unless it is changed before the first Init, the splash screen is
    /// shown.
    /// </summary>
    public static AppLoaderMainMenu.AppLoaderAction appLoaderAction = AppLoaderMainMenu.AppLoaderAction.ShowSplash;

    public static bool Init()
    {
        Debug.Log("AppLoaderMainMenu");
        enterPointGO = GameObject.Find("EnterPoint");
        // Throws if no object named EnterPoint exists; enterPoint and enterPointGO are read later
        // by StartGame and PlayMusic.
        enterPoint = enterPointGO.GetComponent<EnterPointMainMenu>();

        Localisator.Init();
        
        // FrameController
        FrameCreator.Init();

        WorkshopFeaturedController.Init();

        // init achievements
        taskManager.AddInstantTask(new TaskAction(AchievementController.Instance.Init));
        taskManager.AddTask(
            new TaskFunction(AchievementController.Instance.IsInitAchievements));
        taskManager.AddInstantTask(
            new TaskAction(
                () => { AchievementController.Instance.ProcessAchievement(SteamStatsAndAchievements.EClientGameState.PlayGame); }));
        
        // InputButtonSignController
        InputButtonSignController.Instance.Init();

        // GOManager
        GOManager.Init();

        // AudioController
        AudioController.Instance.Init();

        // DisplayController
        DisplayController.Init(enterPoint.Override, (int) enterPoint.ScreenOverride.x, (int) enterPoint.ScreenOverride.y,
            1f);

        // TwitchController init
        GameOptionsController.Instance.LoadGameOptions();
        enterPoint.SetLanguage(GameOptionsController.Instance.Language);

        if (GameOptionsController.Instance.IsTwitchEnable() && GameOptionsController.Instance.IsTwitchEnable())
        {
            // ServerInteractionController starts only when Twitch is enabled in the loaded
            // options.
            ServerInteractionController.Init();
        }

        // Create objects of all items
        ItemTemplateList.Instance.Create();

        // Aligners
        AlignerController.Init();
        // Repositions every active Aligner in the scene once, using the display bounds set up by
        // DisplayController.Init above.
        AlignerController.UpdateEditorScene();

        AlienFXLightsController.Instance.Init();
        AlienFXLightsController.Instance.PlayPoliceLight();

        LevelManager.InitLevelList();

        SaveGameController.Instance.Load();
        // Runs after Load, so it works on the save data just read.
        SaveGameController.Instance.CheckOpenAfterPartyLevels();

        // The DLC install request is made only when SteamManager reports Steam as initialised.
        if (SteamManager.Initialized)
        {            
            SteamApps.InstallDLC(new AppId_t(530180));
        }

        App.Core.InputManager.Gestures.Reset();

        // The GUI and its main screens are built before the selection below shows one of them.
        Gui.Init();
        Gui.InitMainScreens();
        
        Cursor.visible = true;
        
        // Exactly one branch runs per action. ShowSplash, OpenTitleMenu, OpenBoardScreen and
        // OpenWorkshopMainScreen also start menu music, OpenGame, WinScreen and CutsceneMenu do
        // not, and No opens nothing.
        if (appLoaderAction.Equals(AppLoaderAction.ShowSplash))
        {
            Gui.ShowScreen(Gui.ScreenType.SplashScreen);
            appLoaderAction = AppLoaderAction.No;
            PlayMusic();
        }
        else if (appLoaderAction.Equals(AppLoaderAction.OpenGame))
        {
            Gui.ShowScreen(Gui.ScreenType.GameScreen, null, true);
            appLoaderAction = AppLoaderAction.No;
         
        }
        else if (appLoaderAction.Equals(AppLoaderAction.OpenTitleMenu))
        {
            Gui.ShowScreen(Gui.ScreenType.TitleScreen, null, true);
            appLoaderAction = AppLoaderAction.No;
            PlayMusic();
        }
        else if (appLoaderAction.Equals(AppLoaderAction.OpenBoardScreen))
        {
            Gui.ShowScreen(Gui.ScreenType.BoardSceeen, null, true);
            appLoaderAction = AppLoaderAction.No;
            PlayMusic();
        }
        else if (appLoaderAction.Equals(AppLoaderAction.WinScreen))
        {
            Gui.ShowScreen(Gui.ScreenType.WinScreen, null, true);
            appLoaderAction = AppLoaderAction.No;
        }
        else if (appLoaderAction.Equals(AppLoaderAction.OpenWorkshopMainScreen))
        {
            Gui.ShowScreen(Gui.ScreenType.WorkshopMainScreen, null, true);
            appLoaderAction = AppLoaderAction.No;
            PlayMusic();
        }
        else if (appLoaderAction.Equals(AppLoaderAction.CutsceneMenu))
        {
            // Opens the title screen without the extra arguments the other branches pass, then
            // shows its options and the cutscene menu on top.
            Gui.ShowScreen(Gui.ScreenType.TitleScreen);
            Gui.TitleScrn.ShowOptions();
            Gui.TitleScrn.cutsceneMenu.Show();
            appLoaderAction = AppLoaderAction.No;
        }

        return true;
    }

    public static void ChangeLevelenterPoint(LevelManager.Levels level)
    {
        enterPoint.Level = level;
    }

    public static void StartGame()
    {
        AudioController.Instance.ResetController();
        InputButtonSignController.Instance.UpdateInfo(); 
        // For a workshop level the enter point is forced to CustomLevel, and the level's objects
        // come from the file path when one is set, otherwise from the text asset.
        if (GameController.Instance.playWorkshopLevel)
        {
            Debug.Log("_____PLAY WORKSHOP LEVEL");
            enterPoint.Level = LevelManager.Levels.CustomLevel;
            if (GameController.Instance.workshopLevelPath != string.Empty)
            {
                LevelManager.LoadWorkshopXmlObjects(GameController.Instance.workshopLevelPath);
            }
            else
            {
                LevelManager.LoadWorkshopXmlObjects(GameController.Instance.workshopLevelTextAsset);
            }
        }

        if (enterPoint.TouchControll)
            TouchGuiController.Init();

        // When a workshop level is played, Level was just set to CustomLevel, so that level loads
        // if its value is not 0; in every other case the level stored in the save data is loaded.
        if (enterPoint.Level != 0 && GameController.Instance.playWorkshopLevel)
            LevelManager.LoadLevel(enterPoint.Level);
        else
            LevelManager.LoadLevel(SaveGameController.Instance.GetSaveGameData().GetLevel());

        // AreaController
        AreaManager.Init();

        // TargetController
        TargetController.Init();

        // NpcController
        NpcController.Init();

        // UObjectsController
        UObjectsController.Init();

        // NpcVehicleController
        NpcVehicleController.Instance.Init();

        // SpawnerController
        SpawnerController.Init();

        GameController.Instance.IsWorkshop = false;
        // GameController
        GameController.Init();
        // Workshop items are generated and auto-spawners launched only after GameController.Init,
        // and appIsInit is set last.
        LevelManager.GeneretaWsItems();
        SpawnerController.Instance.LaunchAllAutoSpawn();
        EnterPoint.appIsInit = true;
    }

    /// <summary>
    /// Each call adds a new empty child GameObject under enterPointGO before starting the menu
    /// track on the Menu channel.
    /// </summary>
    public static void PlayMusic()
    {
        GameObject go = new GameObject();
        GOManager.SetParent(enterPointGO, go, true);
        AudioController.Instance.PlayAudio(AudioController.Instance.M_MAIN_MENU, AudioController.ChannelTypeE.Menu, true, false);
    }
}
