/*
 * Loops the Vegas dancefloor animation through randomly chosen patterns. Start finds the
 * VegasDancefloor object under UObjectsContainer, checking StaticZ first and then DynamicZ, and
 * disables its colliders. It then hooks the completion event of the animator on the Normal child.
 * Each finished clip adds a TimerCustom of PausePerAnimation, processed in FixedUpdate, whose
 * callback plays a clip named after a random enum value, which in turn triggers the next
 * completion.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Npc;
using UnityEngine;

namespace Assets.Scripts.Controllers.Objects.VegasDancefloor
{
  public class VegasDfController : MonoBehaviour
  {
    /// <summary>
    /// Length handed to each pause timer. Timers are processed once per FixedUpdate.
    /// </summary>
    public static int PausePerAnimation = 50;
    private GameObject _dancefloor;

    private List<TimerCustom> _timerList = new List<TimerCustom>();
    private tk2dSpriteAnimator _animator;
    private bool _completed = false;

    /// <summary>
    /// Value names must match clip names in the animator's library, because RunNewAnimation plays a
    /// value's name as a clip.
    /// </summary>
    private enum VegasDancefloor
    {
      Normal,
      Spiral,
      Sectors,
      Dots
    }

    private void Start()
    {
      var assetRoot = GameObject.Find("AssetRoot");
      var level = assetRoot.GetChildByName("Level");
      var uObjects = level.GetChildByName("UObjectsContainer");
      // DynamicZ is searched only when StaticZ has no VegasDancefloor child.
      _dancefloor = (uObjects.GetChildByName("StaticZ").GetChildByName("VegasDancefloor") ??
                    uObjects.GetChildByName("DynamicZ")
                            .GetChildByName("VegasDancefloor"));

      if (_dancefloor == null)
        return;
      var col = _dancefloor.GetComponent<Collider>();
      if (col != null)
        col.enabled = false;

      var animObj = _dancefloor.GetChildByName("Normal");
      _animator = animObj.GetComponent<tk2dSpriteAnimator>();
      col = animObj.GetComponent<Collider>();
      if (col != null)
        col.enabled = false;
      _animator.playAutomatically = true;
      // Plain assignment, so it replaces any completion handler set earlier.
      _animator.AnimationCompleted = HitCompleteDelegate;
    }

    private void HitCompleteDelegate(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip)
    {
      AddTimer(PausePerAnimation, RunNewAnimation);
    }

    private void RunNewAnimation()
    {
      // выбираем рандомную новую анимацию
      var animName =
          Enum.GetName(typeof(VegasDancefloor),
                       UnityEngine.Random.Range(0, 4));
      _animator.Play(animName);
    }

    private void AddTimer(int cnt, Action onComplete, bool nullAfterComplete = true)
    {
      var timer = new TimerCustom();
      timer.InitTimer(cnt, () =>
      {
        if (onComplete != null)
          onComplete();
        _completed = true;
      }, nullAfterComplete);
      _timerList.Add(timer);
    }

    public void FixedUpdate()
    {
      // Every timer in the list is processed on each physics step.
      for (var i = 0; i < _timerList.Count; i++)
        _timerList[i].ProcessTimer();
    }
  }
}
