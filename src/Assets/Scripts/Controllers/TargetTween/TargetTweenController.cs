/*
 * Keeps the registered ITargetTween components and starts them by type. StartTweenByType ignores
 * No and any type already started, then resets the static delay of the matching tween class. It
 * then passes the type to every registered tween, and each tween starts only if the type matches
 * its own. Both reset methods destruct every tween and forget the registrations and started types,
 * so a type can be started again.
 */
using Assets.Scripts.Weapons;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Controllers.TargetTween
{
  public class TargetTweenController
  {
    private static TargetTweenController _instance = new TargetTweenController();

    private List<ITargetTween> TargetTweenList = new List<ITargetTween>();
    /// <summary>
    /// Types started since the last reset. A tween registered after its type has started is not
    /// started by a repeated call.
    /// </summary>
    private List<TargetTweenTypeE> runningTweens = new List<TargetTweenTypeE>();

    public static TargetTweenController Instance
    {
      get { return _instance; }
    }

    public void StartTweenByType(TargetTweenTypeE tweenType)
    {
      if (tweenType.Equals(TargetTweenTypeE.No))
        return;
      if (runningTweens.Contains(tweenType))
        return; // Данный тип уже запускался

      runningTweens.Add(tweenType);
      StartTween(tweenType);
    }

    /// <summary>
    /// Запустить твин по типу
    /// </summary>
    /// <param name="tweenType"></param>
    private void StartTween(TargetTweenTypeE tweenType)
    {
      // Resetting the class delay before dispatch makes the staggering begin from that class's
      // default each time the type runs.
      if (tweenType.Equals(TargetTweenTypeE.RoofKonga))
        RoofKongaTween.Init();
      else if (tweenType.Equals(TargetTweenTypeE.RoofDance2))
        RoofDance2Tween.Init();
      TargetTweenList.ForEach(e => e.StartTweenByType(tweenType));
    }

    public void RegisterTween(ITargetTween tween)
    {
      TargetTweenList.Add(tween);
    }

    public void ResetTargetTweenController()
    {
      TargetTweenList.ForEach(e => e.Destruct());
      runningTweens.Clear();
      TargetTweenList.Clear();
    }

    public void Destruct()
    {
      TargetTweenList.ForEach(e => e.Destruct());
      runningTweens.Clear();
      TargetTweenList.Clear();
    }

    public enum TargetTweenTypeE
    {
      No = 0,
      RoofKonga = 1,
      RoofDance2 = 2,
    }
  }
}
