/*
 * Changes cutscene backgrounds using two stacked tk2d sprites, a front layer and a back layer
 * under the cut's "Scene" child. Init must run first: it finds both layers, sets both to the black
 * image and leaves only the front active. ChangeBackground picks an effect. Most fades put the new
 * image on the back layer, fade the front away over it, then have CorrectBg copy the image to the
 * front and hide the back, so after each completed change the front holds the current picture.
 * Completion is reported only through the static IsChanged flag, which callers poll.
 */
using UnityEngine;
using System;
using Assets.Scripts.Cutscene;
using Holoville.HOTween;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.SpriteManager;
using Assets.Scripts.Core.Effects;

namespace Assets.Scripts.Cutscene.Controllers
{
    public class CutsceneBgController
    {
        public enum MaskChangeEffects
        {
            SimpleOn,
            SimpleOff,
            FadeIn,
            FadeOut,
        }

        public enum BgChangeEffects
        {
            Simple,
            Flicker,
            Fade,
            FadeBlack,
            FadeIn,
            FadeOut,
            FadeOutIn,
            FadeList,
        }

        /// <summary>
        /// All state is static and shared by every caller; a later Init replaces the objects and
        /// sprites held here.
        /// </summary>
        static GameObject _scene;
        static readonly string _black = "blackBg";
        static GameObject _bgFront;
        static GameObject _bgBack;
        static tk2dSprite _bgFrontSp;
        static tk2dSprite _bgBackSp;
        /// <summary>
        /// Holds the name string last passed to ChangeBackground; for FadeList it is the whole
        /// unsplit list.
        /// </summary>
        public static string BgName;

        static string _cutCollection;

        /// <summary>
        /// Cleared at the start of each ChangeBackground and set when the change finishes; for
        /// FadeList it is set only after the last loop.
        /// </summary>
        public static bool IsChanged;
        /// <summary>
        /// These copies of the FadeList arguments let BgListComplete and FadeCallback replay or
        /// continue the list after the call that started it has returned.
        /// </summary>
        static int _loop;
        static string _bgName;
        static string[] _bgs;
        static int _frame;

