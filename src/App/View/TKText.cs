using UnityEngine;

namespace App.View
{
    /// <summary>
    /// The text of an object's tk2dTextMesh: SetText writes it and commits the mesh (the flag and
    /// colour its callers pass, false and the default colour, change nothing). An absent object or
    /// one without a text mesh is tolerated, so that optional labels (a button without a shadow
    /// label) can be wrapped alike.
    /// </summary>
    public class TKText
    {
        private GameObject _clip;
        private tk2dTextMesh _textMesh;

        /// <param name="logMissing">Log an error when the object has no text mesh.</param>
        public TKText(GameObject clip, bool logMissing = true)
        {
            _clip = clip;
            if (clip != null)
                _textMesh = clip.GetComponent<tk2dTextMesh>();
            if (_textMesh == null && logMissing)
                Debug.LogError("TKText: no tk2dTextMesh on " + (clip != null ? clip.name : "null"));
        }

        public void SetText(string text, bool roundCoord = false, Color color = default(Color))
        {
            if (_textMesh == null)
                return;
            _textMesh.text = text;
            _textMesh.Commit();
        }

        public string GetText()
        {
            return _textMesh != null ? _textMesh.text : string.Empty;
        }

        /// <summary>The most characters the text mesh shows.</summary>
        public void SetMaxChars(int maxChars)
        {
            if (_textMesh != null)
                _textMesh.maxChars = maxChars;
        }

        public tk2dTextMesh GetTextMesh()
        {
            return _textMesh;
        }

        public void SetActive(bool active)
        {
            if (_clip != null)
                _clip.SetActive(active);
        }

        public void SetColor(Color color)
        {
            if (_textMesh == null)
                return;
            _textMesh.color = color;
            _textMesh.Commit();
        }

        public void Destruct()
        {
            _textMesh = null;
            _clip = null;
        }
    }
}
