/*
 * Conditional task that marks the cutscene finished, loads the scene named by LevelName with
 * Unity's Application.LoadLevel, and waits on CutsceneController.IsFinished.
 */
using UnityEngine;
using Assets.Scripts.Cutscene;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("Cutscene")]
[TaskIcon("Assets/Library/BehaviourIcons/CutsceneExit.png")]
public class LoadLevel : Conditional
{
	public string LevelName = string.Empty;

	private bool _actIsCompleted;

	public override void OnStart()
	{
		if (!_actIsCompleted)
		{
			// With an empty LevelName nothing is called, and the task stays Running until
			// IsFinished turns true.
			if (!string.IsNullOrEmpty(LevelName))
			{
				CutsceneController.CutsceneFinished();
				Application.LoadLevel(LevelName);
			}
            _actIsCompleted = true;
        }
	}

	public override TaskStatus OnUpdate()
	{
        return CutsceneController.IsFinished ? TaskStatus.Success : TaskStatus.Running;
    }


}
