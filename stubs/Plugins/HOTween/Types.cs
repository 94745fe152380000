// Stand-in for HOTween's EaseType and LoopType: the easings and the loop kind that the game uses.
namespace Holoville.HOTween
{
    public enum EaseType
    {
        Linear,
        EaseOutSine,
        EaseInOutSine,
        EaseInCubic,
        EaseInOutCubic,
        EaseInExpo,
        EaseInBack,
        EaseOutBack,
        EaseInOutBack,
        EaseOutBounce,
        EaseInOutBounce
    }

    public enum LoopType
    {
        Restart
    }
}
