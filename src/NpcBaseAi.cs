/*
 * Drives one NPC's reactions to crimes in the level: it spots bodies and killers, calls the
 * police, handles arrests and stuns, and lets an NPC or the player carry, drop and hide bodies.
 * Init binds the component to its NpcBase and must run before anything else, because almost every
 * method reads Npc.StatusData and Npc's animator. Behaviours are switched by loading external
 * Behavior Designer trees through BehaviourController, and some trees get a "Target" or "Killer"
 * variable right after loading. Several multi-step actions are spread across animator
 * AnimationEventTriggered and AnimationCompleted callbacks and NpcBase timers, and StopAllChains
 * clears both before a new chain starts. Shared game state such as the arrest target, the
 * investigation body list and player control lives on GameController and is read and written here.
 */
using UnityEngine;
using Assets.Scripts.Npc;
using Assets.Scripts.Core;
using Assets.Scripts.Controllers;
using System.Collections.Generic;
using Assets.Scripts.Core.TaskManager;
using Assets.Scripts.Core.GameObjectManager;
using System;
using Assets.Scripts.SceneObjects;
using Assets.Scripts.Core.RayCaster;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Game.AchievementController;
using Assets.Scripts.Controllers.UObjects;
using Assets.Scripts.Item;
using Assets.Scripts.Controllers.Audio;
using Holoville.HOTween;
using Assets.Scripts.Core.Localization;
using System.Linq;
using App.Data;
using BehaviorDesigner.Runtime;

/// <summary>
/// A MonoBehaviour that sits next to the NPC's BehaviorTree. The NPC's StatusData holds most of the
/// state it uses, and GameController and NpcController hold the shared game state.
/// </summary>
[System.Serializable]
public class NpcBaseAi : MonoBehaviour
{
    #region Public props
    /// <summary>
    /// The NPC this AI drives. Init sets it and Destruct clears it, so every instance method
    /// expects Init to have run first.
    /// </summary>
    public NpcBase Npc;
    #endregion

    #region Protected Vars
    /// <summary>
    /// Animator of the optional "Message" child under the NPC's face. It stays null when that child
    /// is missing.
    /// </summary>
    protected tk2dSpriteAnimator MessageAnim;
    /// <summary>
    /// Queue of chained tasks. StopAllChains and ComeOut clean it, and Destruct cleans it, destroys
    /// it and sets it to null.
    /// </summary>
    protected TaskExecutor TaskManager = new TaskExecutor();
    #endregion

    #region Private Vars
    /// <summary>
    /// Line spoken by a witness who finds a body while police are already present or coming. Init
    /// fills it from NpcController.GetNpcStartMessage.
    /// </summary>
    private string _callOfficierString = string.Empty;
    public BehaviorTree BehaviourTree;
    /// <summary>
    /// _startBehavior is the tree LaunchStartBeh re-runs. _defaultBehavior is the fallback that
    /// LaunchDefaultBeh and LaunchCurrTargetBeh use, and BecomeZombie and BecomeUndead replace it.
    /// </summary>
    public ExternalBehavior _defaultBehavior, _startBehavior;
    private NpcBase _aggressionTarget;
    #endregion

    #region Main Methods

    /// <summary>
    /// Links this AI and the NPC both ways by setting Npc.BaseAiComp, then caches the message
    /// animator, the officer-call line and any BehaviorTree already on the GameObject.
    /// </summary>
    public virtual void Init(NpcBase npc)
    {
        if (npc == null)
        {
            Debug.Log(gameObject.name);
        }
        Npc = npc;
        Npc.BaseAiComp = this;

        GameObject messageGo = GOManager.GetChildByName(Npc.Face.gameObject, "Message");

        if(messageGo != null)
            MessageAnim = messageGo.GetComponent<tk2dSpriteAnimator>();

        _callOfficierString = NpcController.GetNpcStartMessage();

        BehaviourTree = this.gameObject.GetComponent<BehaviorTree>();
    }

    /// <summary>
    /// Adds a BehaviorTree component if Init found none. If startBeh is given it runs first;
    /// otherwise the default runs. With both null no tree is started. _startBehavior falls back to
    /// the default so LaunchStartBeh always has the same fallback.
    /// </summary>
    public void SetupBehaviours(ExternalBehavior startBeh, ExternalBehavior defaultBeh)
    {
        if (BehaviourTree == null)
        {
            BehaviourTree = this.gameObject.AddComponent<BehaviorTree>();
        }
        _defaultBehavior = defaultBeh;
        _startBehavior = _defaultBehavior;

        if (startBeh != null)
        {
            BehaviourTree.ExternalBehavior = startBeh;
            _startBehavior = startBeh;
            BehaviourTree.Start();
        }
        else
        {
            if (_defaultBehavior != null)
            {
                BehaviourTree.ExternalBehavior = _defaultBehavior;
                BehaviourTree.Start();
            }
        }
        // Set after the manual Start calls, so later enabling of the component does not restart
        // the tree by itself.
        BehaviourTree.StartWhenEnabled = false;
    }

    /// <summary>
    /// Timer callback scheduled by StartPointingTask. Pointing ends only once there is no arrest
    /// target or that target is already arrested; otherwise nothing is rescheduled and the NPC
    /// keeps pointing.
    /// </summary>
    public void CheckIfStopPointing()
    {
        Npc.AddLog("CheckIfStopPointing");
        if (GameController.Instance.PoliceArrestNpc == null || GameController.Instance.PoliceArrestNpc.StatusData.IsArrested)
        {
            // stop pointing
            Npc.AddTimer(UnityEngine.Random.Range(1, 30), new Action(() =>
            {
                StopAllChains();
                BehaviourController.LoadAndRunTree(this, BehaviourController.TreeBehE.DefaultForAllBeh);
            }), true);
        }
    }

    /// <summary>
    /// Runs the behaviour tree attached to the NPC's current target when there is one, or the
    /// default tree otherwise.
    /// </summary>
    public void LaunchCurrTargetBeh()
    {
        if (Npc.GetCurrentTarget() != null && Npc.GetCurrentTarget().BehTree != null)
        {
            BehaviourController.RunNewBehTree(this, Npc.GetCurrentTarget().BehTree);
        }
        else {
            BehaviourController.RunNewBehTree(this, _defaultBehavior);
        }
    }

    public void LaunchStartBeh()
    {
        BehaviourController.RunNewBehTree(this, _startBehavior);
    }

    public void LaunchDefaultBeh()
    {
        BehaviourController.RunNewBehTree(this, _defaultBehavior);
    }

    public void LaunchDefaultForAllBeh()
    {
        BehaviourController.LoadAndRunTree(this, BehaviourController.TreeBehE.DefaultForAllBeh);
    }

    /// <summary>
    /// Keeps the tree that is running now as the new default. It then makes the NPC a killable
    /// creature that is no longer stunnable, special or a bodyguard and can no longer search
    /// bodies, and strips its melee immunity and any active stun.
    /// </summary>
    public void BecomeZombie()
    {
        SetDefaultBeh(this.BehaviourTree.ExternalBehavior);

        Npc.StatusData.IsStunable = false;
        Npc.StatusData.CanSearchBodies = false;
        Npc.StatusData.IsCreature = true;
        Npc.StatusData.IsBodyguard = false;
        Npc.StatusData.IsSpecial = false;
        Npc.StatusData.IsKillable = true;

        StatusEffectController.RemoveByTid(Npc, StatusEffectData.EffectTidE.MeleeWeaponsImmune);
        StatusEffectController.RemoveByTid(Npc, StatusEffectData.EffectTidE.Stun);
    }

    /// <summary>
    /// Loads the undead tree first and only then records the tree's ExternalBehavior as the
    /// default, so whatever the tree holds after the load becomes the fallback.
    /// </summary>
    public void BecomeUndead()
    {
        Npc.AddLog("BecomeUndead");
        BehaviourController.LoadAndRunTree(this, BehaviourController.TreeBehE.UndeadBeh);
        SetDefaultBeh(this.BehaviourTree.ExternalBehavior);
    }

