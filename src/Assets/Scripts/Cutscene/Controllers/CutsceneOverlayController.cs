/*
 * Drives one full-screen overlay sprite, found under the camera's Cinematic child, for cutscenes.
 * Init must run first, because every other method uses the static _overlay it caches. OverlayScene
 * picks the sprite, the scale and sometimes the colour for a type, then shows, hides or fades the
 * sprite. Each path that finishes ends in OverlayActed, which sets IsShowed. Fades use a temporary
 * Alpha helper that is destroyed after its callback runs.
 */
namespace Assets.Scripts.Cutscene.Controllers
{
    using App.View;
    using Assets.Scripts.Core.Effects;
    using Assets.Scripts.Core.GameObjectManager;
    using Assets.Scripts.Core.SpriteManager;
    using Holoville.HOTween;
    using System;
    using UnityEngine;

    public class CutsceneOverlayController : MonoBehaviour
    {
        private const string CutCollection = "scCutsceneCommon";
        private static GameObject _cimematic = null;
        private static tk2dSprite _overlay;

        /// <summary>
        /// Cleared when OverlayScene starts and by Destruct, and set by OverlayActed once an action
        /// finishes.
        /// </summary>
        public static bool IsShowed = false;

        public enum OverlayAction
        {
            On,
            Off,
            FadeIn,
            FadeOut,
            FadeInOut,
            ZoomIn,
            ZoomOut
        }
        public enum OverlayTypes
        {
            BlackRect,
            WhiteRect,
            Flare,
            FlareRect
        }

        /// <summary>
        /// Caches the tk2dSprite at Cinematic/Overlay under the camera and hides it until an action
        /// shows it.
        /// </summary>
        public static void Init(tk2dCamera camera)
        {
            _cimematic = camera.gameObject.GetChildByName("Cinematic");

            _overlay = _cimematic.GetChildByName("Overlay").GetComponent<tk2dSprite>();
            _overlay.gameObject.SetActive(false);
        }

        /// <summary>
        /// inFrame and delay drive the first fade, while stay and frameOut are read only by
        /// FadeInOut, as the delay and length of its fade-out.
        /// </summary>
        public static void OverlayScene(OverlayTypes type, OverlayAction action, int inFrame,
                                        int delay = 0, int stay = 0, int frameOut = 0)
        {
            IsShowed = false;
            switch (type)
            {
                case OverlayTypes.BlackRect:
                    _overlay.transform.localScale = new Vector3(170, 95, 1);
                    _overlay.SetSprite(CutCollection, "blackBg");
                    _overlay.color = new Color(0, 0, 0, 255);
                    break;
                case OverlayTypes.WhiteRect:
                    _overlay.transform.localScale = new Vector3(170, 95, 1);
                    _overlay.SetSprite(CutCollection, "whiteBg");
                    _overlay.color = new Color(255, 255, 255, 255);
                    break;
                // The two flare types set no colour, so whatever colour an earlier call set stays
                // in place.
                case OverlayTypes.Flare:
                    _overlay.transform.localScale = new Vector3(15, 7, 1);
                    _overlay.SetSprite(CutCollection, "flare");
                    break;
                case OverlayTypes.FlareRect:
                    _overlay.transform.localScale = new Vector3(5.7f, 2.5f, 1);
                    _overlay.SetSprite(CutCollection, "flareRect");
                    break;
            }

            // ZoomIn and ZoomOut match no case here, so the sprite is set up but not shown and
            // IsShowed stays false.
            switch (action)
            {
                case OverlayAction.On:
                    _overlay.gameObject.SetActive(true);
                    OverlayActed();
                    break;
                case OverlayAction.Off:
                    _overlay.gameObject.SetActive(false);
                    OverlayActed();
                    break;
                case OverlayAction.FadeIn:
                    FadeIn(inFrame, delay, OverlayActed);
                    break;
                case OverlayAction.FadeOut:
                    FadeOut(inFrame, delay, OverlayActed);
                    break;
                case OverlayAction.FadeInOut:
                    // IsShowed is set only after the second fade, which is started from the first
                    // fade's callback once that fade has finished.
                    FadeIn(inFrame, delay, () => FadeOut(frameOut, stay, OverlayActed));
                    break;
            }
        }

        /// <summary>
        /// Forces the black full-screen sprite and fades it in over 15 frames with no delay, then
        /// sets IsShowed before running act, which may be null. The colour is left as it was.
        /// </summary>
        public static void OverlayOnSkip(Action act)
        {
            _overlay.transform.localScale = new Vector3(170, 95, 1);
            _overlay.SetSprite(CutCollection, "blackBg");
            FadeIn(15, 0, () =>
                    {
                        OverlayActed();
                        if (act != null) act();
                    });
        }

        public static void OverlayActed()
        {
            IsShowed = true;
        }

        /// <summary>
        /// Starts at alpha 0, activates the sprite and has the helper move alpha toward value (1 by
        /// default) over the given frame count after delay. The callback runs onFadeIn and then
        /// destroys the helper. An exception is dropped, which leaves onFadeIn uncalled.
        /// </summary>
        public static void FadeIn(int frame, int delay, Action onFadeIn, float value = 1.0f)
        {
            try
            {
                var fade = new Alpha(_overlay.gameObject);
                fade.SetAlpha(0);

                if (_overlay != null || _overlay.gameObject != null)
                {
                    _overlay.gameObject.SetActive(true);
                }
            
                fade.OnFadeOut = () => { if (onFadeIn != null) onFadeIn(); fade.Destruct(); };
                fade.FadeOut(value, frame, delay);
            }
            catch { }
        }

        /// <summary>
        /// Starts at alpha 1. On completion the sprite is deactivated before onFadeOut runs, so the
        /// callback already sees it hidden.
        /// </summary>
        public static void FadeOut(int frame, int delay, Action onFadeOut, float value = 0.0f)
        {
            try
            {
                var fade = new Alpha(_overlay.gameObject);
                fade.SetAlpha(1);
                _overlay.gameObject.SetActive(true);

                fade.OnFadeOut = () =>
                {
                    if (_overlay != null && _overlay.gameObject != null)
                        _overlay.gameObject.SetActive(false);

                    if (onFadeOut != null)
                        onFadeOut();

                    fade.Destruct();
                };
                fade.FadeOut(value, frame, delay);
            }
            catch { }
        }

        /// <summary>
        /// Only clears the flag, and the cached sprite stays usable without a new Init.
        /// </summary>
        internal static void Destruct()
        {
            IsShowed = false;
        }
    }
}
