/*
 * Conditional task that applies one overlay action of the chosen type through
 * CutsceneOverlayController, fading in by default over 30 in-frames, with delay, stay and out
 * frame counts. It then returns Running until IsShowed is true.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using Assets.Scripts.Cutscene.Controllers;

[TaskIcon("Assets/Library/BehaviourIcons/CutsceneOverlay.png")]
[TaskCategory("Cutscene")]
public class OverlayCS : Conditional
{

    public CutsceneOverlayController.OverlayTypes Type;
    public CutsceneOverlayController.OverlayAction Action = CutsceneOverlayController.OverlayAction.FadeIn;
    public int InFrame = 30;
    public int Stay;
    public int FrameOut;
    public int Delay;

    /// <summary>
    /// Guards the single call to OverlayScene; nothing in this class clears it.
    /// </summary>
    private bool _actIsCompleted;

    public override void OnStart()
    {
        if (!_actIsCompleted)
        {

            CutsceneOverlayController.OverlayScene(Type, Action, InFrame, Delay, Stay, FrameOut);
            _actIsCompleted = true;
        }
    }

    public override TaskStatus OnUpdate()
    {
        return CutsceneOverlayController.IsShowed ? TaskStatus.Success : TaskStatus.Running;
    }


}
