/*
 * Init must run before Destruct: it hooks OnClick into the button's click list and keeps the entry
 * this returns, which Destruct later removes.
 */
using System;

namespace Assets.Scripts.Workshop.Windows
{
    /// <summary>
    /// An editor button: an NGUI button whose click runs an action. Destruct unhooks the action.
    /// </summary>
    public class ButtonBase
    {
        private UIButton _button;
        private Action _action;
        private EventDelegate _clickEntry;

        public void Init(UIButton button, Action action)
        {
            _button = button;
            _action = action;
            // Remove needs this exact entry, so without it the handler could not be unhooked.
            _clickEntry = EventDelegate.Add(_button.onClick, OnClick);
        }

        public UIButton GetButtonComp()
        {
            return _button;
        }

        public void Destruct()
        {
            if (_button != null)
            {
                _button.onClick.Remove(_clickEntry);
            }
            _button = null;
            _action = null;
            _clickEntry = null;
        }

        private void OnClick()
        {
            // After Destruct the action is null, so a click that still arrives does nothing.
            if (_action != null)
            {
                _action();
            }
        }
    }
}
