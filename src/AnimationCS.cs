/*
 * Behavior-tree conditional that sends one animation action to CutsceneAnimController on its first
 * start, then returns Running until that controller's static IsActed flag is true.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using Assets.Scripts.Cutscene.Controllers;

[TaskIcon("Assets/Library/BehaviourIcons/CutsceneAnimation.png")]
[TaskCategory("Cutscene")]
public class AnimationCS : Conditional
{

    public string Name = "[Comment]";
    public CutsceneAnimController.CutsceneAnimAct Act;
    public int Frame;
    public int Delay;

    private bool _actIsCompleted;

    public override void OnStart()
    {
        if (!_actIsCompleted)
        {
            // The "[Comment]" placeholder or an empty Name falls back to the node's editor
            // comment, which is stored back into Name.
            if (Name == "[Comment]" || string.IsNullOrEmpty(Name))
            {
                Name = NodeData.Comment;
            }
            CutsceneAnimController.AnimationAct(Name, Act, Frame, Delay);

            _actIsCompleted = true;
        }
    }

    public override TaskStatus OnUpdate()
    {
        return CutsceneAnimController.IsActed ? TaskStatus.Success : TaskStatus.Running;
    }

}