        public static void Init(GameObject cut,
                                string cutCollection)
        {
            // Every SetBg and CorrectBg call reads this collection name, so it is stored before
            // the sprites are first set below.
            _cutCollection = cutCollection; 

            _scene = GOManager.GetChildByName(cut, "Scene");

            _bgBack = GOManager.GetChildByName(_scene, "_BgBack");
            _bgFront = GOManager.GetChildByName(_scene, "_BgFront");

            // The two layers get distinct Z values, with the front at the smaller one.
            GOManager.SetZ(_bgBack, 0.002f, true);
            GOManager.SetZ(_bgFront, 0.001f, true);

            _bgBackSp = _bgBack.GetComponent<tk2dSprite>();
            _bgFrontSp = _bgFront.GetComponent<tk2dSprite>();

            // Both layers start black and only the front is active, so the cutscene opens on black
            // until the first change.
            SetBg(_bgBackSp, _black);
            SetBg(_bgFrontSp, _black);

            _bgFront.SetActive(true);
            _bgBack.SetActive(false);
        }
        /// <summary>
        /// frame and delay are passed to the fades as their length and start delay; loop is read
        /// only by FadeList.
        /// </summary>
        public static void ChangeBackground(string bgName,
                                            BgChangeEffects effect, 
                                            int frame,
                                            int delay,
                                            int loop)
        {
            // Cleared first so a caller polling IsChanged waits for this change and not an earlier
            // one; Simple sets it again before this method returns.
            IsChanged = false;
            BgName = bgName;
         
            switch (effect)
            {
                // Instant swap: the back is hidden, the front gets the image and IsChanged is true
                // at once; frame, delay and loop are ignored.
                case BgChangeEffects.Simple:
                    {
                        _bgBack.SetActive(false);
                        SetBg(_bgFrontSp, BgName);
                        BgChangeComplete();
                    } 
                    break;
                // Fade-out and fade-in run on the same front object; the sprite swap and the
                // fade-in start in the fade-out callback.
                case BgChangeEffects.Flicker:
                    {
                        _bgBack.SetActive(false);
                        FadeOutBg(frame, delay, () =>
                        {
                            SetBg(_bgFrontSp, BgName);
                            FadeInBg(frame, delay, BgChangeComplete);
                        });
                    }
                    break;
                // Cross-fade: the new image waits on the back layer while the front fades from 1
                // toward 0 over frame steps after delay, then CorrectBg moves the image to the
                // front and hides the back.
                case BgChangeEffects.Fade:
                    {
                        _bgBack.SetActive(true);
                        SetBg(_bgBackSp, BgName);
                        FadeOutBg(frame, delay, () =>
                        {
                            CorrectBg(BgName);
                            BgChangeComplete();
                        });
                    }
                    break;
                // Here the back shows black instead of the new image, so the picture fades to
                // black and the new image appears at once when CorrectBg puts it on the front.
                case BgChangeEffects.FadeBlack:
                    {
                        _bgBack.SetActive(true);
                        SetBg(_bgBackSp, _black);
                        FadeOutBg(frame, delay, () =>
                        {
                            CorrectBg(BgName);
                            BgChangeComplete();
                        });
                    }
                    break;
                // The front takes the new image and is faded up from alpha 0; the back layer's
                // state is not changed.
                case BgChangeEffects.FadeIn:
                    {
                        SetBg(_bgFrontSp, BgName);
                        FadeInBg(frame, delay, BgChangeComplete);
                    }
                    break;
                // Only fades the front away and deactivates it; BgName is stored but no sprite is
                // changed.
                case BgChangeEffects.FadeOut:
                    {
                        FadeOutBg(frame, delay, BgChangeComplete);
                    }
                    break;
                // Same steps as Flicker, except the back layer's active state is left as it was,
                // so if the back is active it shows while the front is faded out.
                case BgChangeEffects.FadeOutIn:
                    {
                        FadeOutBg(frame, delay,
                            () =>
                            {
                                SetBg(_bgFrontSp, BgName);
                                FadeInBg(frame, delay, BgChangeComplete);
                            }
                        );
                    }
                    break;
                case BgChangeEffects.FadeList:
                    {
                        ChangeBackgroundList(bgName, frame, loop, BgChangeComplete);
                    }
                    break;
            }
        }
        /// <summary>
        /// Plays the backgrounds in order, each cross-faded over frame steps, and repeats
        /// the whole list loop times. The callback argument is never called; finishing is reported
        /// through BgListComplete.
        /// </summary>
        public static void ChangeBackgroundList(string bgName,
                                                int frame,
                                                int loop,
                                                Action callback)
        {
            // Empty entries are dropped, so "a, b" gives two items.
            _bgs = bgName.Split(new[] { '\n', ',', ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            _loop = loop;
            _bgName = bgName;
            _frame = frame;
            // Lists of one to seven names are chained as nested callbacks, each FadeBg starting
            // the next when its fade ends and the last calling BgListComplete. For "a,b,c" the
            // screen cross-fades to a, then b, then c, each over frame steps with no delay.
            switch (_bgs.Length)
            {
                case 1:
                    FadeBg(_bgs[0], frame, BgListComplete);
                    break;
                case 2:
                    FadeBg(_bgs[0], frame,
                        () =>
                        {
                            FadeBg(_bgs[1], frame, BgListComplete);
                        });
                    break;

                case 3:
                    FadeBg(_bgs[0], frame, 
                        () =>
                            {
                                FadeBg(_bgs[1], frame,
                                    () =>
                                    {
                                        FadeBg(_bgs[2], frame, BgListComplete);
                                    });
                            });
                    break;
                case 4:
                    FadeBg(_bgs[0], frame,
                        () =>
                        {
                            FadeBg(_bgs[1], frame,
                                () =>
                                {
                                    FadeBg(_bgs[2], frame,
                                        () =>
                                        {
                                            FadeBg(_bgs[3], frame, BgListComplete);
                                        });
                                });
                        });
                    break;
                case 5:
                    FadeBg(_bgs[0], frame, 
                        () =>
                        {
                            FadeBg(_bgs[1], frame,
                                () =>
                                {
                                    FadeBg(_bgs[2], frame,
                                        () =>
                                        {
                                            FadeBg(_bgs[3], frame,
                                                () =>
                                                {
                                                    FadeBg(_bgs[4], frame, BgListComplete);
                                                });
                                        });
                                });
                        });
                    break;
                case 6:
                    FadeBg(_bgs[0], frame, 
                        () =>
                        {
                            FadeBg(_bgs[1], frame,
                                () =>
                                {
                                    FadeBg(_bgs[2], frame,
                                        () =>
                                        {
                                            FadeBg(_bgs[3], frame, 
                                                () =>
                                                {
                                                    FadeBg(_bgs[4], frame,
                                                        () =>
                                                        {
                                                            FadeBg(_bgs[5], frame, BgListComplete);
                                                        });
                                                });
                                        });
                                });
                        });
                    break;
                case 7:
                    FadeBg(_bgs[0], frame,
                        () =>
                        {
                            FadeBg(_bgs[1], frame,
                                () =>
                                {
                                    FadeBg(_bgs[2], frame,
                                        () =>
                                        {
                                            FadeBg(_bgs[3], frame,
                                                () =>
                                                {
                                                    FadeBg(_bgs[4], frame,
                                                        () =>
                                                        {
                                                            FadeBg(_bgs[5], frame,
                                                                () =>
                                                                {
                                                                    FadeBg(_bgs[6], frame, BgListComplete);
                                                                });
                                                        });
                                                });
                                        });
                                });
                        });
                    break;
                // A longer list is chained one step at a time by FadeCallback. An empty list is
                // only logged; IsChanged stays false, so a caller waiting on it never goes on.
                default:
                    if (_bgs.Length > 0)
                        FadeBg(_bgs[0], frame, FadeCallback(_bgs, 0));
                    else
                        Debug.Log("<color=red>Have not instruction</color>");
                    break;
            }
        }
        /// <summary>
        /// One list step with no delay: the back takes bgName, the front fades out over it, and
        /// CorrectBg copies bgName to the front before callback runs, so the next step again starts
        /// with the image on the front. If starting the step throws, the exception is swallowed,
        /// callback never runs, and IsChanged stays false.
        /// </summary>
        static void FadeBg(string bgName, int frame, Action callback)
        {
            try
            {
                SetBg(_bgBackSp, bgName);
                _bgBack.SetActive(true);
                FadeOutBg(frame, 0,
                            () =>
                            {
                                CorrectBg(bgName);
                                if (callback != null)
                                    callback();
                            });
            }
            catch {}
        }
        /// <summary>
        /// Returns what runs after the fade of bgs[step]: BgListComplete at the last index,
        /// otherwise an action that fades bgs[step + 1] and only builds its own follow-on when it
        /// runs, so the chain grows one step at a time. For nine names, step 0 leads to bgs[1] and
        /// step 8 returns BgListComplete. The action reads _frame, which ChangeBackgroundList set
        /// to the same frame value.
        /// </summary>
        static Action FadeCallback(string[] bgs, int step)
        {
            Debug.Log("FadeCallback");
            if (bgs.Length - 1 == step)
                return BgListComplete;

            step++;
            return () => FadeBg(bgs[step], _frame, FadeCallback(bgs, step));
        }
        /// <summary>
        /// Counts the stored loop down and replays the whole list while it is above 1. With loop 3
        /// the list plays three times (3 to 2, 2 to 1, then IsChanged is set); a loop of 0 or 1
        /// plays it once.
        /// </summary>
        static void BgListComplete()
        {
            if (_loop > 1)
            {
                _loop--;
                ChangeBackgroundList(_bgName, _frame, _loop, BgChangeComplete);
            }
            else
            {
                IsChanged = true;
            }
        }
        static void SetBg(tk2dSprite bgSp, string bgName)
        {
            Assets.Scripts.Core.SpriteManager.SpriteManager.SetSprite(bgSp, _cutCollection, bgName);
        }
        /// <summary>
        /// Ends a cross-fade: the front, which FadeOutBg deactivated, gets the image and is
        /// activated again, and the back is hidden. Exceptions are swallowed, so the callers go on
        /// to their next step even if this fails.
        /// </summary>
        static void CorrectBg(string bgName)
        {
            try
            {
                Assets.Scripts.Core.SpriteManager.SpriteManager.SetSprite(_bgFrontSp, _cutCollection, bgName);
                _bgFront.SetActive(true);
                _bgBack.SetActive(false);
            }
            catch { }
        }
        static void BgChangeComplete()
        {
            IsChanged = true;
        }

        //alpha
        public static void FadeInBg(int frame, 
                                    int delay,
                                    Action onFadeIn)
        {
            // Fades the front layer in: alpha is set to 0 before the layer is activated, so it
            // starts transparent, then Alpha.FadeOut is given 1 over frame steps after delay.
            // onFadeIn runs before the Alpha helper is destructed.
            try
            {
                var pict = _bgFront;
                Alpha alpha = new Alpha(pict);
                alpha.SetAlpha(0);
                pict.SetActive(true);
                alpha.OnFadeOut =
                    () =>
                    {
                        if (onFadeIn != null)
                            onFadeIn();
                        alpha.Destruct();
                    };
                alpha.FadeOut(1, frame, delay);
            }
            catch { }
        }
        //alpha
        public static void FadeOutBg(int frame,
                                   int delay,
                                   Action onFadeOut)
        {
            // Starts the front at alpha 1 and fades it toward 0. When the fade ends the front is
            // deactivated (the Unity truth test skips this if the object was destroyed) before
            // onFadeOut runs, so callbacks such as CorrectBg or FadeInBg must activate it again.
            try
            {
                var pict = _bgFront;
                Alpha alpha = new Alpha(pict);
                alpha.SetAlpha(1);
                pict.SetActive(true);
                alpha.OnFadeOut =
                    () =>
                    {
                        if (pict)
                            pict.SetActive(false);

                        if (onFadeOut != null)
                            onFadeOut();
                        alpha.Destruct();
                    };
                alpha.FadeOut(0, frame, delay);
            }
            catch { }
        }

        /// <summary>
        /// Same fade-in as FadeInBg, applied to any given object; if obj is null the exception is
        /// swallowed and onFadeIn never runs.
        /// </summary>
        public static void FadeIn(GameObject obj,
                            int frame, 
                            int delay,
                            Action onFadeIn)
        {
            try
            {
                var pict = obj;
                Alpha alpha = new Alpha(pict);
                alpha.SetAlpha(0);
                pict.SetActive(true);
                alpha.OnFadeOut =
                    () =>
                    {
                        if (onFadeIn != null)
                            onFadeIn();
                        alpha.Destruct();
                    };
                alpha.FadeOut(1, frame, delay);
            }
            catch { }
        }
        //alpha
        public static void FadeOut(GameObject obj,
                            int frame,
                            int delay,
                            Action onFadeOut)
        {
            // Same as FadeOutBg for any given object: once the fade ends the object is
            // deactivated, then onFadeOut runs.
            try
            {
                var pict = obj;
                Alpha alpha = new Alpha(pict);
                alpha.SetAlpha(1);
                pict.SetActive(true);
                alpha.OnFadeOut =
                    () =>
                    {
              
                        pict.SetActive(false);
                       
                        if (onFadeOut != null)
                            onFadeOut();
                        alpha.Destruct();
                    };
                alpha.FadeOut(0, frame, delay);
            }
            catch { }
        }


        /// <summary>
        /// Only the sprite images are reset to black; the layers' active states and the stored
        /// fields are left unchanged.
        /// </summary>
        internal static void Destruct()
        {
            SetBg(_bgBackSp, _black);
            SetBg(_bgFrontSp, _black);
        }
    }
}
