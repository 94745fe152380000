/*
 * Conditional behavior tree task that runs one NPC action, chosen by act, on every NPC in the list
 * stored in the owner's shared variable, and reports Success once a completion flag is set.
 * OnAwake finds the caster's own NpcBaseAi and the target list, OnStart clears the flag and runs
 * ProcessNpc for each target, and OnUpdate returns Running until the flag is true. Instant actions
 * set the flag directly, while animated ones pass a callback that sets it later, so the task waits
 * for them. All targets share one flag, so with several targets the task succeeds as soon as any
 * one of them completes.
 */
using Assets.Runtime.Variables;
using BehaviorDesigner.Runtime.Tasks;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Npc;
using UnityEngine;
using AlienFXLightsController = Assets.Scripts.Controllers.Engine.AlienFXLightsController;
using System.Collections.Generic;
using Assets.Scripts.CustomBehaviour;
using Assets.Scripts.Core.Localization;

[TaskCategory("NpcAi")]
public class RunNewAiAction : Conditional
{
    /// <summary>
    /// Members take implicit values 0, 1, 2 and so on in declaration order, so inserting one in the
    /// middle shifts the number of every member after it.
    /// </summary>
    public enum ActionE
    {
        CallCops,
        CalmDown,
        CoverBody,
        GoToCurrNode,
        SearchNearbyBodies,
        LaunchIteratedBodySearch,
        ArrestAttack,
        PrepareForArrest,
        PickBody,
        PlayPickedBodyAnimation,
        DriveAwayCop,
        LaunchWinGameStar,
        FlipBody,
        DropCarriedBody,
        ChangeCopTargetToPlayer,
        StunNpc,
        TargetSelfToNextBody,
        GenerateInvisibleItemSpawner,
        RemoveInvisibleItemSpawner,
        HideNpc,
        GenerateTrap,
        LaunchIteratedSuspSearch,
        KillNpc,
        TeleportNpc,
        UpdateSpecEffect,
        FlipBodyRight,
        FlipBodyLeft,
        StopNpcLogic,
        DriveAwayNpc,
        DestructNpc,
        StopNpcChains,
        ChangeCoptargetToCache,
        PointToKiller,
        AddEscapePoints,
        HideWinStar,
        OpenPortal,
        LayDownBody,
        KillNpcWithSplash,
        ShowFace,
        HideFace,
        ShowDogFlare,
    };

    public ActionE act;

    //Properties
    public string NpcCacheVar = "NpcBaseScript";

    /// <summary>
    /// Set either by the synchronous branches or by the completion callbacks handed to NPC methods;
    /// OnUpdate turns it into Success.
    /// </summary>
    private bool _actIsCompleted;
    private SharedNpcBaseAi _sharedAiComp;

    /// <summary>
    /// The NpcBaseAi on the tree's own GameObject, which acts as the actor for PickBody and
    /// LayDownBody while the list entries are the targets; it may be null.
    /// </summary>
    private NpcBaseAi _sourceNpcComp;

    /// <summary>
    /// Starts empty, so a missing shared variable leaves an empty list, which OnStart treats as
    /// immediate success.
    /// </summary>
    private List<NpcBaseAi> _aiCompList = new List<NpcBaseAi>();
    //Inited
    public override void OnAwake()
    {
        _sourceNpcComp = gameObject.GetComponent<NpcBaseAi>();
        _sharedAiComp = (SharedNpcBaseAi)Owner.GetVariable(NpcCacheVar);
        if (_sharedAiComp != null)
        {
            _aiCompList = _sharedAiComp.Value;
        }
    }

    private void ProcessList(List<NpcBaseAi> aiCompList)
    {
        foreach (var aiComp in aiCompList)
        {
            ProcessNpc(aiComp);
        }
    }