    public void SetDefaultBeh(ExternalBehavior newBehavior)
    { 
        _defaultBehavior = newBehavior;
    }

    /// <summary>
    /// Scans for bodies around this NPC. Witnesses react through OnSpotedBody, cops go after a
    /// player killer or queue the body for investigation, and some NPCs also look directly for a
    /// visible player killer.
    /// </summary>
    public void SearchBody()
    {
        if (!NpcStatusDataController.CompareToStatus(Npc, NpcStatusDataController.StatusE.CanSearchBodies))
        {
            return;
        }
       
        // The list is rebuilt on every scan, so bodies seen earlier but now out of range are
        // dropped.
        Npc.StatusData.SpotedBodyList.Clear();

        NpcBase carriedBody = NpcController.GetPlayer().StatusData.CarriedBody;
        Boolean canCarryBodyUndetected = NpcController.GetPlayer().StatusData.CanCarryBodyUndetected;

        // Candidates are NPCs within the spot-bodies radius that have the CanBeFoundAsBody status,
        // searched on layer mask 512.
        List<NpcBase> nearbyNpcs = NpcController.GetNearbyNpcList(Npc, Npc.ParamsData.GetSpotBodiesRadius(), NpcStatusDataController.StatusE.CanBeFoundAsBody, true, true, 512);

        foreach (NpcBase nearbyNpc in nearbyNpcs)
        {
            if (!nearbyNpc.StatusData.UnderInvestigation)
            {
                // A body the player carries does not count when the player can carry bodies
                // undetected.
                if (canCarryBodyUndetected && carriedBody == nearbyNpc)
                {
                    continue;
                }
                Npc.StatusData.SpotedBodyList.Add(nearbyNpc);
            }
        }

        // Ordinary witnesses, meaning anyone who is neither a cop nor the player, go through the
        // scream and report logic.
        if (Npc.StatusData.SpotedBodyList.Count > 0 && !Npc.StatusData.IsCop && !Npc.StatusData.IsPlayer)
        {
            OnSpotedBody(Npc.StatusData.SpotedBodyList);
        }
        else if (Npc.StatusData.IsCop && Npc.StatusData.SpotedBodyList.Count > 0)
        {
            // Cops check every spotted body. A player killer seen near any of them becomes the
            // cop's target. Otherwise the body joins the shared investigation list, and the vision
            // ray is shown only for bodies not yet reported.
            foreach (NpcBase body in Npc.StatusData.SpotedBodyList)
            {
                NpcBase killerNpc = SearchKiller(body);
                if (killerNpc != null && killerNpc.StatusData.IsPlayer)
                {
                    NpcController.Instance.ChangeCopCurrTarget(killerNpc);
                    Npc.ShowVisionRayToTarget(killerNpc.Face.gameObject);
                }
                else
                {
                    if (!body.StatusData.IsReportedToCops)
                        Npc.ShowVisionRayToTarget(body.Face.gameObject);

                    GameController.Instance.AddInvestigationBody(body);
                }
            }
        }

        // Non-special NPCs react to a visible player when the player is a Ninja type. Aggressive
        // vampires also react when the player is a Hellsing type.
        if (!Npc.StatusData.IsSpecial && (NpcController.GetPlayer().StatusData.PlayerType == NpcStatusData.PlayerTypeE.Ninja || 
            (Npc.StatusData.AgressiveVampire && NpcController.GetPlayer().StatusData.PlayerType == NpcStatusData.PlayerTypeE.Hellsing)))
        {
            if (!NpcController.GetPlayer().StatusData.Invisible)
            {
                List<NpcBase> nearbyNpcs1 = NpcController.GetNearbyNpcList(Npc, Npc.ParamsData.GetSpotBodiesRadius(), NpcStatusDataController.StatusE.CanBeFoundAsKiller, true, true, 512);
                // FirstOrDefault yields null when the player is not among the nearby possible
                // killers, and ReactionOnKiller returns at once on null.
                NpcBase killer = nearbyNpcs1.FirstOrDefault(e => e.StatusData.IsPlayer );
                ReactionOnKiller(killer);
            }
        }
    }

    /// <summary>
    /// Witness reaction to a list of bodies. Only the first body that can still be investigated is
    /// handled, and lists with no such body are ignored.
    /// </summary>
    void OnSpotedBody(List<NpcBase> bodiesList)
    {
        Npc.AddLog("OnSpotedBody");


        NpcBase unInvestigatedBody = NpcStatusDataController.GetFirstWithStatus(bodiesList, NpcStatusDataController.StatusE.CanBeInvetigated);

        if (unInvestigatedBody == null)
        {
            return;
        }

        Npc.AddLog("unInvestigatedBody Passed");

        // Resets the kill-without-alarm achievement and processes the complete-level-without-alarm
        // one with -1, because a witness has now raised an alarm.
        AchievementController.Instance.ResetAchievement(SteamStatsAndAchievements.EClientGameState.KillWithoutAlarm);
        AchievementController.Instance.ProcessAchievement(SteamStatsAndAchievements.EClientGameState.CompleteLevelWithoutAlarm, -1);

        Npc.AddLog("OnSpotedBody");

        // Current chains and the running tree are stopped before the scream, so the reaction trees
        // started below are not overridden by old timers or callbacks.
        StopAllChains();
        Npc.LaunchAnimation(NpcBase.AnimationTypeE.Stand);

        BehaviourController.StopBehavior(BehaviourTree);

        AudioController.Instance.PlayAudio(Npc.GetWitnessScream(), AudioController.ChannelTypeE.Effects);
        AudioController.Instance.SetSoundProps(Npc.GetWitnessScream(), Npc.GetNpcCompsData().Clip.transform.position, 100f, 50f);

        NpcBase killerNpc = null;

        // A killer is searched for only around bodies not yet reported to the police. Reported
        // bodies lead at most to running away.
        if (!unInvestigatedBody.StatusData.IsReportedToCops)
        {
            killerNpc = SearchKiller(unInvestigatedBody);
            Npc.ShowVisionRayToTarget(unInvestigatedBody.Face.gameObject);
        }

        if (killerNpc == null)
        {
            if (!unInvestigatedBody.StatusData.IsReportedToCops)
            {
                // With a cop on the scene, a police car on the way or another NPC already calling,
                // this witness only speaks, marks the body for investigation and flees. Otherwise
                // it becomes the caller itself. Both paths raise its suspicion by 30.
                if (NpcController.GetCop() != null || NpcVehicleController.Instance.CheckIfPoliceIsOnTheWay() || NpcController.IsSomeoneCallingCops())
                {
                    NpcController.PlayCharDialog(Npc, _callOfficierString);
                    Npc.ShowVisionRayToTarget(unInvestigatedBody.Face.gameObject);
                    GameController.Instance.AddInvestigationBody(unInvestigatedBody);
                    RunAwaywithScream();
                    NpcController.ChangeSuspicionVal(Npc, 30);
                }
                else
                {
                    Npc.StatusData.IsCallingCops = true;
                    StartCallPoliceBeh();
                    NpcController.ChangeSuspicionVal(Npc, 30);
                }
            }
            else
            {
                RunAwaywithScream();
            }
        }
        else
        {
            if (killerNpc != null)
            {
                ReactionOnKiller(killerNpc);
            }
        }

        // Vampire bodies are never flagged as reported, so other witnesses can still react to
        // them.
        if (!unInvestigatedBody.StatusData.IsVampire)
        {
            unInvestigatedBody.StatusData.IsReportedToCops = true;
        }
    }

