/*
 * Drives a button clip whose background is a tk2dSpriteAnimator, and uses the TypeBg value
 * directly as the frame to show: 0 for Normal, 1 for Down and 2 for Disable. The input code calls
 * DownListener, UpListener and ClickListener. A click passes the stored data object to the
 * response and then returns the face to Normal. The enable and visible flags gate all three
 * listeners, and SetEnable and SetVisible keep the shown frame in step with them.
 */
using System;
using Assets.Scripts.Core.GameObjectManager;
using UnityEngine;
using App.View;

namespace App.Core.ButtonsManager
{
    public class SimpleButton
    {
        private GameObject _clip;
        private Action<object> _response;
        private object _data;
        private GameObject _bg;
        private tk2dSpriteAnimator _animateBg;
        private bool _isInit;
        private bool _isVisible = true;
        private bool _isEnable = true;
        /// <summary>
        /// Starts true, so the first ClickListener works without a DownListener. After a click,
        /// UpListener clears it, so every later click needs a DownListener first.
        /// </summary>
        private bool _isDown = true;

        /// <summary>
        /// The default is Normal, so the first SetFace(Normal) is skipped and the animator keeps
        /// whatever frame it already had. For example, SetEnable(false) calls SetFrame(2).
        /// </summary>
        private TypeBg _currentType;
        private TKText _label;

        private enum TypeBg
        {
            Normal  = 0,
            Down    = 1,
            Disable = 2
        }

        public SimpleButton(GameObject clip, Action<object> response, object data = null)
        {
            _clip = clip;
            _response = response;
            _data = data;

            InitObjects();

            _label = new TKText(_clip.GetChildByName("Label"), false);
            SetVisible(true);
        }

        public void SetListener(Action<object> response, object data = null)
        {
            _response = response;
            _data = data;

            // A null response leaves _bg and _animateBg as the constructor found them; any other
            // response looks them up again.
            _isInit = _response != null;

            if (_isInit) InitObjects();
        }

        public bool Equals(GameObject other)
        {
            if (other == null) return false;
            return _clip == other;
        }
        public bool EqualsBg(GameObject other)
        {
            if (other == null) return false;
            return _bg == other;
        }

        public void Destruct()
        {
            // Returns a visible button to its Normal frame before the references are dropped. A
            // hidden button skips this because SetEnable returns early.
            SetEnable(true);

            RemoveObjects();
            if (_label != null)
            {
                _label.Destruct();
                _label = null;
            }
            _clip = null;
            _response = null;
            _data = null;
        }

        public void ActiveCollider(bool active)
        {
            if (_bg != null && _bg.GetComponent<Collider>() != null)
            {
                _bg.GetComponent<Collider>().enabled = active;
            }
        }

        public void SetEnable(bool value)
        {
            // While the button is hidden, enable changes are ignored entirely and the flag is not
            // stored.
            if (!_isVisible) return;
            _isEnable = value;
            SetFace(_isEnable ? TypeBg.Normal : TypeBg.Disable);
        }

        public void SetVisible(bool value)
        {
            // The face goes back to Normal before the clip is hidden, but _isEnable is kept. A
            // disabled button shown again therefore shows the Normal frame while it still ignores
            // input.
            if (!value) SetFace(TypeBg.Normal);
            GOManager.SetActive(_clip, value);
            _isVisible = value;
        }
        public bool IsVisible()
        {
            return _isVisible;
        }
        public GameObject GetComponent()
        {
            return _clip;
        }

        public void SetLabel(string text, bool roundCoord = false)
        {//needRoundCoord - нужно ли округлять координаты текста до Int, переназначить если глифы смазаны, или неверно стоят
            _label.SetText(text, roundCoord, default(Color));
        }

        private void InitObjects()
        {
            // An animator on the clip itself takes priority and makes the clip its own background.
            // Otherwise the animator is looked for on a child named "Bg".
            _animateBg = _clip.GetComponent<tk2dSpriteAnimator>();

            if (_animateBg != null)
            {
                _bg = _clip;
            }
            else
            {
                _bg = _clip.GetChildByName("Bg");
                if (_bg != null)
                {
                    _animateBg = _bg.GetComponent<tk2dSpriteAnimator>();
                }
            }
        }

        private void RemoveObjects()
        {
            _bg = null;
            _animateBg = null;
        }

        private void SetFace(TypeBg type)
        {
            // Repeated requests for the current face do not call SetFrame again.
            if (type == _currentType) return;
            _currentType = type;
            if (_animateBg != null)
            {
                _animateBg.SetFrame((int)_currentType);
            }
        }

        public void DownListener()
        {
            if (!_isEnable || !_isVisible) return;
            _isDown = true;
            SetFace(TypeBg.Down);
        }
        public void UpListener()
        {
            if (!_isDown || !_isEnable || !_isVisible) return;
            _isDown = false;
            SetFace(TypeBg.Normal);
        }
        public void ClickListener()
        {
            if (!_isDown || !_isEnable || !_isVisible) return;
            // The response runs before the face resets, and UpListener then clears _isDown.
            if (_response != null) _response(_data);
            UpListener();
        }
    }
}
