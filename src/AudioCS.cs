/*
 * Conditional task that issues one audio action through CutsceneAudioController, either at once or
 * after a CutsceneController pause when Delay is nonzero. It then returns Running until the
 * controller's static IsPlayed flag is true.
 */
using UnityEngine;
using Assets.Scripts.Cutscene;
using BehaviorDesigner.Runtime.Tasks;
using Assets.Scripts.Cutscene.Controllers;

[TaskIcon("Assets/Library/BehaviourIcons/CutsceneAudio.png")]
[TaskCategory("Cutscene")]
public class AudioCS : Conditional
{
    public CutsceneAudioController.CutsceneAudio Audio = CutsceneAudioController.CutsceneAudio.MainThemeBass2;
    public CutsceneAudioController.CutsceneChannel Channel = CutsceneAudioController.CutsceneChannel.Sfx;
    public CutsceneAudioController.CutsceneAudioAct Act;
    public bool Loop;
    private bool FadeIn;
    public int Delay;

    private bool _actIsCompleted;

    public override void OnStart()
    {
        if (!_actIsCompleted)
        {
            // With a delay the action runs later from the pause callback, but _actIsCompleted is
            // set now, so later starts of this task do not queue it again.
            if (Delay != 0)
            {

                CutsceneController.Pause(Delay,
                    () =>
                    {
                        CutsceneAudioController.AudioAct(Audio, Act, Channel, Loop, FadeIn);
                    });
            }
            else
            {
                CutsceneAudioController.AudioAct(Audio, Act, Channel, Loop, FadeIn);
            }

            _actIsCompleted = true;
        }
    }

    public override TaskStatus OnUpdate()
    {
        return CutsceneAudioController.IsPlayed ? TaskStatus.Success : TaskStatus.Running;
    }

}
