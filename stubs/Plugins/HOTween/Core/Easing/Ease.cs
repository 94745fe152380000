// Stand-in for HOTween's easing equations: maps the elapsed part of a tween (0..1) to the part of
// the change applied, for each EaseType the game uses.
using System;
using Holoville.HOTween;

namespace Holoville.HOTween.Core.Easing
{
    public static class Ease
    {
        /// <summary>
        /// The overshoot of the Back eases is fixed at this value here, whereas HOTween lets a
        /// tween's parameters set it together with the ease.
        /// </summary>
        private const float Back = 1.70158f;

        public static float Apply(EaseType type, float t)
        {
            switch (type)
            {
                case EaseType.EaseOutSine:
                    return (float)Math.Sin(t * Math.PI / 2);
                case EaseType.EaseInOutSine:
                    return -0.5f * ((float)Math.Cos(Math.PI * t) - 1f);
                case EaseType.EaseInCubic:
                    return t * t * t;
                case EaseType.EaseInOutCubic:
                    return t < 0.5f ? 4f * t * t * t : 1f - (float)Math.Pow(-2f * t + 2f, 3) / 2f;
                case EaseType.EaseInExpo:
                    return t == 0f ? 0f : (float)Math.Pow(2, 10 * (t - 1f));
                case EaseType.EaseInBack:
                    return t * t * ((Back + 1f) * t - Back);
                case EaseType.EaseOutBack:
                    t -= 1f;
                    return t * t * ((Back + 1f) * t + Back) + 1f;
                case EaseType.EaseInOutBack:
                {
                    float s = Back * 1.525f;
                    if (t < 0.5f)
                        return 2f * t * 2f * t * ((s + 1f) * 2f * t - s) / 2f;
                    float u = 2f * t - 2f;
                    return (u * u * ((s + 1f) * u + s) + 2f) / 2f;
                }
                case EaseType.EaseOutBounce:
                    return BounceOut(t);
                case EaseType.EaseInOutBounce:
                    return t < 0.5f ? (1f - BounceOut(1f - 2f * t)) / 2f : (1f + BounceOut(2f * t - 1f)) / 2f;
                default:
                    return t;
            }
        }

        private static float BounceOut(float t)
        {
            if (t < 1f / 2.75f)
                return 7.5625f * t * t;
            if (t < 2f / 2.75f)
            {
                t -= 1.5f / 2.75f;
                return 7.5625f * t * t + 0.75f;
            }
            if (t < 2.5f / 2.75f)
            {
                t -= 2.25f / 2.75f;
                return 7.5625f * t * t + 0.9375f;
            }
            t -= 2.625f / 2.75f;
            return 7.5625f * t * t + 0.984375f;
        }
    }
}
