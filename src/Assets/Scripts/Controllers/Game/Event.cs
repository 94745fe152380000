/*
 * Holds a single static hook, InitSwat, which only writes "InitSwat" to the Unity log.
 */
using UnityEngine;

namespace Assets.Scripts.Controllers.Game
{
    public class Event
    {
        public Event()
        {
        }
        public static void InitSwat()
        {
            Debug.Log("InitSwat");
        }
    }
}
