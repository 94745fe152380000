/*
 * Conditional task that moves a named object once through CutsceneMovementController, passing
 * NodeName, direction, duration, delay, loop count and HOTween ease and loop settings. It then
 * returns Running until the controller's static IsMoved flag is true.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using Assets.Scripts.Cutscene.Controllers;
using Holoville.HOTween;

[TaskIcon("Assets/Library/BehaviourIcons/CutsceneMove.png")]
[TaskCategory("Cutscene")]
public class MoveCS : Conditional
{

    public string MoveObj = "[Comment]";
    public string NodeName;
    public float Duration = 1.0f;
    public float Delay = 1.0f;
    public EaseType Ease;
    public CutsceneMovementController.ObjectMoveDirection Direction;
    public int Loops = 1;
    public LoopType LoopType;

    private bool _actIsCompleted;

    public override void OnStart()
    {
        if (!_actIsCompleted)
        {
            // An empty or "[Comment]" MoveObj is replaced by the node's editor comment before the
            // call.
            if (MoveObj == "[Comment]" || string.IsNullOrEmpty(MoveObj))
            {
                MoveObj = NodeData.Comment;
            }
            CutsceneMovementController.MoveObject(MoveObj, NodeName, Direction, Duration, Delay, Ease, Loops, LoopType);
            _actIsCompleted = true;
        }
    }


    public override TaskStatus OnUpdate()
    {
        return CutsceneMovementController.IsMoved ? TaskStatus.Success : TaskStatus.Running;
    }


}
