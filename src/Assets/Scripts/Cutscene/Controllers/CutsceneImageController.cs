/*
 * Collects the objects under the cut's "Scene" child by name and shows or hides them, either all
 * at once after a timer or with alpha fades. Init deactivates every collected object and must run
 * before ShowImage or Destruct. ShowImage applies one effect to each name in a list. The static
 * IsShowed flag is cleared at the start and set when an effect finishes, and callers poll it. The
 * movement controller also looks objects up in Images.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Cutscene.Controllers;
using Assets.Scripts.Core.Effects;
using System.Linq;
using Assets.Scripts.Core.SpriteManager;

namespace Assets.Scripts.Cutscene.Controllers
{
    public class CutsceneImageController : MonoBehaviour
    {
        public enum ImageShowEffects
        {
            SimpleShow,
            SimpleHide,
            FadeIn,
            FadeOut,
            FadeInOut,
        }

        /// <summary>
        /// Keyed by object name; when names repeat, the child found earlier is kept.
        /// </summary>
        public static Dictionary<string, GameObject> Images { get; private set; }
        public static bool IsShowed; 

        static GameObject _scene = null;

        public static void Init(GameObject cut)
        {
            _scene = GOManager.GetChildByName(cut, "Scene");
            Images = new Dictionary<string, GameObject>();
            var imgChilds = GOManager.GetAllChilds(_scene);
            foreach (var child in imgChilds)
            {
                child.active = false;
                if(!Images.ContainsKey(child.name))
                    Images.Add(child.name, child);
            }
        }
        public static void ShowImage(string imgName,
                                    ImageShowEffects effect,
                                    int frame, 
                                    int delay,
                                    int stay,
                                    int frameOut)
        {
            IsShowed = false;
            var imgList = imgName.Split('\n', ',', ' ', '\t');
            // As with emitters, empty items are skipped, so extra separators do not cut the list
            // short.
            foreach (string img in imgList.Where(emmiter => !string.IsNullOrEmpty(emmiter)))
            {
                // An unknown name ends the call: IsShowed is set and the names after it are
                // skipped.
                if (!Images.ContainsKey(img))
                {
                    Debug.Log("<color=red>Image not found: </color>" + img);
                    ImageShowComplete();
                    return;
                }
                GameObject gO = Images[img];
                if(gO == null)
                {
                    ImageShowComplete();
                    return;
                }

                // With several names, IsShowed becomes true as soon as any one of their effects
                // finishes, not when all have finished.
                switch (effect)
                {
                    // The hide or show is deferred by delay through CutsceneController.AddTimer;
                    // frame, stay and frameOut are ignored here.
                    case ImageShowEffects.SimpleHide:
                        {
                            CutsceneController.AddTimer(delay,
                                () =>
                                {
                                    gO.SetActive(false);
                                    ImageShowComplete();
                                }, true);
                        }
                        break;
                    case ImageShowEffects.SimpleShow:
                        {
                            CutsceneController.AddTimer(delay,
                                () =>
                                {
                                    gO.SetActive(true);
                                    ImageShowComplete();
                                }, true);
                        }
                        break;
                    case ImageShowEffects.FadeIn:
                        FadeInImg(gO, frame, delay, ImageShowComplete, 1);
                        break;
                    case ImageShowEffects.FadeOut:
                        FadeOutImg(gO, frame, delay, ImageShowComplete, 0);
                        break;
                    // Fades in over frame steps after delay, then the fade-in callback starts a
                    // fade-out over frameOut after stay; IsShowed is set only when the fade-out
                    // ends and the object has been deactivated.
                    case ImageShowEffects.FadeInOut:
                        FadeInImg(gO, frame, delay,
                            () =>
                            {
                                FadeOutImg(gO, frameOut, stay, ImageShowComplete, 0);
                            }, 1);
                        break;
                    default:
                        break;
                }
            }
        }
      
        private static void ImageShowComplete()
        {
            IsShowed = true;
        }

        //alpha
        public static void FadeInImg(GameObject pict,
                                     int frame,
                                     int delay,
                                     System.Action onFadeIn,
                                     float value = 1)
        {
            // Sets alpha 0 before activating the object, so it starts transparent, then gives
            // Alpha.FadeOut the target value over frame steps after delay; the object stays
            // active, and onFadeIn runs before the helper is destructed.
            try
            {
                Alpha alpha = new Alpha(pict);
                alpha.SetAlpha(0);
                if(pict != null)
                    pict.SetActive(true);
                alpha.OnFadeOut =
                    () =>
                    { 
                        if (onFadeIn != null)
                            onFadeIn();
                        alpha.Destruct();
                    };
                alpha.FadeOut(value, frame, delay);
            }
            catch { }
        }
        //alpha
        public static void FadeOutImg(GameObject pict,
                                    int frame,
                                    int delay,
                                    System.Action onFadeOut,
                                     float value = 0)
        {
            // Starts at alpha 1 and fades toward value; at the end the object is deactivated even
            // if value is above 0, then onFadeOut runs. If starting the fade throws, the exception
            // is swallowed and onFadeOut never runs.
            try
            {
                Alpha alpha = new Alpha(pict);
                alpha.SetAlpha(1);
                pict.SetActive(true);
                alpha.OnFadeOut =
                    () =>
                    {
                        if(pict != null)
                            pict.SetActive(false);

                        if (onFadeOut != null)
                            onFadeOut();
                        alpha.Destruct();
                    };
                alpha.FadeOut(value, frame, delay);
            }
            catch { }
        }

        /// <summary>
        /// Deactivates every stored object before clearing the dictionary, so ShowImage finds no
        /// names until Init runs again.
        /// </summary>
        public static void Destruct()
        {
            IsShowed = false;
            foreach (string key in Images.Keys)
                Images[key].SetActive(false);

            Images.Clear();
            _scene = null;
        }
    }
}
