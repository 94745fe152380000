/*
 * A Behavior Designer task that asks CutsceneZoomController to zoom to a named point, optionally
 * after a delay. It reports Running until CutsceneZoomController.IsZoomed is true, then Success.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using Assets.Scripts.Cutscene;
using Assets.Scripts.Cutscene.Controllers;
using Holoville.HOTween;

[TaskCategory("Cutscene")]
[TaskIcon("Assets/Library/BehaviourIcons/CutsceneZoom.png")]
public class ZoomCS : Conditional
    {
        public string PointName = "[Comment]";
        public int Delay;
        public float ZoomDuration = 1.0f;
        public float MoveDuration = 1.0f;
        public EaseType Ease = EaseType.EaseInOutSine;

        bool _actIsCompleted;

        public override void OnStart()
            {
                if (!_actIsCompleted)
                    {
                        // The "[Comment]" placeholder or an empty name means the point name is
                        // taken from this node's comment text in the behavior tree.
                        if (PointName == "[Comment]" || string.IsNullOrEmpty(PointName))
                            {
                                PointName = NodeData.Comment;
                            }
                        // A non-zero Delay is handed to CutsceneController.Pause with the zoom as
                        // its callback, while zero zooms immediately.
                        if (Delay != 0)
                            {
                                CutsceneController.Pause(Delay, () =>
                                    {
                                        CutsceneZoomController.ZoomToPoint(PointName, ZoomDuration, MoveDuration, Ease);
                                    });
                            }
                        else
                            {
                                CutsceneZoomController.ZoomToPoint(PointName, ZoomDuration, MoveDuration, Ease);
                            }
                        // Set right after the request is issued, so re-entering OnStart never
                        // starts a second zoom or repeats the PointName substitution.
                        _actIsCompleted = true;
                    }
            }

        public override TaskStatus OnUpdate()
            {
                return CutsceneZoomController.IsZoomed
                           ? TaskStatus.Success
                           : TaskStatus.Running;
            }
    }
