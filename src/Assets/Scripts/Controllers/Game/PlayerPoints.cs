/*
 * Shows one floating score popup that rises in two linear tweens, fading in during the first and
 * fading out during the second. A caller first sets either the regular or the combo text, then
 * calls ShowPoints. When the first tween finishes, MoveUpAndHide fires the onShow callback and
 * starts the second leg. The end of the fade-out deactivates the object and passes it to
 * onComplete. The popup type set by the last Set...PointsToShow call decides the rise distance,
 * tween time and fade length through the three get...Mod helpers. Init must run first, because it
 * resolves the Message and ComboMessage children that the text setters write to.
 */
using System;
using System.Collections.Generic;
using App.View;
using Assets.Scripts.Core;
using Assets.Scripts.Core.Effects;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.TaskManager;
using Assets.Scripts.Npc;

using Holoville.HOTween;
using UnityEngine;

namespace Assets.Scripts.Controllers.Game
{
    public class PlayerPoints : MonoBehaviour
    {
        private GameObject _clip;
        private readonly TaskExecutor _taskExecutor = new TaskExecutor();
        /// <summary>
        /// Timers registered by AddTimer; FixedUpdate advances each of them once per physics step.
        /// </summary>
        private readonly List<TimerCustom> _timerList = new List<TimerCustom>();
        private TKText _message;
        private TKText _comboMessage;
        /// <summary>
        /// Invoked once the upward tween started by MoveUpAndShow completes; the controller uses it
        /// to release the next queued popup.
        /// </summary>
        private Action onShow;
        /// <summary>
        /// Invoked with this instance after the fade-out in Hide ends, so the owner can destroy it.
        /// </summary>
        private Action<PlayerPoints> onComplete;
        public enum PointsTypeE
        {
            regular,
            combo
        };
        /// <summary>
        /// Set by the last Set...PointsToShow call and read by all three mod helpers below.
        /// </summary>
        private PointsTypeE pointsType = PointsTypeE.regular;




        public void Init()
        {
            _clip = gameObject;
            // Starts hidden; Show sets alpha to zero before activating, so the popup never flashes
            // at full opacity.
            _clip.SetActive(false);
            _message = new TKText(GOManager.GetChildByName(_clip, "Message"));
            _comboMessage = new TKText(GOManager.GetChildByName(_clip, "ComboMessage"));
            _message.SetActive(false);
            _comboMessage.SetActive(false);
        }




        public void SetRegularPointsToShow(int score,string text)
        {
            // Score 50 with text "kill" becomes "+50 \nkill", displayed as "+50 \nKILL" once
            // SetPointsText upper-cases it.
            string fullText = "+"+score + " \n" + text;
            SetPointsText(fullText);
            pointsType = PointsTypeE.regular;
            _message.SetActive(true);
        }

        public void SetComboPointsToShow(int score, string text)
        {
            // Combo puts the text first: text "combo" with score 100 gives "COMBO\n+100" after
            // upper-casing.
            string fullText = text+"\n" + "+" + score;
            SetComboText(fullText);
            pointsType = PointsTypeE.combo;
            _comboMessage.SetActive(true);
        }



        /// <summary>
        /// Rise per tween leg in world units: 15 for regular and 40 for combo, so the two legs add
        /// up to 30 or 80. The trailing return is reached only by enum values outside both cases.
        /// </summary>
        private float getYMod()
        {
            switch (pointsType)
            {
                case PointsTypeE.regular:
                    return 15f;
                case PointsTypeE.combo:
                    return 40;
            }
            return 15f;
        }
        /// <summary>
        /// Length passed to Alpha.FadeOut: 15 for regular and 30 for combo.
        /// </summary>
        private int getTimerMod()
        {
            switch (pointsType)
            {
                case PointsTypeE.regular:
                    return 15;
                case PointsTypeE.combo:
                    return 30;
            }
            return 15;
        }
        /// <summary>
        /// Seconds per tween leg: 0.5 for regular and 1 for combo, so a regular popup tweens for
        /// one second in total.
        /// </summary>
        private float getTwinTimerMod()
        {
            switch (pointsType)
            {
                case PointsTypeE.regular:
                    return 0.5f;
                case PointsTypeE.combo:
                    return 1f;
            }
            return 0.5f;
        }

        public void ShowPoints()
        {
            MoveUpAndShow();
        }


        public void MoveUpAndShow()
        {
            Transform t = _clip.transform;
            // The target is taken from the current position, so the rise is relative to wherever
            // the popup sits at this moment.
            HOTween.To(t, getTwinTimerMod(),
                new TweenParms().Prop("position", new Vector3(t.position.x, t.position.y + getYMod(), t.position.z))
                    .Ease(EaseType.Linear)
                    .OnComplete(MoveUpAndHide));

            Show();
        }



        public void MoveUpAndHide()
        {


            // Fires before the second leg starts, so the next queued popup begins while this one
            // is still rising and fading.
            if (onShow != null)
                onShow();

            Transform t = _clip.transform;
            // This tween has no OnComplete; the fade started in Hide decides when the popup ends.
            HOTween.To(t, getTwinTimerMod(),
                new TweenParms().Prop("position", new Vector3(t.position.x, t.position.y + getYMod(), t.position.z))
                    .Ease(EaseType.Linear));
            Hide();

        }

        public void Show()
        {
            var alpha = new Alpha(_clip);
            alpha.SetAlpha(0);
            _clip.SetActive(true);

            // Only the Alpha helper is destroyed when this fade ends; the popup stays active.
            alpha.OnFadeOut = () => { alpha.Destruct(); };
            alpha.FadeOut(1, getTimerMod());
        }

        public void Hide()
        {
   
            var alpha = new Alpha(_clip);
            alpha.SetAlpha(1);

            alpha.OnFadeOut = () =>
            {
                alpha.Destruct();
                // Guards against the object having already been destroyed through Destruct before
                // the fade finishes.
                if (_clip != null)
                {
                    _clip.SetActive(false);
                }
                if (onComplete != null)
                    onComplete(this);
            };
            alpha.FadeOut(0, getTimerMod());

        }

        public void Destruct()
        {
            _message = null;
            if (_clip != null)
                GOManager.Destroy(_clip);
        }

        private void SetPointsText(string text)
        {
            _message.SetText(text.ToUpper());
        }

        private void SetComboText(string text)
        {
            _comboMessage.SetText(text.ToUpper());
        }


        /// <summary>
        /// Wraps the callback in a null check and adds the timer to the list that FixedUpdate
        /// processes; nullAfterComplete is passed to TimerCustom unchanged.
        /// </summary>
        private void AddTimer(int cnt, Action onComplete, bool nullAfterComplete = true)
        {
            var timer = new TimerCustom();
            timer.InitTimer(cnt, () =>
            {
                if (onComplete != null)
                    onComplete();
            }, nullAfterComplete);
            _timerList.Add(timer);
        }

        public void FixedUpdate()
        {
            for (int i = 0; i < _timerList.Count; i++)
            {
                _timerList[i].ProcessTimer();
            }
        }

        public void SetOnShow(Action action)
        {
            onShow = action;
        }

        public void SetOnComplete(Action<PlayerPoints> action)
        {
            onComplete = action;
        }
    }
}
