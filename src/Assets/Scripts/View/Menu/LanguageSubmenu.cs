/*
 * Left/right picker that cycles the game language among en, ru and de, using the two arrow buttons
 * wired to PreviousValue and NextValue. Applying a value writes it to GameOptionsController, saves
 * the options and clears both input contexts. It then reloads the MainMenu scene with the loader
 * action set to open the title menu. Back closes the options view on whichever of the title or
 * pause screens is showing.
 */
using System;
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
    public class LanguageSubmenu : SubmenuContext
    {
        public LanguageSubmenu(GameObject clip)
        {
            Init(clip);
        }

        /// <summary>
        /// InitChilds must run first to fill _menuButtonsGO. The value list must be filled before
        /// ReadCurrentValueFromGameOptions scans it.
        /// </summary>
        public void Init(GameObject clip)
        {
            InitChilds(clip);
            availableValueList.Add(GameOptionsController.LanguageE.en.ToString());
            availableValueList.Add(GameOptionsController.LanguageE.ru.ToString());
            availableValueList.Add(GameOptionsController.LanguageE.de.ToString());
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
            GameOptionsController.Instance.Language = currentValue;
            GameOptionsController.Instance.UpdateGameOptions();
            AppLoaderMainMenu.appLoaderAction = AppLoaderMainMenu.AppLoaderAction.OpenTitleMenu;
            Controllers.Game.MenuInputManager.Instance.SetSubmenuContext(null);
            Controllers.Game.MenuInputManager.Instance.SetMenuContext(null);
            // The scene reload comes last, after the options are saved and both input contexts are
            // cleared.
            Application.LoadLevel("MainMenu");
        }

        /// <summary>
        /// Matches the stored language code exactly. A code not in the list, such as fr, leaves
        /// currentIndex and currentValue as they were.
        /// </summary>
        public void ReadCurrentValueFromGameOptions()
        {
            int index = 0;
            string value = GameOptionsController.Instance.Language;
            foreach (string item in availableValueList)
            {
                if (item.Equals(value))
                {
                    currentIndex = index;
                    currentValue = availableValueList[currentIndex];
                    break;
                }
                index++;
            }
        }

        /// <summary>
        /// The two screens are checked independently, so if both report shown, both close their
        /// options.
        /// </summary>
        protected override void Back()
        {
            if (TitleScrn.IsShow())
            {
                TitleScrn.optionsMenu.DeselectButtons();
                App.View.Gui.TitleScrn.HideOptions();
            }
            if (GamePauseScrn.IsShow())
            {
                GamePauseScrn.optionsMenu.DeselectButtons();
                App.View.Gui.GamePauseScrn.HideOptions();
            }
        }
    }
}
