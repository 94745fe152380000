/*
 * Conditional task that triggers one emitter action by name through CutsceneEffectController,
 * either directly or after a CutsceneController pause when AdditionalDelay is nonzero. It then
 * returns Running until the controller's static IsActed flag is true.
 */
using UnityEngine;
using Assets.Scripts.Cutscene;
using BehaviorDesigner.Runtime.Tasks;
using Assets.Scripts.Cutscene.Controllers;


[TaskIcon("Assets/Library/BehaviourIcons/CutsceneEmmiter.png")]
[TaskCategory("Cutscene")]
public class EmmiterCS : Conditional
{


    public string Name = "[Comment]";
    public CutsceneEffectController.CutsceneEffectAct Act;
    public int AdditionalDelay;

    private bool _actIsCompleted;

    public override void OnStart()
    {
        if (!_actIsCompleted)
        {
            // The name is resolved before any pause, so a deferred EmmiterAct also uses the node
            // comment when Name is empty or the "[Comment]" placeholder.
            if (Name == "[Comment]" || string.IsNullOrEmpty(Name))
            {
                Name = NodeData.Comment;
            }
            if (AdditionalDelay != 0)
            {
                CutsceneController.Pause(AdditionalDelay, () =>
                {
                    CutsceneEffectController.EmmiterAct(Name, Act);
                });

            }
            else
            {
                CutsceneEffectController.EmmiterAct(Name, Act);
            }

            _actIsCompleted = true;
        }
    }

    public override TaskStatus OnUpdate()
    {
        return CutsceneEffectController.IsActed ? TaskStatus.Success : TaskStatus.Running;
    }
}
