/*
 * Holds three lists of callbacks, one for each Unity update phase, and runs them from a
 * FrameCreatorScript component that Init attaches to a new child of "EnterPoint". Each entry is an
 * ActionMethod holding the callback, a delay in seconds and the time gathered so far. On each pass
 * the entry adds Time.deltaTime and fires once the total reaches the delay, then its total goes
 * back to zero. The Add methods do nothing until Init has created that object, and each one first
 * removes any entry with an equal delegate, so a callback is listed at most once per phase.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Core.GameObjectManager;
using UnityEngine;

namespace Assets.Scripts.Core.FrameManager {
    public class FrameCreator {
        private static readonly FrameCreator instance = new FrameCreator();

        /// <summary>
        /// Entries for Update, FixedUpdate and LateUpdate in that order; within a list, callbacks
        /// run in the order they were added.
        /// </summary>
        private List<ActionMethod> _actionListNormal = new List<ActionMethod>();
        private List<ActionMethod> _actionListFixed = new List<ActionMethod>();
        private List<ActionMethod> _actionListLateUpdate = new List<ActionMethod>();

        private string _parentName = "EnterPoint";
        private string _objectName = "FrameCreator";

        private bool _isInit = false;
        private GameObject _object;
        private GameObject _parent;

        FrameCreator() {
        }

        public static FrameCreator Instance {
            get {
                return FrameCreator.instance;
            }
        }


        public static void Init() {
            Instance._parent = GameObject.Find(Instance._parentName);
            Instance._object = new GameObject(Instance._objectName);
            GOManager.SetParent(Instance._parent, Instance._object);

            // _isInit is set only here, so every Add call made before Init is dropped without
            // notice.
            if (Instance._object != null) {
                Instance._object.AddComponent<FrameCreatorScript>();
                Instance._isInit = true;
            }
        }

        public static void InvokeFixed() {
            // Walked by index as the engine's Mono List.ForEach does (it does not throw when a
            // callback adds or removes entries; .NET's does): an entry added now runs this pass.
            for (int i = 0; i < Instance._actionListFixed.Count; i++) { var act = Instance._actionListFixed[i];
                // Inside FixedUpdate, Time.deltaTime gives the fixed timestep, so the delay counts
                // physics steps times that step.
                act.CurrDelayCnt += Time.deltaTime;
                if (act.Delay <= act.CurrDelayCnt) {
                    if (act.DoDebug) {
                        Debug.Log("Invoke Method Name:" + act.Act.Method.Name + " Frame:" + Time.frameCount);
                    }

                    act.Act();
                    // The counter is set to zero rather than reduced by the delay, so any
                    // overshoot is lost. For example, with a delay of 0.1 and steps of 0.04, the
                    // totals are 0.04, 0.08 and 0.12, the callback fires on the third pass, and
                    // the extra 0.02 is dropped. A delay of 0 fires on every pass.
                    act.CurrDelayCnt = 0;
                }
            }
        }

        /// <summary>
        /// Same scheme as InvokeFixed, but Time.deltaTime here is the length of the frame, so the
        /// number of frames before a delay is reached changes with the frame rate.
        /// </summary>
        public static void InvokeNormal() {
            for (int i = 0; i < Instance._actionListNormal.Count; i++) { var act = Instance._actionListNormal[i];
                act.CurrDelayCnt += Time.deltaTime;
                if (act.Delay <= act.CurrDelayCnt) {
                    if (act.DoDebug) {
                        Debug.Log("Invoke Method Name:" + act.Act.Method.Name + " Frame:" + Time.frameCount);
                    }

                    act.Act();
                    act.CurrDelayCnt = 0;
                }
            }
        }

        /// <summary>
        /// Same scheme as InvokeNormal, run after every Update has finished in the frame.
        /// </summary>
        public static void InvokeLateUpdate() {
            for (int i = 0; i < Instance._actionListLateUpdate.Count; i++) { var act = Instance._actionListLateUpdate[i];
                act.CurrDelayCnt += Time.deltaTime;
                if (act.Delay <= act.CurrDelayCnt) {
                    if (act.DoDebug) {
                        Debug.Log("Invoke: " + act.Act.Method.Name + " Frame:" + Time.frameCount);
                    }
                    act.Act();
                    act.CurrDelayCnt = 0;
                }
            }
        }

        /// <summary>
        /// Adding a callback again replaces its old entry, so the new delay applies and the old
        /// accumulated time is thrown away.
        /// </summary>
        public static void AddFixed(Action act, float delay = 0f, bool doDebug = false) {
            if (!Instance._isInit) {
                return;
            }

            // Delegates are compared by target and method, so a new lambda instance never matches
            // an earlier one and is added beside it.
            FrameCreator.RemoveFixed(act);

            if (doDebug) {
                Debug.Log("AddFixed: " + act.Method.Name + " Frame:" + Time.frameCount);
                Debug.Log("Delay: " + delay + " Frame:" + Time.frameCount);
            }
            Instance._actionListFixed.Add(new ActionMethod(act, delay, doDebug));
        }

        public static void AddNormal(Action act, float delay = 0f, bool doDebug = false) {
            if (!Instance._isInit) {
                return;
            }

            FrameCreator.RemoveNormal(act);

            if (doDebug) {
                Debug.Log("AddNormal: " + act.Method.Name + " Frame:" + Time.frameCount);
                Debug.Log("Delay: " + delay);
            }
            Instance._actionListNormal.Add(new ActionMethod(act, delay, doDebug));
        }

        public static void AddLateUpdate(Action act, float delay = 0f, bool doDebug = false) {
            if (!Instance._isInit) {
                return;
            }

            FrameCreator.RemoveLateUpdate(act);

            if (doDebug) {
                Debug.Log("AddLateUpdate: " + act.Method.Name + " Frame:" + Time.frameCount);
                Debug.Log("Delay: " + delay);
            }
            Instance._actionListLateUpdate.Add(new ActionMethod(act, delay, doDebug));
        }

        public static void RemoveFixed(Action act) {
            // Removes every entry whose delegate is equal to act. There is no Init check, so this
            // also works before Init.
            Instance._actionListFixed.RemoveAll(e => e.Act == act);
        }

        public static void RemoveNormal(Action act) {
            Instance._actionListNormal.RemoveAll(e => e.Act == act);
        }

        public static void RemoveLateUpdate(Action act) {
            Instance._actionListLateUpdate.RemoveAll(e => e.Act == act);
        }

        /// <summary>
        /// Empties the list at once. The Invoke loop checks Count on each step, so a Clean called
        /// from inside a callback ends that pass.
        /// </summary>
        public static void CleanFixed() {
            Instance._actionListFixed.Clear();
        }

        public static void CleanNormal() {
            Instance._actionListNormal.Clear();
        }

        public static void CleanLateUpdate() {
            Instance._actionListLateUpdate.Clear();
        }

        private static float _timeLeft = 0.0f;
    }
}
