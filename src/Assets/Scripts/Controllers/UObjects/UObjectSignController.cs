using Assets.Scripts.Core.GameObjectManager;
using UnityEngine;

namespace Assets.Scripts.Controllers.UObjects
{
    /// <summary>
    /// A status bar prompt (Stuff/UObjSignContainer): the animated sign of the button to press
    /// (child "ButtonSign") and the text of what it does (child "SignText").
    /// </summary>
    public class UObjectSignController : MonoBehaviour
    {
        private tk2dSpriteAnimator _buttonSign;
        private tk2dTextMesh _signText;

        public void Init(GameObject container)
        {
            _buttonSign = GOManager.GetChildByName(container, "ButtonSign").GetComponent<tk2dSpriteAnimator>();
            _signText = GOManager.GetChildByName(container, "SignText").GetComponent<tk2dTextMesh>();
        }

        /// <summary>
        /// Shows the button sign named clipName.
        /// </summary>
        public void Play(string clipName)
        {
            _buttonSign.Play(clipName);
        }

        public void SetText(string text)
        {
            _signText.text = text;
        }
    }
}
