// The game's tap gesture on an object: the pointer goes down on it (OnStart), then up on it
// (OnFinish) or elsewhere (OnCancel). Gestures feeds it the pointer.
using System;
using UnityEngine;

namespace App.Core.InputManager
{
    public class TapGesture
    {
        public GameObject Target;

        public Action<GestureEvent> OnStart;
        public Action<GestureEvent> OnFinish;
        public Action<GestureEvent> OnCancel;

        /// <summary>
        /// True between a pointer down on the target and the next pointer up.
        /// </summary>
        public bool Started;

        /// <summary>
        /// True when the touched object is the target.
        /// </summary>
        public bool IsOn(GameObject hit)
        {
            return Target != null && hit == Target;
        }

        public void Down(GameObject hit, Vector3 position)
        {
            if (!IsOn(hit))
            {
                return;
            }
            Started = true;
            if (OnStart != null) OnStart(new GestureEvent(Target, position));
        }

        public void Up(GameObject hit, Vector3 position)
        {
            if (!Started)
            {
                return;
            }
            Started = false;
            var action = IsOn(hit) ? OnFinish : OnCancel;
            if (action != null) action(new GestureEvent(Target, position));
        }

        public void Destruct()
        {
            Target = null;
            OnStart = null;
            OnFinish = null;
            OnCancel = null;
            Started = false;
        }
    }
}
