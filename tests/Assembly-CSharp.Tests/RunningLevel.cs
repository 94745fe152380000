using System.Linq;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Game.SaveGame;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Npc;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    /// <summary>A level running as the game starts it, for the tests of what happens in it.</summary>
    internal static class RunningLevel
    {
        /// <summary>
        /// Starts level 1 as the game does when it opens the game (the board's level, a restart):
        /// a new game's save at level 1, then the main menu scene opening the game, run until the
        /// level's player and guests are there.
        /// </summary>
        public static void Start()
        {
            SaveGameController.Instance.CreateNewSaveGameData();
            SaveGameController.Instance.GetSaveGameData().CurrentLevelNum = 1;
            SaveGameController.Instance.Save();
            EngineTest.LoadMainMenu(AppLoaderMainMenu.AppLoaderAction.OpenGame);
            Assert.True(PlayerLoop.RunUntil(() => NpcController.GetPlayer() != null && Guests().Length > 0, 100));
        }

        /// <summary>The point at that offset from where the level puts its player.</summary>
        public static Vector3 At(float x, float y)
        {
            return GameObject.Find("AssetRoot/Level/Spawners/Player").transform.position + new Vector3(x, y, 0);
        }

        /// <summary>A guest of the level, placed at that offset from the player's start.</summary>
        public static NpcBase Guest(int index, float x, float y)
        {
            NpcBase guest = Guests()[index];
            guest.SetPostion(At(x, y));
            return guest;
        }

        /// <summary>The guests that the level's guests' spawner brought.</summary>
        public static NpcBase[] Guests()
        {
            return NpcController.GetNpcList().Where(npc => npc.SpawnedSource != null && npc.SpawnedSource.name == "Guests").ToArray();
        }

        /// <summary>A character of that role (with the guest's look) brought into the level where the game's code brings one.</summary>
        public static NpcBase Bring(NpcAiController.NpcAiTypeE role, Vector3 at)
        {
            return NpcController.CreateNpc(at, GOManager.Load("Npc/Guest"), role, null, null);
        }

        /// <summary>The player's blow, dealt as the attack key does (the blow lands on the clip's event frame).</summary>
        public static void Attack()
        {
            Input.PressKey(KeyCode.E);
            PlayerLoop.Run(15);
        }

        /// <summary>Kills every living guest of the level with the player's blows, one guest before the player at a time.</summary>
        public static void KillEveryGuest()
        {
            foreach (NpcBase guest in Guests().Where(guest => !guest.StatusData.IsDead))
            {
                guest.SetPostion(At(8, 0));
                Attack();
            }
        }
    }
}
