/*
 * Two NpcAi behavior-tree actions that apply settings to every NpcBaseAi in a list taken from the
 * owner tree's shared variable named by NpcCacheVar. Each reads that list once in OnAwake and
 * walks it in OnStart, passing each entry to ProcessNpc. SetNpcSpeed gives every NPC the
 * predefined speed. SetNpcStatus writes a set of status flags, each chosen as leave, set or clear,
 * and a few of those flags also trigger side effects on suspicion, animation or behaviour.
 */
using System.Collections.Generic;
using Assets.Runtime.Variables;
using Assets.Scripts.Npc;
using BehaviorDesigner.Runtime.Tasks;
using static Localisator;
using UnityEngine;

[TaskCategory("NpcAi")]
public class SetNpcSpeed : Action
{
    /// <summary>
    /// Shared variable looked up by NpcCacheVar; it holds the NPC list this task acts on.
    /// </summary>
    private SharedNpcBaseAi _sharedAiComp;
    public string NpcCacheVar = "NpcBaseScript";
    private List<NpcBaseAi> _aiCompList;
    public NpcParamsData.SpeedE SpeedPredefined = NpcParamsData.SpeedE.No;
    public int SpeedValue = 1;

    public override void OnAwake()
    {
        // The named variable must hold a SharedNpcBaseAi, otherwise the cast throws.
        _sharedAiComp = (SharedNpcBaseAi)Owner.GetVariable(NpcCacheVar);
        // The list is captured here, so OnStart works on this list even if the shared variable is
        // later given a different one.
        _aiCompList = _sharedAiComp.Value;
    }

    private void ProcessList(List<NpcBaseAi> aiCompList)
    {
        // Expects a non-null list; entries are handled in list order.
        foreach (var npcBaseAi in aiCompList)
        {
            ProcessNpc(npcBaseAi);
        }
    }

    private void ProcessNpc(NpcBaseAi npcAi)
    {
        // Applies SpeedPredefined; with the default No, every NPC in the list gets the No speed
        // setting.
        npcAi.Npc.SetCurrSpeed(SpeedPredefined);
    }

    public override void OnStart()
    {
        ProcessList(_aiCompList);
    }
}

[TaskCategory("NpcAi")]
public class SetNpcStatus : Action
{
    /// <summary>
    /// Tri-state choice per flag: dontCheck leaves the NPC's value untouched, isTrue sets it and
    /// isFalse clears it.
    /// </summary>
    public enum BoolStateE
    {
        dontCheck,
        isTrue,
        isFalse
    }

    public enum NullStateE
    {
        dontCheck,
        isNull,
        isNotNull
    }

    private SharedNpcBaseAi _sharedAiComp;
    public string NpcCacheVar = "NpcBaseScript";
    private List<NpcBaseAi> _aiCompList;

    /// <summary>
    /// Each BoolStateE field below maps to one StatusData flag of the same or nearly the same name,
    /// for example IsAgressiveVampire to AgressiveVampire and IsDisintegratable to
    /// IsDisintigratable.
    /// </summary>
    public BoolStateE IsAlerted;
    public BoolStateE IsStuned;
    public BoolStateE IsCop;
    public BoolStateE IsSwatTarget;
    public BoolStateE IsCallingCops;
    public BoolStateE IsBusyWithTask;
    public BoolStateE UnderInvestigation;
    public BoolStateE InLove;
    public BoolStateE IsPoisoned;
    public BoolStateE IsDrunkSleep;
    public BoolStateE CanReactToDance;
    public BoolStateE IsZombie;
    public BoolStateE IsUndead;
    public BoolStateE IsDisintegratable;
    public BoolStateE InAttack;
    public BoolStateE IsAgressiveVampire;


    public override void OnAwake()
    {
        _sharedAiComp = (SharedNpcBaseAi)Owner.GetVariable(NpcCacheVar);
        // Same capture as in SetNpcSpeed: the list read here is the one OnStart walks.
        _aiCompList = _sharedAiComp.Value;
    }

    public override void OnStart()
    {
        ProcessList(_aiCompList);
    }

    private void ProcessList(List<NpcBaseAi> aiCompList)
    {
        foreach (var npcBaseAi in aiCompList)
        {
            ProcessNpc(npcBaseAi);
        }
    }

