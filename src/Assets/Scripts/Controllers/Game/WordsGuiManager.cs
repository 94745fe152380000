/*
 * Plays a title word letter by letter, each letter being a child object named by its character
 * that pops in with a scale tween and a camera shake, followed by a sound when it lands. Each
 * tween's completion calls PlaySound, which calls PlayAnimation for the next step, so the letters
 * and then an optional score block play as one chain. When the chain ends, a one-step timer fires
 * Oncomplete and marks completion, after which the first key or button press calls
 * OncompleteAndPressButton once. PlayString does the setup in order, and TitleInit must run before
 * PlayAnimation or Destruct.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Controllers.Engine;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.TaskManager;
using Assets.Scripts.Npc;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;

namespace Assets.Scripts.Controllers.Game
{
    public class WordsGuiManager : MonoBehaviour
    {
        /// <summary>
        /// Replaced by TitleInit; each character names the child object used for that letter.
        /// </summary>
        private string _chars = "BUSTED";
        private int _digitCount = 5;
        private List<TimerCustom> _timerList = new List<TimerCustom >();

        private GameObject _clip;
        private tk2dCamera _camera;
        private Vector3 startCameraPos;
        private GameObject _bg;
        private GameObject[] _charImgs;
        private int _count;
        private GameObject[] _digits;
        private GameObject _score;
        private int _highScore = 0;
        private TaskExecutor taskManager = new TaskExecutor();
        private bool _playScore = true;
        private bool _completed;

        /// <summary>
        /// Oncomplete runs when the animation chain ends; OncompleteAndPressButton runs after that,
        /// on the next key or button press.
        /// </summary>
        public Action Oncomplete;
        public Action OncompleteAndPressButton;

        public void Init()
        {
            _clip = gameObject;
            _bg = GOManager.GetChildByName(_clip, "Bg");
            // Captures the camera's world position for RestoreDefaultCameraPosition.
            _camera = FindObjectOfType<tk2dCamera>();
            startCameraPos = _camera.transform.position;                    
            _bg.SetActive(true);
        }

        private void ScoreInit(int score)
        {
            _score = GOManager.GetChildByName(_clip, "score");
            // Without a "score" child, _score stays null and PlayAnimation skips the score step.
            if (_score == null)
            {
                return;
            }
            _score.SetActive(false);
            // Stores the passed score and shows the digit children, while the score block itself
            // stays hidden until ScoreAnimation.
            _highScore = score;
            _digits = new GameObject[_digitCount];
            _digits[0] = GOManager.GetChildByName(_score, "digit0");
            _digits[1] = GOManager.GetChildByName(_score, "digit1");
            _digits[2] = GOManager.GetChildByName(_score, "digit2");
            _digits[3] = GOManager.GetChildByName(_score, "digit3");
            _digits[4] = GOManager.GetChildByName(_score, "digit4");
            for (var i = 0; i < _digitCount; i++)
            {
                _digits[i] = GOManager.GetChildByName(_score, "digit" + i);
                _digits[i].SetActive(true);
            }
        }

        private void TitleInit(string title)
        {
            _chars = title;
            // fix font register
            if (_chars == "DEAD")
            {
                _chars = "DEAd";
            }
            if (_chars == "YBILI")
            {
                _chars = "YBILi";
            }
            _charImgs = new GameObject[_chars.Length];
            for (var i = 0; i < _chars.Length; i++)
            {
                // Each letter starts hidden and is revealed by CharAnimation in order.
                _charImgs[i] = GOManager.GetChildByName(_clip, _chars[i].ToString());
                _charImgs[i].SetActive(false);
            }
        }

        /// <summary>
        /// Without a score, the chain goes straight from the last letter to the Oncomplete timer.
        /// </summary>
        public void PlayString(string message)
        {
            Init();
            TitleInit(message);
            PlayAnimation();
        }

        public void PlayString(string message, int score)
        {
            Init();
            TitleInit(message);
            ScoreInit(score);
            PlayAnimation();
        }

        /// <summary>
        /// Wraps onComplete, which may be null, so that _completed is set after it runs; that flag
        /// turns on the button check in FixedUpdate.
        /// </summary>
        public void AddTimer(int cnt, Action onComplete, bool nullAfterComplete = true)
        {
            var timer = new TimerCustom();
            timer.InitTimer(cnt, () =>
            {
                if (onComplete != null)
                {
                    onComplete();
                }
                _completed = true;
            }, nullAfterComplete);
            _timerList.Add(timer);
        }

        public void FixedUpdate()
        {
            for (var i = 0; i < _timerList.Count; i++)
            {
                _timerList[i].ProcessTimer();
            }
            // Once the chain is complete, the first fixed step with any key or device button calls
            // OncompleteAndPressButton and clears it, so it fires only once.
            if (_completed)
            {
                if (Input.anyKey || InControl.InputManager.ActiveDevice.AnyButton)
                {
                    if (OncompleteAndPressButton != null)
                    {
                        OncompleteAndPressButton();
                        OncompleteAndPressButton = null;
                    }
                }
            }
        }

        private void PlaySound()
        {
            // The volume scales the base sound volume by the option percentage, so 0.8 at 50 gives
            // 0.4; PlayAnimation then advances the chain.
            AudioController.Instance.PlayInstantAudio(AudioController.Instance.S_LETTERFALL, Vector3.zero, AudioController.Instance.SoundVolume * GameOptionsController.Instance.GetSoundVolume() / 100f);
            PlayAnimation();
        }

        private float Rnd(int max)
        {
            // For example, with max 10, res is 5 plus 0 to 9, giving 5 to 14; even results become
            // 0, odd multiples of 3 are negated (9 gives -9), and others such as 7 pass through.
            var res = max / 2d + new System.Random().Next(max);
            if (res % 2 == 0)
            {
                res = 0;
            }
            else if (res % 3 == 0)
            {
                res *= -1;
            }
            return (float)res;
        }

        private void PlayAnimation()
        {
            // _count is the index of the next letter; past the last letter, the score plays once
            // and then the Oncomplete timer starts.
            if (_count >= _charImgs.Length)
            {
               if (_playScore && _score != null)
               {
                   ScoreAnimation(_score);
               }
               else
               {
                   AddTimer(1, Oncomplete);
               }
            }
            else
            {
                CharAnimation(_charImgs[_count]);
                _count++;
                CameraShake(10, 5);
            }
        }

        private void CameraShake()
        {
            // The shake runs only when Twitch is off; the target offset is -10 to 9 on x and y
            // with z set to 0, reached over 0.1 s.
            if(!Engine.GameOptionsController.Instance.IsTwitchEnable())
            {
                HOTween.To(_camera.transform, 0.1f, new TweenParms().Prop("localPosition", new Vector3(UnityEngine.Random.Range(-10, 10), UnityEngine.Random.Range(-10, 10), 0)).Ease(EaseType.Linear));
            }
        }

        /// <summary>
        /// Restores the world position captured in Init, unlike RestoreDefaultCamera, which uses
        /// fixed local coordinates and also resets zoom.
        /// </summary>
        public void RestoreDefaultCameraPosition()
        {
            _camera.transform.position = startCameraPos;
        }

        private int _shift, _loop;
        private Vector3 _position;
        private bool isMoved;

        /// <summary>
        /// Stores the shift, the loop count and the moving flag, then runs the shake.
        /// </summary>
        private void CameraShake(int shift, int loop)
        {
            _shift = shift;
            _loop = loop;
            isMoved = true;
            CameraShake();
        }

        private void CharAnimation(GameObject ch)
        {
            ch.SetActive(true);
            // A From tween with a relative scale starts the letter 25 units larger on x and y and
            // shrinks it to its set scale over 0.2 s; completion calls PlaySound, which continues
            // the chain.
            HOTween.From(ch.transform, 0.2f, new TweenParms()
                .Prop("localScale", new Vector3(25, 25, 0), true)
                .Ease(EaseType.EaseInOutSine)
                .OnComplete(PlaySound));
        }

        private void ScoreAnimation(GameObject score)
        {
            score.SetActive(true);
            HOTween.From(score.transform, 0.2f, new TweenParms()
                .Prop("localScale", new Vector3(5, 5, 0), true)
                .Ease(EaseType.EaseInOutSine)
                .OnComplete(onCompleteAnimations));
            // Clearing _playScore sends the next PlayAnimation to the Oncomplete timer instead of
            // replaying the score.
            _playScore = false;            
        }

        private void onCompleteAnimations()
        {
            // The camera goes back to the fixed local position (0, 0, -10) at zoom 1 before the
            // final sound and step.
            RestoreDefaultCamera();
            PlaySound();
        }

        /// <summary>
        /// Requires TitleInit to have filled _charImgs; digits are destroyed only when a score
        /// block was found.
        /// </summary>
        public void Destruct()
        {
            GOManager.Destroy(_bg);
            for (var i = 0; i < _charImgs.Count(); i++)
            {
                GOManager.Destroy(_charImgs[i]);
            }
            if (_score != null)
            {
                for (var i = 0; i < _digitCount; i++)
                {
                    GOManager.Destroy(_digits[i]);
                }
                GOManager.Destroy(_score);
            }
            GOManager.Destroy(_clip);
        }

        /// <summary>
        /// An axis below 0.5 moves along x, otherwise along y, by delta; each call also zooms in by
        /// 1%, so 1 becomes 1.01, and TweenFro reverses the move but not the zoom.
        /// </summary>
        private void TweenTo(float axis, int delta)
        {
            if (axis < 0.5f)
            {
                _camera.transform.localPosition = new Vector3(_camera.transform.localPosition.x + delta, _camera.transform.localPosition.y, _camera.transform.localPosition.z);
            }
            else
            {
                _camera.transform.localPosition = new Vector3(_camera.transform.localPosition.x, _camera.transform.localPosition.y + delta, _camera.transform.localPosition.z);
            }
            _camera.ZoomFactor *= 1.01f;
        }

        private void TweenFro(float axis, int delta)
        {
            if (axis < 0.5f)
            {
                _camera.transform.localPosition = new Vector3(_camera.transform.localPosition.x - delta, _camera.transform.localPosition.y, _camera.transform.localPosition.z);
            }
            else
            {
                _camera.transform.localPosition = new Vector3(_camera.transform.localPosition.x, _camera.transform.localPosition.y - delta, _camera.transform.localPosition.z);
            }
        }

        private void RestoreDefaultCamera()
        {
            _camera.transform.localPosition = new Vector3(0, 0, -10); 
            _camera.ZoomFactor = 1;
        }

        public void SetContinueMessage(string text)
        {
            // Looks up the ContinueText child on each call.
            var message = new App.View.TKText(GOManager.GetChildByName(_clip, "ContinueText"));
            message.SetText(text);
        }
    }
}
