/*
 * Conditional task that shows one named image through CutsceneImageController, with an effect, in,
 * stay and out frame counts and a delay. It then returns Running until the controller's static
 * IsShowed flag is true.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using Assets.Scripts.Cutscene.Controllers;


[TaskCategory("Cutscene")]
[TaskIcon("Assets/Library/BehaviourIcons/CutsceneImage.png")]
public class ImageCS : Conditional
{

    public string ImageName = "[Comment]";
    public CutsceneImageController.ImageShowEffects ChangeEffect;
    public int Delay;
    public int InFrame = 30;
    public int Stay;
    public int FrameOut;

    private bool _actIsCompleted;

    public override void OnStart()
    {
        if (!_actIsCompleted)
        {
            // An empty or "[Comment]" image name falls back to the node's editor comment.
            if (ImageName == "[Comment]" || string.IsNullOrEmpty(ImageName))
            {
                ImageName = NodeData.Comment;
            }
            CutsceneImageController.ShowImage(ImageName, ChangeEffect, InFrame, Delay, Stay, FrameOut);
            _actIsCompleted = true;
        }
    }

    public override TaskStatus OnUpdate()
    {
        return CutsceneImageController.IsShowed ? TaskStatus.Success : TaskStatus.Running;
    }


}
