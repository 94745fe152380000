// Stand-in for InControl's InputDevice and InputManager. No pad is attached on this machine, so
// the active device is InputDevice.Null, as InControl gives when none is: not attached, and none
// of its controls is ever pressed. The game reads the keyboard through its own key mapping.
namespace InControl
{
    public class InputDevice
    {
        public static readonly InputDevice Null = new InputDevice();

        public bool IsAttached => false;

        public InputControl Action1 { get; } = new InputControl();
        public InputControl Action2 { get; } = new InputControl();
        public InputControl Action3 { get; } = new InputControl();
        public InputControl Action4 { get; } = new InputControl();
        public InputControl RightBumper { get; } = new InputControl();
        public InputControl RightTrigger { get; } = new InputControl();
        public InputControl LeftTrigger { get; } = new InputControl();
        public TwoAxisInputControl DPad { get; } = new TwoAxisInputControl();
        public InputControl DPadUp => DPad.Up;
        public InputControl DPadDown => DPad.Down;
        public InputControl DPadLeft => DPad.Left;
        public InputControl DPadRight => DPad.Right;
        public InputControl LeftStickUp { get; } = new InputControl();
        public InputControl LeftStickDown { get; } = new InputControl();
        public InputControl LeftStickX { get; } = new InputControl();
        public InputControl LeftStickY { get; } = new InputControl();

        /// <summary>The menu (start) button went down this frame.</summary>
        public bool MenuWasPressed => false;

        /// <summary>A button of the device is held.</summary>
        public bool AnyButton => false;
    }

    public static class InputManager
    {
        public static InputDevice ActiveDevice => InputDevice.Null;
    }
}