    /// <summary>
    /// Reaction of this NPC to a seen killer. Null killers and special NPCs are ignored. Vampire
    /// NPCs attack only when the killer is the player and otherwise do nothing.
    /// </summary>
    public void ReactionOnKiller(NpcBase killerNpc)
    {
        if (killerNpc == null || Npc.StatusData.IsSpecial)
        {
            return;
        }

        if (Npc.StatusData.IsVampire)
        {
            if (killerNpc.StatusData.IsPlayer)
            {
                Npc.StopBodySearch();
                BehaviourController.LoadAndRunTree(this, BehaviourController.TreeBehE.VampireAttacksPlayer);
                Npc.ShowVisionRayToTarget(killerNpc.Face.gameObject);
            }
            return;
        }

        // Remembered on StatusData so CallCopAct can later hand this killer to the cop.
        NpcController.ChangeSuspicionVal(Npc, 30);
        Npc.StatusData.SpotedKiller = killerNpc;

        // With police present or coming, nearby NPCs are stirred against the killer and this NPC
        // runs to tell the cop. Otherwise it calls the police itself, and aggression is started
        // only when the killer has a Face.
        if (NpcController.GetCop() != null || NpcVehicleController.Instance.CheckIfPoliceIsOnTheWay() || NpcController.IsSomeoneCallingCops())
        {
            Npc.ShowVisionRayToTarget(killerNpc.Face.gameObject);
            LaunchAggressionToNpc(killerNpc);

            RunToReportKillerForCop(killerNpc);
        }
        else
        {
            if (killerNpc.Face != null)
            {
                Npc.ShowVisionRayToTarget(killerNpc.Face.gameObject);

                LaunchAggressionToNpc(killerNpc);
            }

            Npc.StatusData.IsCallingCops = true;
            StartCallPoliceBeh();
        }
    }

    /// <summary>
    /// Gathers other NPCs within 40 units of the target that may be seen as killers and may turn
    /// aggressive, excluding this NPC and the target. Some of them are scheduled to attack with
    /// growing delays.
    /// </summary>
    void LaunchAggressionToNpc(NpcBase targetNpc)
    {
        if (targetNpc == null || targetNpc.GetNpcCompsData().Clip == null)
        {
            return;
        }

        List<NpcBase> hearingList = new List<NpcBase>();

        foreach (NpcBase hearedNpc in NpcController.GetNpcList())
        {
            if (hearedNpc.BaseAiComp != this && hearedNpc != targetNpc && Vector2.Distance(targetNpc.GetNpcCompsData().Clip.transform.position, hearedNpc.GetNpcCompsData().Clip.transform.position) < 40f
                && NpcStatusDataController.CompareToStatus(hearedNpc, NpcStatusDataController.StatusE.CanBeFoundAsKiller)
                && NpcStatusDataController.CompareToStatus(hearedNpc, NpcStatusDataController.StatusE.CanAggressionToNpc))
            {
                hearingList.Add(hearedNpc);
                // The check runs after adding, so at most 6 NPCs are collected.
                if (hearingList.Count > 5)
                {
                    break;
                }
            }
        }

        int delay = 0;
        foreach (NpcBase hearedNpc in hearingList)
        {
            // Integer Random.Range(1,4) yields 1, 2 or 3, so each listener joins with a
            // two-in-three chance, and only when at least 3 were collected. Example: with 4
            // listeners where the first and third pass, they attack after delays of 15 and 30.
            if (UnityEngine.Random.Range(1,4) >= 2 && hearingList.Count > 2)
            {
                delay += 15;
                DelayedAggression(hearedNpc, targetNpc, delay);
            }
        }
    }

    /// <summary>
    /// The timer loads the aggressive-witness tree on srcNpc and then sets its "Target" variable to
    /// a one-item list holding the target's AI. The variable is set after loading so the newly
    /// loaded tree receives it.
    /// </summary>
    static void DelayedAggression(NpcBase srcNpc, NpcBase targetNpc, int cnt)
    {
        srcNpc.AddTimer(cnt, new Action(() =>
        {
            var args = new List<NpcBaseAi>();
            args.Add(targetNpc.BaseAiComp);
            BehaviourController.LoadAndRunTree(srcNpc.BaseAiComp, BehaviourController.TreeBehE.AggressiveWitness);
            srcNpc.BaseAiComp.BehaviourTree.SetVariableValue("Target", args);
        }),true);
    }

    /// <summary>
    /// Vampires attack the player instead of reporting. Others load the run-to-report tree and get
    /// the killer's AI in its "Killer" variable.
    /// </summary>
    void RunToReportKillerForCop(NpcBase targetNpc)
    {
        if (Npc.StatusData.IsVampire)
        {
            VampireAttackPlayer();
        }
        else
        {
            BehaviourController.LoadAndRunTree(this, BehaviourController.TreeBehE.RuntoReportForCop);
            var args = new List<NpcBaseAi>();
            args.Add(targetNpc.BaseAiComp);
            Npc.BaseAiComp.BehaviourTree.SetVariableValue("Killer", args);
        }
    }

    /// <summary>
    /// Marks this NPC as an aggressive vampire and aims the attack tree at the player. When no
    /// player exists, "Killer" is set to an empty list.
    /// </summary>
    void VampireAttackPlayer()
    {
        Npc.StopBodySearch();
        Npc.StatusData.AgressiveVampire = true;
        BehaviourController.LoadAndRunTree(this, BehaviourController.TreeBehE.VampireAttacksPlayer);
        var args = new List<NpcBaseAi>();
        if (NpcController.GetPlayer() != null)
        {
            args.Add(NpcController.GetPlayer().BaseAiComp);
        }
        Npc.BaseAiComp.BehaviourTree.SetVariableValue("Killer", args);
    }

    /// <summary>
    /// Non-vampires flee after a random delay of 1 to 99 timer units, and the scream is replayed at
    /// their position when the flight starts.
    /// </summary>
    void RunAwaywithScream()
    {
        if (Npc.StatusData.IsVampire)
        {
            VampireAttackPlayer();
        }
        else
        {
            Npc.AddTimer(UnityEngine.Random.Range(1, 100), new Action(() =>
            {
                BehaviourController.LoadAndRunTree(this, BehaviourController.TreeBehE.RunAwayFromCrimeBeh);
                AudioController.Instance.PlayAudio(Npc.GetWitnessScream(), AudioController.ChannelTypeE.Effects);
                AudioController.Instance.SetSoundProps(Npc.GetWitnessScream(), Npc.GetNpcCompsData().Clip.transform.position, 100f, 50f);
            }),true);
        }
    }

    /// <summary>
    /// Vampires attack the player instead of calling. Others run the call-cops tree, which is
    /// expected to end in CallCopAct.
    /// </summary>
    void StartCallPoliceBeh()
    {
        if (Npc.StatusData.IsVampire)
        {
            VampireAttackPlayer();
        }
        else
        {
            BehaviourController.LoadAndRunTree(this, BehaviourController.TreeBehE.CallCopsBeh);
            Npc.AddLog("StartCallPoliceBeh");
        }
    }

    /// <summary>
    /// Finishes a police call. It clears the calling flag, lets the NPC search bodies again, and
    /// moves every body it had spotted into the shared investigation list.
    /// </summary>
    public void CallCopAct()
    {
        Npc.StatusData.IsCallingCops = false;
        Npc.StatusData.CanSearchBodies = true;

        AudioController.Instance.PlayAudio(AudioController.Instance.S_PHONE, AudioController.ChannelTypeE.Effects);

        foreach (NpcBase spotedBody in Npc.StatusData.SpotedBodyList)
        {
            GameController.Instance.AddInvestigationBody(spotedBody);
        }
        Npc.StatusData.SpotedBodyList.Clear();

        // When a cop is already on the level, the spotted killer becomes the cop's target unless
        // that killer is already the arrest target, and only in that case is the remembered killer
        // cleared.
        if (NpcController.GetCop() != null)
        {
            if (Npc.StatusData.SpotedKiller != GameController.Instance.PoliceArrestNpc)
            {
                NpcController.Instance.ChangeCopCurrTarget(Npc.StatusData.SpotedKiller);
                Npc.StatusData.SpotedKiller = null;
            }
        }
        else
        {
            // With no cop on the level, the killer is handed over, the investigation list is
            // searched again, and a police vehicle carrying one Cop is driven in. It is set to
            // leave once all the NPCs it spawned are null.
            NpcController.Instance.ChangeCopCurrTarget(Npc.StatusData.SpotedKiller);
            GameController.Instance.ReSearchInvestigationList();

            List<NpcAiController.NpcAiTypeE> copTypes = new List<NpcAiController.NpcAiTypeE>();
            copTypes.AddRange(Enumerable.Repeat(NpcAiController.NpcAiTypeE.Cop, 1));

            NpcVehicleBaseAi cop = NpcVehicleController.Instance.DriveInNpcVehicleSub(NpcVehicleBaseAi.VehicleAiSubTypeE.Police, copTypes);
            if (cop != null)
            {
                cop.SetDriveOutCondition(NpcVehicleBaseAi.DriveOutConditionE.OnAllSpawnedNpcNull, 0);
            }

            // An ambulance check is started only when more than 3 NPCs are reported but not
            // covered.
            int cnt = NpcController.GetNpcList().Count(e => NpcStatusDataController.CompareToStatus(e, NpcStatusDataController.StatusE.ReportedButNotCovered));
            if (cnt > 3)
            {
                GameController.Instance.CheckAmbulance();
            }
        }
    }

