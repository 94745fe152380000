/*
 * Sound volume picker with values from 0 to 100 in steps of 10. It is built the same way as the
 * music picker but reads and writes the sound volume instead. The starting value comes from
 * GameOptionsController when the picker is built. ApplyChanges hands the chosen string to
 * SetSoundVolume and refreshes the audio options, and UpdateLabel shows currentValue again.
 */
using Assets.Scripts.Controllers.Engine;
using App.Core.ButtonsManager;
using static App.View.Gui;
using Assets.Scripts.Core.GameObjectManager;
using UnityEngine;
using App.Core;
using App.View.Screens;
using App.Data;
using Assets.Scripts.Core.Localization;

namespace Assets.Scripts.View.Menu
{
    public class SoundSubmenu : SubmenuContext
    {
        public SoundSubmenu(GameObject clip)
        {
            Init(clip);
        }

        /// <summary>
        /// InitChilds fills the button objects the arrow buttons are built on. The value list must
        /// exist before the stored volume is looked up in it.
        /// </summary>
        public void Init(GameObject clip)
        {
            InitChilds(clip);

            availableValueList.Add("0");
            availableValueList.Add("10");
            availableValueList.Add("20");
            availableValueList.Add("30");
            availableValueList.Add("40");
            availableValueList.Add("50");
            availableValueList.Add("60");
            availableValueList.Add("70");
            availableValueList.Add("80");
            availableValueList.Add("90");
            availableValueList.Add("100");

            ReadCurrentValueFromGameOptions();
            SetNewLabel(currentValue.ToUpper());

            GestureButton buttonLeft = new GestureButton(_menuButtonsGO[0], PreviousValue);
            buttonLeft.SetLabel(Lang.Transl(string.Empty).ToUpper());
            _menuButtons.Add(buttonLeft);

            GestureButton buttonRight = new GestureButton(_menuButtonsGO[1], NextValue);
            buttonRight.SetLabel(Lang.Transl(string.Empty).ToUpper());
            _menuButtons.Add(buttonRight);
        }

        protected override void ApplyChanges()
        {
            GameOptionsController.Instance.SetSoundVolume(currentValue);
            GameOptionsController.Instance.UpdateAudioOptions();
        }

        /// <summary>
        /// Truncates the stored volume to int and finds its text in the list; for example, 40
        /// selects index 4. A value between steps, such as 45, finds no match and keeps the
        /// previous selection.
        /// </summary>
        public override void ReadCurrentValueFromGameOptions()
        {
            int index = 0;
            int value = (int)GameOptionsController.Instance.GetSoundVolume();
            foreach (string item in availableValueList)
            {
                if (item.Equals(value.ToString()))
                {
                    currentIndex = index;
                    currentValue = availableValueList[currentIndex];
                    break;
                }
                index++;
            }
        }

        /// <summary>
        /// Closing depends on the visible screen. The title screen swaps the video and audio menu
        /// for the options menu; the pause screen deselects and hides its options.
        /// </summary>
        protected override void Back()
        {
			if (TitleScrn.IsShow())
			{
                TitleScrn.videoAudioOptionsMenu.Hide();
                App.View.Gui.TitleScrn.optionsMenu.Show();
            }
            if (GamePauseScrn.IsShow())
			{
				GamePauseScrn.optionsMenu.DeselectButtons();
                App.View.Gui.GamePauseScrn.HideOptions();
            }
        }

        public override void UpdateLabel()
        {
            SetNewLabel(currentValue.ToUpper());
        }
    }
}
