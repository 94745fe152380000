/*
 * Answers named questions about a character by combining the flags of its NpcStatusData, and
 * writes some of those flags back from the behaviour tree it runs. CompareToStatus holds every
 * rule in one switch, and GetFirstWithStatus applies it down a list. UpdateStatusToBehaviour sets
 * CanSearchBodies and IsPanic. The CanSearchBodies question reads that flag, so its answer depends
 * on which tree was applied last.
 */
using System.Collections.Generic;
using System.Linq;

namespace Assets.Scripts.Npc
{
    /// <summary>
    /// Named questions about a character's NpcStatusData (can it be killed, found as a body,
    /// arrested...), each answered from the status flags, and the status that a behaviour tree
    /// brings with it.
    /// </summary>
    public static class NpcStatusDataController
    {
        public enum StatusE
        {
            /// <summary>
            /// No means no requirement: it answers true for every character, even a null one.
            /// </summary>
            No,
            IsDead,
            IsPlayer,
            IsHibernated,
            IsCarriedByPlayer,
            CanBeKilled,
            CanBeStunned,
            CanBePoisioned,
            CanBeArrested,
            CanBeFoundAsBody,
            CanBeFoundAsKiller,
            CanBeInvetigated,
            CanBePickedByPlayer,
            CanBeSummonedByDance,
            CanAggressionToNpc,
            CanLaunchExhaustedAnim,
            CanPointToKiller,
            CanSearchBodies,
            CanSeeOtherNpc,
            CanShowSuspicion,
            CanUseUObject,
            PlayerCanPickBody,
            ReportedButNotCovered
        }

        /// <summary>
        /// Whether the character has the status. No matches every character; a missing character
        /// has no status.
        /// </summary>
        public static bool CompareToStatus(NpcBase npc, StatusE status)
        {
            // No is checked before the null test, so a missing character still passes a No filter;
            // swapping the two checks would make it fail.
            if (status == StatusE.No)
            {
                return true;
            }
            if (npc == null)
            {
                return false;
            }

            NpcStatusData s = npc.StatusData;
            // Down for now: lying stunned, asleep drunk, hibernating or arrested.
            bool down = s.IsStuned || s.IsDrunkSleep || s.IsHibernated || s.IsArrested;
            // Most questions need a living character; the body questions read IsDead directly
            // instead.
            bool alive = !s.IsDead;

            switch (status)
            {
                case StatusE.IsDead:
                    return s.IsDead;
                case StatusE.IsPlayer:
                    return s.IsPlayer;
                case StatusE.IsHibernated:
                    // A dead character that is still flagged hibernated answers false here,
                    // although hibernation counts toward down whether the character is alive or
                    // dead.
                    return alive && s.IsHibernated;
                case StatusE.IsCarriedByPlayer:
                    // Only a carrier that is the player counts; a character carried by another NPC
                    // gives false.
                    return s.CarryingNpc != null && s.CarryingNpc.StatusData.IsPlayer;
                case StatusE.CanBeKilled:
                    // Being down does not prevent a kill: a stunned or drunk-asleep character can
                    // be killed, but an arrested one cannot.
                    return alive && s.IsKillable && !s.IsImmuneToDamage && !s.IsArrested;
                case StatusE.CanBeStunned:
                    return alive && s.IsStunable && !s.IsPlayer && !down && s.CarryingNpc == null;
                case StatusE.CanBePoisioned:
                    return alive && s.IsKillable && !s.IsImmuneToDamage && !s.IsPlayer && !s.IsCreature;
                case StatusE.CanBeArrested:
                    return alive && !s.IsArrested && !s.IsCop && !s.IsSWAT && !s.IsSpecial && !s.IsCreature;
                case StatusE.CanBeFoundAsBody:
                    // CanBeInvetigated below adds one more condition to this rule: the body must
                    // not already be under investigation.
                    return s.IsDead && !s.IsCovered;
                case StatusE.CanBeFoundAsKiller:
                    return alive && !down && !s.Invisible;
                case StatusE.CanBeInvetigated:
                    return s.IsDead && !s.IsCovered && !s.UnderInvestigation;
                case StatusE.CanBePickedByPlayer:
                    // Stunned or drunk-asleep characters can be picked up, but hibernated or
                    // arrested ones cannot, even though all four count as down.
                    return (s.IsDead || s.IsStuned || s.IsDrunkSleep) && !s.IsPlayer && !s.IsCovered &&
                           s.CarryingNpc == null && !s.IsStatic && !s.IsSpecial && !s.IsCreature;
                case StatusE.CanBeSummonedByDance:
                    return alive && !down && !s.IsPlayer && !s.IsStatic && s.CanReactToDance && !s.IsBusyWithTask &&
                           !s.IsAlerted && !s.IsCallingCops && !s.IsPanic && s.CarryingNpc == null;
                case StatusE.CanAggressionToNpc:
                    // This case and CanPointToKiller are the only ones that look past StatusData,
                    // to the character's AI component.
                    return alive && !down && !s.IsPlayer && !s.IsStatic && !s.IsCreature && !s.IsDoctor &&
                           !s.IsCallingCops && s.CarryingNpc == null && s.CarriedBody == null && npc.BaseAiComp != null;
                case StatusE.CanLaunchExhaustedAnim:
                    return alive && !down && s.CarriedBody == null && s.CarryingNpc == null;
                case StatusE.CanPointToKiller:
                    return alive && !down && !s.IsPlayer && !s.IsStatic && !s.IsCreature && !s.IsCop &&
                           !s.IsCallingCops && s.CarryingNpc == null && npc.BaseAiComp != null;
                case StatusE.CanSearchBodies:
                    return alive && !down && s.CanSearchBodies && !s.IsPlayer && !s.IsBlinded && !s.IsCallingCops &&
                           s.CarryingNpc == null;
                case StatusE.CanSeeOtherNpc:
                    return alive && !down && !s.IsBlinded && !s.IsPlayer;
                case StatusE.CanShowSuspicion:
                    return alive && !down && !s.IsPlayer && s.CanModifySusp;
                case StatusE.CanUseUObject:
                    return alive && !down && !s.IsHandcuffs && s.CarryingNpc == null;
                case StatusE.PlayerCanPickBody:
                    // This asks about the character as a carrier, not as a body: it must be able
                    // to carry, hold no body and not be carried itself.
                    return alive && !down && s.CanCarryBody && s.CarriedBody == null && s.CarryingNpc == null;
                case StatusE.ReportedButNotCovered:
                    return s.IsDead && s.IsReportedToCops && !s.IsCovered;
                default:
                    // A status with no case here, such as a newly added one, answers false until
                    // it gets a case.
                    return false;
            }
        }

