/*
 * Moves a roof target endlessly along the HOPath attached to its object. Start registers the
 * component with TargetTweenController under the RoofKonga type. Starting that type resets the
 * shared delay to 1. Each matching instance then begins a 42-second linear looping tween, taking
 * the current delay and adding 0.4 for the instance that follows.
 */
using Assets.Scripts.Weapons;
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Path;

namespace Assets.Scripts.Controllers.TargetTween
{
  /// <summary>
  /// движение целей крыша топлесс бар движение 4
  /// </summary>
  public class RoofKongaTween : MonoBehaviour, ITargetTween
  {
    public const float defaultDelay = 1f;
    /// <summary>
    /// Shared across instances. For example, three targets start after 1.0, 1.4 and 1.8, so they do
    /// not bunch up at the path start.
    /// </summary>
    public static float delay;
    public TargetTweenController.TargetTweenTypeE currentTweenType;

    public static void Init()
    {
      delay = defaultDelay; 
    }

    public void Start()
    {
      // Assigned in Start, overriding any value set in the inspector.
      currentTweenType = TargetTweenController.TargetTweenTypeE.RoofKonga;
      TargetTweenController.Instance.RegisterTween(this);
    }

    public void StartTweenByType(TargetTweenController.TargetTweenTypeE tweenType)
    {
      if (tweenType.Equals(currentTweenType))
      {
        StartTween();
      }
    }

    public void StartTween()
    {
      // Задержка, что бы цели не собирались в кучу в одном месте
      float myDelay = delay;
      delay += 0.4f;

      HOTween.Init(true, true, true);
      // Loops(-1) with Restart runs the 42-second lap forever from the path start, and
      // OrientToPath turns the target to face along the path.
      HOTween.To(gameObject.transform, 42f, new TweenParms()
                                                                      .Prop("position", gameObject.GetComponent<HOPath>().MakePlugVector3Path().OrientToPath())
                                                                      .Ease(EaseType.Linear)
                                                                      .Loops(-1, LoopType.Restart)
                                                                      .Delay(myDelay));
    }

    public void Destruct()
    {
    }

    public TargetTweenController.TargetTweenTypeE GetCurrentTweenType()
    {
      return currentTweenType;
    }
  }
}
