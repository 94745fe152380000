using System.Collections.Generic;
using App.Core.ButtonsManager;
using App.View;
using Assets.Scripts.Core.GameObjectManager;
using UnityEngine;

namespace Assets.Scripts.View.Menu
{
    /// <summary>
    /// A value picker inside a menu entry: a list of values, the current one shown on the entry's
    /// value label, and left and right buttons (children ButtonLeft and ButtonRight of the entry)
    /// that step through the list and apply the new value. Subclasses fill availableValueList,
    /// make the buttons and say how a value is read and applied.
    /// </summary>
    public class SubmenuContext
    {
        protected List<GameObject> _menuButtonsGO = new List<GameObject>();
        protected List<GestureButton> _menuButtons = new List<GestureButton>();
        protected List<string> availableValueList = new List<string>();
        protected int currentIndex;
        protected string currentValue;

        private TKText _valueLabel;
        private TKText _valueLabelShadow;

        /// <summary>Binds the entry's ButtonLeft, ButtonRight and its ValueLabel (with ValueLabelShadow).</summary>
        protected virtual void InitChilds(GameObject clip)
        {
            _menuButtonsGO = new List<GameObject>
            {
                GOManager.GetChildByName(clip, "ButtonLeft"),
                GOManager.GetChildByName(clip, "ButtonRight")
            };
            _valueLabel = new TKText(GOManager.GetChildByName(clip, "ValueLabel"));
            _valueLabelShadow = new TKText(GOManager.GetChildByName(clip, "ValueLabelShadow"), false);
        }

        /// <summary>Steps to the next value (after the last comes the first) and applies it.</summary>
        public void NextValue()
        {
            currentIndex = (currentIndex + 1) % availableValueList.Count;
            ChangeValue();
        }

        /// <summary>Steps to the previous value (before the first comes the last) and applies it.</summary>
        public void PreviousValue()
        {
            currentIndex = (currentIndex - 1 + availableValueList.Count) % availableValueList.Count;
            ChangeValue();
        }

        private void ChangeValue()
        {
            currentValue = availableValueList[currentIndex];
            UpdateLabel();
            ApplyChanges();
        }

        protected void SetNewLabel(string label)
        {
            _valueLabel.SetText(label);
            _valueLabelShadow.SetText(label);
        }

        public virtual void UpdateLabel()
        {
            SetNewLabel(currentValue.ToUpper());
        }

        protected virtual void ApplyChanges()
        {
        }

        public virtual void ReadCurrentValueFromGameOptions()
        {
        }

        /// <summary>What leaving the submenu does on its screen.</summary>
        protected virtual void Back()
        {
        }

        /// <summary>Highlights the picker's buttons: it has the input.</summary>
        public void SelectButtons()
        {
            _menuButtons.ForEach(b => b.MouseOver());
        }

        public void DeselectButtons()
        {
            _menuButtons.ForEach(b => b.MouseOut());
        }

        public void ExitSubmenu()
        {
            Back();
        }
    }
}
