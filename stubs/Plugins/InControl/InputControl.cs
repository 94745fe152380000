// Stand-in for InControl's InputControl and TwoAxisInputControl: one control of a device (a
// button, a d-pad direction, a stick axis), read from the engine's keys: a control is pressed
// while one of its keys is held; an axis is its positive keys less its negative keys.
using System.Linq;
using UnityEngine;

namespace InControl
{
    public class InputControl
    {
        private readonly KeyCode[] _positive;
        private readonly KeyCode[] _negative;

        internal InputControl(KeyCode[] positive, KeyCode[] negative = null)
        {
            _positive = positive ?? new KeyCode[0];
            _negative = negative ?? new KeyCode[0];
        }

        private KeyCode[] keys => _positive.Concat(_negative).ToArray();

        /// <summary>From -1 to 1: 1 while a positive key is held, -1 while a negative one is, 0 for both or none.</summary>
        public float Value
        {
            get
            {
                float value = 0f;
                if (_positive.Any(Input.GetKey))
                    value += 1f;
                if (_negative.Any(Input.GetKey))
                    value -= 1f;
                return value;
            }
        }

        public bool IsPressed => keys.Any(Input.GetKey);

        /// <summary>Pressed this frame and not the frame before.</summary>
        public bool WasPressed => keys.Any(Input.GetKeyDown) && !keys.Any(k => Input.GetKey(k) && !Input.GetKeyDown(k));

        /// <summary>Let go this frame, with no other key of the control still held.</summary>
        public bool WasReleased => keys.Any(Input.GetKeyUp) && !IsPressed;

        public static implicit operator bool(InputControl control)
        {
            return control.IsPressed;
        }

        public static implicit operator float(InputControl control)
        {
            return control.Value;
        }
    }

    /// <summary>A stick or d-pad as a whole: its four directions.</summary>
    public class TwoAxisInputControl
    {
        public InputControl Up { get; }
        public InputControl Down { get; }
        public InputControl Left { get; }
        public InputControl Right { get; }

        internal TwoAxisInputControl(InputControl up, InputControl down, InputControl left, InputControl right)
        {
            Up = up;
            Down = down;
            Left = left;
            Right = right;
        }
    }
}
