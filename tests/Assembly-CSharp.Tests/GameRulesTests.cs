using System.Linq;
using Assets.Scripts.Controllers.Engine;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Game.Twitch;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Controllers.UObjects;
using Assets.Scripts.Npc;
using Assets.Scripts.Core.AlignManager;
using Assets.Scripts.View.Interface;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class GameRulesTests : EngineTest
    {
        private static void StartLevel()
        {
            var assetRoot = new GameObject("AssetRoot");
            Add(assetRoot, "Gui/LogoBg");
            for (int i = 0; i < 5; i++)
                Add(assetRoot, "Gui/GuiScore/digit" + i, typeof(tk2dSprite));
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
            new GameObject("KeyboardMapper") { tag = "KeyboardMapper" }.AddComponent<KeyboardInputMapper>();

            LevelManager.LoadLevel(LevelManager.Levels.Lvl01);
            AreaManager.Init();
            TargetController.Init();
            NpcController.Init();
            UObjectsController.Init();
            NpcVehicleController.Instance.Init();
            SpawnerController.Init();
            GameController.Instance.IsWorkshop = false;
            GameController.Init();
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

        [Fact]
        public void Experiment()
        {
            StartLevel();
            PlayerLoop.Run(5);
            Assert.Empty(PlayerLoop.Exceptions);
        }
    }
}
