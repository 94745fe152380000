/*
 * Registers the particle emitters found under the cut's "Emmiters" child, keyed by object name,
 * and applies play, stop, show or hide commands to them by name. Init must run before EmmiterAct
 * or Destruct, because it creates the Emmiters dictionary. Each command sets the static IsActed
 * flag when done, and callers poll it.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.ParticlesSystem;
using System.Linq;

namespace Assets.Scripts.Cutscene.Controllers
{
    public class CutsceneEffectController
    {
        public enum CutsceneEffectAct
        {
            Play,
            Stop,
            Active,
            Inactive,
            InactiveAndClear,
        }

        /// <summary>
        /// When two children share a name, the one found earlier is kept and later ones are
        /// ignored; children without a ZennerelEmitter are not registered.
        /// </summary>
        public static Dictionary<string, ZennerelEmitter> Emmiters { get; private set; }
        public static bool IsActed;

        static GameObject _scene = null;

        public static void Init(GameObject cut)
        {
            _scene = GOManager.GetChildByName(cut, "Emmiters");
            var emmChilds = GOManager.GetAllChilds(_scene);
            Emmiters = new Dictionary<string, ZennerelEmitter>();

            foreach (var child in emmChilds)
            {
                ZennerelEmitter emmiter = child.GetComponent<ZennerelEmitter>();
                if (!(emmiter == null) && !Emmiters.ContainsKey(child.name))
                {
                    Emmiters.Add(child.name, emmiter);
                    emmiter.gameObject.SetActive(false);
                    emmiter.PlayEmitter();
                }
            }
        }
        public static void EmmiterAct(string name,
                                      CutsceneEffectAct act)
        {
            IsActed = false;
            //Delete spaces
            var emmList = name.Split('\n', ',', ' ');
            // Empty items are skipped: in "a, b" the space after the comma gives an empty item,
            // which is passed over so both "a" and "b" are handled.
            foreach (string emmiter in emmList.Where(emmiter => !string.IsNullOrEmpty(emmiter)))
            {
                // An unknown name ends the whole command: IsActed is set and the remaining names
                // are not handled, so for "a, x, b" with x unknown, a is handled and b is not.
                if (!Emmiters.ContainsKey(emmiter))
                {
                    Debug.Log("<color=red>Emmiter not found: </color>" + emmiter + ":" + act);
                    EmmiterActed();
                    return;
                }
                ZennerelEmitter em = Emmiters[emmiter];
                if (em == null)
                {
                    EmmiterActed();
                    return;
                }

                // Each action takes effect at once, so IsActed is already true after the first
                // name is handled; InactiveAndClear differs from Inactive only by also calling
                // StopEmitter.
                switch (act)
                {
                    case CutsceneEffectAct.Play:
                        em.gameObject.SetActive(true);
                        em.PlayEmitter();
                        EmmiterActed();
                        break;
                    case CutsceneEffectAct.Stop:
                        em.StopEmitter();
                        EmmiterActed();
                        break;
                    case CutsceneEffectAct.Active:
                        em.gameObject.SetActive(true);
                        EmmiterActed();
                        break;
                    case CutsceneEffectAct.Inactive:
                        em.gameObject.SetActive(false);
                        EmmiterActed();
                        break;
                    case CutsceneEffectAct.InactiveAndClear:
                        em.gameObject.SetActive(false);
                        em.StopEmitter();
                        EmmiterActed();
                        break;
                    default:
                        break;
                }
            }
        }

        public static void EmmiterActed()
        {
            IsActed = true;
        }

        /// <summary>
        /// Multiplies the middle color key's current alpha by alpha, so repeated calls compound:
        /// 200 with 0.5 gives 100, then 50. The byte cast drops any fraction.
        /// </summary>
        private static void SetAlpha(ZennerelEmitter emmiter, float alpha)
        {
            Color32 start = emmiter.PartData.ColorKeys[1];
            emmiter.PartData.ColorKeys[1] = new Color32(start.r, start.g, start.b, (byte)(start.a * alpha));
        }

        private static void EmmiterFade(ZennerelEmitter emmiter,
                                         float frame,
                                         bool fadeFromZero,
                                         System.Action callback)
        { 
            float value = (float)(1.0 / frame);
            for (int i = 0; i < frame; i++)
            {
                SetAlpha(emmiter, (float)value * i);
                Debug.Log("Alpha " + (float)value * i);
            }
        }
        public static void EmmiterFade(ZennerelEmitter emmiter,
                                       float time,
                                       bool fadeFromZero)
        {
            Debug.Log("Clr cunt: " + emmiter.PartData.ColorKeysCount);
            // Only emitters with exactly three color keys pass, since index 1 is read as the
            // middle key.
            if (emmiter.PartData.ColorKeysCount != 3)
            {
                Debug.Log("Emmiter has no 3 color key");
                return;
            }

            Color32 target = emmiter.PartData.ColorKeys[1];
            if (fadeFromZero)
            {
                Color32.Lerp(new Color32(target.r, target.g, target.b, 0), target, time);
            }
            else
            {
                Color32.Lerp(target, new Color32(target.r, target.g, target.b, 0), time);
            }
        }

        /// <summary>
        /// Stops every registered emitter, then empties the dictionary but keeps the dictionary
        /// object, so only a new Init refills it.
        /// </summary>
        public static void Destruct()
        {
            IsActed = false;
            _scene = null;

            foreach (string key in Emmiters.Keys)
                Emmiters[key].StopEmitter();

            Emmiters.Clear();
        }
    }
}
