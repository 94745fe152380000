/*
 * A Unity component that, on Start, localizes the keyboard and gamepad control titles under its
 * own GameObject.
 */
using App.View.Interface;
using UnityEngine;

namespace Assets.Scripts.View.Interface
{
    public class ControlsMenuLocalizer : MonoBehaviour
    {
        private void Start()
        {
            GamePauseScreen.LocalizeTitles(gameObject);
        }
    }
}