    /// <summary>
    /// Applies the flags in a fixed order for each NPC. Example: IsStuned = isTrue and IsCop =
    /// dontCheck sets IsStuned to true and leaves IsCop as it was.
    /// </summary>
    private void ProcessNpc(NpcBaseAi npcAi)
    {
        // IsAlerted is written only for NPCs that currently have a target; for others the choice
        // is ignored, while all later flags apply either way.
        if (npcAi.Npc.GetCurrentTarget() != null)
        {
            if (IsAlerted != BoolStateE.dontCheck)
            {
                if (IsAlerted == BoolStateE.isTrue)
                {
                    npcAi.Npc.StatusData.IsAlerted = true;
                }
                if (IsAlerted == BoolStateE.isFalse)
                {
                    npcAi.Npc.StatusData.IsAlerted = false;
                }
            }
        }
        if (IsStuned != BoolStateE.dontCheck)
        {
            if (IsStuned == BoolStateE.isTrue)
            {
                npcAi.Npc.StatusData.IsStuned = true;
            }
            if (IsStuned == BoolStateE.isFalse)
            {
                npcAi.Npc.StatusData.IsStuned = false;
            }
        }
        if (IsCallingCops != BoolStateE.dontCheck)
        {
            if (IsCallingCops == BoolStateE.isTrue)
            {
                npcAi.Npc.StatusData.IsCallingCops = true;
            }
            if (IsCallingCops == BoolStateE.isFalse)
            {
                npcAi.Npc.StatusData.IsCallingCops = false;
            }
        }

        if (IsBusyWithTask != BoolStateE.dontCheck)
        {
            if (IsBusyWithTask == BoolStateE.isTrue)
            {
                npcAi.Npc.StatusData.IsBusyWithTask = true;
            }
            if (IsBusyWithTask == BoolStateE.isFalse)
            {
                npcAi.Npc.StatusData.IsBusyWithTask = false;
            }
        }
        if (IsAgressiveVampire != BoolStateE.dontCheck)
        {
            if (IsAgressiveVampire == BoolStateE.isTrue)
            {
                npcAi.Npc.StatusData.AgressiveVampire = true;
            }
            if (IsAgressiveVampire == BoolStateE.isFalse)
            {
                npcAi.Npc.StatusData.AgressiveVampire = false;
            }
        }

        if (IsSwatTarget != BoolStateE.dontCheck)
        {
            if (IsSwatTarget == BoolStateE.isTrue)
            {
                npcAi.Npc.StatusData.IsSwatTarget = true;
            }
            if (IsSwatTarget == BoolStateE.isFalse)
            {
                npcAi.Npc.StatusData.IsSwatTarget = false;
            }
        }
        if (UnderInvestigation != BoolStateE.dontCheck)
        {
            if (UnderInvestigation == BoolStateE.isTrue)
            {
                npcAi.Npc.StatusData.UnderInvestigation = true;
            }
            if (UnderInvestigation == BoolStateE.isFalse)
            {
                npcAi.Npc.StatusData.UnderInvestigation = false;
            }
        }
        if (IsCop != BoolStateE.dontCheck)
        {
            if (IsCop == BoolStateE.isTrue)
            {
                npcAi.Npc.StatusData.IsCop = true;
            }
            if (IsCop == BoolStateE.isFalse)
            {
                npcAi.Npc.StatusData.IsCop = false;
            }
        }
        if (InLove != BoolStateE.dontCheck)
        {
            if (InLove == BoolStateE.isTrue)
            {
                npcAi.Npc.StatusData.InLove = true;
            }
            if (InLove == BoolStateE.isFalse)
            {
                npcAi.Npc.StatusData.InLove = false;
            }
        }
        if (InAttack != BoolStateE.dontCheck)
        {
            if (InAttack == BoolStateE.isTrue)
            {
                npcAi.Npc.StatusData.InAttack = true;
            }
            if (InAttack == BoolStateE.isFalse)
            {
                npcAi.Npc.StatusData.InAttack = false;
            }
        }
        if (IsPoisoned != BoolStateE.dontCheck)
        {
            if (IsPoisoned == BoolStateE.isTrue)
            {
                npcAi.Npc.StatusData.IsPoisoned = true;
            }
            if (IsPoisoned == BoolStateE.isFalse)
            {
                npcAi.Npc.StatusData.IsPoisoned = false;
            }
        }
        if (IsDrunkSleep != BoolStateE.dontCheck)
        {
            if (IsDrunkSleep == BoolStateE.isTrue)
            {
                // Suspicion drops by 80 only on the change into drunk sleep, so running this again
                // on an NPC that is already asleep does not subtract a second time.
                if(!npcAi.Npc.StatusData.IsDrunkSleep)
                   Assets.Scripts.Controllers.Npc.NpcController.ChangeSuspicionVal(npcAi.Npc, -80);
                npcAi.Npc.StatusData.IsDrunkSleep = true;
            }
            if (IsDrunkSleep == BoolStateE.isFalse)
            {
                npcAi.Npc.StatusData.IsDrunkSleep = false;
            }
        }
        if (CanReactToDance != BoolStateE.dontCheck)
        {
            if (CanReactToDance == BoolStateE.isTrue)
            {
                npcAi.Npc.StatusData.CanReactToDance = true;
            }
            if (CanReactToDance == BoolStateE.isFalse)
            {
                npcAi.Npc.StatusData.CanReactToDance = false;
            }
        }
        if (IsDisintegratable != BoolStateE.dontCheck)
        {
            if (IsDisintegratable == BoolStateE.isTrue)
            {
                npcAi.Npc.StatusData.IsDisintigratable = true;
            }
            if (IsDisintegratable == BoolStateE.isFalse)
            {
                npcAi.Npc.StatusData.IsDisintigratable = false;
            }
        }
        if (IsZombie != BoolStateE.dontCheck)
        {
            // Turning zombie sets the flag, switches to the zombie animation and calls
            // BecomeZombie, in that order.
            if (IsZombie == BoolStateE.isTrue)
            {
                npcAi.Npc.StatusData.IsZombie = true;
                npcAi.Npc.GetNpcBaseAlternativeAnimation().EnableZombieAnimation();
                npcAi.BecomeZombie();
            }
            if (IsZombie == BoolStateE.isFalse)
            {
                // Clearing it resets the flag and relaunches the default behaviour through
                // LaunchDefaultForAllBeh.
                npcAi.Npc.StatusData.IsZombie = false;
                npcAi.LaunchDefaultForAllBeh();
            }
        }
        if (IsUndead != BoolStateE.dontCheck)
        {
            if (IsUndead == BoolStateE.isTrue)
            {
                // Undead gets the zombie animation too, but unlike IsZombie it does not call
                // BecomeZombie.
                npcAi.Npc.StatusData.IsUndead = true;
                npcAi.Npc.GetNpcBaseAlternativeAnimation().EnableZombieAnimation();
            }
            if (IsUndead == BoolStateE.isFalse)
            {
            }
        }
    }
}