    /// <summary>
    /// Turns this NPC's clip toward the target with a right-facing base direction. It does nothing
    /// when either NPC or either clip is missing.
    /// </summary>
    public void PointToTarget(NpcBase target)
    {
        if (Npc == null || Npc.GetNpcCompsData().Clip == null || target == null || target.GetNpcCompsData().Clip == null)
        {
            return;
        }

        GOManager.FacingDirection direction = GOManager.FacingDirection.RIGHT;

        Npc.GetNpcCompsData().Clip.transform.rotation = GOManager.FaceObject(new Vector2(Npc.GetNpcCompsData().Clip.transform.position.x, Npc.GetNpcCompsData().Clip.transform.position.y), target.GetNpcCompsData().Clip.transform.position, direction);
    }

    /// <summary>
    /// Marks this NPC's body as covered and turns off its colliders. It uses the CoverWithBag clip
    /// when the animator has one and falls back to Dead. The callback always runs, even when Npc is
    /// null.
    /// </summary>
    public void CoverBody(Action act)
    {
        if (Npc != null)
        {
            Npc.StatusData.IsCovered = true;

            NpcController.SetCollidersActive(Npc, false);

            if (Npc.GetNpcCompsData().AnimatorComp.GetClipByName(NpcBase.AnimationTypeE.CoverWithBag.ToString()) != null)
            {
                Npc.LaunchAnimation(NpcBase.AnimationTypeE.CoverWithBag);
            }
            else
            {
                Npc.LaunchAnimation(NpcBase.AnimationTypeE.Dead);
            }
        }
        if (act != null)
        {
            act();
        }
    }

    /// <summary>
    /// Picks the nearest investigation body that is reported but not covered and removes it from
    /// the shared list, so no other NPC goes for the same body. This NPC then walks to it, or its
    /// path target is cleared when none is left.
    /// </summary>
    public void TargetSelfToNextBody()
    {
        Npc.AddLog("TargetSelfToNextBody: ");
        NpcBase foundBody = null;

        List<NpcBase> orderedBodies = new List<NpcBase>();

        // The list is sorted by 3D distance from this NPC's clip, so the first match in the loop
        // is the closest.
        orderedBodies = new List<NpcBase>(GameController.Instance.GetInvestigationBodyList().OrderBy(e => Vector3.Distance(e.GetNpcCompsData().Clip.transform.position, Npc.GetNpcCompsData().Clip.transform.position)));

        foreach (NpcBase body in orderedBodies)
        {
            if (NpcStatusDataController.CompareToStatus(body, NpcStatusDataController.StatusE.ReportedButNotCovered))
            {
                foundBody = body;
                break;
            }
        }

        if (foundBody != null)
        {
            GameController.Instance.GetInvestigationBodyList().Remove(foundBody);
        }

        Npc.AddLog("foundBody: " + foundBody);

        if (foundBody != null)
        {
            NpcController.SetNpcTarget(Npc, foundBody.GetNpcCompsData().Clip);
        }
        else {
            Npc.SetPathTarget(null);
        }
    }

    public void CalmDownAct()
    {
        Npc.AddLog("CalmDown");
    }

    /// <summary>
    /// Looks for the killer of a body in two passes of an overlap sphere on layer mask 512 around
    /// the body. A visible player is preferred over any other suspect. The result is also stored in
    /// StatusData.SpotedKiller, and null is returned when nothing is found.
    /// </summary>
    public NpcBase SearchKiller(NpcBase body)
    {
        Npc.AddLog("SearchKiller");

        // Accident victims that nobody is carrying have no killer to find.
        if (body.StatusData.KilledWithAccident && body.StatusData.CarryingNpc == null)
            return null;

        Collider[] nearby = Physics.OverlapSphere(body.GetReyCastPosition(), Npc.ParamsData.GetSpotKillerRadius(), 512);

        List<NpcBase> affected = new List<NpcBase>();

        NpcBase foundKiller = null;
        // Non-player NPC colliders are turned off during the first pass so they cannot block the
        // line-of-sight rays to the player.
        for (int i = 0; i < nearby.Length; i++)
        {
            if (this.gameObject.GetInstanceID() != nearby[i].gameObject.GetInstanceID())
            {
                NpcBase nearbyNpc = NpcController.GetNpcFromObject(nearby[i].gameObject);

                if (nearbyNpc != null && !nearbyNpc.StatusData.IsPlayer)
                {
                    affected.Add(nearbyNpc);
                    NpcController.SetCollidersActive(nearbyNpc, false);
                }
            }
        }

        // The ray colour is red only while the player pass runs and is set back to yellow
        // afterwards.
        RaycastHelper.RaycastColor = Color.red;

        for (int i = 0; i < nearby.Length; i++)
        {
            if (this.gameObject.GetInstanceID() != nearby[i].gameObject.GetInstanceID())
            {
                NpcBase nearbyNpc = NpcController.GetNpcFromObject(nearby[i].gameObject);

                // The player counts only if it can be arrested, is not invisible and is hit by a
                // ray from this NPC on mask 6656.
                if (NpcStatusDataController.CompareToStatus(nearbyNpc, NpcStatusDataController.StatusE.CanBeArrested) && RaycastHelper.RaycastPingOneObject(Npc.GetReyCastPosition(), nearbyNpc.GetReyCastPosition(), nearby[i].transform, 6656) && nearbyNpc.StatusData.IsPlayer && !nearbyNpc.StatusData.Invisible)
                {
                    foundKiller = nearbyNpc;
                    Npc.AddLog("SearchKiller just player found");
                    break;
                }
            }
        }

        RaycastHelper.RaycastColor = Color.yellow;

        // Colliders turned off for the first pass are switched back on before the second pass
        // picks its own set.
        foreach (NpcBase affectedNpc in affected)
        {
            NpcController.SetCollidersActive(affectedNpc, true);
        }

        affected.Clear();

        Npc.StatusData.SpotedKiller = foundKiller;


        if (foundKiller != null)
        {
            return foundKiller;
        }

        // Second pass: colliders of NPCs that cannot be arrested are turned off so they do not
        // block rays to possible suspects.
        for (int i = 0; i < nearby.Length; i++)
        {
            if (this.gameObject.GetInstanceID() != nearby[i].gameObject.GetInstanceID())
            {
                NpcBase nearbyNpc = NpcController.GetNpcFromObject(nearby[i].gameObject);

                if (!NpcStatusDataController.CompareToStatus(nearbyNpc, NpcStatusDataController.StatusE.CanBeArrested))
                {
                    affected.Add(nearbyNpc);
                    NpcController.SetCollidersActive(nearbyNpc, false);
                }
            }
        }

        float foundDistance = Mathf.Infinity;

        for (int i = 0; i < nearby.Length; i++)
        {
            if (this.gameObject.GetInstanceID() != nearby[i].gameObject.GetInstanceID())
            {
                NpcBase nearbyNpc = NpcController.GetNpcFromObject(nearby[i].gameObject);
                if (NpcStatusDataController.CompareToStatus(nearbyNpc, NpcStatusDataController.StatusE.CanBeFoundAsKiller) && RaycastHelper.RaycastPingOneObject(Npc.GetReyCastPosition(), nearbyNpc.GetReyCastPosition(), nearby[i].transform, 6656))
                {
                    float bodyDist = Vector2.Distance(body.GetReyCastPosition(), Npc.GetReyCastPosition());
                    float killerDist = Vector2.Distance(body.GetReyCastPosition(), nearbyNpc.GetReyCastPosition());

                    // A suspect has to be within 35 units of the body and visible. bodyDist is the
                    // distance from the body to this NPC and is the same for every candidate, so
                    // after the first match the strict less-than fails and the first qualifying
                    // collider in overlap order is kept.
                    if (bodyDist < foundDistance && killerDist < 35f && !nearbyNpc.StatusData.Invisible)
                    {
                        foundDistance = bodyDist;
                        foundKiller = nearbyNpc;
                        Npc.AddLog("SearchKiller killer near body");
                    }
                }
            }
        }

        foreach (NpcBase affectedNpc in affected)
        {
            NpcController.SetCollidersActive(affectedNpc, true);
        }

        Npc.StatusData.SpotedKiller = foundKiller;


        if (foundKiller != null)
        {
            return foundKiller;
        }

        return null;
    }

