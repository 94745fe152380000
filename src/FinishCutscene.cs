/*
 * Conditional task that tells CutsceneController the cutscene is finished on its first start, then
 * reports Running until IsFinished is true.
 */
using UnityEngine;
using Assets.Scripts.Cutscene;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("Cutscene")]
public class FinishCutscene : Conditional
{

    private bool _actIsCompleted;

    public override void OnStart()
    {
        if (!_actIsCompleted)
        {
			CutsceneController.CutsceneFinished();
            _actIsCompleted = true;
        }
    }

	public override TaskStatus OnUpdate()
	{
        return CutsceneController.IsFinished ? TaskStatus.Success : TaskStatus.Running;
    }

}
