// The game's pointer gesture event: the object the gesture is on and where the pointer is.
using UnityEngine;

namespace App.Core.InputManager
{
    public class GestureEvent
    {
        public GameObject Target;

        public Vector3 Position;

        public GestureEvent(GameObject target, Vector3 position)
        {
            Target = target;
            Position = position;
        }
    }
}
