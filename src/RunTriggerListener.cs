/*
 * Conditional task that creates, advances or resets a listener in TriggerController, keyed by
 * triggerType and triggerValue, once for each NPC in the owner's shared list. OnStart reads the
 * list and OnUpdate does the work. The result is Success unless the list is empty or a call fails.
 */
using System.Collections.Generic;
using Assets.Runtime.Variables;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Game.TriggerController;
using Assets.Scripts.Controllers.Npc;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

[TaskCategory("NpcAi")]
public class RunTriggerListener : Conditional
{
    public enum TaskE
    {
        CreateTriggerListener,
        ProcessTriggerListener,
        ResetTriggerListener,
    };

    public TaskE RunTask;
    public string triggerType;
    public string triggerValue;
    public int needCount;
    public int processValue;
    public TriggerActions.TrigerActionType onCompleteAction;
    public int delay;

    //Properties
    public string NpcCacheVar = "NpcBaseScript";

    private SharedNpcBaseAi _sharedAiComp;
    private List<NpcBaseAi> _aiCompList;

    //Inited
    public override void OnStart()
    {
        // The list is read on every start rather than once in OnAwake, so a list assigned to the
        // shared variable between runs is used on the next run.
        _sharedAiComp = (SharedNpcBaseAi)Owner.GetVariable(NpcCacheVar);
        _aiCompList = _sharedAiComp.Value;
    }

    private TaskStatus ProcessList(List<NpcBaseAi> aiCompList)
    {
        if (aiCompList.Count <= 0)
            return TaskStatus.Failure;

        var status = TaskStatus.Success;
        foreach (var aiComp in aiCompList)
        {
            // The loop does not stop at a failure, so every NPC still gets its call, and a single
            // failing entry makes the whole result Failure.
            if (ProcessNpc(aiComp) == TaskStatus.Failure)
            {
                status = TaskStatus.Failure;
            }
        }
        return status;
    }

    private TaskStatus ProcessNpc(NpcBaseAi npcAi)
    {
        // Only ProcessTriggerListener can fail, when TriggerController reports the value as not
        // processed; creating and resetting always count as success.
        var status = TaskStatus.Success;
        switch (RunTask)
        {
            case TaskE.CreateTriggerListener:
                TriggerController.Instance.CreateTriggerListener("", triggerType, triggerValue, needCount, onCompleteAction, delay);
                break;
            case TaskE.ProcessTriggerListener:
                var isProcessed = TriggerController.Instance.ProcessTriggerListener(triggerType, triggerValue, processValue);
                if (!isProcessed)
                {
                    status = TaskStatus.Failure;
                }
                break;
            case TaskE.ResetTriggerListener:
                TriggerController.Instance.ResetTriggerListener(triggerType, triggerValue);
                break;
        }
        return status;
    }

    //Update
    public override TaskStatus OnUpdate()
    {
        return ProcessList(_aiCompList);
    }
}
