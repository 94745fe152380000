using UnityEngine;

namespace App.View
{
    /// <summary>
    /// The text of an object's NGUI UILabel. An absent object or one without a label is
    /// tolerated.
    /// </summary>
    public class NGUITextLabel
    {
        private UILabel _label;

        /// <param name="logMissing">Log an error when the object has no label.</param>
        public NGUITextLabel(GameObject clip, bool logMissing = true)
        {
            if (clip != null)
                _label = clip.GetComponent<UILabel>();
            if (_label == null && logMissing)
                Debug.LogError("NGUITextLabel: no UILabel on " + (clip != null ? clip.name : "null"));
        }

        public void SetText(string text)
        {
            if (_label != null)
                _label.text = text;
        }

        public string GetText()
        {
            return _label != null ? _label.text : string.Empty;
        }
    }
}
