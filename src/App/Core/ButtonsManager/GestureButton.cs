/*
 * Wraps a button GameObject whose "Bg" child holds Normal, Over and Disable state clips, and
 * reacts to both touch and mouse. The constructor looks up those children, registers a TapGesture
 * on the clip with the global Gestures list and adds a MouseOverHandler that calls back into
 * MouseOver. Gesture start shows Over, gesture finish fires the click only while Over is still
 * showing, and cancel returns to Normal. SetActivate switches between Normal and Disable and
 * starts or stops an optional particle emitter under "Pict". Destruct must be called to take the
 * gesture out of Gestures and release the label and handler.
 */
using System;
using App.Core.InputManager;
using App.View;
using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Core;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.ButtonsManager;
using Assets.Scripts.Core.ParticlesSystem;
using UnityEngine;

namespace App.Core.ButtonsManager
{
    public class GestureButton
    {
        /// <summary>
        /// Checked only by MouseOver and MouseOut; the gesture handlers and OnClick ignore it.
        /// </summary>
        private bool canBeActive = true;
        private GameObject _clip;
        private GameObject _bg;
        private GameObject _overClip;
        private GameObject _disableClip;
        private GameObject _normalClip;
        private GameObject _pict;
        private ZennerelEmitter emitter;
        private Action _onClick;
        private Action _onMouseOut;
        private Action _onStart;
        private Action _onCancel;
        private bool visible = true;
        private TapGesture _gesture;
        private TKText _label;
        private TKText _labelShadow;
        
        /// <summary>
        /// Set true by a gesture start or a hover, and cleared only by MouseOut; click and cancel
        /// leave it as it is.
        /// </summary>
        private bool selected;
        public tk2dSpriteAnimator buttonAnimation;

        /// <summary>
        /// Written only through SetActivate; it gates the three gesture handlers and OnClick, and
        /// MouseOverHandler checks it before forwarding hovers.
        /// </summary>
        public bool Active;
        /// <summary>
        /// Read by MouseOverHandler through GetMouseOver before it forwards a hover; it defaults to
        /// true and is changed only by SetMouseOver.
        /// </summary>
        private bool mouseOver = true;
        private Color labelColor;
        private Color labelShadowColor;
        private Color activeLabelColor;
        private Color activeLabelShadowColor;
        private MouseOverHandler mouseOverHandler;

        public GestureButton(GameObject clip, Action onClick, Action onStart = null, Action onCancel = null, Action onMouseOut = null)
        {
            // A null clip returns before anything is built, so the gesture, labels and hover
            // handler stay null.
            if (clip == null) return;
            _onClick = onClick;
            _onCancel = onCancel;
            _onStart = onStart;
            _onMouseOut = onMouseOut;
            _clip = clip;
            // Handlers that change state first call DeactivateAllChilds on Bg and then enable one
            // of these three clips.
            _bg = _clip.GetChildByName("Bg");
            _overClip = _bg.GetChildByName("Over");
            _disableClip = _bg.GetChildByName("Disable");
            _normalClip = _bg.GetChildByName("Normal");
            _pict = _clip.GetChildByName("Pict");

            if (_pict != null)
            {
                var emiiterObj = _pict.GetChildByName("emmiter");
                if (emiiterObj != null)
                {
                    emitter = emiiterObj.GetComponent<ZennerelEmitter>();
                }
            }

            // The gesture stays in the global Gestures list until Destruct removes it.
            _gesture = new TapGesture();
            _gesture.Target = _clip;
            _gesture.OnStart = StartGesture;
            _gesture.OnFinish = ClickGesture;
            _gesture.OnCancel = CancelGesture;
            Gestures.Add(_gesture);

            _label = new TKText(_clip.GetChildByName("Label"), false);
            _labelShadow = new TKText(_clip.GetChildByName("LabelShadow"), false);

            // The component added here calls MouseOver on this button while the pointer is over
            // the clip.
            mouseOverHandler = _clip.AddComponent<MouseOverHandler>();
            mouseOverHandler.Init(this);

            GameObject uObjSign = _clip.GetChildByName("UObjSign");
            if (uObjSign != null)
            {
                buttonAnimation = uObjSign.GetComponent<tk2dSpriteAnimator>();
            }
            // Active starts false, so this call passes the value != Active test: it clears Bg,
            // shows Normal, hides Disable and starts the emitter.
            SetActivate(true);
        }

        public GameObject GetNormalClip()
        {
            return _normalClip;
        }

        public GameObject GetOverClip()
        {
            return _overClip;
        }

        public bool Selected
        {
            get { return selected; }
        }

        public bool CanBeActive
        {
            get { return canBeActive; }
            set { canBeActive = value; }
        }

        public bool Visible
        {
            get { return visible; }
            set { visible = value; }
        }

        private void StartGesture(GestureEvent evt)
        {
            if(Active)
            {
                _bg.DeactivateAllChilds();
                _overClip.SetActive(true);
                selected = true;
                if (_onStart != null) _onStart();
            }
        }
        private void ClickGesture(GestureEvent evt)
        {
            // The click fires only if Over is still showing, which StartGesture or MouseOver set;
            // if MouseOut hid Over after the press, the tap finishes without a click.
            if (Active && _overClip != null && _overClip.active)
            {
                _bg.DeactivateAllChilds();
                if(_normalClip != null) _normalClip.SetActive(true);
                if (_onClick != null) _onClick();
            }
        }

