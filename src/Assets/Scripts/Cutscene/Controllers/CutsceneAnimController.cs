/*
 * Drives tk2d sprite animations that sit under a cutscene's "Animations" child. Init gathers every
 * child that has a tk2dSpriteAnimator into a static dictionary keyed by name, and hides each one.
 * AnimationAct looks names up in that dictionary and schedules play, stop, show, hide or alpha
 * fades, and IsActed is set from the completion callbacks. Destruct stops and forgets them all.
 * Init must run before AnimationAct or Destruct, because Animations stays null until it does.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Core.Effects;
using Assets.Scripts.Core.GameObjectManager;
using UnityEngine;

namespace Assets.Scripts.Cutscene.Controllers
{
    public class CutsceneAnimController
    {
        /// <summary>
        /// The first four actions go through CutsceneController.AddTimer with the delay, while the
        /// two fade actions pass frame and delay straight to the Alpha fade instead.
        /// </summary>
        public enum CutsceneAnimAct
            {
                Play,
                Stop,
                Active,
                Inactive,
                PlayAndFadeIn,
                FadeOutAndStop
            }

        /// <summary>
        /// Keyed by GameObject name, and each Init call replaces it with a new dictionary.
        /// </summary>
        public static Dictionary<string, tk2dSpriteAnimator> Animations
            {
                get;
                private set;
            }

        private static GameObject _scene = null;
        /// <summary>
        /// Cleared when an action starts. It is set true by the first completion callback, or at
        /// once for a missing or null animator. With several names in one call, it can turn true
        /// before the later ones finish.
        /// </summary>
        public static bool IsActed = false;

        public static void Init(GameObject cut)
            {
                _scene = GOManager.GetChildByName(cut, "Animations");
                var anims = GOManager.GetAllChilds(_scene);

                Animations = new Dictionary<string, tk2dSpriteAnimator>();

                foreach (var anim in anims)
                    {
                        var animComponent = anim.GetComponent<tk2dSpriteAnimator>();
                        if (animComponent != null)
                            {
                                // Every collected animator starts hidden, and Play, Active and the
                                // fade actions turn it back on.
                                animComponent.gameObject.SetActive(false);
                                // If two children share a name, the first one found is kept and
                                // the rest are ignored.
                                if (!Animations.ContainsKey(anim.name))
                                    {
                                        Animations.Add(anim.name, animComponent);
                                    }
                            }
                    }
            }

        /// <summary>
        /// name may hold several animation names split by newlines, commas or spaces. For example,
        /// "door,lamp" applies the same act, frame and delay to both.
        /// </summary>
        public static void AnimationAct(string name, CutsceneAnimAct act, int frame = 0, int delay = 0)
            {
                IsActed = false;

                var fs = name.Split(new char[] {'\n', ',', ' '});

                // Empty tokens are skipped, so "a, b" handles both "a" and "b" even though the
                // comma and space leave an empty entry before "b".
                foreach (var anim in fs.Where(anim => !string.IsNullOrEmpty(anim)))
                    {
                        // An unknown name logs in red, sets IsActed true and returns. Names after
                        // it in the list are never processed, while names before it stay
                        // scheduled.
                        if (!Animations.ContainsKey(anim))
                            {
                                UnityEngine.Debug.Log("<color=red>Animation not found: </color>" + anim);
                                AnimationActed();
                                return;
                            }

                        IsActed = false;
                        var animComponent = Animations[anim];
                        if (animComponent == null)
                            {
                                AnimationActed();
                                return;
                            }

                        // The fade actions hide, reveal and change alpha on this sprite's
                        // GameObject, not on the animator's own object.
                        var pict = animComponent.Sprite;

                        switch (act)
                            {
                                case CutsceneAnimAct.Play:
                                    CutsceneController.AddTimer(delay, () =>
                                        {
                                            animComponent.gameObject.SetActive(true);
                                            animComponent.Play();
                                            AnimationActed();
                                        }, true);
                                    break;
                                case CutsceneAnimAct.Stop:
                                    CutsceneController.AddTimer(delay, () =>
                                        {
                                            animComponent.Stop();
                                            AnimationActed();
                                        }, true);
                                    break;
                                case CutsceneAnimAct.Active:
                                    CutsceneController.AddTimer(delay, () =>
                                        {
                                            animComponent.gameObject.SetActive(true);
                                            AnimationActed();
                                        }, true);
                                    break;
                                case CutsceneAnimAct.Inactive:
                                    CutsceneController.AddTimer(delay, () =>
                                        {
                                            animComponent.gameObject.SetActive(false);
                                            AnimationActed();
                                        }, true);
                                    break;
                                case CutsceneAnimAct.PlayAndFadeIn:
                                    // The sprite is hidden before Play, and FadeInAnim only
                                    // re-enables it after setting its alpha to 0.
                                    pict.gameObject.SetActive(false);
                                    animComponent.Play();
                                    FadeInAnim(pict.gameObject, frame, delay, AnimationActed);
                                    break;
                                case CutsceneAnimAct.FadeOutAndStop:
                                    // Stop is called inside the fade callback, so the animation
                                    // keeps running until the fade-out has completed.
                                    FadeOutAnim(pict.gameObject, frame, delay, () =>
                                        {
                                            animComponent.Stop();
                                            AnimationActed();
                                        });
                                    break;
                                default:
                                    break;
                            }
                    }
            }

        private static void AnimationActed()
            {
                IsActed = true;
            }

        /// <summary>
        /// Sets alpha to 0, activates the object and starts an Alpha fade with 1 as its first
        /// argument. When the OnFadeOut hook fires, onFadeIn runs and the Alpha helper is
        /// destructed.
        /// </summary>
        public static void FadeInAnim(GameObject pict, int frame, int delay, Action onFadeIn)
            {
                // Any exception here is discarded. If it happens before the fade starts, the
                // callback never runs and IsActed stays false.
                try
                    {
                        var fadeIn = new Alpha(pict);
                        fadeIn.SetAlpha(0);
                        pict.SetActive(true);
                        fadeIn.OnFadeOut = () =>
                            {
                                if (onFadeIn != null)
                                    {
                                        onFadeIn();
                                    }
                                fadeIn.Destruct();
                            };
                        fadeIn.FadeOut(1, frame, delay);
                    }
                catch
                    {
                    }
            }

        /// <summary>
        /// Mirrors FadeInAnim, starting at alpha 1 with 0 as the fade argument. On completion it
        /// deactivates the object before calling onFadeOut, so a faded-out sprite ends up inactive.
        /// </summary>
        public static void FadeOutAnim(GameObject pict, int frame, int delay, Action onFadeOut)
            {
                try
                    {
                        var fadeOut = new Alpha(pict);
                        fadeOut.SetAlpha(1);
                        pict.SetActive(true);
                        fadeOut.OnFadeOut = () =>
                            {
                                pict.SetActive(false);
                                if (onFadeOut != null)
                                    {
                                        onFadeOut();
                                    }
                                fadeOut.Destruct();
                            };
                        fadeOut.FadeOut(0, frame, delay);
                    }
                catch
                    {
                    }
            }

        /// <summary>
        /// Stops each stored animator and empties the dictionary. Animations stays a non-null empty
        /// dictionary afterwards, so AnimationAct logs every name as not found until Init runs
        /// again.
        /// </summary>
        public static void Destruct()
            {
                IsActed = false;
                _scene = null;

                foreach (var anim in Animations.Keys)
                    {
                        Animations[anim].Stop();
                    }

                Animations.Clear();
            }
    }
}