    /// <summary>
    /// Returns a spot 20 units left of the given position, or else 20 units right, when a radius-20
    /// overlap on mask 3072 finds nothing there. Otherwise the position is returned unchanged.
    /// Example: (100,50,0) gives (80,50,0) when the left side is clear.
    /// </summary>
    Vector3 TargetOffsetPlacement(Vector3 originalPosition)
    {
        Vector3 leftPosition = new Vector3(originalPosition.x - 20, originalPosition.y, originalPosition.z);
        Vector3 rightPosition = new Vector3(originalPosition.x + 20, originalPosition.y, originalPosition.z);

        if (Physics.OverlapSphere(leftPosition, 20, 3072).Length == 0)
        {
            return leftPosition;
        }
        else if (Physics.OverlapSphere(rightPosition, 20, 3072).Length == 0)
        {
            return rightPosition;
        }

        return originalPosition;
    }

    /// <summary>
    /// Prepares the arrest of GameController's current arrest target. A player with enough bribes
    /// avoids arrest, and the cop drives away. Otherwise this NPC moves next to the target, and the
    /// target is frozen.
    /// </summary>
    public void PrepareForArrestNpcAct()
    {
        Npc.AddLog("PrepareForArrestNpcAct");
        if (GameController.Instance.PoliceArrestNpc == null)
        {
            return;
        }
        // Needs at least the required bribe count and at least one bribe. Example: a count of 3
        // with 2 required leaves 1. A count of 0 never passes, even when 0 are required.
        if (GameController.Instance.PoliceArrestNpc.StatusData.IsPlayer && AppData.bribeCount >= AppData.bribeRequired && AppData.bribeCount > 0)
        {
            AppData.bribeCount -= AppData.bribeRequired;
            GameController.Instance.NullPoliceArrestNpc();
            NpcController.GetCop().GetDialogController().ShowDialogText(Lang.Transl("i will take a bribe"));
            NpcController.GetCop().BaseAiComp.StopAllChains();
            App.Server.ServerRequest.MakeBribe();
            BehaviourController.LoadAndRunTree(NpcController.GetCop().BaseAiComp, BehaviourController.TreeBehE.DriveAwayBeh);
            return;
        }
        // Static targets are approached at their own position. Moving targets get a side offset so
        // the cop does not stand on top of them.
        if (GameController.Instance.PoliceArrestNpc.StatusData.IsStatic)
        {
            NpcController.SetNpcTarget(Npc, GameController.Instance.PoliceArrestNpc.GetNpcCompsData().Clip.transform.position);
        }
        else
        {
            NpcController.SetNpcTarget(Npc, TargetOffsetPlacement(GameController.Instance.PoliceArrestNpc.GetReyCastPosition()));
        }

        // Arresting the player turns every NPC toward the killer and takes away player control. A
        // carried body is dropped, and the player stands up unless stunned.
        if (GameController.Instance.PoliceArrestNpc.StatusData.IsPlayer)
        {
            GameController.Instance.PointEveryoneToKiller();
            NpcController.SpotAllNpc();
            GameController.Instance.PlayerCanControll = false;
            GameController.Instance.PoliceArrestNpc.SetHighLight(false);

            if (!GameController.Instance.PoliceArrestNpc.StatusData.IsStuned)
            {
                GameController.Instance.PoliceArrestNpc.LaunchAnimation(NpcBase.AnimationTypeE.Stand);
            }
            if (GameController.Instance.PoliceArrestNpc.BaseAiComp != null)
            {
                GameController.Instance.PoliceArrestNpc.BaseAiComp.DropCarriedBody();
            }
        }
        else
        {
            // Non-player targets have their tree, chains and timers stopped and then play their
            // default animation.
            if (GameController.Instance.PoliceArrestNpc.BaseAiComp.BehaviourTree != null)
            {
                BehaviourController.StopBehavior(GameController.Instance.PoliceArrestNpc.BaseAiComp.BehaviourTree);
            }
            GameController.Instance.PoliceArrestNpc.BaseAiComp.StopAllChains();
            GameController.Instance.PoliceArrestNpc.BaseAiComp.LaunchDefaultAnimation();
        }
    }

    /// <summary>
    /// NPC-driven pickup. It releases the body's target, turns off its colliders, parents it under
    /// this NPC's face and links carrier and body both ways. A Hellhound carrier does not mark the
    /// body as arrested. A null body only runs the callback.
    /// </summary>
    public void PickBodyAct(Action action, NpcBase body)
    {
        Npc.AddLog("PickBody");

        if (body == null)
        {
            if (action != null)
                action();

            return;
        }

        TargetController.ReleaseTarget(body, body.GetCurrentTarget());
        body.LaunchAnimation(NpcBase.AnimationTypeE.PickingBody);
        NpcController.SetCollidersActive(body, false);
        GOManager.SetParent(Npc.Face.gameObject, body.GetNpcCompsData().Clip.gameObject, true);
        Npc.StatusData.CarriedBody = body;
        if (Npc.StatusData.NpcAiType != NpcAiController.NpcAiTypeE.Hellhound)
        {
            body.StatusData.IsArrested = true;
        }
        body.StatusData.CarryingNpc = Npc;
        body.UpdateZcoords = false;

        // Once the body's pick animation finishes, it is placed 10 units above the carrier, or 4
        // for a Hellhound. A carried player also gets a per-frame restart-input check.
        body.GetNpcCompsData().AnimatorComp.AnimationCompleted = new Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip>((a, b) =>
        {
            int yShift = 10;
            if (Npc.StatusData.NpcAiType == NpcAiController.NpcAiTypeE.Hellhound)
            {
                yShift = 4;
            }
            body.GetNpcCompsData().Clip.transform.localPosition = new Vector3(0, yShift, 0.001f);
            if (body != null && body.StatusData.IsPlayer)
            {
                Assets.Scripts.Core.FrameManager.FrameCreator.AddNormal(GameController.Instance.ReadRawInputToRestart);
            }
        });


        if (action != null)
            action();

        // Runs after the callback, so it clears only the carrier's own completion handler. The
        // handler set on the body animator above stays in place.
        Npc.GetNpcCompsData().AnimatorComp.AnimationCompleted = null;
    }

