using System;
using App.Core.ButtonsManager;
using App.View;
using App.View.Interface;
using Assets.Scripts.Controllers.Engine;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core.Localization;
using UnityEngine;

namespace Assets.Scripts.View.Menu
{
    /// <summary>
    /// The Twitch options over the options menu: Twitch on, chat messages, expanded mode, the vote
    /// panel at the top, offline mode, and the seconds of a vote and of the pause between votes.
    /// Each entry holds a picker that takes left and right once the entry is clicked, as the
    /// volume pickers do; a change is set in the options and saved. Back closes it. The channel
    /// and the token are not set here: they are kept in gameOptions.xml.
    /// </summary>
    public class TwitchConfigPopup : MenuContext
    {
        private static readonly string[] OnOff = { "OFF", "ON" };
        /// <summary>The steps of the vote and pause pickers, a plain list around the options' default of 180 seconds.</summary>
        private static readonly string[] Seconds = { "10", "30", "60", "90", "120", "180", "240", "300" };

        private TwitchOptionSubmenu _enable;
        private TwitchOptionSubmenu _chat;
        private TwitchOptionSubmenu _expanded;
        private TwitchOptionSubmenu _positionTop;
        private TwitchOptionSubmenu _offline;
        private TwitchOptionSubmenu _vote;
        private TwitchOptionSubmenu _pause;

        public override void PreInit()
        {
            SetBundlPrefab("menu", "TwitchConfigPopup");
        }

        protected override void OnShow()
        {
            if (!buttonsCreated)
                CreateButtons();
            foreach (SubmenuContext submenu in _submenuList)
            {
                submenu.ReadCurrentValueFromGameOptions();
                submenu.UpdateLabel();
            }
            MenuInputManager.Instance.SetMenuContext(this);
            SelectFirstActive();
        }

        protected override void CreateButtons()
        {
            GameOptionsController options = GameOptionsController.Instance;
            _enable = AddPicker(0, "Twitch", OnOff, () => OnOff[options.IsTwitchEnable() ? 1 : 0]);
            _chat = AddPicker(1, "Chat", OnOff, () => OnOff[options.IsTwitchChatEnable() ? 1 : 0]);
            _expanded = AddPicker(2, "Expanded mode", OnOff, () => OnOff[options.IsTwitchExpandedMode() ? 1 : 0]);
            _positionTop = AddPicker(3, "Top position", OnOff, () => OnOff[options.IsTwitchPositionTopEnable() ? 1 : 0]);
            _offline = AddPicker(4, "Offline mode", OnOff, () => OnOff[options.IsTwitchOfflineEnable() ? 1 : 0]);
            _vote = AddPicker(5, "Vote", Seconds, () => options.GetTwitchVoteDurationInt().ToString());
            _pause = AddPicker(6, "Pause", Seconds, () => options.GetTwitchPauseDurationInt().ToString());
            _backButton = AddButton(7, "Back", OnClickBack);
            buttonsCreated = true;
        }

        private TwitchOptionSubmenu AddPicker(int index, string label, string[] values, Func<string> read)
        {
            TwitchOptionSubmenu picker = new TwitchOptionSubmenu(_menuButtonsGO[index], values, read, SaveOptions);
            _submenuList.Add(picker);
            AddButton(index, label, () => SelectSubmenu(picker));
            return picker;
        }

        /// <summary>The pickers' values into the options, saved.</summary>
        private void SaveOptions()
        {
            GameOptionsController.Instance.SetTwitchOptions(_enable.Value == "ON", _chat.Value == "ON", _expanded.Value == "ON",
                _positionTop.Value == "ON", _offline.Value == "ON", int.Parse(_vote.Value), int.Parse(_pause.Value));
            GameOptionsController.Instance.UpdateGameOptions();
        }

        private void OnClickBack()
        {
            Hide();
            MenuInputManager.Instance.SetMenuContext(Gui.TitleScrn.optionsMenu);
        }

        /// <summary>A picker of one Twitch option: its values, read from the options; a step saves them all.</summary>
        private class TwitchOptionSubmenu : SubmenuContext
        {
            private readonly Func<string> _read;
            private readonly Action _save;

            public TwitchOptionSubmenu(GameObject clip, string[] values, Func<string> read, Action save)
            {
                InitChilds(clip);
                availableValueList.AddRange(values);
                _read = read;
                _save = save;
                _menuButtons.Add(new GestureButton(_menuButtonsGO[0], PreviousValue));
                _menuButtons.Add(new GestureButton(_menuButtonsGO[1], NextValue));
            }

            public string Value
            {
                get { return currentValue; }
            }

            /// <summary>A value off the list (set in the file) is shown as it is; a step goes on from the list's first.</summary>
            public override void ReadCurrentValueFromGameOptions()
            {
                currentValue = _read();
                currentIndex = Math.Max(0, availableValueList.IndexOf(currentValue));
            }

            protected override void ApplyChanges()
            {
                _save();
            }
        }
    }
}
