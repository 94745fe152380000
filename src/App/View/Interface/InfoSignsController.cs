using App.View.Screens;
using Assets.Scripts.Controllers.InputButton;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using UnityEngine;

namespace App.View.Interface
{
    /// <summary>
    /// The input hints along a screen's edge: Back, Select and Change signs (children
    /// InfoSignBack, InfoSignSelect, InfoSignChange, each with a UObjSign animator and a Label),
    /// showing the key or pad button of the input in use. The constructor says which signs the
    /// screen has.
    /// </summary>
    public class InfoSignsController : ScreenComponent
    {
        private readonly bool _showBack;
        private readonly bool _showSelect;
        private readonly bool _showChange;

        private GameObject _back;
        private GameObject _select;
        private GameObject _change;
        private TKText _changeLabel;

        public InfoSignsController(bool isPause = false, bool showSelect = false, bool showChange = false)
            : base(string.Empty)
        {
            _showBack = isPause;
            _showSelect = showSelect;
            _showChange = showChange;
        }

        public override void PreInit()
        {
            SetBundlPrefab("gui", "InfoSigns");
        }

        protected override void InitChilds()
        {
            _back = GOManager.GetChildByName(_clip, "InfoSignBack");
            _select = GOManager.GetChildByName(_clip, "InfoSignSelect");
            _change = GOManager.GetChildByName(_clip, "InfoSignChange");
            _changeLabel = new TKText(GOManager.GetChildByName(_change, "Label"), false);
            new TKText(GOManager.GetChildByName(_back, "Label"), false).SetText(Lang.Transl("Back").ToUpper());
            new TKText(GOManager.GetChildByName(_select, "Label"), false).SetText(Lang.Transl("Select").ToUpper());
            GOManager.SetActive(_back, _showBack);
            GOManager.SetActive(_select, _showSelect);
            GOManager.SetActive(_change, _showChange);
        }

        protected override void OnShow()
        {
            UpdatePlayAnimation();
        }

        public void SetChangeButtonText(string text)
        {
            _changeLabel.SetText(text);
        }

        /// <summary>Plays on each sign the animation of the button for the input in use (keyboard or pad).</summary>
        public void UpdatePlayAnimation()
        {
            InputButtonSignController signs = InputButtonSignController.Instance;
            Play(_back, signs.GetBackButton());
            Play(_select, signs.GetAdvanceButton());
            Play(_change, signs.GetHorizontalSelectorButton());
        }

        private static void Play(GameObject sign, string animation)
        {
            GOManager.GetChildByName(sign, "UObjSign").GetComponent<tk2dSpriteAnimator>().Play(animation);
        }
    }
}
