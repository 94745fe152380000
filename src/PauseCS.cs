/*
 * A Behavior Designer task that asks CutsceneController to pause for Time, then reports Running
 * until CutsceneController.IsPaused becomes true.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using Assets.Scripts.Cutscene;

[TaskCategory("Cutscene")]
[TaskIcon("Assets/Library/BehaviourIcons/CutscenePause.png")]
public class PauseCS : Conditional
    {
        public int Time = 10;
        bool _actIsCompleted;

        public override void OnStart()
            {
                // _actIsCompleted limits the Pause request to one per task instance, even if
                // OnStart runs again.
                if (!_actIsCompleted)
                    {
                        CutsceneController.Pause(Time);
                        _actIsCompleted = true;
                    }
            }

        public override TaskStatus OnUpdate()
            {
                return CutsceneController.IsPaused
                           ? TaskStatus.Success
                           : TaskStatus.Running;
            }
    }
