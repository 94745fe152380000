// The game's registry of pointer gestures: once a frame it finds the object under the pointer
// (the widget that NGUI's event system has under it, else a ray from the main camera) and feeds
// pointer down and up to the gestures of the innermost object there that has any, as a touch
// goes to the widget on top.
using System.Collections.Generic;
using Assets.Scripts.Core.FrameManager;
using UnityEngine;

namespace App.Core.InputManager
{
    public static class Gestures
    {
        private static readonly List<TapGesture> _list = new List<TapGesture>();

        /// <summary>
        /// Registers the gesture; Process reads the pointer every frame as a FrameCreator callback.
        /// </summary>
        public static void Add(TapGesture gesture)
        {
            _list.Add(gesture);
            FrameCreator.AddNormal(Process);
        }

        public static void Remove(TapGesture gesture)
        {
            _list.Remove(gesture);
        }

        /// <summary>
        /// Forgets every gesture, as a new set of screens is built.
        /// </summary>
        public static void Reset()
        {
            _list.Clear();
        }

        private static void Process()
        {
            bool down = Input.GetMouseButtonDown(0);
            bool up = Input.GetMouseButtonUp(0);
            if (!down && !up)
            {
                return;
            }
            GameObject hit = UICamera.hoveredObject;
            RaycastHit info;
            if (hit == null && Camera.main != null && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out info, 1000))
            {
                hit = info.collider.gameObject;
            }
            Transform on = hit != null ? hit.transform : null;
            while (on != null && !_list.Exists(g => g.Target == on.gameObject))
            {
                on = on.parent;
            }
            hit = on != null ? on.gameObject : null;
            // Callbacks may add or remove gestures, so a copy is walked.
            foreach (var gesture in new List<TapGesture>(_list))
            {
                if (down)
                {
                    gesture.Down(hit, Input.mousePosition);
                }
                if (up)
                {
                    gesture.Up(hit, Input.mousePosition);
                }
            }
        }
    }
}
