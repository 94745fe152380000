using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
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
using Steamworks;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class GameRulesTests : EngineTest
    {
        [Fact]
        public void PlayersKillIsCountedAndLeavesABodyToPick()
        {
            RunningLevel.Start(("Player", Vector3.zero, NpcAiController.NpcAiTypeE.Player, 1),
                ("Near", new Vector3(8, 0, 0), NpcAiController.NpcAiTypeE.Normal, 1),
                ("Far", new Vector3(200, 0, 0), NpcAiController.NpcAiTypeE.Normal, 1));
            NpcBase player = NpcController.GetPlayer();
            NpcBase near = RunningLevel.Guest("Near");
            PlayerLoop.Run(2);

            // The attack key starts the blow; it lands on the attack clip's event frame.
            Input.PressKey(KeyCode.E);
            PlayerLoop.Run(15);

            Assert.True(near.StatusData.IsDead);
            Assert.False(RunningLevel.Guest("Far").StatusData.IsDead);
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

        [Fact]
        public void WitnessOfABodyGrowsSuspiciousAndCallsThePolice()
        {
            RunningLevel.Start(("Player", Vector3.zero, NpcAiController.NpcAiTypeE.Player, 1),
                ("Victim", new Vector3(8, 0, 0), NpcAiController.NpcAiTypeE.Normal, 1),
                ("Witness", new Vector3(50, 0, 0), NpcAiController.NpcAiTypeE.Normal, 1),
                ("Faraway", new Vector3(0, 300, 0), NpcAiController.NpcAiTypeE.Normal, 1));
            NpcBase victim = RunningLevel.Guest("Victim");
            NpcBase witness = RunningLevel.Guest("Witness");
            NpcBase faraway = RunningLevel.Guest("Faraway");
            PlayerLoop.Run(2);
            RunningLevel.Attack();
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
            RunningLevel.Start(("Player", new Vector3(-200, 0, 0), NpcAiController.NpcAiTypeE.Player, 1),
                ("Inside", new Vector3(110, 0, 0), NpcAiController.NpcAiTypeE.Normal, 1),
                ("Cop", new Vector3(95, 0, 0), NpcAiController.NpcAiTypeE.Cop, 1),
                ("Outside", new Vector3(130, 0, 0), NpcAiController.NpcAiTypeE.Normal, 1));
            PlayerLoop.Run(2);

            // A trap's blow, as UObjInflictDamageInstantAi deals it at the trap.
            var weapon = new Weapon(Weapon.WeaponTypeE.InflictDamage);
            DamageController.PlayDamageInPosition(new Vector3(100, 0, 0), weapon);

            Assert.True(RunningLevel.Guest("Inside").StatusData.IsDead);
            Assert.True(RunningLevel.Guest("Inside").StatusData.KilledWithAccident);
            Assert.True(RunningLevel.Guest("Cop").StatusData.IsDead);
            Assert.False(RunningLevel.Guest("Outside").StatusData.IsDead);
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
            RunningLevel.Start(("Player", Vector3.zero, NpcAiController.NpcAiTypeE.Player, 1),
                ("Guests", new Vector3(8, 0, 0), NpcAiController.NpcAiTypeE.Normal, 2),
                ("Doctor", new Vector3(300, 0, 0), NpcAiController.NpcAiTypeE.Doctor, 1));
            Assert.Equal(2, NpcController.GetLiveKillableNpcCount());
            PlayerLoop.Run(2);

            RunningLevel.Attack();
            Assert.Equal(1, NpcController.GetLiveKillableNpcCount());
            Assert.False(GameController.Instance.IsWinGame);

            RunningLevel.Attack();
            Assert.Equal(0, NpcController.GetLiveKillableNpcCount());
            Assert.True(GameController.Instance.IsWinGame);
            Assert.Empty(PlayerLoop.Exceptions);
        }

        [Fact]
        public void AKillAndTheLevelsEndReachSteamsStatsInTheSaveFolder()
        {
            // An earlier start's kills, kept by Steam.
            SteamUserStats.SetStat("Kill", 4);
            SteamUserStats.StoreStats();
            RunningLevel.Start(("Player", Vector3.zero, NpcAiController.NpcAiTypeE.Player, 1),
                ("Guests", new Vector3(8, 0, 0), NpcAiController.NpcAiTypeE.Normal, 1));
            PlayerLoop.Run(2);

            RunningLevel.Attack();
            Assert.True(GameController.Instance.IsWinGame);

            var stats = JsonSerializer.Deserialize<Dictionary<string, int>>(File.ReadAllText(Path.Combine(DataPath, "SteamUserStatsStandIn.json")));
            Assert.Equal(5, stats["Kill"]);
            // The level ended with no alarm and no trap.
            Assert.Equal(1, stats["CompleteLevelWithoutAlarm"]);
            Assert.Equal(1, stats["PassLevelWithoutTraps"]);
            Assert.Empty(PlayerLoop.Exceptions);
        }
    }
}
