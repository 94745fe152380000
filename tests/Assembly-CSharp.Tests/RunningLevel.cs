using System.Linq;
using Assets.Scripts.Controllers.Engine;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Game.AchievementController;
using Assets.Scripts.Controllers.Game.SaveGame;
using Assets.Scripts.Controllers.Game.Twitch;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Controllers.UObjects;
using Assets.Scripts.Npc;
using Assets.Scripts.Core.AlignManager;
using Assets.Scripts.Core.FrameManager;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.View.Interface;
using BehaviorDesigner.Runtime;
using UnityEngine;

namespace AssemblyCSharp.Tests
{
    /// <summary>A level running as the game starts it, for the tests of what happens in it.</summary>
    internal static class RunningLevel
    {
        /// <summary>
        /// Starts level 1 as the main menu's StartGame does, with the player's and the guests'
        /// spawners placed in the level (spawnerName: position, role, count).
        /// </summary>
        public static void Start(params (string name, Vector3 at, NpcAiController.NpcAiTypeE role, int count)[] spawners)
        {
            // A new process (no frame callbacks, no workshop level loaded) whose main menu's Init has run.
            FrameCreator.CleanFixed();
            FrameCreator.CleanNormal();
            FrameCreator.CleanLateUpdate();
            LevelManager.LastLoadedData = null;
            GameController.Instance.playWorkshopLevel = false;
            AppLoaderMainMenu.enterPointGO = new GameObject("EnterPoint");
            // The main menu's entry that its Init keeps (here on an object of its own, asleep, so
            // that it does not load the main menu again).
            var entry = new GameObject("EnterPointMainMenu");
            entry.SetActive(false);
            AppLoaderMainMenu.enterPoint = entry.AddComponent<EnterPointMainMenu>();
            AchievementController.Instance.Init();
            GameOptionsController.Instance.LoadGameOptions();
            AppLoaderMainMenu.enterPoint.SetLanguage(GameOptionsController.Instance.Language);
            new GameObject("KeyboardMapper") { tag = "KeyboardMapper" }.AddComponent<KeyboardInputMapper>();
            FrameCreator.Init();
            App.View.Gui.Init();
            App.View.Gui.InitMainScreens();
            // The game screen readies the pause screen before it starts the game.
            App.View.Gui.GamePauseScrn.Init();
            var assetRoot = new GameObject("AssetRoot");
            Add(assetRoot, "Gui/LogoBg");
            for (int i = 0; i < 5; i++)
            {
                Add(assetRoot, "Gui/GuiScore/digit" + i, typeof(tk2dSprite));
                Add(assetRoot, "Gui/GuiScore/count/digit" + i, typeof(tk2dSprite));
            }
            Add(assetRoot, "Gui/GuiScore").AddComponent<ScoreGui>();
            Add(assetRoot, "Gui/Flash", typeof(tk2dSprite));
            Add(assetRoot, "Gui/RedLight", typeof(tk2dSprite));
            Add(assetRoot, "Gui/NewspaperWindow/PaperBaseImage", typeof(tk2dSprite));
            Add(assetRoot, "Gui/NewspaperWindow/PaperBase", typeof(tk2dSprite));
            Add(assetRoot, "Gui/NewspaperWindow/TitleText", typeof(tk2dTextMesh));
            Add(assetRoot, "Gui/NewspaperWindow/Shadow", typeof(tk2dSprite));
            Add(assetRoot, "Gui/NewspaperWindow/ItemIcon", typeof(tk2dSprite));
            Add(assetRoot, "Gui/StatusBarContainer", typeof(StatusBarController));
            Add(assetRoot, "Gui/StatusBarContainer/StatusBarInteraction");
            Add(assetRoot, "Gui/StatusBarContainer/StatusBarBodyInteraction");
            Add(assetRoot, "Gui/StatusBarContainer/StatusBarItem");
            Add(assetRoot, "Gui/FindItemWindow");
            Add(assetRoot, "Gui/TwitchInteractionPanel", typeof(TwitchInteractionPanel), typeof(Aligner));
            foreach (string text in new[] { "Title/TitleText", "Title/TitleShadow", "Score/ScoreText", "Score/ScoreShadow", "PrevScore/ScoreText", "PrevScore/ScoreShadow" })
                Add(assetRoot, "Gui/ComboMult/" + text, typeof(tk2dTextMesh));
            new GameObject("tk2dCamera").AddComponent<tk2dCamera>();
            new GameObject("TwitchController").AddComponent<TwitchIRC>();

            // The board chose the first level after the tutorial.
            // No save in this process's fresh folder: a new game's.
            SaveGameController.Instance.CreateNewSaveGameData();
            SaveGameController.Instance.Load();
            SaveGameController.Instance.GetSaveGameData().CurrentLevelNum = 1;
            LevelManager.LoadLevel(SaveGameController.Instance.GetSaveGameData().GetLevel());
            // The height comes from the backdrop's art, which is not here.
            LevelManager.LevelHeigh = 720;
            AreaManager.Init();
            TargetController.Init();
            NpcController.Init();
            UObjectsController.Init();
            NpcVehicleController.Instance.Init();
            // The look's layer and animation library are content that a view does not carry: the
            // characters' layer, and a library with a one-frame clip (its event frame, a fifth of
            // a second) for each animation the code plays, but dying (a body goes straight to
            // lying dead).
            GameObject look = GOManager.Load("Npc/Guest");
            look.layer = 9;
            var library = Resources.Load<tk2dSpriteAnimation>("Animations/saGuest");
            library.clips = System.Enum.GetNames(typeof(NpcBase.AnimationTypeE))
                .Where(name => name != "Dying")
                .Select(name => new tk2dSpriteAnimationClip
                {
                    name = name,
                    frames = new[] { new tk2dSpriteAnimationFrame { triggerEvent = true } },
                    fps = 5,
                    wrapMode = name == "Walk" || name == "Stand" ? tk2dSpriteAnimationClip.WrapMode.Loop : tk2dSpriteAnimationClip.WrapMode.Once
                })
                .ToArray();
            look.transform.Find("Face").GetComponent<tk2dSpriteAnimator>().Library = library;
            GameObject level = GameObject.Find("AssetRoot/Level/Spawners");
            foreach (var spawner in spawners)
            {
                // The level's own spawner of that name (its player's) is set up anew, others are made.
                GameObject spawnerObject = Add(level, spawner.name);
                var spawnerNpc = spawnerObject.GetComponent<SpawnerNpc>() ?? spawnerObject.AddComponent<SpawnerNpc>();
                spawnerNpc.transform.position = spawner.at;
                spawnerNpc.Pathes = new[] { "Npc/Guest" };
                spawnerNpc.SpawnArea = Vector2.zero;
                spawnerNpc.NpcAiType = spawner.role;
                spawnerNpc.SpawnCycles = spawner.count;
                // The guests' authored behaviour, which is content: a blank tree.
                spawnerNpc.StartBehaviour = spawnerNpc.DefaultBehaviour = Resources.Load<ExternalBehavior>("BehaviorScripts/DefaultForAllBeh");
            }
            SpawnerController.Init();
            GameController.Instance.IsWorkshop = false;
            GameController.Init();
            LevelManager.GeneretaWsItems();
            SpawnerController.Instance.LaunchAllAutoSpawn();
        }

        /// <summary>The scene object at the path under the parent, made with its components.</summary>
        private static GameObject Add(GameObject parent, string path, params System.Type[] components)
        {
            GameObject go = parent;
            foreach (string name in path.Split('/'))
            {
                Transform child = go.transform.Find(name);
                if (child == null)
                {
                    child = new GameObject(name).transform;
                    child.SetParent(go.transform, false);
                }
                go = child.gameObject;
            }
            foreach (System.Type type in components)
                go.AddComponent(type);
            return go;
        }

        public static NpcBase Guest(string spawner)
        {
            return NpcController.GetNpcList().First(npc => npc.SpawnedSource.name == spawner);
        }

        /// <summary>The player's blow, dealt as the attack key does (the blow lands on the clip's event frame).</summary>
        public static void Attack()
        {
            Input.PressKey(KeyCode.E);
            PlayerLoop.Run(15);
        }
    }
}