    /// <summary>
    /// Player-driven pickup. Control is off during the animation. The body starts its picking clip
    /// at the player's animation event, and it is attached only if it is still pickable when the
    /// animation ends. Control comes back either way.
    /// </summary>
    public void PickBodyActByPlayer(NpcBase bodyNpc)
    {
        if (bodyNpc == null)
        {
            return;
        }

        Npc.LaunchAnimation(NpcBase.AnimationTypeE.PickSomebody);
        GameController.Instance.PlayerCanControll = false;

        // An active alternative animation is switched back to Default so the standard picking
        // clips can play on the body.
        if (bodyNpc.GetNpcBaseAlternativeAnimation() != null &&
            bodyNpc.GetNpcBaseAlternativeAnimation().ActiveAlternativeAnimation)
        {
            bodyNpc.GetNpcBaseAlternativeAnimation().SwitchAnimationToType(AlternativeAnimation.AnimationTypeE.Default);
        }

        Npc.GetNpcCompsData().AnimatorComp.AnimationEventTriggered = new Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int>((a, b, c) =>
        {
            bodyNpc.LaunchAnimation(NpcBase.AnimationTypeE.PickingBody);
        });

        Npc.GetNpcCompsData().AnimatorComp.AnimationCompleted = new Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip>((a, b) =>
        {
            if (NpcStatusDataController.CompareToStatus(bodyNpc, NpcStatusDataController.StatusE.CanBePickedByPlayer))
            {
                bodyNpc.ResetSignPosition();
                bodyNpc.ShiftRayCastCenter(Vector3.zero);
                TargetController.ReleaseTarget(bodyNpc, bodyNpc.GetCurrentTarget());

                // Carrying adds the Overweighten effect. The drop and hide methods below remove
                // it, and dead bodies start spilling blood.
                StatusEffectController.AddUnique(Npc, StatusEffectData.EffectTidE.Overweighten);

                Npc.StatusData.CarriedBody = bodyNpc;
                bodyNpc.StatusData.CarryingNpc = Npc;
                bodyNpc.UpdateZcoords = false;
                GOManager.SetParent(Npc.Face.gameObject, bodyNpc.GetNpcCompsData().Clip.gameObject, true);
                bodyNpc.GetNpcCompsData().Clip.transform.localPosition = new Vector3(0, 10, 0.001f);
                Npc.GetNpcCompsData().AnimatorComp.AnimationCompleted = null;

                if (bodyNpc.StatusData.IsDead)
                {
                    bodyNpc.StartBloodSpillCounter();
                }
                UObjectsController.ShowHideBodyTraps(true);
            }

            GameController.Instance.PlayerCanControll = true;
        });

        AudioController.Instance.PlayAudio(AudioController.Instance.S_TAKE_BODY, AudioController.ChannelTypeE.Effects);
        AudioController.Instance.SetSoundProps(AudioController.Instance.S_TAKE_BODY, bodyNpc.GetNpcCompsData().Clip.transform.position, 100f, 50f, bodyNpc.GetNpcCompsData().Clip);
    }

    /// <summary>
    /// Lowers the carried body and hides it at the carrier's animation event, which deactivates its
    /// clip. It also processes the HideBody achievement and gives control back. It does nothing
    /// when nothing is carried.
    /// </summary>
    public void LieDownBodyAndHide(Action act)
    {
        if (Npc.StatusData.CarriedBody != null)
        {
            GameController.Instance.PlayerCanControll = false;
            Npc.LaunchAnimation(NpcBase.AnimationTypeE.PickSomebody);
            StatusEffectController.RemoveInTurn(Npc, StatusEffectData.EffectTidE.Overweighten);
            UObjectsController.ShowHideBodyTraps(false);

            // IsCovered and z-updates are set before the animation, so the body already counts as
            // covered while it is lowered.
            Npc.StatusData.CarriedBody.UpdateZcoords = true;
            Npc.StatusData.CarriedBody.StatusData.IsCovered = true;
            DescendCarriedBodyAnimation();

            Npc.GetNpcCompsData().AnimatorComp.AnimationEventTriggered = new Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int>((a, b, c) =>
            {
                Npc.BaseAiComp.HideCarriedBody();

                AchievementController.Instance.ProcessAchievement(SteamStatsAndAchievements.EClientGameState.HideBody);
                GameController.Instance.PlayerCanControll = true;

                if (act != null)
                    act();
            });
        }
    }

    /// <summary>
    /// Lowers the carried body and drops it in place at the carrier's animation event. Player
    /// control and the Overweighten effect are touched only when the carrier is the player. The
    /// event handler clears itself after running.
    /// </summary>
    public void LieDownBodyAndRestoreSpeed(Action act = null)
    {
        if (Npc.StatusData.CarriedBody != null)
        {
            if (Npc.StatusData.IsPlayer)
            {
                GameController.Instance.PlayerCanControll = false;
                StatusEffectController.RemoveInTurn(Npc, StatusEffectData.EffectTidE.Overweighten);
            }

            Npc.LaunchAnimation(NpcBase.AnimationTypeE.PickSomebody);

            DescendCarriedBodyAnimation();

            Npc.GetNpcCompsData().AnimatorComp.AnimationEventTriggered = new Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int>((a, b, c) =>
            {
                Npc.BaseAiComp.DropCarriedBody();
                if (Npc.StatusData.IsPlayer)
                {
                    GameController.Instance.PlayerCanControll = true;
                }

                if (act != null)
                    act();

                Npc.GetNpcCompsData().AnimatorComp.AnimationEventTriggered = null;
            });

            AudioController.Instance.PlayAudio(AudioController.Instance.S_PUT_BODY, AudioController.ChannelTypeE.Effects);
            AudioController.Instance.SetSoundProps(AudioController.Instance.S_PUT_BODY, Npc.StatusData.CarriedBody.GetNpcCompsData().Clip.transform.position, 100f, 50f, Npc.StatusData.CarriedBody.GetNpcCompsData().Clip);
        }
    }

    /// <summary>
    /// Sets a carried body back on its feet instead of laying it down. Control is off until the
    /// carrier's animation event, and the Overweighten effect is removed.
    /// </summary>
    public void StandDownBodyAndRestoreSpeed(Action act = null)
    {
        // Kept in a local because CarriedBody is cleared at the end, while the sound still needs
        // the body.
        NpcBase carriedBody = Npc.StatusData.CarriedBody;
        if (carriedBody == null)
        {
            return;
        }

        GameController.Instance.PlayerCanControll = false;
        StatusEffectController.RemoveInTurn(Npc, StatusEffectData.EffectTidE.Overweighten);

        Npc.LaunchAnimation(NpcBase.AnimationTypeE.PickSomebody);
        carriedBody.LaunchAnimation(NpcBase.AnimationTypeE.Stand);

        // Unlinks and reparents the body now, not in the event. CarriedBody still holds it until
        // the last line, which the sound call just before relies on.
        Npc.BaseAiComp.StandBodyOnGround();

        Npc.GetNpcCompsData().AnimatorComp.AnimationEventTriggered = new Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int>((a, b, c) =>
        {
            GameController.Instance.PlayerCanControll = true;
            if (act != null)
                act();
        });

        AudioController.Instance.PlayAudio(AudioController.Instance.S_PUT_BODY, AudioController.ChannelTypeE.Effects);
        AudioController.Instance.SetSoundProps(AudioController.Instance.S_PUT_BODY, carriedBody.GetNpcCompsData().Clip.transform.position, 100f, 50f, Npc.StatusData.CarriedBody.GetNpcCompsData().Clip);

        Npc.StatusData.CarriedBody = null;
    }

    /// <summary>
    /// Stops the blood counter, puts the body down at the carrier's position, turns its z-updates
    /// back on and clears the carrier's reference.
    /// </summary>
    public void DropCarriedBody()
    {
        if (Npc.StatusData.CarriedBody != null)
        {
            Npc.StatusData.CarriedBody.StopBloodSpillCounter();

            PutBodyOnGround();

            Npc.StatusData.CarriedBody.UpdateZcoords = true;

            Npc.StatusData.CarriedBody = null;
        }
    }

    /// <summary>
    /// Puts the body down like DropCarriedBody, then turns off its colliders and deactivates its
    /// clip so it disappears from the scene.
    /// </summary>
    public void HideCarriedBody()
    {
        if (Npc.StatusData.CarriedBody != null)
        {
            Npc.AddLog("DropBody:" + Npc.StatusData.CarriedBody.GetNpcCompsData().Clip.name);

            PutBodyOnGround();


            NpcController.SetCollidersActive(Npc.StatusData.CarriedBody, false);
            Npc.StatusData.CarriedBody.GetNpcCompsData().Clip.SetActive(false);

            Npc.StatusData.CarriedBody = null;
        }
    }

