/*
 * Conditional task that asks CutsceneBgController once to switch to a named background with the
 * chosen effect, in-frame count, delay and loop count. It then returns Running until the
 * controller's static IsChanged flag is true.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using Assets.Scripts.Cutscene.Controllers;

[TaskIcon("Assets/Library/BehaviourIcons/CutsceneBg.png")]
[TaskCategory("Cutscene")]
public class BackgroundCS : Conditional
{

    public string BgName = "[Comment]";
    public CutsceneBgController.BgChangeEffects ChangeEffect;
    public int Delay;
    public int InFrame = 30;
    public int Loop = 1;

    private bool _actIsCompleted;

    public override void OnStart()
    {
        if (!_actIsCompleted)
        {
            // An empty BgName or the "[Comment]" placeholder is replaced by the node's editor
            // comment.
            if (BgName == "[Comment]" || string.IsNullOrEmpty(BgName))
            {
                BgName = NodeData.Comment;
            }
            CutsceneBgController.ChangeBackground(BgName, ChangeEffect, InFrame, Delay, Loop);

            _actIsCompleted = true;
        }
    }

    public override TaskStatus OnUpdate()
    {
        return CutsceneBgController.IsChanged ? TaskStatus.Success : TaskStatus.Running;
    }
}
