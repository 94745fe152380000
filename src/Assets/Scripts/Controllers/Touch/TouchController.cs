// The game's touch control of the player's character: updated every frame with the character's
// other controls, it lets each tapped touch button count for one round of them, as a press.
using Assets.Scripts.Char;

namespace Assets.Scripts.Controllers.Touch
{
    public class TouchController
    {
        // The taps that were down at the previous update.
        private bool _attack;
        private bool _pickUp;
        private bool _use;
        private bool _useItem;

        /// <param name="charLogic">The player's character, whose controls read the touch ones.</param>
        public TouchController(CharLogic charLogic)
        {
        }

        public void TouchUpdate()
        {
            if (!TouchGuiController.TouchControll)
            {
                return;
            }
            // A tap seen by the previous round is let go now.
            if (_attack) KillerTouchGui.Attack = false;
            if (_pickUp) KillerTouchGui.PickUp = false;
            if (_use) KillerTouchGui.Use = false;
            if (_useItem) KillerTouchGui.UseItem = false;
            _attack = KillerTouchGui.Attack;
            _pickUp = KillerTouchGui.PickUp;
            _use = KillerTouchGui.Use;
            _useItem = KillerTouchGui.UseItem;
        }
    }
}