    /// <summary>
    /// Clears the body's link to its carrier and plays LowerBody. It moves the body back under the
    /// shared NPC container without keeping its world position, and then places it at the carrier's
    /// ray-cast point.
    /// </summary>
    void PutBodyOnGround()
    {
        if (Npc.StatusData.CarriedBody != null)
        {
            Npc.StatusData.CarriedBody.StatusData.CarryingNpc = null;

            Npc.StatusData.CarriedBody.GetNpcCompsData().Clip.transform.localPosition = new Vector3(0, 2, Npc.StatusData.CarriedBody.GetNpcCompsData().Clip.transform.localPosition.z);
            Npc.StatusData.CarriedBody.LaunchAnimation(NpcBase.AnimationTypeE.LowerBody);

            Npc.UpdateSpecEffect();

            GOManager.SetParent(GameController.Instance.NpcContainer, Npc.StatusData.CarriedBody.GetNpcCompsData().Clip, false);
            Npc.StatusData.CarriedBody.GetNpcCompsData().Clip.transform.position = Npc.GetReyCastPosition();

            Debug.Log("Pos: " + Npc.StatusData.CarriedBody.GetNpcCompsData().Clip.transform.position);
        }
    }

    /// <summary>
    /// Like PutBodyOnGround but plays Stand and keeps whatever world position reparenting gives. It
    /// does not clear the carrier's CarriedBody.
    /// </summary>
    void StandBodyOnGround()
    {
        if (Npc.StatusData.CarriedBody != null)
        {
            Npc.StatusData.CarriedBody.StatusData.CarryingNpc = null;

            Npc.StatusData.CarriedBody.GetNpcCompsData().Clip.transform.localPosition = new Vector3(0, 2, Npc.StatusData.CarriedBody.GetNpcCompsData().Clip.transform.localPosition.z);
            Npc.StatusData.CarriedBody.LaunchAnimation(NpcBase.AnimationTypeE.Stand);

            GOManager.SetParent(GameController.Instance.NpcContainer, Npc.StatusData.CarriedBody.GetNpcCompsData().Clip, false);
        }
    }

    public void PlayArrestTargetAnimationAct()
    {
        if (GameController.Instance.PoliceArrestNpc != null)
        {
            GameController.Instance.PoliceArrestNpc.LaunchAnimation(NpcBase.AnimationTypeE.PickedLoop);
        }
    }

    public void DriveAwayInCarAct()
    {
        NpcController.DestructNpc(Npc);
    }

    /// <summary>
    /// Cop's arrest strike. With no target the callback runs at once. A stunned target is arrested
    /// without the animation. Otherwise the target falls at the Arrest animation event and the
    /// callback runs when the animation ends.
    /// </summary>
    public void ArrestAttack(Action action)
    {
        PointToTarget(GameController.Instance.PoliceArrestNpc);

        if (GameController.Instance.PoliceArrestNpc == null)
        {
            action();
            return;
        }

        if (GameController.Instance.PoliceArrestNpc.StatusData.IsStuned)
        {
            ArrestNpcProcess(GameController.Instance.PoliceArrestNpc);
            action();
            return;
        }

        Npc.LaunchAnimation(NpcBase.AnimationTypeE.Arrest);

        Npc.GetNpcCompsData().AnimatorComp.AnimationEventTriggered = new Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int>((a, b, c) =>
        {
            // Uses the Dying clip when the target's animator has one and falls back to Dead.
            if (GameController.Instance.PoliceArrestNpc.GetNpcCompsData().AnimatorComp.GetClipByName(NpcBase.AnimationTypeE.Dying.ToString()) != null)
            {
                GameController.Instance.PoliceArrestNpc.LaunchAnimation(NpcBase.AnimationTypeE.Dying);
            }
            else
            {
                GameController.Instance.PoliceArrestNpc.LaunchAnimation(NpcBase.AnimationTypeE.Dead);
            }

            if (GameController.Instance.PoliceArrestNpc.StatusData.IsPlayer)
            {
                GameController.Instance.ActivateRedFlash();
                GameController.Instance.PoliceArrestNpc.HideNpcSpot();
            }
            AudioController.Instance.PlayAudio(AudioController.Instance.S_NPCHIT, AudioController.ChannelTypeE.Effects);
            ArrestNpcProcess(GameController.Instance.PoliceArrestNpc);
        });


        Npc.GetNpcCompsData().AnimatorComp.AnimationCompleted = new Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip>((a, b) =>
        {
            action();
        });
    }

    /// <summary>
    /// Marks the NPC arrested and no longer alerted or calling, and clears its animator callbacks.
    /// It lowers the NPC counter by one only once, because the affected-on-counter flag is reset
    /// afterwards.
    /// </summary>
    void ArrestNpcProcess(NpcBase npc)
    {
        if (npc == null)
        {
            return;
        }

        npc.StatusData.IsHandcuffs = false;
        npc.StatusData.IsAlerted = false;
        npc.StatusData.IsArrested = true;
        npc.StatusData.IsCallingCops = false;

        npc.GetNpcCompsData().AnimatorComp.AnimationEventTriggered = null;
        npc.GetNpcCompsData().AnimatorComp.AnimationCompleted = null;


        if (npc.ParamsData.GetAffectedOnCounter())
        {
            NpcController.ChangeNpcCounter(-1);
            npc.ParamsData.SetAffectedOnCounter(false);
        }
    }

    public void PlayWinGameBeh()
    {
        BehaviourController.LoadAndRunTree(this, BehaviourController.TreeBehE.PlayerWinDanceBeh);
    }

    /// <summary>
    /// Stops everything, turns toward the NPC, plays PointFinger and checks after 5 to 9 timer
    /// units whether pointing can stop.
    /// </summary>
    public void StartPointingTask(NpcBase npc)
    {
        Npc.AddLog("StartPointingTask");

        StopAllChains();
        PointToTarget(npc);
        BehaviourController.StopBehavior(Npc.BaseAiComp.BehaviourTree);
        Npc.LaunchAnimation(NpcBase.AnimationTypeE.PointFinger);
        Npc.AddTimer(UnityEngine.Random.Range(5, 10), new Action(CheckIfStopPointing), false);
    }

    /// <summary>
    /// Stuns a stunnable NPC that is not already stunned and lowers its suspicion by 10. It drops
    /// any carried body, stops chains and the tree, and records the stun time. For the player it
    /// also flashes red and hides body traps.
    /// </summary>
    public void StoonNpc(int time)
    {
        if (!Npc.StatusData.IsStunable || Npc.StatusData.IsStuned)
        {
            return;
        }

        NpcController.ChangeSuspicionVal(Npc, -10);

        StopAllChains();
        Npc.StunNpc();
        DropCarriedBody();
        Npc.LaunchAnimation(NpcBase.AnimationTypeE.Dying);

        if (Npc.StatusData.IsPlayer)
        {
            GameController.Instance.ActivateRedFlash();
            UObjectsController.ShowHideBodyTraps(false);
        }

        BehaviourController.StopBehavior(Npc.BaseAiComp.BehaviourTree);

        Npc.StatusData.StunTimer = time;

        StatusEffectController.AddUnique(Npc, StatusEffectData.EffectTidE.Stun);
    }

    /// <summary>
    /// Static NPCs and the player keep their current animation. Others fall back to Dance.
    /// </summary>
    public void LaunchDefaultAnimation()
    {
        if (!Npc.StatusData.IsStatic && !Npc.StatusData.IsPlayer)
        {
            Npc.LaunchAnimation(NpcBase.AnimationTypeE.Dance);
        }
    }

    /// <summary>
    /// Cancels every pending chain: tasks, animator event and completion callbacks, timers and, by
    /// default, the current target. It also sets path speed to 0 so the NPC stops in place.
    /// </summary>
    public void StopAllChains(bool releaseTarget = true)
    {
        Npc.AddLog("StopAllChains");
        TaskManager.Clean();
        Npc.GetNpcCompsData().AnimatorComp.AnimationEventTriggered = null;
        Npc.GetNpcCompsData().AnimatorComp.AnimationCompleted = null;
        Npc.DeleteTimers();

        if (releaseTarget)
        {
            TargetController.ReleaseTarget(Npc, Npc.GetCurrentTarget());
        }

        Npc.GetNpcCompsData().AiPathScript.Speed = 0;
    }

