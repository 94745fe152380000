/*
 * Keeps a static registry of SimpleButton wrappers around GameObjects and, once Init hooks
 * EnterFrame into FrameCreator's fixed loop, dispatches mouse and Escape input to them on each
 * tick. Add first removes entries that match the same clip through Equals, so re-adding a clip
 * replaces its handlers. A left press calls DownListener on buttons whose background is the object
 * hit by a physics raycast from the mouse. On release, the hit button gets ClickListener and every
 * other registered button gets UpListener. Escape calls the most recently pushed escape listener
 * without popping it, and falls back to the single default listener when the stack is empty.
 */
using System;
using System.Collections.Generic;
using App.View;
using Assets.Scripts.Core.FrameManager;
using UnityEngine;
using System.Linq;

namespace App.Core.ButtonsManager
{
    public class Buttons
    {
        /// <summary>
        /// Registry of live buttons; both Remove overloads call Destruct on each entry they drop.
        /// </summary>
        private static List<SimpleButton> _list = new List<SimpleButton>();
        private static Action _escapeListener = null;
        /// <summary>
        /// Escape handlers in push order; only the top one is invoked, and it stays on the stack
        /// until RemoveEscapeListener takes it out.
        /// </summary>
        private static Stack<Action> _stackEscape = new Stack<Action>();

        public static SimpleButton Add(GameObject clip, Action<object> response, object data = null)
        {
            // A null clip registers nothing and returns null, so callers must null-check the
            // result.
            if (clip == null)
            {
                return null;
            }

            SimpleButton button = new SimpleButton(clip, response, data);
            // Drops and destructs any existing entry matching this clip, so the button returned is
            // the only one Add leaves for it.
            Remove(clip);
            _list.Add(button);
            return button;
        }

        public static void Remove(GameObject clip)
        {
            // Matches are copied with ToList before removal, because removing from _list while
            // enumerating the lazy Where query would throw.
            List<SimpleButton> list = _list.Where(button => button.Equals(clip)).ToList();
            foreach (SimpleButton button in list)
            {
                button.Destruct();
                _list.Remove(button);
            }
            list.Clear();
        }

        public static void Remove(SimpleButton button)
        {
            // A null button is ignored.
            if (button == null)
            {
                return;
            }
            button.Destruct();
            _list.Remove(button);
        }

        public static void SetEnable(GameObject clip, bool value)
        {
            // Affects every entry matching the clip; with no match it does nothing.
            var tempList = _list.Where(button => button.Equals(clip));
            foreach (SimpleButton button in tempList)
            {
                button.SetEnable(value);
            }
        }

        public static void SetVisible(GameObject clip, bool value)
        {
            var tempList = _list.Where(button => button.Equals(clip));
            foreach (SimpleButton button in tempList)
            {
                button.SetVisible(value);
            }
        }

        /// <summary>
        /// EnterFrame runs only after this registration, so no input reaches any button before Init
        /// is called.
        /// </summary>
        public static void Init()
        {
            FrameCreator.AddFixed(EnterFrame);
        }

        private static void EnterFrame()
        {
            // Handlers are collected into buf and run only after scanning, so a handler that adds
            // or removes buttons does not change _list while it is being enumerated.
            List<Action> buf = new List<Action>();
            if (Input.GetKeyDown(KeyCode.Return))
            {
                Debug.Log(1);
            }
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Action removeFunction = null;
                // Peek, not Pop: the top handler fires again on every Escape until
                // RemoveEscapeListener takes it out.
                if (_stackEscape.Count > 0)
                {
                    removeFunction =  _stackEscape.Peek();
                }
                else
                {
                    removeFunction = _escapeListener;
                }
                if (removeFunction!= null)
                {
                    removeFunction();
                }
            }
            
            if (Input.GetMouseButtonDown(0))
            {
                GameObject mouseObject = GetMouseOnSprite();
                List<SimpleButton> list = _list.Where(button => button.EqualsBg(mouseObject)).ToList();
                foreach (SimpleButton button in list)
                {
                    buf.Add(button.DownListener);
                }
            }
            else if (Input.GetMouseButtonUp(0))
            {
                GameObject mouseObject = GetMouseOnSprite();
                // On release every registered button gets exactly one call, ClickListener if the
                // cursor is over its background and UpListener otherwise, so a press that drifts
                // off a button ends without a click.
                foreach (SimpleButton button in _list)
                {
                    if (button.EqualsBg(mouseObject))
                    {
                        buf.Add(button.ClickListener);
                    }
                    else
                    {
                        buf.Add(button.UpListener);
                    }
                }
            }

            buf.ForEach(act => act());

            buf.Clear();
            buf = null;
        }

        /// <summary>
        /// Returns the GameObject of the closest 3D collider hit within 1000 units along the main
        /// camera ray through the mouse, or null; objects without a 3D collider cannot be clicked.
        /// </summary>
        private static GameObject GetMouseOnSprite()
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, 1000))
            {
                return hit.collider.gameObject;
            }
            return null;
        }

        //Add method with Escape listener
        public static void AddDefaultEscapeListener(Action act)
        {
            // Replaces rather than adds: there is one default listener, used only while the stack
            // is empty.
            _escapeListener = act;
        }

        public static void AddEscapeListener(Action act)
        {
            _stackEscape.Push(act);
        }

        /// <summary>
        /// Removes every occurrence of act by delegate equality, wherever it sits in the stack, not
        /// just the top.
        /// </summary>
        public static void RemoveEscapeListener(Action act)
        {
            // Enumerating a Stack yields top first, so it is walked in reverse and pushing keeps
            // the original order in the rebuilt stack.
            Stack<Action> q = new Stack<Action>();
            foreach (Action temp in _stackEscape.Reverse())
            {
                if (temp != act)
                {
                    q.Push(temp);
                }
            }
            _stackEscape = q;
        }
    }
}
