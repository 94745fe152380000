/*
 * Starts, stops, pauses and swaps Behavior Designer trees on NPC AI components. LoadAndRunTree
 * gets a fresh tree copy from BehaviourFarm and hands it to RunNewBehTree. RunNewBehTree first
 * checks whether the player is carrying the NPC; if so, it releases the NPC and runs the wake tree
 * in place of the requested one. Otherwise it rejects dead, arrested or body-carrying NPCs and
 * resets their status. It then maps the tree name back to TreeBehE to update status data. Finally
 * it assigns the tree to the NPC's BehaviorTree component and defers its start through the NPC's
 * timer.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core;
using Assets.Scripts.Npc;
using BehaviorDesigner.Runtime;
using UnityEngine;
using GameObjectManager = Assets.Scripts.Core.GameObjectManager;

namespace Assets.Scripts.Npc
{
    public static class BehaviourController
    {
        /// <summary>
        /// Each value's name is also the resource file name that BehaviourFarm loads from
        /// BehaviorScripts, and the name given to each instantiated copy. RunNewBehTree parses that
        /// name back, so renaming a value breaks both lookups. A value with no matching asset makes
        /// GetNew return null.
        /// </summary>
        public enum TreeBehE
        {
            None,
            DefaultForAllBeh,
            StartBeh,
            DanceBeh,
            CallCopsBeh,
            RunAwayFromCrimeBeh,
            CopInvestigateBeh,
            ArrestTargetBeh,
            DriveAwayBeh,
            PlayerWinDanceBeh,
            AnonimousAlcoholicMeeting,
            GoToPointAndStand,
            GoToPoint2AndWaitPoint1,
            GoOutRoomBeh,
            GoInRoomBeh,
            ItemMerchantStart,
            ItemMerchantFinish,
            PizzamanStart,
            PizzamanFinish,
            ChaseTestBeh,
            RunAwayFromPleopleHen,
            RunAwayFromBBQ,
            AdmirerBeh,
            Admirer2Beh,
            SecurityGuardBeh,
            DanceLineBeh,
            DoctorInvestigate,
            DoctorLeave,
            BikersRunToBikeRanch,
            PoisonDemag,
            AggressiveWitness,
            RuntoReportForCop,
            WakeWhileCarriedBeh,
            DanceWatcherBeh,
            SuspiciousPanicBeh,
            ZombieLive,
            UndeadBeh,
            VomitBeh,
            KillerTargetMoveBeh,
            KillRandomFromTwitch,
            TwitchKick,
            TwitchKillerBeh,
            MoveNpcTwitchBeh,
            TwitchFollowBeh,
            VampireAttacksPlayer,
            TwitchDanceBeh,
            VampireSearchingAround,
            PickBodyHellhound,
            DefaultHellhound,
            Random
        };

        /// <summary>
        /// Does nothing when there is no asset for the value or npcAi is null. Otherwise it logs
        /// the tree name and passes the new copy on.
        /// </summary>
        public static void LoadAndRunTree(NpcBaseAi npcAi, TreeBehE tree)
        {
            ExternalBehavior beh = BehaviourFarm.GetNew(tree);

            if (beh != null && npcAi != null)
            {
                npcAi.Npc.AddLog("LaunchBeh: " + beh.name);
                RunNewBehTree(npcAi, beh);
            }
        }

        /// <summary>
        /// Returns a separate copy without running it, or null when no asset was loaded for the
        /// value.
        /// </summary>
        public static ExternalBehavior LoadTree(TreeBehE tree)
        {
            ExternalBehavior beh = BehaviourFarm.GetNew(tree);
            return beh;
        }
        
        /// <summary>
        /// Calls DisableBehavior with no argument, unlike PauseBehavior, which passes true to pause
        /// instead of stop. Both ignore a null tree.
        /// </summary>
        public static void StopBehavior(BehaviorTree tree)
        {
            if (tree != null) 
            {
                tree.DisableBehavior();
            }
        }

        public static void PauseBehavior(BehaviorTree tree)
        {
            if (tree != null)
            {
                tree.DisableBehavior(true);
            }
        }

        /// <summary>
        /// Calls Start on the same tree component, so it picks up whatever ExternalBehavior is
        /// assigned at that moment.
        /// </summary>
        public static void ResumeBehavior(BehaviorTree tree)
        {
            if (tree != null)
            {
                tree.Start();
            }
        }

        /// <summary>
        /// Returns true only when the NPC has the IsCarriedByPlayer status. It then breaks the
        /// carry link on both sides, reparents the NPC's clip back under the game's NPC container,
        /// and removes the carrier's Overweighten effect. It then launches WakeWhileCarriedBeh,
        /// raises the NPC's suspicion by 15 and stores the carrier in the tree's "Carrier"
        /// variable. The links are cleared before the nested launch, so the nested RunNewBehTree
        /// does not reject the NPC through its CarryingNpc check.
        /// </summary>
        private static bool ProcessCarriedWake(NpcBaseAi npcAi)
        {
            if (NpcStatusDataController.CompareToStatus(npcAi.Npc, NpcStatusDataController.StatusE.IsCarriedByPlayer))
            {
                NpcBase carrier = npcAi.Npc.StatusData.CarryingNpc;
                // The carrier's AI component is wrapped in a list before it is written to the
                // tree's "Carrier" variable.
                List<NpcBaseAi> carrierList = new List<NpcBaseAi>();

                carrierList.Add(npcAi.Npc.StatusData.CarryingNpc.BaseAiComp);

                carrier.StatusData.CarriedBody = null;
                npcAi.Npc.StatusData.CarryingNpc = null;
                npcAi.Npc.UpdateZcoords = true;

                GameObjectManager.GOManager.SetParent(GameController.Instance.NpcContainer,
                    npcAi.Npc.GetNpcCompsData().Clip, false);
                StatusEffectController.RemoveInTurn(carrier, StatusEffectData.EffectTidE.Overweighten);

                BehaviourController.LoadAndRunTree(npcAi, BehaviourController.TreeBehE.WakeWhileCarriedBeh);
                NpcController.ChangeSuspicionVal(npcAi.Npc, 15);

                // This runs after LoadAndRunTree has assigned the wake tree but before the
                // deferred start fires, so the variable is set on the new tree.
                npcAi.BehaviourTree.SetVariableValue("Carrier", carrierList);
                return (true);
            }

            return (false);
        }

        /// <summary>
        /// Whatever tree was requested, a carried NPC ends up running WakeWhileCarriedBeh instead,
        /// because ProcessCarriedWake returns true. A null tree, or a dead, arrested or
        /// body-carrying NPC, leaves the current tree untouched.
        /// </summary>
        public static void RunNewBehTree(NpcBaseAi npcAi, ExternalBehavior beh)
        {
            if (ProcessCarriedWake(npcAi))
            {
                return;
            }

            if (beh == null)
            {
                return;
            }
            else if ((npcAi.Npc.StatusData.IsDead) || npcAi.Npc.StatusData.IsArrested ||
                (npcAi.Npc.StatusData.CarryingNpc != null)) 
            {
                return;
            }

            // Status parameters and sign position are reset before the new tree is assigned, so
            // the new tree starts from defaults and not from what the previous tree left behind.
            npcAi.Npc.ResetToDefaultStatusParams();
            npcAi.Npc.ResetSignPosition();

            // GetNew names copies with the enum's ToString, so trees from BehaviourFarm match
            // here. A tree with any other name skips the status update but still runs.
            if (Enum.IsDefined(typeof(TreeBehE), beh.name))
            {
                TreeBehE t = (TreeBehE)Enum.Parse(typeof(TreeBehE), beh.name, true);
                NpcStatusDataController.UpdateStatusToBehaviour(npcAi.Npc.StatusData, t);
            }

            // On the first run, the BehaviorTree component is fetched from the NPC's game object
            // and cached on npcAi.
            if (npcAi.BehaviourTree == null)
            {
                if (beh == null)
                {
                    return;
                }

                npcAi.Npc.AddLog("RunNewBehTree: " + beh.name);
                npcAi.BehaviourTree = npcAi.gameObject.GetComponent<BehaviorTree>();
                // StartWhenEnabled is switched off while the external behaviour is assigned, so
                // the tree does not start at once. The timer callback switches it back on and
                // starts the tree.
                npcAi.BehaviourTree.StartWhenEnabled = false;
                npcAi.BehaviourTree.ExternalBehavior = beh;

                npcAi.Npc.AddTimer(1, () =>
                {              
                   npcAi.BehaviourTree.StartWhenEnabled = true;
                   npcAi.BehaviourTree.Start();
                }, true);
                
            }
            else
            {
                if (beh == null)
                {
                    return;
                }

                // The running tree is stopped before its external behaviour is replaced, so the
                // old tree does not keep running while the new one waits for the deferred start.
                BehaviourController.StopBehavior(npcAi.BehaviourTree);
                npcAi.Npc.AddLog("RunNewBehTree: " + beh.name);
                npcAi.BehaviourTree.StartWhenEnabled = false;
                npcAi.BehaviourTree.ExternalBehavior = beh;

                npcAi.Npc.AddTimer(1, () =>
                {            
                   npcAi.BehaviourTree.StartWhenEnabled = true;
                   npcAi.BehaviourTree.Start();
                }, true);
            }
        }
    }
}