    /// <summary>
    /// Like StopAllChains, but it always releases the target and sends the NPC to a random target
    /// instead of stopping its movement.
    /// </summary>
    public void ComeOut()
    {
        Npc.AddLog("ComeOut");
        TaskManager.Clean();
        Npc.GetNpcCompsData().AnimatorComp.AnimationEventTriggered = null;
        Npc.GetNpcCompsData().AnimatorComp.AnimationCompleted = null;
        Npc.DeleteTimers();
        TargetController.ReleaseTarget(Npc, Npc.GetCurrentTarget());
        NpcController.SetNpcRandomTarget(Npc);
    }

    /// <summary>
    /// Tear-down: stops the tree, drops the spotted-body list and then cleans and destroys the task
    /// manager. The references are nulled last, so no method that uses Npc will work afterwards.
    /// </summary>
    public virtual void Destruct()
    {
        if (BehaviourTree != null)
        {
            BehaviourController.StopBehavior(BehaviourTree);
        }

        if (Npc != null && Npc.StatusData != null && Npc.StatusData.SpotedBodyList != null)
        {
            Npc.StatusData.SpotedBodyList = null;
        }

        if (TaskManager != null)
        {
            TaskManager.Clean();
            TaskManager.Destruct();
        }

        TaskManager = null;
        MessageAnim = null;
        Npc = null;
    }

    public void AddSpotedBody(NpcBase body)
    {
        Npc.StatusData.SpotedBodyList.Add(body);
    }

    /// <summary>
    /// Nudges a body by a small random offset in a 0.5-second ease-in tween. Integer
    /// Random.Range(-5,5) gives -5 to 4 on each axis. Static bodies and accident victims stay put.
    /// </summary>
    public void MoveBody()
    {
        if (Npc.StatusData.IsStatic || Npc.StatusData.KilledWithAccident)
        {
            return;
        }

        int distance = 5;
        Vector3 shift = new Vector3(UnityEngine.Random.Range(-distance, distance), UnityEngine.Random.Range(-distance, distance), 0);
        Vector3 Target = Npc.GetNpcCompsData().Clip.transform.position + shift;

        HOTween.To(Npc.GetNpcCompsData().Clip.transform, 0.5f, new TweenParms().Prop("position", Target).Ease(EaseType.EaseInExpo));
    }

    public void DescendCarriedBodyAnimation()
    {
        if (Npc.StatusData.CarriedBody != null)
        {
            Npc.StatusData.CarriedBody.LaunchAnimation(NpcBase.AnimationTypeE.LowerBody);
        }
    }

    /// <summary>
    /// Walks the NPC 10 units horizontally, or -10 when it is flipped, over 0.6 seconds, then calls
    /// act with this AI. Static NPCs and accident victims return without calling act.
    /// </summary>
    public void ShiftFinalPosition(Action<NpcBaseAi> act)
    {
        if (Npc.StatusData.IsStatic || Npc.StatusData.KilledWithAccident)
        {
            return;
        }

        Npc.LaunchAnimation(NpcBase.AnimationTypeE.Walk);
        float distance = 10;
        if (Npc.StatusData.IsFlipped)
        {
            distance = -10;
        }
        Vector3 shift = new Vector3(distance, 0);
        Vector3 Target = Npc.GetNpcCompsData().Clip.transform.position + shift;

        HOTween.To(Npc.GetNpcCompsData().Clip.transform, 0.6f, new TweenParms().Prop("position", Target).Ease(EaseType.Linear).OnComplete(() =>
        {
            if (act != null)
            {
                act(this);
            }
        }));
    }

    public void ChangeCopCurrTargetToSelf()
    {
        NpcController.Instance.ChangeCopCurrTarget(Npc);
    }

    /// <summary>
    /// Squeeze move with player control off. At the animation event the clip jumps to the given
    /// position and triggerAction runs. When the animation ends, act runs and control comes back.
    /// </summary>
    public void SqueezeToPoint(Vector2 position, Action act, Action triggerAction = null)
    {
        GameController.Instance.PlayerCanControll = false;

        Npc.LaunchAnimation(NpcBase.AnimationTypeE.Squeeze);
        Npc.GetNpcCompsData().AnimatorComp.AnimationEventTriggered = new Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int>((a, b, c) =>
        {
            Npc.GetNpcCompsData().Clip.transform.position = position;

            if (triggerAction != null)
            {
                triggerAction();
            }
        });

        Npc.GetNpcCompsData().AnimatorComp.AnimationCompleted = new Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip>((a, b) =>
        {
            if (act != null)
            {
                act();
            }
            GameController.Instance.PlayerCanControll = true;
        });
    }

    /// <summary>
    /// Static NPCs are hidden at once. Others play Dying and are hidden when it ends.
    /// </summary>
    public void FallAndHideBody()
    {
        if (Npc.StatusData.IsStatic)
        {
            HideBody();
        }
        else
        {
            Npc.LaunchAnimation(NpcBase.AnimationTypeE.Dying);

            Npc.GetNpcCompsData().AnimatorComp.AnimationCompleted = new Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip>((a, b) =>
            {
                HideBody();
            });
        }
    }

    /// <summary>
    /// Turns off this NPC's colliders and deactivates its face object. Any body it carries is
    /// marked covered.
    /// </summary>
    public void HideBody()
    {
        NpcController.SetCollidersActive(Npc, false);
        if (Npc.StatusData.CarriedBody != null)
        {
            Npc.StatusData.CarriedBody.StatusData.IsCovered = true;
        }
        Npc.Face.gameObject.SetActive(false);
    }
    /// <summary>
    /// Creates an item spawner holding a Baton at this NPC's position and stores it as
    /// GameController's invisible item spawner, replacing any earlier reference.
    /// </summary>
    public void GenerateTrap()
    {
        GameController.Instance.invisibleItemSpawner = UObjectsController.CreateUObj(Npc.GetNpcCompsData().Clip.transform.position, "ItemSpawner", UObjectBase.ObjectAiTypeE.ItemSpawner, ItemTemplate.ItemTidE.no, ItemTemplate.ItemTidE.Baton, false, 0f, null, "InvisibleItemSpawner");
    }

    /// <summary>
    /// Same as GenerateTrap but with the given item and the name "InvisibleItemSpawner".
    /// </summary>
    public void GenerateInvisibleItemSpawner(ItemTemplate.ItemTidE tid)
    {
        GameController.Instance.invisibleItemSpawner = UObjectsController.CreateUObj(Npc.GetNpcCompsData().Clip.transform.position, "InvisibleItemSpawner", UObjectBase.ObjectAiTypeE.ItemSpawner, ItemTemplate.ItemTidE.no, tid, false, 0f, null, "InvisibleItemSpawner");
    }

    /// <summary>
    /// Destroys the stored invisible spawner if one exists.
    /// </summary>
    public void RemoveInvisibleItemSpawner()
    {
        if (GameController.Instance.invisibleItemSpawner != null)
        {
            UObjectsController.DestructUObject(GameController.Instance.invisibleItemSpawner);
        }
    }

    /// <summary>
    /// Creates an item spawner for the item at this NPC's position without storing a reference, so
    /// nothing here removes it later.
    /// </summary>
    public void DropItemSpawner(ItemTemplate.ItemTidE tid)
    {
        UObjectsController.CreateUObj(Npc.GetNpcCompsData().Clip.transform.position, "ItemSpawner" + tid, UObjectBase.ObjectAiTypeE.ItemSpawner, ItemTemplate.ItemTidE.no, tid, false, 0f, null, "DropItemSpawner");
    }

    /// <summary>
    /// An NPC counts as a merchant only while its tree runs the external behavior asset named
    /// "ItemMerchantStart".
    /// </summary>
    public bool IsMerchant()
    {
        if (BehaviourTree != null && BehaviourTree.ExternalBehavior != null && BehaviourTree.ExternalBehavior.name == "ItemMerchantStart")
        {
            return true;
        }
        return false;
    }
    #endregion
}
