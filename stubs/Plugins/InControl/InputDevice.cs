// Stand-in for InControl's InputDevice and InputManager: the active device is the keyboard, read
// through the engine's keys, with a pad's controls on the keys that the game's keyboard mapping
// gives the same jobs: arrows for the d-pad and the left stick, Return for Action1 (select),
// Escape for Action2 (back) and the menu button, E for Action3 (attack), Space for Action4 (use),
// F for the right bumper (use item), Shift for the right trigger (sprint), Control for the left
// trigger (show suspects). No pad is attached on this machine, so the keyboard device reports
// IsAttached false (the game shows keyboard signs); InputDevice.Null reads no keys.
using System.Linq;
using UnityEngine;

namespace InControl
{
    public class InputDevice
    {
        public static readonly InputDevice Null = new InputDevice(false);

        public bool IsAttached { get; }

        public InputControl Action1 { get; }
        public InputControl Action2 { get; }
        public InputControl Action3 { get; }
        public InputControl Action4 { get; }
        public InputControl RightBumper { get; }
        public InputControl RightTrigger { get; }
        public InputControl LeftTrigger { get; }
        public InputControl DPadUp { get; }
        public InputControl DPadDown { get; }
        public InputControl DPadLeft { get; }
        public InputControl DPadRight { get; }
        public TwoAxisInputControl DPad { get; }
        public InputControl LeftStickUp { get; }
        public InputControl LeftStickDown { get; }
        public InputControl LeftStickX { get; }
        public InputControl LeftStickY { get; }
        private readonly InputControl _menu;
        private readonly InputControl[] _buttons;

        private InputDevice(bool readsKeys)
        {
            KeyCode[] Keys(params KeyCode[] keys) => readsKeys ? keys : new KeyCode[0];
            Action1 = new InputControl(Keys(KeyCode.Return));
            Action2 = new InputControl(Keys(KeyCode.Escape));
            Action3 = new InputControl(Keys(KeyCode.E));
            Action4 = new InputControl(Keys(KeyCode.Space));
            RightBumper = new InputControl(Keys(KeyCode.F));
            RightTrigger = new InputControl(Keys(KeyCode.LeftShift, KeyCode.RightShift));
            LeftTrigger = new InputControl(Keys(KeyCode.LeftControl, KeyCode.RightControl));
            _menu = new InputControl(Keys(KeyCode.Escape));
            DPadUp = new InputControl(Keys(KeyCode.UpArrow));
            DPadDown = new InputControl(Keys(KeyCode.DownArrow));
            DPadLeft = new InputControl(Keys(KeyCode.LeftArrow));
            DPadRight = new InputControl(Keys(KeyCode.RightArrow));
            DPad = new TwoAxisInputControl(DPadUp, DPadDown, DPadLeft, DPadRight);
            LeftStickUp = new InputControl(Keys(KeyCode.UpArrow));
            LeftStickDown = new InputControl(Keys(KeyCode.DownArrow));
            LeftStickX = new InputControl(Keys(KeyCode.RightArrow), Keys(KeyCode.LeftArrow));
            LeftStickY = new InputControl(Keys(KeyCode.UpArrow), Keys(KeyCode.DownArrow));
            _buttons = new[] { Action1, Action2, Action3, Action4, RightBumper, RightTrigger, LeftTrigger, DPadUp, DPadDown, DPadLeft, DPadRight };
        }

        internal static InputDevice Keyboard()
        {
            return new InputDevice(true);
        }

        /// <summary>The menu (start) button went down this frame.</summary>
        public bool MenuWasPressed => _menu.WasPressed;

        /// <summary>A button of the device is held.</summary>
        public bool AnyButton => _buttons.Any(b => b.IsPressed);
    }

    public static class InputManager
    {
        private static readonly InputDevice _keyboard = InputDevice.Keyboard();

        public static InputDevice ActiveDevice => _keyboard;
    }
}
