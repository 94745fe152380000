// The game's touch-screen interface: set up when the entry point asks for touch control, it then
// keeps the object that the player can use (the use menu's target); it draws no menu.
using Assets.Scripts.SceneObjects;

namespace Assets.Scripts.Controllers.Touch
{
    public static class TouchGuiController
    {
        /// <summary>
        /// Whether Init has run.
        /// </summary>
        public static bool IsInited { get; private set; }

        /// <summary>
        /// Whether the player is controlled by touch.
        /// </summary>
        public static bool TouchControll { get; private set; }

        /// <summary>
        /// The object the player can use (the use menu's target); null when there is none.
        /// </summary>
        public static UObjectBase UObjectMenuTarget { get; private set; }

        public static void Init()
        {
            IsInited = true;
            TouchControll = true;
            UObjectMenuTarget = null;
        }

        public static void ShowUObjectMenu(UObjectBase uObject)
        {
            UObjectMenuTarget = uObject;
        }

        public static void HideUObjectMenu()
        {
            UObjectMenuTarget = null;
        }
    }
}
