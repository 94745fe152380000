using System.Linq;
using Assets.Scripts.Controllers.Engine;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Game.SaveGame;
using Assets.Scripts.Controllers.Game.Twitch;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Controllers.UObjects;
using Assets.Scripts.Npc;
using Assets.Scripts.Weapons;
using Assets.Scripts.Core.AlignManager;
using Assets.Scripts.Core.FrameManager;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.View.Interface;
using BehaviorDesigner.Runtime;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class GameRulesTests : EngineTest
    {
        /// <summary>
        /// Starts level 1 as the main menu's StartGame does, with the player's and the guests'
        /// spawners placed in the level (spawnerName: position, role, count).
        /// </summary>
        private static void StartLevel(params (string name, Vector3 at, NpcAiController.NpcAiTypeE role, int count)[] spawners)
        {
            // A new process (no frame callbacks, no workshop level loaded) whose main menu's Init has run.
            FrameCreator.CleanFixed();
            FrameCreator.CleanNormal();
            FrameCreator.CleanLateUpdate();
            LevelManager.LastLoadedData = null;
            new GameObject("EnterPoint");
            new GameObject("KeyboardMapper") { tag = "KeyboardMapper" }.AddComponent<KeyboardInputMapper>();
            FrameCreator.Init();
            App.View.Gui.Init();
            App.View.Gui.InitMainScreens();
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

        private static NpcBase Guest(string spawner)
        {
            return NpcController.GetNpcList().First(npc => npc.SpawnedSource.name == spawner);
        }

        [Fact]
        public void PlayersKillIsCountedAndLeavesABodyToPick()
        {
            StartLevel(("Player", Vector3.zero, NpcAiController.NpcAiTypeE.Player, 1),
                ("Near", new Vector3(8, 0, 0), NpcAiController.NpcAiTypeE.Normal, 1),
                ("Far", new Vector3(200, 0, 0), NpcAiController.NpcAiTypeE.Normal, 1));
            NpcBase player = NpcController.GetPlayer();
            NpcBase near = Guest("Near");
            PlayerLoop.Run(2);

            // The attack key starts the blow; it lands on the attack clip's event frame.
            Input.PressKey(KeyCode.E);
            PlayerLoop.Run(15);

            Assert.True(near.StatusData.IsDead);
            Assert.False(Guest("Far").StatusData.IsDead);
            Assert.Equal(1, NpcController.GetLiveKillableNpcCount());
            Assert.Equal(40, GameController.Instance.GetScore());
            Assert.Equal(1, GameController.Instance.GetKilled());

            PlayerLoop.Run(20);
            Assert.Same(near, NpcController.GetBodytoPick());
            Input.PressKey(KeyCode.R);
            PlayerLoop.Run(15);
            Assert.Same(near, player.StatusData.CarriedBody);
            Assert.Empty(PlayerLoop.Exceptions);
        }

        /// <summary>The player's blow, dealt as the attack key does (the blow lands on the clip's event frame).</summary>
        private static void Attack()
        {
            Input.PressKey(KeyCode.E);
            PlayerLoop.Run(15);
        }

        [Fact]
        public void WitnessOfABodyGrowsSuspiciousAndCallsThePolice()
        {
            StartLevel(("Player", Vector3.zero, NpcAiController.NpcAiTypeE.Player, 1),
                ("Victim", new Vector3(8, 0, 0), NpcAiController.NpcAiTypeE.Normal, 1),
                ("Witness", new Vector3(50, 0, 0), NpcAiController.NpcAiTypeE.Normal, 1),
                ("Faraway", new Vector3(0, 300, 0), NpcAiController.NpcAiTypeE.Normal, 1));
            NpcBase victim = Guest("Victim");
            NpcBase witness = Guest("Witness");
            NpcBase faraway = Guest("Faraway");
            PlayerLoop.Run(2);
            Attack();
            Assert.True(victim.StatusData.IsDead);

            // What the guests' authored trees do (the trees are not here): their actions
            // LaunchIteratedBodySearch, then SearchNearbyBodies.
            faraway.StatusData.CanSearchBodies = witness.StatusData.CanSearchBodies = true;
            faraway.BaseAiComp.SearchBody();
            Assert.False(NpcController.IsSomeoneCallingCops());
            witness.BaseAiComp.SearchBody();

            Assert.Same(victim, witness.StatusData.SpotedBodyList.Single());
            Assert.True(witness.StatusData.IsCallingCops);
            Assert.Equal(30, witness.StatusData.SuspVal);
            Assert.True(victim.StatusData.IsReportedToCops);
            Assert.Equal(0, faraway.StatusData.SuspVal);
            Assert.Empty(PlayerLoop.Exceptions);
        }

        [Fact]
        public void TrapHitsOnlyTheVictimsItCanReach()
        {
            StartLevel(("Player", new Vector3(-200, 0, 0), NpcAiController.NpcAiTypeE.Player, 1),
                ("Inside", new Vector3(110, 0, 0), NpcAiController.NpcAiTypeE.Normal, 1),
                ("Cop", new Vector3(95, 0, 0), NpcAiController.NpcAiTypeE.Cop, 1),
                ("Outside", new Vector3(130, 0, 0), NpcAiController.NpcAiTypeE.Normal, 1));
            PlayerLoop.Run(2);

            // A trap's blow, as UObjInflictDamageInstantAi deals it at the trap.
            var weapon = new Weapon(Weapon.WeaponTypeE.InflictDamage);
            DamageController.PlayDamageInPosition(new Vector3(100, 0, 0), weapon);

            Assert.True(Guest("Inside").StatusData.IsDead);
            Assert.True(Guest("Inside").StatusData.KilledWithAccident);
            Assert.True(Guest("Cop").StatusData.IsDead);
            Assert.False(Guest("Outside").StatusData.IsDead);
            Assert.Equal(2, weapon.KilledCount);
            Assert.Equal(1, NpcController.GetLiveKillableNpcCount());

            // Bodies already down are not killed twice.
            DamageController.PlayDamageInPosition(new Vector3(100, 0, 0), weapon);
            Assert.Equal(0, weapon.KilledCount);
            // Only the guests that count towards the level count as kills; the cop does not.
            Assert.Equal(1, GameController.Instance.GetKilled());
            Assert.Empty(PlayerLoop.Exceptions);
        }

        [Fact]
        public void KillingEveryKillableGuestWinsTheLevel()
        {
            StartLevel(("Player", Vector3.zero, NpcAiController.NpcAiTypeE.Player, 1),
                ("Guests", new Vector3(8, 0, 0), NpcAiController.NpcAiTypeE.Normal, 2),
                ("Doctor", new Vector3(300, 0, 0), NpcAiController.NpcAiTypeE.Doctor, 1));
            Assert.Equal(2, NpcController.GetLiveKillableNpcCount());
            PlayerLoop.Run(2);

            Attack();
            Assert.Equal(1, NpcController.GetLiveKillableNpcCount());
            Assert.False(GameController.Instance.IsWinGame);

            Attack();
            Assert.Equal(0, NpcController.GetLiveKillableNpcCount());
            Assert.True(GameController.Instance.IsWinGame);
            Assert.Empty(PlayerLoop.Exceptions);
        }
    }
}
