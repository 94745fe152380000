/*
 * Checks the game's rules inside a running level. Each test starts level 1 through RunningLevel,
 * places or drives guests, the player and the controllers directly, steps the engine with
 * PlayerLoop.Run, and then asserts on NPC status, score, targets and saved stats. Each test also
 * asserts that no frame threw, through PlayerLoop.Exceptions. The tests rely on the per-test save
 * folder from EngineTest, which the last test reads back as a stats file.
 */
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
using Assets.Scripts.Core.AlignManager;
using Assets.Scripts.Core.FrameManager;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.View.Interface;
using Assets.Scripts.Workshop.LevelManagement;
using Assets.Runtime.Variables;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using Steamworks;
using UnityEngine;
using Xunit;
using Achievements = Assets.Scripts.Controllers.Game.AchievementController.AchievementController;

namespace AssemblyCSharp.Tests
{
    /// <summary>
    /// The tests never run in parallel because the assembly disables it; they share
    /// GameController.Instance and other static controllers, which EngineTest.Dispose puts back
    /// after each test.
    /// </summary>
    public class GameRulesTests : EngineTest
    {
        [Fact]
        public void PlayersKillIsCountedAndLeavesABodyToPick()
        {
            RunningLevel.Start();
            NpcBase player = NpcController.GetPlayer();
            NpcBase[] guests = RunningLevel.Guests();
            // Guest 0 is placed close enough for the single Attack to reach it, while guest 1
            // stays alive. That gives the worked numbers below: 3 guests minus 1 killed leaves 2
            // live, and one kill scores 40.
            NpcBase near = RunningLevel.Guest(0, 8, 0);
            PlayerLoop.Run(2);

            RunningLevel.Attack();

            Assert.True(near.StatusData.IsDead);
            Assert.False(guests[1].StatusData.IsDead);
            Assert.Equal(2, NpcController.GetLiveKillableNpcCount());
            Assert.Equal(40, GameController.Instance.GetScore());
            Assert.Equal(1, GameController.Instance.GetKilled());
            Assert.StartsWith("+40", GameObject.Find("PlayerPointsSign(Clone)/Message").GetComponent<tk2dTextMesh>().text);

            // The body is offered for pickup only after some frames have run, and R then needs
            // further frames before the player holds it.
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
            RunningLevel.Start();
            NpcBase victim = RunningLevel.Guest(0, 8, 0);
            NpcBase witness = RunningLevel.Guest(1, 50, 0);
            // Placed far from the body, so its search finds nothing; it keeps zero suspicion and
            // calls no one.
            NpcBase faraway = RunningLevel.Guest(2, 0, 300);
            PlayerLoop.Run(2);
            RunningLevel.Attack();
            Assert.True(victim.StatusData.IsDead);

            // What the guests' authored trees do (the trees are not here): their actions
            // LaunchIteratedBodySearch, then SearchNearbyBodies.
            faraway.StatusData.CanSearchBodies = witness.StatusData.CanSearchBodies = true;
            // The far guest searches first, so the assertion that follows shows that a search out
            // of range triggers no police call before the real witness searches.
            faraway.BaseAiComp.SearchBody();
            Assert.False(NpcController.IsSomeoneCallingCops());
            witness.BaseAiComp.SearchBody();

            Assert.Same(victim, witness.StatusData.SpotedBodyList.Single());
            Assert.True(witness.StatusData.IsCallingCops);
            // One spotted body raises the witness's suspicion to 30 and, in the same search, marks
            // the victim as reported.
            Assert.Equal(30, witness.StatusData.SuspVal);
            Assert.True(victim.StatusData.IsReportedToCops);
            Assert.Equal(0, faraway.StatusData.SuspVal);
            Assert.Empty(PlayerLoop.Exceptions);
        }

        [Fact]
        public void TheScoreBoardShowsTheLevelsGuestsToKillAndASixDigitScore()
        {
            RunningLevel.Start();
            Transform board = GameController.Instance.MainScreenScore.transform;
            // Level 1's three guests, in the counter's last digit (a sprite's id is the character's code).
            Assert.Equal('3', board.Find("count/digit4").GetComponent<tk2dBaseSprite>().spriteId);

            // A combo's score, as ComboBase adds it: the five digits show its last five.
            GameController.Instance.AddComboScore(123456, "X2");
            // Only five digits are shown, so 123456 reads as 23456 and the first digit sprite
            // holds '2'. The spriteId is compared against the character code, as with the counter
            // above.
            Assert.Equal('2', board.Find("digit0").GetComponent<tk2dBaseSprite>().spriteId);
            Assert.Empty(PlayerLoop.Exceptions);
        }

        [Fact]
        public void PlayerWokenFromAStunDoesNotGetControlBackOnceItIsTakenAgain()
        {
            RunningLevel.Start();
            NpcBase player = NpcController.GetPlayer();
            PlayerLoop.Run(2);
            // Stunning and waking in the same frame starts the get-up, which the next 30 frames
            // play out.
            player.StunNpc();
            player.WakeNpc();
            // The get-up plays out and gives the control back.
            PlayerLoop.Run(30);
            Assert.True(GameController.Instance.PlayerCanControll);

            // Then something takes it, as a screenplay's SwitchPlayerControll does.
            GameController.Instance.PlayerCanControll = false;
            // The 30 further frames check that the finished get-up does not hand control back a
            // second time after it has been taken.
            PlayerLoop.Run(30);

            Assert.False(GameController.Instance.PlayerCanControll);
            Assert.Empty(PlayerLoop.Exceptions);
        }

