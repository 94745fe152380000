// Stand-in for HOTween's TweenDelegate: the callback type of a tween's or sequence's OnComplete.
namespace Holoville.HOTween.Core
{
    public class TweenDelegate
    {
        public delegate void TweenCallback();
    }
}