        public void OnClick()
        {
            if (Active)
            {
                // Unlike ClickGesture, this path plays the GUI click sound, skips the Over check
                // and does not clear the other Bg children before showing Normal.
                AudioController.Instance.PlayAudio(AudioController.Instance.S_GUI_CLICK, AudioController.ChannelTypeE.Effects, false, false);
                if (_normalClip != null) _normalClip.SetActive(true);
                if (_onClick != null) _onClick();
            }
        }
        private void CancelGesture(GestureEvent evt)
        {
            if (Active)
            {
                _bg.DeactivateAllChilds();
                if (_normalClip != null) _normalClip.SetActive(true);
                if (_onCancel != null) _onCancel();
            }
        }

        public void SetLabel(string label)
        {
            //needRoundCoord - нужно ли округлять координаты текста до Int, переназначить 
            //если глифы смазаны, или неверно стоят
            _label.SetText(label, false, default(Color));
            SetLabelShadow(label);
        }

        public void SetLabelShadow(string label)
        {
            _labelShadow.SetText(label, false, default(Color));
        }

        public void SetActivate(bool value)
        {
            // Bg is rebuilt only when the state really changes, so repeated calls with the same
            // value leave the state clips alone.
            if (value != Active)
            {
                Active = value;
                _bg.DeactivateAllChilds();
                if (_normalClip != null) _normalClip.SetActive(Active);
                if (_disableClip != null) _disableClip.SetActive(!Active);

            }

            // The emitter is handled on every call, even when Active did not change, so a repeated
            // SetActivate(true) calls PlayEmitter again.
            if (!value)
            {
                if (emitter != null)
                {
                    emitter.StopEmitter();
                    emitter.gameObject.SetActive(false);
                }
            }

            if (value)
            {
                if (emitter != null)
                {
                    emitter.PlayEmitter();
                    emitter.gameObject.SetActive(true);
                }
            }
        }

        public void SetVisible(bool value)
        {
            // This toggles the clip itself; the Visible property is a separate flag that this
            // method does not update.
            GOManager.SetActive(_clip, value);
        }

        public void MouseOver()
        {
            if (!CanBeActive)
            {
                return;
            }
            // Over is turned on without clearing the other Bg children, and the same onStart
            // callback as a press start is raised.
            _overClip.SetActive(true);
            selected = true;
            SetLableColor(activeLabelColor);
            SetLableShadowColor(activeLabelShadowColor);
            if (_onStart != null) _onStart();
        }

        public void MouseOut()
        {
            if (!CanBeActive)
            {
                return;
            }
            _overClip.SetActive(false);
            selected = false;
            SetLableColor(labelColor);
            SetLableShadowColor(labelShadowColor);

            if (_onMouseOut != null) _onMouseOut();
        }

        private void SetLableColor(Color color)
        {
            _label.SetColor(color);
        }

        private void SetLableShadowColor(Color color)
        {
            _labelShadow.SetColor(color);
        }

        public void SetLabelColors(Color lColor, Color lShadowColor)
        {
            labelColor = lColor;
            _label.SetColor(labelColor);

            labelShadowColor = lShadowColor;
            _labelShadow.SetColor(labelShadowColor);

            // This overwrites any hover colours set earlier with the Gui defaults, so
            // SetActiveLabelColors has to be called after this method to keep custom ones.
            activeLabelColor = Gui.GuiTextRed;
            activeLabelShadowColor = Gui.GuiTextUltramarine;
        }

        public void SetActiveLabelColors(Color lColor, Color lShadowColor)
        {
            activeLabelColor = lColor;
            activeLabelShadowColor = lShadowColor;
        }

        public void Destruct()
        {
            // The gesture is removed from the global list before it is destructed and dropped.
            Gestures.Remove(_gesture);
            if (_gesture != null)
            {
                _gesture.Destruct();
                _gesture = null;
            }
            _onClick = null;
            _onCancel = null;
            _onStart = null;
            _clip = null;
            _bg = null;
            _overClip = null;
            _disableClip = null;
            _normalClip = null;
            _label.Destruct();
            _label = null;
            mouseOverHandler.Destruct();
            mouseOverHandler = null;
        }

        public string GetClipName()
        {
            return _clip.name;
        }

        public void SetMouseOver(bool val)
        {
            mouseOver = val;
        }

        public bool GetMouseOver()
        {
            return mouseOver;
        }

        public void EnablePict()
        {
            _pict.SetActive(true);
        }

        public void DisablePict()
        {
            _pict.SetActive(false);
        }

        public void SetAnimation(string animation)
        {

            // Names that the animator does not know are ignored, and so is a button without a
            // "UObjSign" animator.
            if (buttonAnimation != null)
            {
                if (buttonAnimation.GetClipByName(animation) != null)
                {
                    buttonAnimation.Play(animation);
                }
            }
        }
    }
}
