// The game's on-screen touch controls of the killer: the stick's direction and the buttons held
// or tapped, which the character's controls read beside the keyboard and the gamepad.
using UnityEngine;

namespace Assets.Scripts.Controllers.Touch
{
    public static class KillerTouchGui
    {
        /// <summary>
        /// The stick's direction, each axis from -1 to 1; zero when it is not touched.
        /// </summary>
        public static Vector2 Move;

        // Held buttons.
        public static bool Dance;
        public static bool Rapid;

        // Tapped buttons: TouchController releases them once the character has had them.
        public static bool Attack;
        public static bool PickUp;
        public static bool Use;
        public static bool UseItem;
    }
}
