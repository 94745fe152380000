/*
 * Runs the looping background animation for a menu screen. Start finds the "Lights" and "Time"
 * children, clears the shared timer list and starts two independent cycles. The light cycle is
 * Animate → ShowLight → FadeIn → HideLight → FadeOut → Animate, with random pauses and colors. The
 * "Time" object is toggled on and off every 30 ticks. Every delay goes through AddTimer into the
 * static TimerList, which FixedUpdate advances. Setting CanPlay to false stops new timers, halts
 * timer processing and makes Animate return, so both cycles stop.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Core.Effects;
using Assets.Scripts.Npc;
using UnityEngine;
using GameObjectManager = Assets.Scripts.Core.GameObjectManager;

namespace Assets.Scripts.Controllers.Game
{
    public class MenuBgAnimator : MonoBehaviour
    {
        private GameObject _lights;
        private GameObject _lightWindow;
        private tk2dSprite _lightWindowSprite;
        private GameObject _lightFog;
        private tk2dSprite _lightFogSprite;
        private GameObject _time;
        public bool CanPlay;
        /// <summary>
        /// Peak alpha the light group reaches when faded in, and the starting alpha for fading out.
        /// </summary>
        private static float maxAlpha = 0.75f;
        /// <summary>
        /// Static, so every instance shares one timer list; Start clears it, which drops timers
        /// queued by any earlier instance.
        /// </summary>
        private static readonly List<TimerCustom> TimerList = new List<TimerCustom>();
        private static bool _completed = false;

        /// <summary>
        /// Candidate tints for the window light and fog, picked at random on each light cycle.
        /// </summary>
        readonly Color[] _lightColors =
            {
                new Color32(0xDA, 0x89, 0xF8, 0xFF),
                new Color32(0x68, 0xF9, 0xCD, 0xFF),
                new Color32(0x08, 0xD9, 0xF2, 0xFF)
            };

        private void Start()
        {
            _lights = GameObjectManager.GOManager.GetChildByName(gameObject, "Lights");
                
            _lightWindow = GameObjectManager.GOManager.GetChildByName(_lights, "WindowLight");
            _lightWindowSprite = _lightWindow.GetComponent<tk2dSprite>();
            _lightFog = GameObjectManager.GOManager.GetChildByName(_lights, "Fog");
            _lightFogSprite = _lightFog.GetComponent<tk2dSprite>();
            // The light group starts hidden; ShowLight makes it visible through FadeIn after a
            // random delay.
            _lights.SetActive(false);
            _time = GameObjectManager.GOManager.GetChildByName(gameObject, "Time");
            TimerList.Clear();
            CanPlay = true;
            TimeShow();
            Animate();
        }

        /// <summary>
        /// Entry point of each light cycle. It is called from Start and again from HideLight's
        /// fade-out callback, so the loop ends only when CanPlay is false.
        /// </summary>
        private void Animate()
        {
            if (!CanPlay) return ;
            SwitchColor();
            ShowLight();
        }

        private void ShowLight()
        {
            var time = 5;
            // Unity's integer Random.Range excludes the maximum, so the delay is 250 to 499 timer
            // ticks.
            var delay = UnityEngine.Random.Range(250, 500);
            if (_lights != null)
            {
                _lights.SetActive(false);
                AddTimer(delay, () =>
                {
                    // CanPlay is checked again because it may have been cleared while the delay
                    // was pending.
                    if (CanPlay)
                        FadeIn(_lights, time, 0, HideLight);
                });
            }
        }

        private void HideLight()
        {
            // Fade-out length is random, 30 to 74 frames, while the fade-in in ShowLight is fixed
            // at 5.
            var time = UnityEngine.Random.Range(30, 75);
            FadeOut(_lights,  time, 0, Animate);
        }

        private void SwitchColor()
        {
            // Integer Range with Length as its maximum gives index 0, 1 or 2. The window light and
            // fog always share the same color.
            var color = _lightColors[UnityEngine.Random.Range(0, _lightColors.Length)];
            _lightWindowSprite.color = color;
            _lightFogSprite.color = color;
        }

        /// <summary>
        /// Together with TimeHide, this forms a ping-pong: each one schedules the other, so "Time"
        /// is shown for 30 ticks and then hidden for 30.
        /// </summary>
        private void TimeShow()
        {
            if (CanPlay)
            {
                AddTimer(30, () =>
                {
                    _time.SetActive(true);
                    TimeHide();
                });
            }
        }

        private void TimeHide()
        {
            if (CanPlay)
            {
                AddTimer(30, () =>
                {
                    _time.SetActive(false);
                    TimeShow();
                });
            }
        }


        /// <summary>
        /// Sets alpha to 0, activates the object, then calls Alpha.FadeOut with maxAlpha as the
        /// target. OnFadeOut is the completion event in both directions, so the callback and the
        /// Destruct of the Alpha helper go there. Exceptions raised during setup are caught and
        /// ignored, and in that case onFadeIn is not reached.
        /// </summary>
        public static void FadeIn(GameObject pict, int frame, int delay, Action onFadeIn)
        {
            try
            {
                var pictAlpha = new Alpha(pict);
                pictAlpha.SetAlpha(0);
                if (pict != null)
                {
                    pict.SetActive(true);
                }
                pictAlpha.OnFadeOut += () =>
                {
                    if (onFadeIn != null) onFadeIn();
                    pictAlpha.Destruct();
                };
                pictAlpha.FadeOut(maxAlpha, frame, delay);
            }
            catch { }
        }

        /// <summary>
        /// Mirror of FadeIn: starts at maxAlpha and fades to 0. On completion it deactivates the
        /// object before running the callback, so the next cycle starts from a hidden object.
        /// </summary>
        public static void FadeOut(GameObject pict, int frame,  int delay, Action onFadeOut)
        {
            try
            {

                var pictAlpha = new Alpha(pict);
                pictAlpha.SetAlpha(maxAlpha);
                pict.SetActive(true);
                pictAlpha.OnFadeOut += () =>
                {
                    if (pict != null)
                    {
                        pict.SetActive(false);
                    }
                    if (onFadeOut != null) onFadeOut();
                    pictAlpha.Destruct();
                };
                pictAlpha.FadeOut(0, frame, delay);
            }
            catch { }
        }

        // adds a timer and a handler as a delegate for processing
        public void AddTimer(int cnt, System.Action onComplete, bool nullAfterComplete = true)
        {
            if (CanPlay)
            {
                if (cnt == 0)
                {
                    if (onComplete != null)
                    {
                        onComplete();
                    }
                    _completed = true;
                    return;
                }

                TimerCustom tm = new TimerCustom();
                tm.InitTimer(cnt, () =>
                {
                    if (onComplete != null)
                    {
                        onComplete();
                    }
                    _completed = true;
                }, nullAfterComplete);
                TimerList.Add(tm);
            }
        }

        /// <summary>
        /// Each fixed step calls ProcessTimer on every queued timer in list order. A handler that
        /// calls AddTimer appends to the list during the loop, and the new timer is still reached
        /// in the same pass because Count is read again on each iteration.
        /// </summary>
        public void FixedUpdate()
        {
            if (CanPlay)
            {
                for (int i = 0; i < TimerList.Count; i++)
                {
                    TimerList[i].ProcessTimer();
                }
            }
        }

    }
}
