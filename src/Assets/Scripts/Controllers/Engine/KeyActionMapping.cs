// The game's binding of one input event to a main and an alternative key, saved with the key
// mapping file.
using System;
using UnityEngine;

namespace Assets.Scripts.Controllers.Engine
{
    /// <summary>
    /// Act calls the callback with the event. The callback is kept as its target object and
    /// method name, so a mapping read back from the saved file calls the same method on the
    /// deserialized target.
    /// </summary>
    [Serializable]
    public class KeyActionMapping
    {
        private GameEventE gameEvent;
        private KeyCode mainKey;
        private KeyCode altKey;
        private bool keyHold;
        private object target;
        private string method;

        [NonSerialized]
        private Action<GameEventE> act;

        /// <summary>
        /// With hold, the event fires every frame that a key is held; without, only on the frame
        /// it is pressed.
        /// </summary>
        public KeyActionMapping(GameEventE gameEvent, KeyCode mainKey, KeyCode altKey, Action<GameEventE> act, bool hold)
        {
            this.gameEvent = gameEvent;
            this.mainKey = mainKey;
            this.altKey = altKey;
            this.act = act;
            target = act.Target;
            method = act.Method.Name;
            keyHold = hold;
        }

        public void Act()
        {
            if (act == null)
            {
                act = (Action<GameEventE>) Delegate.CreateDelegate(typeof(Action<GameEventE>), target, method);
            }
            act(gameEvent);
        }

        public bool KeyHold()
        {
            return keyHold;
        }

        public bool KeyPress()
        {
            return !keyHold;
        }

        public GameEventE GetGameEvent()
        {
            return gameEvent;
        }

        public bool CompareToAction(GameEventE action)
        {
            return gameEvent == action;
        }

        public KeyCode GetMainKey()
        {
            return mainKey;
        }

        public KeyCode GetAltKey()
        {
            return altKey;
        }

        public void SetMainKey(KeyCode key)
        {
            mainKey = key;
        }

        public void SetAltKey(KeyCode key)
        {
            altKey = key;
        }
    }
}
