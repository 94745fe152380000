/*
 * Moves a roof target endlessly along the HOPath on its own object. Start registers the component
 * with TargetTweenController under the RoofDance2 type. When the controller starts that type, it
 * resets the shared delay to 0.5. Each registered instance then starts a 15-second linear looping
 * tween that takes the current delay and raises it by 0.4 for the next instance.
 */
using Assets.Scripts.Weapons;
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Path;

namespace Assets.Scripts.Controllers.TargetTween
{
  /// <summary>
  /// движение целей крыша топлесс бар движение 3
  /// </summary>
  public class RoofDance2Tween : MonoBehaviour, ITargetTween
  {
    public const float defaultDelay = 0.5f;
    /// <summary>
    /// Shared by all instances. For example, the first three targets start after 0.5, 0.9 and 1.3,
    /// which spreads them along the path.
    /// </summary>
    public static float delay;
    public TargetTweenController.TargetTweenTypeE currentTweenType;

    public static void Init()
    {
      delay = defaultDelay; 
    }

    public void Start()
    {
      // Assigned in Start, so any value set in the inspector is overwritten.
      currentTweenType = TargetTweenController.TargetTweenTypeE.RoofDance2;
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
      // Loops(-1) with Restart repeats forever, jumping back to the path start each lap, and
      // OrientToPath turns the object along its direction of travel.
      HOTween.To(gameObject.transform, 15f, new TweenParms()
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