        /// <summary>
        /// The first character of the list that has the status, or null.
        /// </summary>
        public static NpcBase GetFirstWithStatus(List<NpcBase> npcList, StatusE status)
        {
            if (npcList == null)
            {
                return null;
            }
            // List order decides which character is returned. For No, the first entry is returned
            // even if it is null, which a caller cannot tell apart from none found.
            return npcList.FirstOrDefault(npc => CompareToStatus(npc, status));
        }

        /// <summary>
        /// Behaviours in which a character goes about its day look out for bodies; those in which
        /// it flees, reports, arrests or is handled do not. Running away also means panic.
        /// </summary>
        public static void UpdateStatusToBehaviour(NpcStatusData status, BehaviourController.TreeBehE tree)
        {
            bool searches;
            switch (tree)
            {
                case BehaviourController.TreeBehE.DefaultForAllBeh:
                case BehaviourController.TreeBehE.StartBeh:
                case BehaviourController.TreeBehE.DanceBeh:
                case BehaviourController.TreeBehE.AnonimousAlcoholicMeeting:
                case BehaviourController.TreeBehE.GoToPointAndStand:
                case BehaviourController.TreeBehE.GoToPoint2AndWaitPoint1:
                case BehaviourController.TreeBehE.GoOutRoomBeh:
                case BehaviourController.TreeBehE.GoInRoomBeh:
                case BehaviourController.TreeBehE.AdmirerBeh:
                case BehaviourController.TreeBehE.Admirer2Beh:
                case BehaviourController.TreeBehE.SecurityGuardBeh:
                case BehaviourController.TreeBehE.DanceLineBeh:
                case BehaviourController.TreeBehE.DanceWatcherBeh:
                case BehaviourController.TreeBehE.CopInvestigateBeh:
                case BehaviourController.TreeBehE.VampireSearchingAround:
                    searches = true;
                    break;
                // Every other tree turns searching off, including the run-away trees below.
                default:
                    searches = false;
                    break;
            }

            // Characters made blind to bodies by their role stay so whatever they do.
            bool roleSearches = !status.IsPlayer && !status.IsCreature && !status.IsDoctor &&
                                status.NpcAiType != NpcAiController.NpcAiTypeE.Butcher;
            // Searching needs both the tree and the role: a Butcher in DanceBeh gets false, and so
            // does an ordinary NPC in RunAwayFromCrimeBeh.
            status.CanSearchBodies = searches && roleSearches;

            // IsPanic is rewritten on every call, so moving to a tree not listed here clears it.
            status.IsPanic = tree == BehaviourController.TreeBehE.RunAwayFromCrimeBeh ||
                             tree == BehaviourController.TreeBehE.SuspiciousPanicBeh ||
                             tree == BehaviourController.TreeBehE.RunAwayFromPleopleHen;
        }
    }
}
