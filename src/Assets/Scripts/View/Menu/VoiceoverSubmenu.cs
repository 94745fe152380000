using App.Core.ButtonsManager;
using static App.View.Gui;
using Assets.Scripts.Controllers.Engine;
using UnityEngine;

namespace Assets.Scripts.View.Menu
{
    /// <summary>
    /// Voiceover on or off. The choice is kept in this picker (the game options have no
    /// voiceover setting); each step shows and keeps the new value.
    /// </summary>
    public class VoiceoverSubmenu : SubmenuContext
    {
        public VoiceoverSubmenu(GameObject clip)
        {
            InitChilds(clip);
            availableValueList.Add("on");
            availableValueList.Add("off");
            currentIndex = 0;
            currentValue = availableValueList[0];
            SetNewLabel(currentValue.ToUpper());

            _menuButtons.Add(new GestureButton(_menuButtonsGO[0], PreviousValue));
            _menuButtons.Add(new GestureButton(_menuButtonsGO[1], NextValue));
        }

        protected override void Back()
        {
            if (GamePauseScrn.IsShow())
            {
                GamePauseScrn.optionsMenu.DeselectButtons();
                GamePauseScrn.HideOptions();
            }
        }
    }
}
