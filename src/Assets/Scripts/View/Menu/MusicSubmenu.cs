/*
 * Picker for music volume in steps of 10 from 0 to 100, stored as strings and stepped with the two
 * arrow buttons. It starts from the volume in GameOptionsController. ApplyChanges passes the
 * chosen string to SetMusicVolume and then refreshes the audio options. Back returns to the
 * options menu on the title screen, and closes the options on the pause screen.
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
using Assets.Scripts.Controllers.Audio;

namespace Assets.Scripts.View.Menu
{
    public class MusicSubmenu : SubmenuContext
    {
        public MusicSubmenu(GameObject clip)
        {
            Init(clip);
        }

        public void Init(GameObject clip)
        {
            InitChilds(clip);
            // Eleven entries, with index i holding i*10, so a volume of 30 sits at index 3.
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

        public override void UpdateLabel()
        {
            SetNewLabel(currentValue.ToUpper());
        }

        protected override void ApplyChanges()
        {
            GameOptionsController.Instance.SetMusicVolume(currentValue);
            GameOptionsController.Instance.UpdateAudioOptions();
        }

        /// <summary>
        /// The volume is cast to int, dropping any fraction, then compared as text. For example,
        /// 70.9 becomes 70 and selects index 7, while 75 matches nothing and leaves currentIndex
        /// and currentValue unchanged.
        /// </summary>
        public override void ReadCurrentValueFromGameOptions()
        {
            int index = 0;
            int value = (int)GameOptionsController.Instance.GetMusicVolume();
            UnityEngine.Debug.Log("ReadCurrentValueFromGameOptions=" + value);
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
        /// On the title screen the video and audio menu is hidden and the options menu is shown.
        /// The pause-screen check also runs, deselecting and closing its options.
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
    }
}
