using System;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Controllers.UObjects;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Item;
using Assets.Scripts.Npc;
using Assets.Scripts.SceneObjects;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class UObjectsTests : EngineTest
    {
        private static GameObject Child(GameObject parent, string name, params Type[] components)
        {
            var go = new GameObject(name, components);
            if (parent != null)
                go.transform.SetParent(parent.transform, false);
            return go;
        }

        /// <summary>The level's containers that the objects and the score use, and the controllers started as the level's loader starts them.</summary>
        private static void Level()
        {
            var root = Child(null, "AssetRoot");
            var objects = Child(Child(root, "Level"), "UObjectsContainer");
            Child(objects, "DynamicZ");
            Child(objects, "StaticZ");
            var score = Child(Child(root, "Gui"), "GuiScore", typeof(ScoreGui));
            var count = Child(score, "count");
            for (int i = 0; i < 5; i++)
            {
                Child(score, "digit" + i, typeof(tk2dSprite));
                Child(count, "digit" + i, typeof(tk2dSprite));
            }
            GameController.Instance.MainScreenScore = score.GetComponent<ScoreGui>();
            GameController.Instance.MainScreenScore.Init();
            NpcController.Init();
            UObjectsController.Init();
        }

        private static UObjectBase Shotgun()
        {
            return UObjectsController.CreateUObj(new Vector2(100, 100), "Shotgun", UObjectBase.ObjectAiTypeE.Shotgun,
                ItemTemplate.ItemTidE.no, ItemTemplate.ItemTidE.no, false, 0f, null);
        }

        private static NpcBase Guest(float x, float y)
        {
            return NpcController.CreateNpc(new Vector3(x, y, 0), GOManager.Load("Npc/Guest"), NpcAiController.NpcAiTypeE.Normal, null, null);
        }

        /// <summary>The player in range presses use: the controller uses the object in range.</summary>
        private static int PlayerUses(UObjectBase uObj)
        {
            uObj.IsPlayerInRange = true;
            int used = UObjectsController.UseAllInRange();
            PlayerLoop.Run(5);
            return used;
        }

        [Fact]
        public void ShotgunKillsTheGuestInReachAsAnAccidentAndScores()
        {
            Level();
            UObjectBase shotgun = Shotgun();
            NpcBase victim = Guest(105, 100);
            NpcBase farGuest = Guest(200, 100);
            PlayerLoop.Run(5);
            int score = GameController.Instance.GetScore();

            Assert.Equal(1, PlayerUses(shotgun));

            Assert.True(victim.StatusData.IsDead);
            Assert.True(victim.StatusData.KilledWithAccident);
            Assert.False(farGuest.StatusData.IsDead);
            Assert.Equal(score + 23, GameController.Instance.GetScore());
            Assert.True(shotgun.IsUsed);
            Assert.True(shotgun.Clip.GetChildByName("Used").activeSelf);
            Assert.False(shotgun.Clip.GetChildByName("Normal").activeSelf);
            Assert.Empty(PlayerLoop.Exceptions);
        }

        [Fact]
        public void UsedShotgunCannotBeUsedAgain()
        {
            Level();
            UObjectBase shotgun = Shotgun();
            PlayerUses(shotgun);
            NpcBase latecomer = Guest(100, 100);
            PlayerLoop.Run(5);

            Assert.Equal(0, PlayerUses(shotgun));

            Assert.False(latecomer.StatusData.IsDead);
            Assert.Empty(PlayerLoop.Exceptions);
        }
    }
}
