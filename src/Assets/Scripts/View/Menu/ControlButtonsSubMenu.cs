using App.Core.ButtonsManager;
using App.View;
using App.View.Interface;
using Assets.Scripts.Controllers.Engine;
using Assets.Scripts.Core.GameObjectManager;
using UnityEngine;

namespace Assets.Scripts.View.Menu
{
    /// <summary>
    /// One row of the key settings: the keys bound to event index + 1 in the main and the
    /// alternative slot (children Main and Alt of the row, each a button with a Label). Clicking
    /// a slot asks the controls menu to capture a key for it; UpdateMain and UpdateAlt show the
    /// bindings the key mapper holds.
    /// </summary>
    public class ControlButtonsSubMenu : SubmenuContext
    {
        private readonly int _index;
        private readonly GameControlsOptions _parent;
        private readonly TKText _mainLabel;
        private readonly TKText _altLabel;

        public ControlButtonsSubMenu(GameObject clip, int index, GameControlsOptions parent)
        {
            _index = index;
            _parent = parent;
            GameObject main = GOManager.GetChildByName(clip, "Main");
            GameObject alt = GOManager.GetChildByName(clip, "Alt");
            _menuButtonsGO.Add(main);
            _menuButtonsGO.Add(alt);
            _mainLabel = new TKText(GOManager.GetChildByName(main, "Label"));
            _altLabel = new TKText(GOManager.GetChildByName(alt, "Label"));
            _menuButtons.Add(new GestureButton(main, () => parent.ClickButtonMain(_index)));
            _menuButtons.Add(new GestureButton(alt, () => parent.ClickButtonAlt(_index)));
            UpdateMain();
            UpdateAlt();
        }

        public void UpdateMain()
        {
            _mainLabel.SetText(KeyName(KeyboardInputMapperData.KeyboardInputKeyE.Main));
        }

        public void UpdateAlt()
        {
            _altLabel.SetText(KeyName(KeyboardInputMapperData.KeyboardInputKeyE.Alt));
        }

        private string KeyName(KeyboardInputMapperData.KeyboardInputKeyE slot)
        {
            return _parent.keyboardInputMapper.GetKeyByAction((GameEventE)(_index + 1), slot).ToString().ToUpper();
        }
    }
}
