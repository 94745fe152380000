// Stand-in for Behavior Designer's namespace of timeline tasks: the game imports it in some scene
// objects but uses none of its tasks, so it holds no public type.
namespace BehaviorDesigner.Runtime.Tasks.Basic.UnityTimeline
{
    internal static class Namespace
    {
    }
}
