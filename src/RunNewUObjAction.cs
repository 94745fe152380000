/*
 * Conditional behavior tree task that works on the list of teleports waiting to be locked, which
 * it gets from UObjectsController. It can send an NPC toward the first one, lock and remove the
 * first one, or test whether none remain. OnAwake loads the NPC list from the owner's shared
 * variable, OnStart runs the chosen action once per NPC, and OnUpdate maps the two flags to
 * Success, Failure or Running.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Runtime.Variables;
using BehaviorDesigner.Runtime.Tasks;
using Assets.Scripts.Controllers.UObjects;
using Assets.Scripts.Npc;
using Assets.Scripts.SceneObjects;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;
using Assets.Scripts.Core;

[TaskCategory("UObject")]
public class RunNewUObjAction : Conditional
{
    public enum ActionUobjE
    {
        /// <summary>
        /// Values start at 1, so a stored 0 matches no branch and ProcessNpc changes no flag.
        /// </summary>
        SetClosableTeleportAsTarget = 1,
        LockFirstClosableTelport = 2,
        IsClosableTeleportCntZero = 3,
    };

    public ActionUobjE act = ActionUobjE.LockFirstClosableTelport;

    //Properties
    public string NpcCacheVar = "NpcBaseScript";

    private bool _actIsCompleted;
    private bool _actIsCompletedFailed;
    private SharedNpcBaseAi _sharedAiComp;

    private NpcBaseAi _sourceNpcComp;

    private List<NpcBaseAi> _aiCompList = new List<NpcBaseAi>();

    //Inited
    public override void OnAwake()
    {
        _sourceNpcComp = gameObject.GetComponent<NpcBaseAi>();
        _sharedAiComp = (SharedNpcBaseAi) Owner.GetVariable(NpcCacheVar);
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

    private void ProcessNpc(NpcBaseAi npcAi)
    {
        Debug.Log("UObjectsController.GetTeleportsToLockList().Count=" + UObjectsController.GetTeleportsToLockList().Count);
        if (act == ActionUobjE.SetClosableTeleportAsTarget)
        {
            // FirstOrDefault yields null on an empty list; in that case no target is set, but the
            // action still counts as done.
            var targetItem = UObjectsController.GetTeleportsToLockList().FirstOrDefault();

            if (targetItem != null)
            {
                npcAi.Npc.SetDynamicTarget(targetItem.Clip);
            }
            _actIsCompleted = true;
        }
        //------------------------------------------
        else if (act == ActionUobjE.LockFirstClosableTelport)
        {
            if (UObjectsController.GetTeleportsToLockList().Count > 0)
            {
                // Locking comes before RemoveAt because index 0 must still refer to the teleport
                // being locked.
                UObjectsController.GetTeleportsToLockList()[0].SetLocked(true);
                UObjectsController.GetTeleportsToLockList().RemoveAt(0);
            }
            _actIsCompleted = true;
        }
        //------------------------------------------
        else if (act == ActionUobjE.IsClosableTeleportCntZero)
        {
            // Works as a test: an empty list gives Success, and any remaining teleport gives
            // Failure.
            if (UObjectsController.GetTeleportsToLockList().Count <= 0)
            {
                _actIsCompleted = true;
            }
            else
            {
                _actIsCompletedFailed = true;
            }
        }
    }

    //Inited
    public override void OnStart()
    {
        _actIsCompleted = false;
        // Unlike RunNewAiAction, an empty or missing NPC list gives Failure here, because no
        // action could run.
        if (_aiCompList == null || _aiCompList.Count == 0)
        {
            _actIsCompletedFailed = true;
            return;
        }
        ProcessList(_aiCompList);
    }

    //Update
    public override TaskStatus OnUpdate()
    {
        // Success is checked first, so it wins when both flags are set.
        if (_actIsCompleted)
            return TaskStatus.Success;
        if (_actIsCompletedFailed)
            return TaskStatus.Failure;
        return TaskStatus.Running;
    }
}
