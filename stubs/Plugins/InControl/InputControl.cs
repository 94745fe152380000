// Stand-in for InControl's InputControl and TwoAxisInputControl: one control of a device (a
// button, a d-pad direction, a stick axis). No pad is attached on this machine, so every control
// that the game reads is InputDevice.Null's, which is never pressed and reads 0.
namespace InControl
{
    public class InputControl
    {
        /// <summary>From -1 to 1; a control of no device rests at 0.</summary>
        public float Value => 0f;

        public bool IsPressed => false;

        public bool WasPressed => false;

        public bool WasReleased => false;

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
        public InputControl Up { get; } = new InputControl();
        public InputControl Down { get; } = new InputControl();
        public InputControl Left { get; } = new InputControl();
        public InputControl Right { get; } = new InputControl();
    }
}
