/*
 * Shows a mm:ss countdown and calls a callback when it runs out. Start stores the singleton,
 * caches the text meshes and then deactivates the object, so the object must start out active and
 * its Start must run before any SetLevelTimer call. SetLevelTimer reactivates the object, sets the
 * remaining seconds and stores the callback. Update then counts down by frame time, redraws the
 * digits and fires the callback once.
 */
using System;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using UnityEngine;

namespace Assets.Scripts.Controllers.Game
{
	/// <summary>
	/// LEvel timer on top of hte game screen
	/// </summary>
	public class LevelTimerController : MonoBehaviour
	{
		private static LevelTimerController _instance;

		private GameObject _timer;
		private tk2dTextMesh _minText;
		private tk2dTextMesh _minShadow;
		private tk2dTextMesh _separatorText;
		private tk2dTextMesh _separatorShadow;
		private tk2dTextMesh _secText;
		private tk2dTextMesh _secShadow;
		private GameObject _title;
		private tk2dTextMesh _titleText;
		private tk2dTextMesh _titleShadow;
        private Action _onComplete;

		/// <summary>
		/// LevelTimerController singleton
		/// </summary>
		public static LevelTimerController Instance
		{
			get { return _instance; }
		}

        private float _timeRemaining;

		private void Start()
		{
			_instance = this;

			_title = GOManager.GetChildByName(gameObject, "Title");
			_titleText = GOManager.GetChildByName(_title, "TitleText").GetComponent<tk2dTextMesh>();
            _titleShadow = GOManager.GetChildByName(_title, "TitleShadow").GetComponent<tk2dTextMesh>();
            _titleText.text = Lang.Transl("time").ToUpper() + ':';
            _titleShadow.text = _titleText.text;
			_timer = GOManager.GetChildByName(gameObject, "Timer");
			_minText = GOManager.GetChildByName(_timer, "MinText").GetComponent<tk2dTextMesh>();
			_minShadow = GOManager.GetChildByName(_timer, "MinShadow").GetComponent<tk2dTextMesh>();
			_separatorText = GOManager.GetChildByName(_timer, "SeparatorText").GetComponent<tk2dTextMesh>();
			_separatorShadow = GOManager.GetChildByName(_timer, "SeparatorShadow").GetComponent<tk2dTextMesh>();
			_secText = GOManager.GetChildByName(_timer, "SecText").GetComponent<tk2dTextMesh>();
			_secShadow = GOManager.GetChildByName(_timer, "SecShadow").GetComponent<tk2dTextMesh>();

			gameObject.SetActive(false);
		}

		private void SetMinutes(int min)
		{
			_minText.text = min.ToString("00");
			_minShadow.text = min.ToString("00");
		}

		private void SetSeconds(int sec)
		{
			_secText.text = sec.ToString("00");
			_secShadow.text = sec.ToString("00");
		}

		private void ShowSeparator(bool show)
		{
			_separatorText.gameObject.SetActive(show);
			_separatorShadow.gameObject.SetActive(show);
		}

		private void ChangeStateSeparator()
		{
			_separatorText.gameObject.SetActive(!_separatorText.gameObject.active);
			_separatorShadow.gameObject.SetActive(!_separatorShadow.gameObject.active);
		}

		private void ShowTime(int min, int sec)
		{
			SetMinutes(min);
			SetSeconds(sec);
		}

		private void ShowTime(float floatSec)
		{
			// For example, 179.6 seconds gives min 2 and sec floor(179.6 - 120) = 59, shown as
			// 02:59; the "00" format pads single digits.
			var min = Mathf.FloorToInt(floatSec/60);
			var sec = Mathf.FloorToInt(floatSec - min*60);
			ShowTime(min, sec);
		}

        public static void SetLevelTimer(int min, int sec, Action onComplete)
        {
            _instance._onComplete = onComplete;
            _instance.gameObject.SetActive(true);
            // Minutes and seconds are folded into one total, so 3 minutes and 0 seconds becomes
            // 180.
            _instance._timeRemaining = min * 60 + sec;
        }

        public static void SetLevelTimer(int secs, Action onComplete)
        {
            _instance._onComplete = onComplete;
            _instance.gameObject.SetActive(true);
            _instance._timeRemaining = secs;
        }

        public void Update()
        {
            // Any remaining time below one second counts as finished, so a timer set to 0 never
            // fires and a spent timer stays idle.
            if (Mathf.FloorToInt(_timeRemaining) == 0)
            {
                return;
            }
            _timeRemaining -= Time.deltaTime;
            ShowTime(_timeRemaining);

            // The callback fires on the frame when the remaining time first drops below one
            // second. The display then reads 00:00, and the next Update returns early, so the
            // callback fires only once.
            if (Mathf.FloorToInt(_timeRemaining) == 0 && _onComplete != null)
            {                
                _onComplete();
            }
        }
	}
}
