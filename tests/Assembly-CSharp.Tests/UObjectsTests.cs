/*
 * Tests usable objects in level 1, used as the player's use key would use them: a shotgun is
 * placed at (100, 100) from the player's start, and guests and a cop are moved around it. The
 * shotgun tests check who dies and who does not, the score and kill count, and the switch of its
 * view from Normal to Used. They also check that a used shotgun does nothing. The refrigerator
 * test checks that an object can be used again only after its reload.
 */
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
        private static UObjectBase Shotgun()
        {
            return UObjectsController.CreateUObj(RunningLevel.At(100, 100), "Shotgun", UObjectBase.ObjectAiTypeE.Shotgun,
                ItemTemplate.ItemTidE.no, ItemTemplate.ItemTidE.no, false, 0f, null);
        }

        /// <summary>The player in range presses use: the controller uses the object in range.</summary>
        private static int PlayerUses(UObjectBase uObj)
        {
            // Setting IsPlayerInRange takes the place of the player walking up to the object.
            // UseAllInRange returns how many objects it used: 1 means this one fired, 0 means it
            // could not be used.
            uObj.IsPlayerInRange = true;
            int used = UObjectsController.UseAllInRange();
            // Five frames let the use's effects land before the caller checks them.
            PlayerLoop.Run(5);
            return used;
        }

        [Fact]
        public void ShotgunKillsTheGuestInReachAsAnAccidentAndScores()
        {
            RunningLevel.Start();
            UObjectBase shotgun = Shotgun();
            // The victim is 5 to the right of the shotgun and the cop 5 to its left, both in
            // reach; the far guest is 100 away.
            NpcBase victim = RunningLevel.Guest(0, 105, 100);
            NpcBase farGuest = RunningLevel.Guest(1, 200, 100);
            NpcBase cop = RunningLevel.Bring(NpcAiController.NpcAiTypeE.Cop, RunningLevel.At(95, 100));
            // The score is read after the moves settle, so the difference counts only the use's
            // points.
            PlayerLoop.Run(5);
            int score = GameController.Instance.GetScore();

            Assert.Equal(1, PlayerUses(shotgun));

            Assert.True(victim.StatusData.IsDead);
            Assert.True(victim.StatusData.KilledWithAccident);
            Assert.True(cop.StatusData.IsDead);
            Assert.False(farGuest.StatusData.IsDead);
            Assert.False(RunningLevel.Guests()[2].StatusData.IsDead);
            // 23 for each of the two kills, and 200 for the cop's (an escape).
            Assert.Equal(score + 246, GameController.Instance.GetScore());
            Assert.Equal(2, NpcController.GetLiveKillableNpcCount());
            // Only the guests that count towards the level count as kills; the cop does not.
            Assert.Equal(1, GameController.Instance.GetKilled());
            // The shotgun's clip shows its Used child in place of Normal.
            Assert.True(shotgun.IsUsed);
            Assert.True(shotgun.Clip.GetChildByName("Used").activeSelf);
            Assert.False(shotgun.Clip.GetChildByName("Normal").activeSelf);

            // Another shotgun's blow there: bodies already down are not killed twice.
            Assert.Equal(1, PlayerUses(Shotgun()));
            // The second use counts, but score and kills stay the same because only bodies were in
            // reach.
            Assert.Equal(score + 246, GameController.Instance.GetScore());
            Assert.Equal(1, GameController.Instance.GetKilled());
            Assert.Empty(PlayerLoop.Exceptions);
        }

        [Fact]
        public void RefrigeratorUsedWithNoOneInReachCanBeUsedAgainOnceReloaded()
        {
            RunningLevel.Start();
            // A refrigerator's part (the shotgun's view has the states it switches), far from the guests.
            UObjectBase refrigerator = UObjectsController.CreateUObj(RunningLevel.At(100, 100), "Shotgun", UObjectBase.ObjectAiTypeE.Refrigerator,
                ItemTemplate.ItemTidE.no, ItemTemplate.ItemTidE.no, false, 0f, null);
            // The first use counts even with no one in reach; the one right after it returns 0.
            Assert.Equal(1, PlayerUses(refrigerator));
            Assert.Equal(0, PlayerUses(refrigerator));

            // Its reload takes 100 frames.
            PlayerLoop.Run(150);

            // After 150 frames, more than the 100 of the reload, the refrigerator can be used
            // again.
            Assert.Equal(1, PlayerUses(refrigerator));
            Assert.Empty(PlayerLoop.Exceptions);
        }

        [Fact]
        public void UsedShotgunCannotBeUsedAgain()
        {
            RunningLevel.Start();
            UObjectBase shotgun = Shotgun();
            PlayerUses(shotgun);
            // The guest is put right on the shotgun only after the shotgun has been used.
            NpcBase latecomer = RunningLevel.Guest(0, 100, 100);
            PlayerLoop.Run(5);

            // A used shotgun is not used again (0), and the guest standing on it lives.
            Assert.Equal(0, PlayerUses(shotgun));

            Assert.False(latecomer.StatusData.IsDead);
            Assert.Empty(PlayerLoop.Exceptions);
        }
    }
}
