/*
 * Runs one level of play through a single shared instance. Init finds the level and GUI objects by
 * name in the loaded scene, resets score and flags, and registers per-frame callbacks for the time
 * bonus, the pause key and the camera. It then starts music, analytics and, where the level
 * allows, the Twitch features. During play, other code reports kills, score, bodies and police
 * arrests, and calls WinGame or ShowMessage to end the level. ReloadLevel and QuitLevel save
 * progress, tear down the level's NPCs, objects and controllers behind a logo fade, and load a
 * scene; the instance outlives that load, so Init must run again afterwards to rebind references
 * and clear the last level's state.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Controllers.Engine;
using Assets.Scripts.Controllers.Game.AchievementController;
using Assets.Scripts.Controllers.Game.Combo;
using Assets.Scripts.Controllers.Game.SaveGame;
using Assets.Scripts.Controllers.Game.TriggerController;
using Assets.Scripts.Controllers.Game.Twitch;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Controllers.TargetTween;
using Assets.Scripts.Controllers.UObjects;
using Assets.Scripts.Controllers.Twitch;
using Assets.Scripts.Core;
using Assets.Scripts.Core.Effects;
using Assets.Scripts.Core.FrameManager;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Core.TaskManager;
using Assets.Scripts.Cutscene;
using Assets.Scripts.GAP;
using Assets.Scripts.Npc;
using Assets.Scripts.SceneObjects;
using Assets.Scripts.Weapons;
using Holoville.HOTween;
using InControl;
using UnityEngine;

namespace Assets.Scripts.Controllers.Game
{
    /// <summary>
    /// Basic controller to perform game logic
    /// </summary>
    public class GameController
    {
        /// <summary>
        /// End-of-level message kinds for ShowMessage. No starts at 1, so Score, Dead and Busted
        /// are 2, 3 and 4, and No marks that nothing has been shown yet in the current level.
        /// </summary>
        public enum ShowMessageE
        {
            No = 1,
            Score, Dead, Busted
        }

        /// <summary>
        /// Scene objects found by name in Init. Each one is looked up again on every Init, because
        /// the objects of the previous scene are gone once a new level is loaded.
        /// </summary>
        public GameObject AssetRoot;
        public GameObject LevelContainer;
        public GameObject AstarContainer;
        public GameObject RoomNodesContainer;
        public GameObject ObjectsContainer;
        /// <summary>
        /// The DynamicZ children of the objects container and of the UObjects container hold the
        /// items whose z order UpdateObjectsZIndex and UpdateUObjectsZIndex recompute.
        /// </summary>
        public GameObject DynamicObjectsContainer;
        public GameObject UObjectsContainer;
        public GameObject UObjectsDynamicContainer;
        public GameObject GuiContainer;
        public GameObject NpcContainer;
        public GameObject WallsContainer;
        public GameObject AudioTriggerContainers;

        public GameObject LogoBg;
        /// <summary>
        /// Fallback pause menu loaded from resources in Init. CheckPause shows it only when the
        /// pause screen from App.View.Gui is missing or not initialized.
        /// </summary>
        public GameObject PauseWindow;

        public ScoreGui MainScreenScore;

        public tk2dSprite ScreenFlashSprite;

        public tk2dSprite RedFlashSprite;

        /// <summary>
        /// Dead or busted message window currently on screen; ShowMessage destroys it before it
        /// builds the next one.
        /// </summary>
        private WordsGuiManager _windowManager;

        public NewspaperMessage NewsTipWindow = new NewspaperMessage();

        public bool IsDoctorInLevel;
        /// <summary>
        /// IsWinGame stops DecreseTimeScore from lowering the time bonus; IsWinGameWithCheat keeps
        /// WinGame from writing score, time and completed character into the save.
        /// </summary>
        public bool IsWinGame;
        public bool IsWinGameWithCheat;
        /// <summary>
        /// Set by the dead and busted branches of ShowMessage and cleared again by Init.
        /// </summary>
        public bool IsLoosedGame;

        /// <summary>
        /// Gates read by other game code. ReloadLevel and QuitLevel set all three back to true once
        /// the logo has faded in; ShowNewsPaperTip needs both PlayerCanUse and PlayerCanControll.
        /// </summary>
        public bool PlayerCanAttack = true;
        public bool PlayerCanUse = true;
        public bool PlayerCanControll = true;

        /// <summary>
        /// _score is the running total. Each Add method adds the same amount to it and to one
        /// category field, so the four category fields sum to _score; AddScore books its amount
        /// under kills.
        /// </summary>
        private int _score;
        private int _score_kills;
        private int _score_combo;
        private int _score_traps;
        private int _score_escape;
        /// <summary>
        /// Counts AddKilled calls; it is separate from the score and reported to analytics when the
        /// level is lost.
        /// </summary>
        private int _killed;

        /// <summary>
        /// Time bonus. It starts at 3000 and DecreseTimeScore takes 0.01 off it on each fixed step
        /// until the level is won, so after 10000 fixed steps it is 2900. It can go below zero; the
        /// Score message raises it back to zero, and the dead and busted messages set it to zero.
        /// </summary>
        public float TimeScore = 3000;

        public int CopMaxChaseTimer = 300;

        /// <summary>
        /// Zero means no seed yet. Init only draws a new seed when the field is zero, so a seed set
        /// by RandomizeGameSeed, or kept by ReloadLevel(false), carries into the next level load.
        /// </summary>
        private int _currentGameSeed;

        /// <summary>
        /// IgnorePauseCheck makes CheckPause skip one frame, after which CheckPause clears it.
        /// </summary>
        public bool IgnorePauseCheck;
        public bool IgnoreControllCheck;
        public bool Paused;
        public bool Muted;
        public bool GameMessageTriggered;
        /// <summary>
        /// IsWorkshop and IsWorkshopPlayMode skip level music, trigger listeners, save-data
        /// loading, Twitch chat setup and all of CheckPause; play mode also makes WinGame and
        /// ShowMessage return at once.
        /// </summary>
        public bool IsWorkshop;
        public bool IsWorkshopPlayMode;
        /// <summary>
        /// True means CheckPause may react to the pause key. Init, ShowMessage, ReloadLevel and
        /// QuitLevel set it to false to block pausing, and Init sets it to true again once setup is
        /// done.
        /// </summary>
        private bool _cantTriggerPause = true;

        /// <summary>
        /// NPC the police are arresting. PointEveryoneToKiller uses it as the target, and
        /// ReloadLevel, QuitLevel and NullPoliceArrestNpc set it back to null.
        /// </summary>
        public NpcBase PoliceArrestNpc;

        private StatusBarController statusBarController;

        /// <summary>
        /// Bodies queued for investigation, each at most once. GetInvestigationBodyList returns
        /// this list itself, so callers see later additions and clears.
        /// </summary>
        private List<NpcBase> _bodiesToInvestigateList = new List<NpcBase>();

        private bool _searchforPause = true;

        /// <summary>
        /// Created once with the singleton and reused across levels; Init calls Init on the
        /// inventory, and every teardown path calls Destruct on both controllers.
        /// </summary>
        private ScreenInventory screenInventory = new ScreenInventory();
        private ComboController comboController = new ComboController();


        /// <summary>
        /// Last message shown in the current level. ShowMessage ignores a repeat of it, and only
        /// ReloadLevel and QuitLevel set it back to No.
        /// </summary>
        private ShowMessageE _currentMessage = ShowMessageE.No;

        public FindItemController findItemController = new FindItemController();

        /// <summary>
        /// Runs the delayed LevelIsInit call that Init queues.
        /// </summary>
        private TaskExecutor taskManager = new TaskExecutor();

        /// <summary>
        /// Set by GetCutSceneFromLevel and read right after it by the Score branch of ShowMessage.
        /// </summary>
        private bool playCutscene = false;

        /// <summary>
        /// timeCounter counts CheckPause calls outside workshop modes, one per normal frame.
        /// WinGame copies it into FinishTime, which the analytics events report; FinishTime stays 0
        /// until a win records it.
        /// </summary>
        public int timeCounter = 0;
        public int FinishTime = 0;
        public TwitchIRC twitchIRC;

        /// <summary>
        /// Message prefabs loaded in Init with the language prefix; ShowMessage instantiates a copy
        /// of one of them.
        /// </summary>
        private GameObject _deadMessage;
        private GameObject _bustedMessage;

        /// <summary>
        /// Autosave animation, shown by WinGame while the save is written and hidden again on a
        /// player timer.
        /// </summary>
        public GameObject autosaveLogo;

        private ComboTableController comboTableController;

        private LevelObjectiveController _levelObjectiveController;
        public UObjectBase invisibleItemSpawner;

        /// <summary>
        /// Level number from the save data, read in Init outside workshop modes. Every
        /// LevelManager.CompareToStatus check here is keyed on it, and ReloadLevel writes it back
        /// to the save.
        /// </summary>
        public int currentLevelNum = 0;

        public GuiComboController guiComboController;

        //workshop implementation
        public bool playWorkshopLevel = false;
        //workshopLevelPath using as a var to store temp level path
        public string workshopLevelPath = string.Empty;
        public TextAsset workshopLevelTextAsset;

        private KeyboardInputMapper keyboardInputMapper;

        /// <summary>
        /// Translated and upper-cased once in Init, so ReadRawInputToRestart does not translate on
        /// every frame.
        /// </summary>
        private string RESTART_STR = string.Empty;

        public UpdateUserListController updateUserListController = new UpdateUserListController();

        /// <summary>
        /// The single instance, created with the type and kept for the life of the program across
        /// scene loads; the static methods and frame callbacks all work through it.
        /// </summary>
        private static readonly GameController _instance = new GameController();

        /// <summary>
        /// Static, so the chosen character type survives scene loads; analytics events and the
        /// completed-character record in WinGame read it.
        /// </summary>
        private static NpcStatusData.PlayerTypeE currentPlayerType = NpcStatusData.PlayerTypeE.Common;

        public static GameController Instance
        {
            get { return _instance; }
        }

        private TwitchPhraseController twitchPhraseController = new TwitchPhraseController();

        public TwitchPointCoinController twitchPointCoinController = new TwitchPointCoinController();

        // Use this for initialization
        public static void Init()
        {
            // Layer collision flags are set again on each load; the calls only set the same flags,
            // so repeating them changes nothing.
            _instance.IgnoreCollisionMasks();

            // Keeps an existing seed; see _currentGameSeed.
            if (_instance._currentGameSeed == 0)
            {
                RandomizeGameSeed();
            }

            // Each lookup below starts from an object found before it, so the scene must hold the
            // whole hierarchy named here, from AssetRoot down through Level, Astar, Objects, Gui
            // and their children.
            _instance.AssetRoot = GameObject.Find("AssetRoot");
            _instance.LevelContainer = GOManager.GetChildByName(_instance.AssetRoot, "Level");
            _instance.AstarContainer = GOManager.GetChildByName(_instance.LevelContainer, "Astar");
            _instance.RoomNodesContainer = GOManager.GetChildByName(_instance.AstarContainer, "RoomNodesParent");
            _instance.ObjectsContainer = GOManager.GetChildByName(_instance.LevelContainer, "Objects");
            _instance.DynamicObjectsContainer = GOManager.GetChildByName(_instance.ObjectsContainer, "DynamicZ");
            _instance.WallsContainer = GOManager.GetChildByName(_instance.LevelContainer, "Walls");

            _instance.UObjectsContainer = GOManager.GetChildByName(_instance.LevelContainer, "UObjectsContainer");
            _instance.AudioTriggerContainers = GOManager.GetChildByName(_instance.LevelContainer, "AudioTriggerContainers");
            _instance.UObjectsDynamicContainer = GOManager.GetChildByName(_instance.UObjectsContainer, "DynamicZ");
            _instance.NpcContainer = GOManager.GetChildByName(_instance.LevelContainer, "NpcContainer");
            _instance.GuiContainer = GOManager.GetChildByName(_instance.AssetRoot, "Gui");
            _instance.LogoBg = GOManager.GetChildByName(_instance.GuiContainer, "LogoBg");
            _instance.MainScreenScore = GOManager.GetChildByName(_instance.GuiContainer, "GuiScore").GetComponent<ScoreGui>();
            _instance.ScreenFlashSprite = GOManager.GetChildByName(_instance.GuiContainer, "Flash").GetComponent<tk2dSprite>();
            _instance.RedFlashSprite = GOManager.GetChildByName(_instance.GuiContainer, "RedLight").GetComponent<tk2dSprite>();
            _instance.NewsTipWindow.Init(GOManager.GetChildByName(_instance.GuiContainer, "NewspaperWindow"));

            _instance.statusBarController = GOManager.GetChildByName(_instance.GuiContainer, "StatusBarContainer").GetComponent<StatusBarController>();

            // The fallback pause menu is loaded fresh for each level and starts hidden, as does
            // the screen flash sprite.
            _instance.PauseWindow = GOManager.LoadFromResources("Gui/Menu");
            _instance.PauseWindow.gameObject.SetActive(false);

            _instance.ScreenFlashSprite.gameObject.SetActive(false);

            _instance.screenInventory.Init();

            // The root is placed at z 100 and the objects container at z 95.
            GOManager.SetZ(_instance.AssetRoot, 100);
            GOManager.SetZ(_instance.ObjectsContainer, 95);

            // The resource path joins the language prefix, giving "Gui/DeadRu" for Russian and
            // "Gui/Dead" for English or any other language.
            _instance._deadMessage = GOManager.Load("Gui/Dead" + GetLanguagePrefix());
            _instance._bustedMessage = GOManager.Load("Gui/Busted" + GetLanguagePrefix());

            // The z-order fixes run once the containers are found and before play starts.
            _instance.UpdateWallsZIndex();
            _instance.MainScreenScore.Init();
            _instance.MainScreenScore.gameObject.SetActive(true);
            _instance.UpdateUObjectsZIndex();

            _instance.UpdateObjectsZIndex();


            if (!_instance.IsWorkshop && !_instance.IsWorkshopPlayMode)
            {
                _instance.PlayLevel1Music();
            }

            // While the state is reset, pausing is blocked and control is off; both are switched
            // back on further down once setup has progressed.
            _instance._cantTriggerPause = false;
            _instance.PlayerCanControll = false;
            _instance.Paused = false;
            _instance.GameMessageTriggered = false;

            // Every per-level counter is reset here, because the shared instance still holds the
            // values of the level played before.
            Instance._score = 0;
            Instance._killed = 0;
            Instance.TimeScore = 3000;
            Instance.CopMaxChaseTimer = 300;
            Instance.IsWinGame = false;
            Instance.IsWinGameWithCheat = false;

            Instance._score_kills = 0;
            Instance._score_combo = 0;
            Instance._score_traps = 0;
            Instance._score_escape = 0;

            Instance.timeCounter = 0;
            Instance.FinishTime = 0;

            // Each callback is removed before it is added, so repeated Init calls leave one
            // registration of each rather than one per level loaded.
            FrameCreator.RemoveFixed(DecreseTimeScore);
            FrameCreator.RemoveNormal(CheckPause);

            FrameCreator.AddFixed(DecreseTimeScore);
            FrameCreator.AddNormal(CheckPause);
            FrameCreator.RemoveLateUpdate(FollowPlayer);
            FrameCreator.AddLateUpdate(FollowPlayer);

            // Stops the police radio, psycho and main menu tracks, which may still be playing from
            // the previous scene.
            AudioController.Instance.StopAudio(AudioController.Instance.S_POLICERADIO);
            AudioController.Instance.StopAudio(AudioController.Instance.M_PSYCHO);
            AudioController.Instance.StopAudio(AudioController.Instance.M_MAIN_MENU);


            // Marks the pathfinding graph for a rescan for the new level.
            TargetController.NeedRescanAstar();

            if (!_instance.IsWorkshop && !_instance.IsWorkshopPlayMode)
            {
                TriggerController.TriggerController.Instance.CreateTriggerListenersAccordinglyToLevel();
            }

            Instance.GetComboController();

            _instance.PlayerCanControll = true;
            _instance._cantTriggerPause = true;
            _instance.IsLoosedGame = false;

            // LevelIsInit is not called at once: it is queued behind a pause of 90 in the task
            // executor, and only when the game screen exists.
            if (App.View.Gui.GameScrn != null)
            {
                _instance.taskManager.Pause(90);
                _instance.taskManager.AddInstantTask(
                    new TaskAction(
                        () => {
                            App.View.Gui.GameScrn.LevelIsInit();
                        }));
            }

            // The objective panel gets the translated level message, is parented under the GUI at
            // z 0 with unit scale, and starts hidden.
            _instance._levelObjectiveController = GOManager.LoadFromResources("Gui/LevelObjective").GetComponent<LevelObjectiveController>(); ;
            _instance._levelObjectiveController.Init();

            _instance.findItemController.Init();

            if (!_instance.IsWorkshop && !_instance.IsWorkshopPlayMode)
            {
                // Outside workshop modes the level number comes from the save; in workshop modes
                // currentLevelNum keeps the value it already held.
                SaveGameData data = SaveGameController.Instance.GetSaveGameData();
                _instance.currentLevelNum = data.CurrentLevelNum;

                Debug.Log("_instance.currentLevelNum=" + _instance.currentLevelNum);
            }

            // The credits object is optional; it is only enabled when it exists and the level
            // status asks for credits.
            if (LevelManager.CompareToStatus(_instance.currentLevelNum, LevelManager.LevelStatusE.ShowCredits))
            {
                GameObject creds = GOManager.GetChildByName(_instance.GuiContainer, "Credits");
                if (creds != null)
                {
                    creds.SetActive(true);
                }
            }

            // The autosave animation is parented under the GUI at (620, 20) and stays hidden until
            // WinGame shows it.
            _instance.autosaveLogo = GOManager.LoadFromResources("Gui/GuiContainer/AutoSaveAnimationSmall");
            GOManager.SetParent(_instance.GuiContainer, _instance.autosaveLogo, false);

            GOManager.SetPosition(Instance.autosaveLogo, new Vector3(620, 20, 0));

            _instance.autosaveLogo.SetActive(false);


            _instance.comboTableController = new ComboTableController();
            _instance.comboTableController.Init(_instance.GuiContainer);

            _instance._levelObjectiveController.ShowObjectiveText(Lang.Transl(LevelManager.LevelMessage));

            GOManager.SetParent(_instance.GuiContainer, _instance._levelObjectiveController.gameObject, false);
            GOManager.SetZ(_instance._levelObjectiveController.gameObject, 0, true);
            _instance._levelObjectiveController.transform.localScale = Vector3.one;

            _instance._levelObjectiveController.Hide();

            // The camera is found by name; FollowPlayer does nothing until this field is set.
            _instance._cameraMain = GameObject.Find("tk2dCamera").GetComponent<tk2dCamera>();

            // Only a zoom of 2 is set here; other levels keep the zoom factor the camera already
            // has.
            if (LevelManager.CompareToStatus(_instance.currentLevelNum, LevelManager.LevelStatusE.ZoomFactor2x))
            {
                _instance._cameraMain.ZoomFactor = 2;
            }

            if (!_instance.IsWorkshop && !_instance.IsWorkshopPlayMode)
            {
                // Twitch chat and lighting setup are skipped in workshop modes. The interaction
                // controller is set up for each other level and disabled at once where the level
                // lacks the TwitchIntegration status.
                _instance.twitchIRC = GameObject.Find("TwitchController").GetComponent<TwitchIRC>();
                _instance.twitchIRC.Init();

                TwitchInteractionController.Instance.Init();
                if (!LevelManager.CompareToStatus(_instance.currentLevelNum, LevelManager.LevelStatusE.TwitchIntegration))
                {
                    TwitchInteractionController.Instance.Disable();
                }

                AlienFXLightsController.Instance.Init();
            }

            _instance.guiComboController = new GuiComboController();
            _instance.guiComboController.Init();

            GameOptionsController.Instance.CheckFullscreen();
            _instance.RESTART_STR = Lang.Transl("RESTART").ToUpper();

            // The start-of-level analytics event carries the level number, character type and
            // total NPC count.
            GameAnalyticsController.StartLevelEvent(_instance.currentLevelNum, CurrentPlayerType, ScoreGui.GetTotalNpcCount());

            if (LevelManager.CompareToStatus(_instance.currentLevelNum, LevelManager.LevelStatusE.TutorialLevel))
            {
                GameAnalyticsController.StartTutorialEvent();
                GameAnalyticsController.PlayTutorialEvent(GAP.TutorialsE.Move);
            }

            // Expanded Twitch mode needs the option on and the level status. It builds Twitch
            // nodes, then asks the server to update if already connected or to connect otherwise,
            // and shows the users screen outside the workshop.
            if (GameOptionsController.Instance.IsTwitchEnable() && GameOptionsController.Instance.IsTwitchExpandedMode() &&
                LevelManager.CompareToStatus(_instance.currentLevelNum, LevelManager.LevelStatusE.TwitchIntegration))
            {
                TargetController.IterateNodesAndCreateForTwitch();

                if (ServerInteractionController.IsConnected())
                {
                    ServerInteractionController.ChangeConnectionAction(ServerInteractionController.ServerConnectionActionE.Update);
                }
                else
                {
                    ServerInteractionController.ChangeConnectionAction(ServerInteractionController.ServerConnectionActionE.Connect);
                }
                _instance.updateUserListController.Init();
                _instance.twitchPhraseController.Init();
                if (!_instance.IsWorkshop)
                {
                    App.View.Gui.TwitchUsersScrn.Show();
                }
            }

            // Looked up last; CheckPause reads keyboard actions through this field.
            _instance.keyboardInputMapper = GameObject.FindGameObjectWithTag("KeyboardMapper").GetComponent<KeyboardInputMapper>();
        }

        private tk2dCamera _cameraMain;

        /// <summary>
        /// Late-update camera step; it returns early when there is no player or no camera yet.
        /// </summary>
        public static void FollowPlayer()
        {
            if (NpcController.GetPlayer() == null || _instance._cameraMain == null)
                return;

            // The camera is moved onto the player's ray-cast point, its position is read back and
            // then restored, so camVec holds the target with the camera's own z.
            Vector3 vecSave = _instance._cameraMain.transform.position;
            Vector3 playerVec = NpcController.GetPlayer().GetReyCastPosition();

            _instance._cameraMain.transform.position = new Vector3(playerVec.x, playerVec.y, _instance._cameraMain.transform.position.z);

            Vector3 camVec = _instance._cameraMain.transform.position;

            _instance._cameraMain.transform.position = vecSave;

            // Horizontal easing grows with distance: a gap of 25 gives a factor of 0.5 and moves
            // 12.5 toward the player, while a gap of 100 gives 2 and moves 200. The x from this
            // step is replaced below by the fixed 320.
            float directFactor = Mathf.Abs(camVec.x - vecSave.x) / 50;

            _instance._cameraMain.transform.position = new Vector3(
                vecSave.x + (camVec.x - vecSave.x) * directFactor
                , camVec.y
                , camVec.z);

            // Final position: x is fixed at 320 and y is 180, except on level number 21, where y
            // is the player's y clamped to -180..540 (a player at y 600 gives 540) and floored to
            // a whole unit.
            float limitY = 180f;
            if (Instance.currentLevelNum == 21)
            {
                limitY = Mathf.Clamp(_instance._cameraMain.transform.position.y, -180, 540);
            }

            _instance._cameraMain.transform.position = new Vector3(320, Mathf.Floor(limitY), _instance._cameraMain.transform.position.z);
        }

        public static void RandomizeGameSeed()
        {
            // The seed is the current clock ticks cast to int; the cast keeps the low 32 bits, so
            // the seed can be negative.
            _instance._currentGameSeed = (int)System.DateTime.Now.Ticks;
        }

        public int GetCurrentGameSeed()
        {
            return _instance._currentGameSeed;
        }

        /// <summary>
        /// Goes through the single-NPC overload, so duplicates are skipped and the reported flag is
        /// set the same way.
        /// </summary>
        public void AddInvestigationBody(List<NpcBase> npcList)
        {
            foreach (NpcBase npcBase in npcList)
            {
                AddInvestigationBody(npcBase);
            }
        }

        public void AddInvestigationBody(NpcBase npc)
        {
            // A body is queued once. Non-vampires are also marked as reported to the police;
            // vampires are queued without that mark.
            if (!_bodiesToInvestigateList.Contains(npc))
            {
                if (!npc.StatusData.IsVampire)
                {
                    npc.StatusData.IsReportedToCops = true;
                }

                _bodiesToInvestigateList.Add(npc);
            }
        }

        /// <summary>
        /// Rebuilds the list from all NPCs in the ReportedButNotCovered status, so entries added
        /// earlier that no longer match are dropped.
        /// </summary>
        public void ReSearchInvestigationList()
        {
            _bodiesToInvestigateList.Clear();

            foreach (NpcBase npcBase in NpcController.GetNpcList())
            {
                if (NpcStatusDataController.CompareToStatus(npcBase, NpcStatusDataController.StatusE.ReportedButNotCovered))
                {
                    _bodiesToInvestigateList.Add(npcBase);
                }
            }
        }

        public void CheckAmbulance()
        {
            // With the spec list empty, the investigation flag is cleared on each NPC that is not
            // carrying another NPC.
            if (NpcController.GetSpecList().Count <= 0)
            {
                NpcController.GetNpcList().ForEach(
                    (e) => {
                        if (e.StatusData.CarryingNpc == null)
                        {
                            e.StatusData.UnderInvestigation = false;
                        }
                    });
            }

            List<NpcAiController.NpcAiTypeE> npcAiTypeEs = new List<NpcAiController.NpcAiTypeE>();

            // Counts reported bodies that are not yet covered; with none, no vehicle is sent.
            int notFoundCount =
                NpcController.GetNpcList().Count(
                    e => NpcStatusDataController.CompareToStatus(e, NpcStatusDataController.StatusE.ReportedButNotCovered));

            if (notFoundCount > 0)
            {
                // One doctor per body, at most four: 6 bodies give 4 doctors, 2 bodies give 2.
                notFoundCount = Mathf.Clamp(notFoundCount, 0, 4);  //limit doctor count

                npcAiTypeEs.AddRange(Enumerable.Repeat(NpcAiController.NpcAiTypeE.Doctor, notFoundCount));

                // Asks for a doctor vehicle carrying that many doctors; when one arrives, it is
                // set to drive out once all the NPCs it spawned are null.
                NpcVehicleBaseAi vehicle = NpcVehicleController.Instance.DriveInNpcVehicleSub(
                    NpcVehicleBaseAi.VehicleAiSubTypeE.Doctor, npcAiTypeEs);

                if (vehicle != null)
                {
                    // found dead body!
                    vehicle.SetDriveOutCondition(NpcVehicleBaseAi.DriveOutConditionE.OnAllSpawnedNpcNull, 0);
                }
            }
        }

        public List<NpcBase> GetInvestigationBodyList()
        {
            return _bodiesToInvestigateList;
        }

        /// <summary>
        /// Toggles mute. Unmuting sets effects to 1 and music to 0.5, fixed values rather than the
        /// volumes in use before muting.
        /// </summary>
        public static void SwitchMute()
        {
            Instance.Muted = !Instance.Muted;

            if (Instance.Muted)
            {
                AudioController.Instance.SetAudioVolumeAll(AudioController.ChannelTypeE.Effects, 0f);
                AudioController.Instance.SetAudioVolumeAll(AudioController.ChannelTypeE.Music, 0f);
            }
            else
            {
                AudioController.Instance.SetAudioVolumeAll(AudioController.ChannelTypeE.Effects, 1f);
                AudioController.Instance.SetAudioVolumeAll(AudioController.ChannelTypeE.Music, 0.5f);
            }
        }

        /// <summary>
        /// Shows the logo at alpha 0 and calls FadeOut(1f) on it; when that ends, the callback runs
        /// first and the Alpha helper is destroyed after. The logo stays active, so it covers the
        /// screen while the callback loads a scene.
        /// </summary>
        public static void FadeInLogo(System.Action onFadeIn)
        {
            Alpha alpha = new Alpha(_instance.LogoBg);
            alpha.SetAlpha(0);
            _instance.LogoBg.SetActive(true);
            alpha.OnFadeOut = () => {
                                  if (onFadeIn != null)
                                  {
                                      onFadeIn();
                                  }
                                  alpha.Destruct();
                              };
            alpha.FadeOut(1f);
        }

        /// <summary>
        /// Starts the logo at alpha 1 and fades it to 0; on completion the logo is hidden before
        /// the callback runs.
        /// </summary>
        public static void FadeOutLogo(System.Action onFadeOut)
        {
            Alpha alpha = new Alpha(_instance.LogoBg);
            alpha.SetAlpha(1);
            _instance.LogoBg.SetActive(true);
            alpha.OnFadeOut = () => {
                                  _instance.LogoBg.SetActive(false);
                                  if (onFadeOut != null)
                                  {
                                      onFadeOut();
                                  }
                                  alpha.Destruct();
                              };
            alpha.FadeOut(0f, 10, 10);
        }

        public static void CheckPause()
        {
            // Workshop modes neither count time nor check for pause.
            if (_instance.IsWorkshop || _instance.IsWorkshopPlayMode)
            {
                return;
            }

            _instance.timeCounter++;

            // The pause key is ignored while already paused, while pausing is blocked, or while
            // the shadow overlay shows. In any of these cases IgnorePauseCheck is cleared as well,
            // so a requested skip lasts one frame.
            if (_instance.IgnorePauseCheck || _instance.Paused || !_instance._cantTriggerPause || App.View.Gui.Shadow.IsShow())
            {
                _instance.IgnorePauseCheck = false;
                return;
            }

            bool pauseState = false;

            // Either the keyboard's menu-back action or the active controller's menu button
            // pauses.
            pauseState = _instance.keyboardInputMapper.GetAction(GameEventE.MenuBack) ||
                        (InputManager.ActiveDevice != null && InputManager.ActiveDevice.MenuWasPressed);

            if (pauseState)
            {
                if (App.View.Gui.GamePauseScrn != null && App.View.Gui.GamePauseScrn.IsInit())
                {
                    App.View.Gui.GamePauseScrn.Show();
                }
                else
                {
                    _instance.PauseWindow.SetActive(true);
                }

                // The handled menu-back action is removed from the mapper once the pause screen is
                // up.
                _instance.keyboardInputMapper.RemoveAction(GameEventE.MenuBack);
                _instance.Paused = true;
            }
        }

        /// <summary>
        /// Pause and Play switch the fallback window and the flag directly, without the pause
        /// screen used by CheckPause.
        /// </summary>
        public void Pause()
        {
            _instance.PauseWindow.SetActive(true);
            _instance.Paused = true;
        }

        public void Play()
        {
            _instance.PauseWindow.SetActive(false);
            _instance.Paused = false;
        }

        public int GetScore()
        {
            return _instance._score;
        }

        public int GetKilled()
        {
            return _instance._killed;
        }

        /// <summary>
        /// Fixed-step callback registered by Init; see TimeScore for the rate.
        /// </summary>
        public static void DecreseTimeScore()
        {
            if (!_instance.IsWinGame)
            {
                Instance.TimeScore = Instance.TimeScore - 0.01f;
            }
        }

        /// <summary>
        /// The optional text is passed on to the player's points popup.
        /// </summary>
        public void AddScore(int score, string text = "")
        {
            _instance._score += score;
            _instance._score_kills += score;
            _instance.MainScreenScore.UpdateScore();
            _instance.ShowPlayerScore(score, text);
        }

        public void ResetAllScore()
        {
            _instance._score = 0;
            _instance._killed = 0;
            _instance._score_kills = 0;
            _instance._score_combo = 0;
            _instance._score_traps = 0;
            _instance._score_escape = 0;

            _instance.MainScreenScore.UpdateScore();
        }

        /// <summary>
        /// Booked under combo; ShowPlayerComboScore has no body, so combo points show no popup.
        /// </summary>
        public void AddComboScore(int score, string text = "")
        {
            _instance._score += score;
            _instance._score_combo += score;
            _instance.MainScreenScore.UpdateScore();
            _instance.ShowPlayerComboScore(score, text);
        }

        public void AddScoreTraps(int score, string text = "")
        {
            _instance._score += score;
            _instance._score_traps += score;
            _instance.MainScreenScore.UpdateScore();
            _instance.ShowPlayerScore(score, text);
        }

        public void AddScoreEscape(int score, string text = "")
        {
            _instance._score += score;
            _instance._score_escape += score;
            _instance.MainScreenScore.UpdateScore();
            _instance.ShowPlayerScore(score, text);
        }

        /// <summary>
        /// Shows points above the player; without a player nothing is shown.
        /// </summary>
        public void ShowPlayerScore(int score, string text)
        {
            NpcBase player = NpcController.GetPlayer();
            if (player != null)
            {
                player.ShowPoints(score, text);
            }
        }

        public void ShowPlayerComboScore(int score, string text)
        {
        }

        public void AddKilled()
        {
            _instance._killed++;
        }

        private void ShowAutoSaveLogo(bool state)
        {
            if (_instance.autosaveLogo != null)
            {
                _instance.autosaveLogo.SetActive(state);
            }
        }

        /// <summary>
        /// Kills every NPC that is not the player, then runs the normal win.
        /// </summary>
        public void WinTimerGame()
        {
            NpcController.GetNpcList().ForEach(
                    (e) => {
                        if (!e.StatusData.IsPlayer)
                        {
                            e.Kill();
                        }
                    });

            WinGame();
        }

        /// <summary>
        /// A lost level is shown as the dead message.
        /// </summary>
        public void LooseGame()
        {
            ShowMessage(ShowMessageE.Dead);
        }

        public void WinGame()
        {
            // In workshop play mode a win does nothing here.
            if (_instance.IsWorkshopPlayMode)
            {
                return;
            }

            Debug.Log("GameController::WinGame " + currentLevelNum + " " + (NpcController.GetPlayer() != null ? NpcController.GetPlayer().StatusData.PlayerType.ToString() : "null"));

            if (GameOptionsController.Instance.IsTwitchEnable())
            {
                App.View.Gui.TwitchUsersScrn.Hide();
            }

            _instance.IsWinGame = true;

            // A workshop level at level number 0 starts QuitLevel, which begins the fade and
            // returns, so the rest of WinGame still runs.
            if (playWorkshopLevel && _instance.currentLevelNum == 0)
            {
                QuitLevel(AppLoaderMainMenu.AppLoaderAction.OpenWorkshopMainScreen, "MainMenu");
            }

            // Winning level number 21 grants the CompleteLevelVanKiller achievement.
            if (_instance.currentLevelNum == 21)
            {
                AchievementController.AchievementController.Instance.ProcessAchievement(
                        SteamStatsAndAchievements.EClientGameState.CompleteLevelVanKiller);

            }

            // With save data present: analytics win event, tutorial completion, the level record,
            // then NextLevel advances the save.
            if (SaveGameController.Instance.GetSaveGameData() != null)
            {
                GameAnalyticsController.WinLevelEvent(
                        SaveGameController.Instance.GetSaveGameData().PlayedLevelNum,
                        CurrentPlayerType,
                        _instance.FinishTime, _score, ScoreGui.GetTotalNpcCount());

                if (LevelManager.CompareToStatus(_instance.currentLevelNum, LevelManager.LevelStatusE.TutorialLevel))
                {
                    GameAnalyticsController.PlayTutorialEvent(GAP.TutorialsE.Win);
                    GameAnalyticsController.CompleteTutorialEvent();
                }

                SaveGameLevelData currentLevel =
                SaveGameController.Instance.GetSaveGameData().GetCurrentLevelData();

                // Recorded only with level data and no cheat. The saved score is floor(_score) +
                // floor(TimeScore): 1500 and 2987.4 give 4487.
                if (currentLevel != null && !Instance.IsWinGameWithCheat)
                {
                    currentLevel.AddCompletedCharacter(CurrentPlayerType);
                    _instance.FinishTime = _instance.timeCounter;
                    currentLevel.Time = _instance.FinishTime;
                    int score =
                        (int)(
                            Mathf.Floor(Instance._score) +
                            Mathf.Floor(Instance.TimeScore));
                    currentLevel.Score = score;

                    // 180 * 60 = 10800 counted frames, three minutes at 60 frames per second; only
                    // levels with the CanBeCompletedIn3Min status grant the achievement.
                    if (_instance.FinishTime < 180 * 60)
                    {
                        if (LevelManager.CompareToStatus(_instance.currentLevelNum, LevelManager.LevelStatusE.CanBeCompletedIn3Min))
                        {
                            AchievementController.AchievementController.Instance.ProcessAchievement(
                                SteamStatsAndAchievements.EClientGameState.CompleteLevelIn3Min);
                        }
                    }

                    if (LevelManager.CompareToStatus(_instance.currentLevelNum, LevelManager.LevelStatusE.CanProcessFinishLevelAchievements))
                    {
                        AchievementController.AchievementController.Instance.ProcessAchievementFinishLevel();
                    }
                }
                SaveGameController.Instance.GetSaveGameData().NextLevel();
            }

            SaveGameController.Instance.Save();

            ShowAutoSaveLogo(true);

            TwitchInteractionController.Instance.Destruct();

            // After NextLevel, a played level number of 13 resets progress to level 1, saves again
            // and heads to the title menu.
            if (SaveGameController.Instance.GetSaveGameData().PlayedLevelNum == 13)
            {
                SaveGameController.Instance.GetSaveGameData().CurrentLevelNum = 1;
                SaveGameController.Instance.GetSaveGameData().PlayedLevelNum = 1;
                AppLoaderMainMenu.enterPoint.Level = SaveGameController.Instance.GetSaveGameData().GetLevel();
                SaveGameController.Instance.Save();

                QuitLevel(AppLoaderMainMenu.AppLoaderAction.OpenTitleMenu, "MainMenu");
            }

            // Player control is turned off. A player with AI becomes unkillable and unstunnable,
            // plays its win behavior, and hides the autosave logo after a timer of 250.
            NpcController.CanPlayerControll(false);

            NpcBase player = NpcController.GetPlayer();

            if (player != null && player.BaseAiComp != null)
            {
                player.StatusData.IsStunable = false;
                player.StatusData.IsKillable = false;
                player.BaseAiComp.PlayWinGameBeh();

                player.AddTimer(250, () => {
                    ShowAutoSaveLogo(false);
                }, true);
            }
            else
            {
                // Without a player or its AI, the score message is shown at once.
                Debug.Log("GameController::WinGame player is null");
                ShowMessage(ShowMessageE.Score);
            }
        }

        public void SetNewsPaperTip(NewspaperMessage.NewsTipE messageTid)
        {
            // Only updates the tip's content; ShowNewsPaperTip displays it.
            NewsTipWindow.UpdatePaperToTip(messageTid);
        }

        public void ShowNewsPaperTip()
        {
            // The tip is shown only while the player can both use and control.
            if (NewsTipWindow != null && PlayerCanUse && PlayerCanControll)
            {
                NewsTipWindow.ShowMessage();
            }
        }

        public void HideNewsPaperTip()
        {
            if (NewsTipWindow != null)
            {
                NewsTipWindow.HideMessage();
            }
        }

        public void ActivateScreenRainbow()
        {
            // Only activates the flash sprite; nothing here turns it off again.
            _instance.ScreenFlashSprite.gameObject.SetActive(true);
        }

        public void ActivateRedFlash()
        {
            // Running tweens are killed first so a new hit restarts the flash; it goes to opaque
            // red over 0.2 seconds, then DeactivateRedFlash runs.
            HOTween.Kill(_instance.RedFlashSprite);

            _instance.RedFlashSprite.gameObject.SetActive(true);
            HOTween.To(_instance.RedFlashSprite, 0.2f, new TweenParms().Prop("color", new Color(1.0f, 0.0f, 0.0f, 1.0f), false)
                                                                       .Ease(EaseType.Linear)
                                                                       .OnComplete(DeactivateRedFlash));
        }

        public void DeactivateRedFlash()
        {
            HOTween.Kill(_instance.RedFlashSprite);
            // Fades to transparent red over one second with bounce easing, then hides the sprite.
            HOTween.To(_instance.RedFlashSprite, 1.0f, new TweenParms().Prop("color", new Color(1.0f, 0.0f, 0.0f, 0.0f), false)
                                                                       .Ease(EaseType.EaseInOutBounce)
                                                                       .OnComplete(() => { _instance.RedFlashSprite.gameObject.SetActive(false); }));
        }

        public void PlayLevel1Music()
        {
            // Music is chosen from the saved played level number and loops on the music channel;
            // the ambient track comes from the audio controller.
            var playedNum = SaveGameController.Instance.GetSaveGameData().PlayedLevelNum;

            GameObject music = GOManager.GetChildByName(_instance.AudioTriggerContainers, "MainMusic");

            AudioController.Instance.PlayAudio(
                AudioController.Instance.GetMusicAcordingLevel(playedNum),
                AudioController.ChannelTypeE.Music,
                true, false);

            AudioController.Instance.PlayAudio(
                    AudioController.Instance.GetAmbientAcordingLevel(),
                    AudioController.ChannelTypeE.Ambients,
                    true, false);
        }

        public void UpdateUObjectsZIndex()
        {
            // Sets z to the FixZIndex result plus 0.55; unlike objects and walls, the child's own
            // local z is not added.
            for (int i = 0; i < _instance.UObjectsDynamicContainer.transform.childCount; i++)
            {
                Transform trans = _instance.UObjectsDynamicContainer.transform.GetChild(i);
                float fixedZIndex = GOManager.FixZIndex(trans);
                GOManager.SetZ(trans.gameObject, fixedZIndex + 0.55f);
            }
        }

        public void UpdateObjectsZIndex()
        {
            for (int i = 0; i < _instance.DynamicObjectsContainer.transform.childCount; i++)
            {
                Transform trans = _instance.DynamicObjectsContainer.transform.GetChild(i);
                float fixedZIndex = GOManager.FixZIndex(trans);
                // Object z is its local z plus the FixZIndex result.
                GOManager.SetZ(trans.gameObject, trans.localPosition.z + fixedZIndex);
            }
        }

        public void UpdateWallsZIndex()
        {
            for (int i = 0; i < _instance.WallsContainer.transform.childCount; i++)
            {
                Transform trans = _instance.WallsContainer.transform.GetChild(i);
                float fixedZIndex = GOManager.FixZIndex(trans);
                // Walls get the same sum minus 0.01, separating them from objects with the same
                // fix.
                GOManager.SetZ(trans.gameObject, trans.localPosition.z + fixedZIndex - 0.01f);
            }
        }

        public void IgnoreCollisionMasks()
        {
            // Layer 9 stops colliding with itself and with layers 12, 8 and 14.
            Physics.IgnoreLayerCollision(9, 9);
            Physics.IgnoreLayerCollision(9, 12);
            Physics.IgnoreLayerCollision(9, 8);
            Physics.IgnoreLayerCollision(9, 14);
        }

        public void ShowMessage(ShowMessageE message)
        {
            // In workshop play mode no end message is shown.
            if (_instance.IsWorkshopPlayMode)
            {
                return;
            }

            Debug.Log("ShowMessage " + message + " " + _windowManager);

            // The same message twice in one level is shown once; a different one, such as Busted
            // after Dead, replaces it.
            if (_currentMessage == message)
            {
                return;
            }

            _currentMessage = message;

            // Clears the screen: the tip is hidden, the old window destroyed, pausing blocked,
            // score and combo GUI hidden, and the pause window closed.
            HideNewsPaperTip();
            if (_windowManager != null)
            {
                _windowManager.Destruct();
            }

            _instance._cantTriggerPause = false;
            _instance.MainScreenScore.gameObject.SetActive(false);

            _instance.guiComboController.Clip.SetActive(false);
            _instance.PauseWindow.SetActive(false);
            _instance.Paused = false;

            // The translated continue text and NPC count are shared by the branches below.
            string restart = Lang.Transl("PRESS ANY KEY TO RESTART").ToUpper();
            int npcCount = ScoreGui.GetTotalNpcCount();

            if (message == ShowMessageE.Dead)
            {
                // Death ends play: analytics with reason "death", time bonus zeroed, control off,
                // and the game marked as lost.
                GameAnalyticsController.GameOverEvent(
                    SaveGameController.Instance.GetSaveGameData().PlayedLevelNum,
                    CurrentPlayerType,
                    _instance.FinishTime, _score, "death", GetKilled(), npcCount);

                _instance.GameMessageTriggered = true;
                Instance.TimeScore = 0;
                _instance.PlayerCanControll = false;
                _instance.IsLoosedGame = true;

                // The dead window plays its text; once it completes it shows the continue text and
                // resets the camera, and a key press afterwards reloads with a new seed.
                _windowManager = GOManager.Instantiate(_instance._deadMessage).GetComponent<WordsGuiManager>();
                _windowManager.PlayString(GetDeadLangText());
                _windowManager.SetContinueMessage(restart);
                _windowManager.OncompleteAndPressButton = () => ReloadLevel(true);
                _windowManager.Oncomplete = () => {
                    GOManager.GetChildByName(_windowManager.gameObject, "ContinueText").SetActive(true);
                    _windowManager.RestoreDefaultCameraPosition();
                };

                // Losing with exactly one killable NPC still alive grants LoseLevelWith1Alive.
                if (NpcController.GetLiveKillableNpcCount() == 1)
                {
                    AchievementController.AchievementController.Instance.ProcessAchievement(
                        SteamStatsAndAchievements.EClientGameState.LoseLevelWith1Alive);
                }
            }
            else if (message == ShowMessageE.Busted)
            {
                // Arrest follows the death flow with reason "arest", the busted prefab and its
                // text.
                GameAnalyticsController.GameOverEvent(
                    SaveGameController.Instance.GetSaveGameData().PlayedLevelNum,
                    CurrentPlayerType,
                    _instance.FinishTime, _score, "arest", GetKilled(), npcCount);

                _instance.GameMessageTriggered = true;
                Instance.TimeScore = 0;
                _instance.PlayerCanControll = false;
                _instance.IsLoosedGame = true;

                _windowManager = GOManager.Instantiate(_instance._bustedMessage).GetComponent<WordsGuiManager>();
                _windowManager.PlayString(GetBustedLangText());
                _windowManager.SetContinueMessage(restart);
                _windowManager.OncompleteAndPressButton = () => ReloadLevel(true);
                _windowManager.Oncomplete = () => {
                    GOManager.GetChildByName(_windowManager.gameObject, "ContinueText").SetActive(true);
                    _windowManager.RestoreDefaultCameraPosition();
                };

                if (NpcController.GetLiveKillableNpcCount() == 1)
                {
                    AchievementController.AchievementController.Instance.ProcessAchievement(
                        SteamStatsAndAchievements.EClientGameState.LoseLevelWith1Alive);
                }
            }
            else if (message == ShowMessageE.Score)
            {
                _instance.GameMessageTriggered = true;
                // A win keeps the time bonus but raises a negative one to zero.
                if (Instance.TimeScore < 0)
                {
                    Instance.TimeScore = 0;
                }
                ScoreGui.ResetCounter();

                // Sets playCutscene and the cutscene from the played level number.
                GetCutSceneFromLevel();
                if (playCutscene)
                {
                    // After level 0, the save moves to level 1 and the cutscene scene loads with
                    // the OpenGame action.
                    if (SaveGameController.Instance.GetSaveGameData().PlayedLevelNum == 0)
                    {
                        SaveGameController.Instance.GetSaveGameData().CurrentLevelNum = 1;
                        SaveGameController.Instance.GetSaveGameData().PlayedLevelNum = 1;
                        SaveGameController.Instance.Save();
                        QuitLevel(AppLoaderMainMenu.AppLoaderAction.OpenGame, "cutscene");
                    }
                    else if (SaveGameController.Instance.GetSaveGameData().PlayedLevelNum == 12)
                    {
                        // After level 12, the game is complete: achievement, save moved to level
                        // 13, enter point updated, cutscene scene loaded.
                        AchievementController.AchievementController.Instance.ProcessAchievement(
                            SteamStatsAndAchievements.EClientGameState.CompleteGame);

                        SaveGameController.Instance.GetSaveGameData().CurrentLevelNum = 13;
                        SaveGameController.Instance.GetSaveGameData().PlayedLevelNum = 13;
                        SaveGameController.Instance.Save();
                        AppLoaderMainMenu.enterPoint.Level = SaveGameController.Instance.GetSaveGameData().GetLevel();
                        QuitLevel(AppLoaderMainMenu.AppLoaderAction.OpenGame, "cutscene");
                    }
                    else
                    {
                        // Other cutscene levels show the win screen; continuing loads the cutscene
                        // scene with the board screen action.
                        App.View.Gui.ShowScreen(
                            App.View.Gui.ScreenType.WinScreen,
                            null,
                            true, false);
                        App.View.Gui.WinScrn.OnContinue = () => {
                            QuitLevel(AppLoaderMainMenu.AppLoaderAction.OpenBoardScreen, "cutscene");
                        };
                    }
                }
                else
                {
                    // Without a cutscene, the win screen's continue goes to the main menu board
                    // screen.
                    App.View.Gui.ShowScreen(
                            App.View.Gui.ScreenType.WinScreen,
                            null,
                            true, false);
                    App.View.Gui.WinScrn.OnContinue = () => {
                        QuitLevel(AppLoaderMainMenu.AppLoaderAction.OpenBoardScreen, "MainMenu");
                    };
                }
            }

            // Only the dead and busted branches create a window; it is placed under the GUI at z 0
            // with unit scale.
            if (_windowManager != null && _windowManager.gameObject != null)
            {
                _windowManager.transform.localScale = Vector3.one;
                GOManager.SetParent(_instance.GuiContainer, _windowManager.gameObject, false);
                GOManager.SetZ(_windowManager.gameObject, 0, true);
            }
        }

        public void ReloadLevel(bool randomizeSeed)
        {
            // Before the fade, pausing is blocked and the message flag set, so no pause or restart
            // starts during the fade.
            _instance.PauseWindow.SetActive(false);
            _instance.Paused = false;
            _instance._cantTriggerPause = false;
            _instance.GameMessageTriggered = true;

            // The save is pointed at the level being reloaded, so the next Init reads the same
            // number.
            SaveGameController.Instance.GetSaveGameData().CurrentLevelNum = _instance.currentLevelNum;
            SaveGameController.Instance.GetSaveGameData().PlayedLevelNum = _instance.currentLevelNum;
            AppLoaderMainMenu.enterPoint.Level = SaveGameController.Instance.GetSaveGameData().GetLevel();
            SaveGameController.Instance.Save();

            // Triggers, Twitch interaction, the restart-key callback, the user list and coins are
            // torn down at once, before the fade.
            ScoreGui.ResetCounter();
            TriggerController.TriggerController.Clear();

            TwitchInteractionController.Instance.Destruct();

            FrameCreator.RemoveNormal(ReadRawInputToRestart);

            _instance.updateUserListController.Destruct();

            _instance.twitchPointCoinController.Destruct();

            if (ServerInteractionController.IsConnected())
            {
                ServerInteractionController.Reset();
            }

            FadeInLogo(() => {
                // With randomizeSeed false the old seed stays, and the next Init keeps it because
                // it is not zero.
                if (randomizeSeed)
                {
                    RandomizeGameSeed();
                }

                _instance.PlayerCanAttack = true;
                _instance.PlayerCanUse = true;
                _instance.PlayerCanControll = true;
                _instance.PoliceArrestNpc = null;

                // The player must still exist here, since its inventory is cleared before the NPCs
                // are destroyed.
                NpcController.GetPlayer().GetInventory().Clear();

                NpcController.DestroyAllNpc();

                DamageController.DestroyAllWeaponInst();

                TargetController.DestroyAllTarget();

                UObjectsController.DestroyAllUObject();

                NpcVehicleController.Instance.DestroyAllUObject();

                TargetTweenController.Instance.ResetTargetTweenController();

                screenInventory.Destruct();
                comboController.Destruct();
                NewsTipWindow.Destruct();
                _bodiesToInvestigateList.Clear();
                NewsTipWindow.Reset();
                AudioController.Instance.ResetController();
                AreaManager.Destruct();

                _instance.guiComboController.Destruct();

                // Frees assets that are no longer referenced before the scene load.
                Resources.UnloadUnusedAssets();

                // Lets the reloaded level show end messages again.
                _instance._currentMessage = ShowMessageE.No;

                // With an initialized pause screen, MainMenu loads with the OpenGame action;
                // otherwise the "test2" scene loads directly.
                if (App.View.Gui.GamePauseScrn != null && App.View.Gui.GamePauseScrn.IsInit())
                {
                    AppLoaderMainMenu.appLoaderAction = AppLoaderMainMenu.AppLoaderAction.OpenGame;
                    Application.LoadLevel("MainMenu");
                }
                else
                {
                    Application.LoadLevel("test2");
                }
            });
        }

        public void QuitLevel(AppLoaderMainMenu.AppLoaderAction destination = AppLoaderMainMenu.AppLoaderAction.OpenBoardScreen,
            string sceneName = "MainMenu")
        {
            // Same immediate teardown as ReloadLevel, but the save's level number is left as it
            // is.
            _instance.PauseWindow.SetActive(false);
            _instance.Paused = false;
            _instance._cantTriggerPause = false;
            _instance.GameMessageTriggered = true;
            ScoreGui.ResetCounter();
            TriggerController.TriggerController.Clear();

            TwitchInteractionController.Instance.Destruct();

            FrameCreator.RemoveNormal(ReadRawInputToRestart);

            _instance.updateUserListController.Destruct();

            _instance.twitchPointCoinController.Destruct();

            if (!Instance.IsWorkshop && !Instance.IsWorkshopPlayMode)
            {
                // Quitting to the title from level 13 resets progress to level 1, as WinGame does.
                if (destination.Equals(AppLoaderMainMenu.AppLoaderAction.OpenTitleMenu)
                    && SaveGameController.Instance.GetSaveGameData().PlayedLevelNum == 13)
                {
                    //player complets game and left it in a middle of win cutscene
                    SaveGameController.Instance.GetSaveGameData().CurrentLevelNum = 1;
                    SaveGameController.Instance.GetSaveGameData().PlayedLevelNum = 1;
                    SaveGameController.Instance.Save();
                }
            }

            if (ServerInteractionController.IsConnected())
            {
                ServerInteractionController.Reset();
            }

            FadeInLogo(() => {
                _instance.PlayerCanAttack = true;
                _instance.PlayerCanUse = true;
                _instance.PlayerCanControll = true;
                _instance.PoliceArrestNpc = null;

                // Workshop levels keep the player's inventory.
                if (!_instance.IsWorkshop)
                {
                    NpcController.GetPlayer().GetInventory().Clear();
                }

                NpcController.DestroyAllNpc();

                DamageController.DestroyAllWeaponInst();

                TargetController.DestroyAllTarget();

                UObjectsController.DestroyAllUObject();

                NpcVehicleController.Instance.DestroyAllUObject();

                TargetTweenController.Instance.ResetTargetTweenController();
                NewsTipWindow.Reset();
                AudioController.Instance.ResetController();

                screenInventory.Destruct();
                comboController.Destruct();
                AreaManager.Destruct();

                _instance.guiComboController.Destruct();

                // Workshop levels drop the cached LevelManager data.
                if (_instance.playWorkshopLevel)
                {
                    LevelManager.LastLoadedData = null;
                }

                // Of the teardown paths, only QuitLevel calls SpawnerController.Destruct.
                SpawnerController.Destruct();

                _instance._currentMessage = ShowMessageE.No;

                // The loader action tells the next scene which screen to open.
                AppLoaderMainMenu.appLoaderAction = destination;

                Application.LoadLevel(sceneName);
            });
        }

        /// <summary>
        /// Leaves the menu for the cutscene scene with the CutsceneMenu action; no level teardown
        /// happens here.
        /// </summary>
        public void CutsceneFromMenu()
        {            
            MenuInputManager.Instance.SetMenuContext(null);

            AudioController.Instance.ResetController();

            AppLoaderMainMenu.appLoaderAction = AppLoaderMainMenu.AppLoaderAction.CutsceneMenu;
            Application.LoadLevel("cutscene");
        }

        public void PointEveryoneToKiller()
        {
            if (PoliceArrestNpc == null)
            {
                return;
            }

            // NPCs within 200 of the arrested NPC that may point at the killer do so; nothing
            // happens without an arrest.
            List<NpcBase> _targetNpcList = NpcController.GetNearbyNpcList(PoliceArrestNpc, 200f,
                                                                               NpcStatusDataController.StatusE.CanPointToKiller);

            foreach (NpcBase npcBase in _targetNpcList)
            {
                NpcController.PointFingerToKiller(npcBase, PoliceArrestNpc);
            }
        }

        public void NullPoliceArrestNpc()
        {
            // Handcuffs are cleared on every NPC before the arrest target is dropped.
            NpcController.GetNpcList().ForEach(
                    (e) => {
                        e.StatusData.IsHandcuffs = false;
                    });

            Instance.PoliceArrestNpc = null;
        }

        /// <summary>
        /// Same teardown as the fade callbacks, but it runs at once, loads no scene and leaves
        /// flags, seed and _currentMessage as they are.
        /// </summary>
        public void Destruct()
        {
            ScoreGui.ResetCounter();
            TriggerController.TriggerController.Clear();

            TwitchInteractionController.Instance.Destruct();

            NpcController.DestroyAllNpc();

            DamageController.DestroyAllWeaponInst();

            TargetController.DestroyAllTarget();

            UObjectsController.DestroyAllUObject();

            NpcVehicleController.Instance.DestroyAllUObject();

            TargetTweenController.Instance.ResetTargetTweenController();

            NewsTipWindow.Reset();

            AudioController.Instance.ResetController();

            screenInventory.Destruct();
            comboController.Destruct();
            AreaManager.Destruct();

            _instance.guiComboController.Destruct();
        }


        public ScreenInventory GetScreenInventory()
        {
            return screenInventory;
        }

        public ComboController GetComboController()
        {
            return comboController;
        }

        public void SetPoliceArrestNpc(NpcBase npc)
        {
            Instance.PoliceArrestNpc = npc;
        }

        public StatusBarController GetStatusBarConroller()
        {
            return _instance.statusBarController;
        }

        public static NpcStatusData.PlayerTypeE CurrentPlayerType
        {
            get { return currentPlayerType; }
            set { currentPlayerType = value; }
        }

        public ComboTableController ComboTableController
        {
            get { return comboTableController; }
        }

        public void GetCutSceneFromLevel()
        {
            // Played levels 0 to 12 each pick a cutscene; any other number leaves playCutscene
            // false and EnterPointCutscene.Cutscene unchanged.
            playCutscene = false;

            Debug.Log("GetCutSceneFromLevel=" + SaveGameController.Instance.GetSaveGameData().PlayedLevelNum);

            switch (SaveGameController.Instance.GetSaveGameData().PlayedLevelNum)
            {
                case 0:
                    EnterPointCutscene.Cutscene = CutsceneController.CutscenesEn.FirstMurder;
                    playCutscene = true;
                    break;
                case 1:
                    EnterPointCutscene.Cutscene = CutsceneController.CutscenesEn.BikersRide;
                    playCutscene = true;
                    break;
                case 2:
                    EnterPointCutscene.Cutscene = CutsceneController.CutscenesEn.BusToVegas;
                    playCutscene = true;
                    break;
                case 3:
                    EnterPointCutscene.Cutscene = CutsceneController.CutscenesEn.PavementWalk;
                    playCutscene = true;
                    break;
                case 4:
                    EnterPointCutscene.Cutscene = CutsceneController.CutscenesEn.RoadAccident;
                    playCutscene = true;
                    break;
                case 5:
                    EnterPointCutscene.Cutscene = CutsceneController.CutscenesEn.SinkingYacht;
                    playCutscene = true;
                    break;
                case 6:
                    EnterPointCutscene.Cutscene = CutsceneController.CutscenesEn.PartyBus;
                    playCutscene = true;
                    break;
                case 7:
                    EnterPointCutscene.Cutscene = CutsceneController.CutscenesEn.ForestCrash;
                    playCutscene = true;
                    break;
                case 8:
                    EnterPointCutscene.Cutscene = CutsceneController.CutscenesEn.AmbulanceTrip;
                    playCutscene = true;
                    break;
                case 9:
                    EnterPointCutscene.Cutscene = CutsceneController.CutscenesEn.Halloween;
                    playCutscene = true;
                    break;
                case 10:
                    EnterPointCutscene.Cutscene = CutsceneController.CutscenesEn.Drugged;
                    playCutscene = true;
                    break;
                case 11:
                    EnterPointCutscene.Cutscene = CutsceneController.CutscenesEn.Campus;
                    playCutscene = true;
                    break;
                case 12:
                    EnterPointCutscene.Cutscene = CutsceneController.CutscenesEn.Underground;
                    playCutscene = true;
                    break;
            }

            Debug.Log("EnterPointCutscene.Cutscene=" + EnterPointCutscene.Cutscene + " playCutscene=" + playCutscene);
        }

        public int ScoreKills
        {
            get { return _score_kills; }
        }

        public int ScoreCombo
        {
            get { return _score_combo; }
        }

        public int ScoreTraps
        {
            get { return _score_traps; }
        }

        public int ScoreEscape
        {
            get { return _score_escape; }
        }

        public int ScoreTimeBonus
        {
            // The cast truncates toward zero: 2987.9 gives 2987 and -0.5 gives 0.
            get { return (int)TimeScore; }
        }

        private static string GetLanguagePrefix()
        {
            // English and any other language give an empty prefix; Russian gives "Ru".
            if (GameOptionsController.Instance.Language.Equals("en"))
            {
                return "";
            }
            else if (GameOptionsController.Instance.Language.Equals("ru"))
            {
                return "Ru";
            }

            return "";
        }

        private string GetBustedLangText()
        {
            // The text passed to PlayString is chosen by the language prefix.
            if (GetLanguagePrefix().Equals(""))
            {
                return "BUSTED";
            }
            else if (GetLanguagePrefix().Equals("Ru"))
            {
                return "AREST";
            }

            return "BUSTED";
        }

        private string GetDeadLangText()
        {
            if (GetLanguagePrefix().Equals(""))
            {
                return "DEAD";
            }
            else if (GetLanguagePrefix().Equals("Ru"))
            {
                return "YBILI";
            }

            return "BUSTED";
        }

        public void ReadRawInputToRestart()
        {
            // Skipped in workshop play mode or while the pause screen shows; ReloadLevel and
            // QuitLevel remove this callback.
            if (Instance.IsWorkshopPlayMode || App.View.Gui.GamePauseScrn.IsShow())
            {
                return;
            }
            // The reload sign is shown again on each call.
            Instance.GetStatusBarConroller().ShowReloadLevelSign(_instance.RESTART_STR);
            // R, Return or the controller's Action1 logs a game-over event with reason "arest" and
            // reloads with a new seed.
            if (Input.GetKeyDown(KeyCode.R) || Input.GetKeyDown(KeyCode.Return) ||
                 InputManager.ActiveDevice != null && InputManager.ActiveDevice.Action1.WasPressed)
            {
                int npcCount = ScoreGui.GetTotalNpcCount();
                GameAnalyticsController.GameOverEvent(
                    SaveGameController.Instance.GetSaveGameData().PlayedLevelNum,
                    CurrentPlayerType,
                    _instance.FinishTime, _score, "arest", GetKilled(), npcCount);

                _instance.ReloadLevel(true);
            }
        }

        public static TwitchPhraseController GetTwitchPhraseController()
        {
            return _instance.twitchPhraseController;
        }

        public void NotifyKillNpc(NpcBase npcBase)
        {
            // Accident kills drop no coin.
            if (npcBase.StatusData.KilledWithAccident)
            {
                return;
            }

            // Random.Range with ints gives 0 to 99; above 60 returns, so 61 of 100 outcomes go on,
            // a 61 percent chance.
            if (Random.Range(0, 100) > 60)
            {
                return;
            }

            if (GameOptionsController.Instance.IsTwitchEnable() && GameOptionsController.Instance.IsTwitchExpandedMode() &&
                LevelManager.CompareToStatus(_instance.currentLevelNum, LevelManager.LevelStatusE.TwitchIntegration))
            {
                // The coin spawns at the NPC clip's position, 20 up and 5 toward negative z.
                Instance.twitchPointCoinController.AddPointCoin(
                        npcBase.GetNpcCompsData().Clip.transform.position + new Vector3(0, 20, -5));
            }
        }
    }
}
