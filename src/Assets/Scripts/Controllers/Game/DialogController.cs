/*
 * Shows a speech box whose text is revealed two characters at a time over a background that
 * resizes to fit. ShowDialogText wraps the text at about 60 characters per line and queues one
 * reveal step per two characters on a TaskExecutor. ShowDialogTextAndRemoveOnTimer also starts a
 * timer, ticked in FixedUpdate, that calls Hide. Hide fades the box out and marks it free again.
 * Init must run before any show call, since it looks up the "Bg" and "Message" children.
 */
using Assets.Scripts.Core.Effects;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.TaskManager;
using Assets.Scripts.Npc;
using App.View;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Assets.Scripts.Core.Localization;

namespace Assets.Scripts.Controllers.Game
{
    public class DialogController : MonoBehaviour
    {
        private GameObject _clip;
        private GameObject _bg;
        private tk2dSlicedSprite _bgSliced;
        private tk2dSpriteAnimator _bgSlicedAnim;
        private TKText _message;

        private TaskExecutor _taskExecutor = new TaskExecutor();

        /// <summary>
        /// Timers ticked every FixedUpdate. Entries stay in the list until DeleteTimers or Destruct
        /// clears it.
        /// </summary>
        private List<TimerCustom> _timerList = new List<TimerCustom>();

        private string _text;
        /// <summary>
        /// True from show until Hide's fade finishes; timed requests are ignored meanwhile.
        /// </summary>
        private bool _isDialogVisible = false;

        public Action Oncomplete;
        private Alpha alpha;

        public void Init()
        {

            _clip = gameObject;
            _clip.SetActive(false);

            _bgSliced = GOManager.GetChildByName(_clip, "Bg").GetComponent<tk2dSlicedSprite>();
            _bgSliced.gameObject.active = true;

            _bgSlicedAnim = GOManager.GetChildByName(_clip, "Bg").GetComponent<tk2dSpriteAnimator>();
            _message = new TKText(GOManager.GetChildByName(_clip, "Message"));
            _message.SetText(string.Empty);
        }


        public void ShowDialogTextAndRemoveOnTimer(string tweenString, int delay = 150)
        {
            // A timed request made while a dialog is showing is dropped, not queued.
            if (_isDialogVisible) return;
            Console.WriteLine(tweenString);
            ShowDialogText(tweenString);
            // Display time grows with text length, e.g. 20 characters with the default 150 gives
            // 150 + 80 = 230.
            AddTimer(delay + tweenString.Length * 4, Hide, true);
        }
        public void ShowDialogText(string tweenString)
        {

            _clip.SetActive(true);
            _isDialogVisible = true;

			// Plays the "Bg" clip only when the animator has one.
			if(_bgSlicedAnim.GetClipByName("Bg")!=null)
			{
            _bgSlicedAnim.Play("Bg");
			}

            //staff for splitting/wrapping long words in scripts
            int nMaxLengthPerLine = 60;

            string[] wordCollection = tweenString.Split(' ');

            StringBuilder buffer = new StringBuilder();
            string sOneLineBuffer = string.Empty;


            foreach (string wordPiece in wordCollection)
            {
                // The length check counts the trailing space already in the buffer. A single word
                // longer than 60 characters still goes on one line unbroken.
                if (sOneLineBuffer.Length + wordPiece.Length > nMaxLengthPerLine)
                {
                    buffer.AppendLine(sOneLineBuffer);
                    sOneLineBuffer = string.Empty;
                }

                sOneLineBuffer += string.Format("{0} ", wordPiece);
            }

            if (sOneLineBuffer.Length > 0)
            {
                buffer.AppendLine(sOneLineBuffer);
            }

            // TrimEnd removes the trailing space and final line break that AppendLine leaves.
            tweenString = buffer.ToString().TrimEnd();

            // Drops reveal steps still pending from an earlier text, so two texts do not
            // interleave.
            _taskExecutor.Clean();
            _message.SetText(string.Empty);
            // Leaves room for the whole string plus one.
            _message.SetMaxChars(tweenString.Length + 1);

            // Reveal steps show 2, 4, 6 and so on. For example, length 7 gives steps of 2, 4 and
            // 6, then the final task below shows all 7, which also covers odd lengths.
            int strLen = tweenString.Length / 2;

            for (int i = 1; i <= strLen; i++)
            {

                _taskExecutor.AddInstantTask(new TaskAction(SetDialogText, tweenString.Substring(0, i * 2)));
            }

            _taskExecutor.AddInstantTask(new TaskAction(SetDialogText, tweenString));
        }

        public void Hide()
        {
            alpha = new Alpha(_clip);
            // Fades from full opacity down to 0.
            alpha.SetAlpha(1);

            alpha.OnFadeOut =
               delegate
               {
                   // Clears the text and hides the box before marking it free for the next timed
                   // request.
                   alpha.Destruct();

                   SetDialogText(string.Empty);
                   _clip.SetActive(false);
                   _isDialogVisible = false;
               };

            alpha.FadeOut(0, 20);

        }



        public void Destruct()
        {
            _message = null;
            _bgSliced = null;
			_timerList.Clear();

            _taskExecutor.Clean();

            // Hide may never have run, so alpha can still be null.
            if (alpha != null)
            {
                alpha.Destruct();
            }

            GOManager.Destroy(_clip);
        }

        private void PlaySound()
        {
        }
        private void SetDialogText(string text)
        {
            _message.SetText(text.ToUpper());
            _bgSliced.gameObject.active = true;
            // Sizes the background to the rendered text bounds plus 10 in width and 4 in height.
            // It is recomputed on every reveal step, so the box grows with the text.
            _bgSliced.dimensions = new Vector2(_message.GetTextMesh().GetComponent<Renderer>().bounds.size.x + 10, _message.GetTextMesh().GetComponent<Renderer>().bounds.size.y + 4);
        }

        private void AddTimer(int cnt, Action onComplete, bool nullAfterComplete = true)
        {
            TimerCustom t = new TimerCustom();
            t.InitTimer(cnt, delegate
            {
                // A null onComplete is allowed; the wrapper then does nothing when the timer ends.
                if (onComplete != null)
                {
                    onComplete();
                }

            }, nullAfterComplete);
            _timerList.Add(t);
        }

        public void FixedUpdate()
        {
            for (int i = 0; i < _timerList.Count; i++)
            {
                _timerList[i].ProcessTimer();
            }
        }

        public void DeleteTimers()
        {
            _timerList.Clear();
        }
    }
}