        [Fact]
        public void KillingEveryKillableGuestWinsTheLevel()
        {
            RunningLevel.Start();
            // The count stays at 3, the level's three guests, so the Doctor brought in is not
            // killable and winning does not require its death.
            RunningLevel.Bring(NpcAiController.NpcAiTypeE.Doctor, RunningLevel.At(300, 0));
            Assert.Equal(3, NpcController.GetLiveKillableNpcCount());
            PlayerLoop.Run(2);

            RunningLevel.Guest(0, 8, 0);
            RunningLevel.Attack();
            Assert.Equal(2, NpcController.GetLiveKillableNpcCount());
            Assert.False(GameController.Instance.IsWinGame);

            RunningLevel.KillEveryGuest();
            Assert.Equal(0, NpcController.GetLiveKillableNpcCount());
            Assert.True(GameController.Instance.IsWinGame);
            Assert.Empty(PlayerLoop.Exceptions);
        }

        [Fact]
        public void TwitchPointsBlinkOnALevelStartedWithARescanPending()
        {
            // A node removed as the last level ended, its rescan not yet run.
            TargetController.NeedRescanAstar();
            RunningLevel.Start();
            // Twelve targets are made so that a target labelled P11 exists once the Twitch labels
            // are assigned.
            for (int i = 0; i < 12; i++)
            {
                TargetController.CreateTarget(new TargetSpawnerData());
            }
            TargetController.IterateNodesAndCreateForTwitch();
            GameObject label = TargetController.GetTargetByLabel("P11").transform.GetChild(0).gameObject;
            Assert.True(label.activeSelf);

            // After 1210 frames the label has been switched off, which shows its show/hide cycle
            // runs even with the rescan pending.
            PlayerLoop.Run(1210);
            Assert.False(label.activeSelf);
            Assert.Empty(PlayerLoop.Exceptions);
        }

        [Fact]
        public void NodesOfAnAreaDisabledBeforeARefreshComeBackWhenTheAreaIsOpened()
        {
            RunningLevel.Start();
            TargetMono node = TargetController.CreateTarget(new TargetSpawnerData());
            AreaManager.AreaAction(AreaManager.AreaActions.CastOutAndDisableArea, node.Location);
            Assert.False(node.gameObject.activeSelf);

            // The refresh runs between the disable and the unlock, which is the case under test:
            // the unlock must still find and re-enable the node.
            TargetController.RefreshTargets();
            AreaManager.AreaAction(AreaManager.AreaActions.UnlockDisabled, node.Location);
            Assert.True(node.gameObject.activeSelf);
            Assert.Empty(PlayerLoop.Exceptions);
        }

        [Fact]
        public void ATreeTurningThePoliceOnThePlayerDoesItAndGoesOn()
        {
            RunningLevel.Start();
            NpcBase guest = RunningLevel.Guests()[0];
            // The tree has a single task, so running it performs only the police retarget.
            var tree = ScriptableObject.CreateInstance<ExternalBehavior>();
            var turn = new RunNewAiAction { act = RunNewAiAction.ActionE.ChangeCopTargetToPlayer };
            tree.Tasks.Add(turn);
            BehaviourController.RunNewBehTree(guest.BaseAiComp, tree);
            // The NPCs that the tree's earlier tasks would have kept: the guest.
            var kept = new SharedNpcBaseAi();
            kept.Value.Add(guest.BaseAiComp);
            guest.BaseAiComp.BehaviourTree.SetVariable("NpcBaseScript", kept);

            PlayerLoop.Run(5);
            Assert.Same(NpcController.GetPlayer(), GameController.Instance.PoliceArrestNpc);
            // Called again after the tree has run, it reports Success rather than Running, so a
            // tree using it moves on to its next task.
            Assert.Equal(TaskStatus.Success, turn.OnUpdate());
            Assert.Empty(PlayerLoop.Exceptions);
        }

        [Fact]
        public void AKillAndTheLevelsEndReachSteamsStatsInTheSaveFolder()
        {
            // An earlier start's kills, kept by Steam.
            SteamUserStats.SetStat("Kill", 4);
            // The stored 4 stands for kills from an earlier start and must be added to, not
            // replaced.
            SteamUserStats.StoreStats();
            RunningLevel.Start();
            PlayerLoop.Run(2);

            RunningLevel.KillEveryGuest();
            Assert.True(GameController.Instance.IsWinGame);
            // A horse reports its ride's running count of victims on each hit, one that kills
            // nobody too: the best ride counts, not the sum.
            foreach (int victims in new[] { 1, 2, 2 })
            {
                // Each report carries the ride's running victim count, and the stat keeps the
                // largest value seen. For the reports 1, 2 and 2 it ends at 2, not the sum of 5.
                Achievements.Instance.ProcessAchievement(SteamStatsAndAchievements.EClientGameState.KillWithHorse, victims);
            }

            // The stats are written as JSON into the per-test save folder. The expected kills are
            // the 4 stored earlier plus the level's 3, which makes 7.
            var stats = JsonSerializer.Deserialize<Dictionary<string, int>>(File.ReadAllText(Path.Combine(DataPath, "SteamUserStatsStandIn.json")));
            // The level's three guests.
            Assert.Equal(7, stats["Kill"]);
            // The level ended with no alarm and no trap.
            Assert.Equal(1, stats["CompleteLevelWithoutAlarm"]);
            Assert.Equal(1, stats["PassLevelWithoutTraps"]);
            Assert.Equal(2, stats["KillWithHorse"]);
            Assert.Empty(PlayerLoop.Exceptions);
        }
    }
}