    /// <summary>
    /// Dispatches on act through an if-else chain; one branch runs per call, and it acts on npcAi
    /// unless it uses the caster or a global controller instead.
    /// </summary>
    private void ProcessNpc(NpcBaseAi npcAi)
    {
        if (act == ActionE.CallCops)
        {
            npcAi.CallCopAct();
            _actIsCompleted = true;
        }
        //------------------------------------------
        else if (act == ActionE.CalmDown)
        {
            npcAi.CalmDownAct();
            _actIsCompleted = true;
        }
//------------------------------------------
        else if (act == ActionE.CoverBody)
        {
            // Completion waits until CoverBody invokes the callback, so the task keeps returning
            // Running until then.
            npcAi.CoverBody(() => { _actIsCompleted = true; });
        }
            //------------------------------------------
        else if (act == ActionE.GoToCurrNode)
        {
            // The NPC moves toward its current dynamic target, and the flag is set only when the
            // movement callback fires.
            npcAi.Npc.GoToDynamicTarget(() => { _actIsCompleted = true; }, false);
        }
            //------------------------------------------
        else if (act == ActionE.SearchNearbyBodies)
        {
            npcAi.SearchBody();
            _actIsCompleted = true;
        }
            //------------------------------------------
        else if (act == ActionE.LaunchIteratedBodySearch)
        {
            // This branch only enables a status flag and does not run a search itself, so the task
            // completes at once.
            npcAi.Npc.StatusData.CanSearchBodies = true;
            _actIsCompleted = true;
        }
            //------------------------------------------
        else if (act == ActionE.TargetSelfToNextBody)
        {
            npcAi.TargetSelfToNextBody();
            _actIsCompleted = true;
        }
            //------------------------------------------
        else if (act == ActionE.PrepareForArrest)
        {
            npcAi.PrepareForArrestNpcAct();
            _actIsCompleted = true;
        }
            //------------------------------------------
        else if (act == ActionE.LaunchWinGameStar)
        {
            // Plays the win light effect and shows this target's win star; HideWinStar below only
            // hides the star and leaves the lights alone.
            AlienFXLightsController.Instance.PlayWinLight();
            npcAi.Npc.ActivateWinStar(true);
            _actIsCompleted = true;
        }
        else if (act == ActionE.HideWinStar)
        {
            npcAi.Npc.ActivateWinStar(false);
            _actIsCompleted = true;
        }
            //------------------------------------------
        else if (act == ActionE.ArrestAttack)
        {
            npcAi.ArrestAttack(() => { _actIsCompleted = true; });
        }
        //------------------------------------------
        else if (act == ActionE.ChangeCoptargetToCache)
        {
            npcAi.ChangeCopCurrTargetToSelf();
            _actIsCompleted = true;
        }
        else if (act == ActionE.ChangeCopTargetToPlayer)
        {
            // Ignores npcAi and retargets the cop through the controller singleton, so with
            // several targets the same call repeats once per entry.
            NpcController.Instance.ChangeCopCurrTarget(NpcController.GetPlayer());
            _actIsCompleted = true;
        }
            //------------------------------------------
        else if (act == ActionE.PickBody)
        {
            // The caster picks up npcAi.Npc. A missing caster, or a caster that is also the
            // target, completes at once with a log message so the task does not wait on a callback
            // that is never passed.
            if (_sourceNpcComp == null) // Check null
            {
                _actIsCompleted = true;
                Debug.Log("Warning: Can't find caster npc component");
            }
            else if (_sourceNpcComp == npcAi)
            {
                _actIsCompleted = true;
                Debug.Log("Warning: Can't preform PickBody to self");
            }
            else
            {
                _sourceNpcComp.PickBodyAct(() => { _actIsCompleted = true; }, npcAi.Npc);
            }
            
        }
            //------------------------------------------
        else if (act == ActionE.LayDownBody)
        {
            // Uses the same guards as PickBody. Past them, the caster lays down what it carries,
            // and the target is used only for the self check.
            if (_sourceNpcComp == null) // Check null
            {
                _actIsCompleted = true;
                Debug.Log("Warning: Can't find caster npc component");
            }
            else if (_sourceNpcComp == npcAi)
            {
                _actIsCompleted = true;
                Debug.Log("Warning: Can't preform PickBody to self");
            }
            else
            {
                _sourceNpcComp.LieDownBodyAndRestoreSpeed(() => { _actIsCompleted = true; });
            }
            
        }
            //------------------------------------------
        else if (act == ActionE.PlayPickedBodyAnimation)
        {
            npcAi.PlayArrestTargetAnimationAct();
            _actIsCompleted = true;
        }
            //------------------------------------------
        else if (act == ActionE.DriveAwayCop)
        {
            npcAi.DriveAwayInCarAct();
            _actIsCompleted = true;
        }
            //------------------------------------------
        else if (act == ActionE.DriveAwayNpc)
        {
            _actIsCompleted = true;
        }
            //------------------------------------------
        else if (act == ActionE.DropCarriedBody)
        {
            npcAi.DropCarriedBody();
            _actIsCompleted = true;
        }
            //------------------------------------------
        else if (act == ActionE.StunNpc)
        {
            npcAi.StoonNpc(200);
            _actIsCompleted = true;
        }
            //------------------------------------------
        else if (act == ActionE.FlipBody)
        {
            // Rotate adds 180 degrees to the current z angle, so running this twice restores the
            // first orientation. FlipBodyRight and FlipBodyLeft instead set an absolute angle of 0
            // or 180.
            npcAi.Npc.GetNpcCompsData().Clip.transform.Rotate(0, 0, 180);
            _actIsCompleted = true;
        }
        //------------------------------------------
        else if (act == ActionE.FlipBodyRight)
        {
            npcAi.Npc.GetNpcCompsData().Clip.transform.localEulerAngles = new Vector3(0, 0, 0);
            _actIsCompleted = true;
        }
        else if (act == ActionE.FlipBodyLeft)
        {
            npcAi.Npc.GetNpcCompsData().Clip.transform.localEulerAngles = new Vector3(0, 0, 180);
            _actIsCompleted = true;
        }
        //------------------------------------------
        else if (act == ActionE.GenerateInvisibleItemSpawner || act == ActionE.OpenPortal)
        {
            _actIsCompleted = true;
        }
        else if (act == ActionE.RemoveInvisibleItemSpawner)
        {
            npcAi.RemoveInvisibleItemSpawner();
            _actIsCompleted = true;
        }
            //------------------------------------------
        else if (act == ActionE.HideNpc)
        {
            NpcController.SetCollidersActive(npcAi.Npc, false);
            npcAi.Npc.GetNpcCompsData().Clip.SetActive(false);
            _actIsCompleted = true;
        }
            //------------------------------------------
        else if (act == ActionE.GenerateTrap)
        {
            npcAi.GenerateTrap();
            _actIsCompleted = true;
        }
            //------------------------------------------
        else if (act == ActionE.KillNpc)
        {
            npcAi.Npc.Kill();
            // The accident flag is set after Kill returns, so code run inside Kill still sees its
            // earlier value.
            npcAi.Npc.StatusData.KilledWithAccident = true;
            _actIsCompleted = true;
        }
        else if (act == ActionE.PointToKiller)
        {
            // Logs the arrest target held by GameController, then points this NPC at it; joining
            // with the empty string turns the value into text for the log.
            npcAi.Npc.AddLog("" + GameController.Instance.PoliceArrestNpc);
            npcAi.PointToTarget(GameController.Instance.PoliceArrestNpc);
            _actIsCompleted = true;
        }
            //------------------------------------------
        else if (act == ActionE.TeleportNpc)
        {
            NpcController.TeleportNpc(npcAi);
            _actIsCompleted = true;
        }
            //------------------------------------------
        else if (act == ActionE.UpdateSpecEffect)
        {
            npcAi.Npc.UpdateSpecEffect();
            _actIsCompleted = true;
        }
            //------------------------------------------
        else if (act == ActionE.StopNpcLogic)
        {
            npcAi.Npc.AddLog("ActionE.StopNpcLogic");
            // Stops the NPC's chains and then its behavior tree; StopNpcChains below does only the
            // first step and leaves the tree running.
            npcAi.StopAllChains(true);
            BehaviourController.StopBehavior(npcAi.BehaviourTree);
            _actIsCompleted = true;

        }
            //------------------------------------------
        else if (act == ActionE.DestructNpc)
        {
            NpcController.DestructNpc(npcAi.Npc);
            _actIsCompleted = true;
        }
            //------------------------------------------
        else if (act == ActionE.StopNpcChains)
        {
            npcAi.Npc.AddLog("ActionE.StopNpcLogic");
            npcAi.StopAllChains(true);
            _actIsCompleted = true;
        }
        else if (act == ActionE.AddEscapePoints)
        {
            // Adds a fixed escape score with a translated label. It does not depend on npcAi, so
            // the score is added once per list entry.
            GameController.Instance.AddScoreEscape(100, Lang.Transl("obstruction of justice"));
            _actIsCompleted = true;
        }
            else if (act == ActionE.KillNpcWithSplash)
            {
                // Adds score, kills the NPC through the controller rather than through Npc.Kill,
                // and then replaces the body with a road blood trace.
                GameController.Instance.AddScore(50, "Grrrr");
                NpcController.KillNpc(npcAi.Npc);
                npcAi.Npc.ShowHorizontalRoadBloodTraceAndHideBody();
                _actIsCompleted = true;
            }
        else if (act == ActionE.ShowDogFlare)
        {
            npcAi.Npc.ShowDogFlare();
            _actIsCompleted = true;

        }
        else if (act == ActionE.ShowFace)
        {
            // Only the face Renderer is switched, so the face object and its other components stay
            // as they are.
            npcAi.Npc.Face.GetComponent<Renderer>().enabled = true;
            _actIsCompleted = true;
        }
        else if (act == ActionE.HideFace)
        {
            npcAi.Npc.Face.GetComponent<Renderer>().enabled = false;
            _actIsCompleted = true;
        }
    }

    //Inited
    public override void OnStart()
    {
        // Cleared on each start; otherwise a flag left true by the previous run would make
        // OnUpdate succeed at once.
        _actIsCompleted = false;
        // With no targets there is nothing to wait for, so the task succeeds on its first update.
        if (_aiCompList == null || _aiCompList.Count == 0)
            _actIsCompleted = true;
        else
            ProcessList(_aiCompList);
    }

    //Update
    public override TaskStatus OnUpdate()
    {
        // This method never returns Failure: the task either succeeds or keeps running.
        if (_actIsCompleted)
            return TaskStatus.Success;
        return TaskStatus.Running;
    }
}
