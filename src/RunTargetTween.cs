/*
 * Conditional task that starts a TargetTweenController tween of the chosen type and then reports
 * that it did. ProcessNpc starts the tween and sets the completion flag once per NPC in the shared
 * list. _isConditionSetted keeps a later OnStart from starting the tween again until OnUpdate has
 * reported Success.
 */
using System.Collections.Generic;
using Assets.Runtime.Variables;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.TargetTween;
using Assets.Scripts.Npc;
using BehaviorDesigner.Runtime.Tasks;
using Action = BehaviorDesigner.Runtime.Tasks.Action;


[TaskCategory("NpcAi")]
public class RunTargetTween : Conditional
{
    public TargetTweenController.TargetTweenTypeE targetTweenType;

    //Properties
    public string NpcCacheVar = "NpcBaseScript";

    private bool _actIsCompleted;
    private bool _isConditionSetted;
    private bool _interruptTask;
    private SharedNpcBaseAi _sharedAiComp;
    private List<NpcBaseAi> _aiCompList;

    //Inited
    public override void OnAwake()
    {
        _sharedAiComp = (SharedNpcBaseAi)Owner.GetVariable(NpcCacheVar);
        _aiCompList = _sharedAiComp.Value;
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
        // Ignores npcAi, so three NPCs in the list start the same tween three times.
        TargetTweenController.Instance.StartTweenByType(targetTweenType);
        _actIsCompleted = true;
    }

    //Inited
    public override void OnStart()
    {
        _interruptTask = false;
        if (!_isConditionSetted)
        {
            if (_actIsCompleted)
            {
                _actIsCompleted = false;
            }
        }
        if (!_isConditionSetted)
        {
            // With an empty NPC list nothing runs, so the flag stays false and OnUpdate returns
            // Failure.
            ProcessList(_aiCompList);
            _isConditionSetted = _actIsCompleted;
        }
    }

    //Update
    public override TaskStatus OnUpdate()
    {
        if (_actIsCompleted && !_interruptTask)
        {
            // Clearing this lets the next OnStart clear the flag and start a fresh tween.
            _isConditionSetted = false;
            return TaskStatus.Success;
        }
        else
        {
            return TaskStatus.Failure;
        }
    }
}
