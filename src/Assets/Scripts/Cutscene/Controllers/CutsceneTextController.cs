/*
 * Types a cutscene message, one character per step, into the Text object under the camera's
 * Cinematic child. ShowMessage with arguments only stores the message and its timings in static
 * state. An instance's FixedUpdate then starts the parameterless ShowMessage, which reschedules
 * itself through CutsceneController.Pause. After the final step, MessageShown clears the text
 * following the phrase pause and sets IsShown.
 */
namespace Assets.Scripts.Cutscene.Controllers
{
    using App.View;
    using Assets.Scripts.Core.GameObjectManager;
    using UnityEngine;

    public class CutsceneTextController : MonoBehaviour
    {
        private static TKText _text;
        private static tk2dCamera _cameraGui;
        private static GameObject _cimematic;

        /// <summary>
        /// False while a message is pending or typing, and true once MessageShown has cleared it.
        /// </summary>
        public static bool IsShown = false;

        private static string _message = string.Empty;
        private static int _secPerChar = 5;
        private static int _secPauseMessage = 70;

        /// <summary>
        /// Step count at which typing ends. When it differs from the message length, the else
        /// branch of ShowMessage decides what each step shows.
        /// </summary>
        private static int _phace;
        private static bool _showMess;
        private static int _messCount;

        public static void Init(tk2dCamera camera)
        {
            _cameraGui = camera;
            _cimematic = _cameraGui.gameObject.GetChildByName("Cinematic");

            _text = new TKText(_cimematic.GetChildByName("Text"));
            _text.SetText(string.Empty);
        }

        /// <summary>
        /// Only stores the message and resets the counters; the typing itself is started once by
        /// FixedUpdate when _showMess is set.
        /// </summary>
        public static void ShowMessage(string mess, int perChar, int phrasePause, int phace)
        {
            IsShown = false;
            _messCount = 0;

            _secPerChar = perChar;
            _secPauseMessage = phrasePause;
            _message = mess;
            _phace = phace;
            _showMess = true;

            if (_text != null)
            {
                // Longer messages get a smaller scale. For example, a 185-character message falls
                // to the >= 180 branch and gets 1.2, while anything under 165 characters gets 1.5.
                if (mess.Length >= 200)
                    _text.GetTextMesh().scale = new Vector3(1f, 1f, 1f);
                else
                    if (mess.Length >= 190)
                        _text.GetTextMesh().scale = new Vector3(1.1f, 1.1f, 1f);
                    else
                        if (mess.Length >= 180)
                            _text.GetTextMesh().scale = new Vector3(1.2f, 1.2f, 1f);
                        else
                            if (mess.Length >= 165)
                                _text.GetTextMesh().scale = new Vector3(1.3f, 1.3f, 1f);
                            else
                                _text.GetTextMesh().scale = new Vector3(1.5f, 1.5f, 1f);
            }
        }

        private static void MessageShown()
        {
            try
            {
                _message = string.Empty;
                _messCount = 0;
                _text.SetText(_message);
                _showMess = false;
                IsShown = true;
            }
            catch { }
        }
        /// <summary>
        /// Each call reveals one more character and schedules itself after _secPerChar; FixedUpdate
        /// makes the first call once when _showMess is set.
        /// </summary>
        public static void ShowMessage()
        {
            if (_text == null) return;

            try
            {
                if (_phace == _message.Length)
                {
                    // Trace for "abc" with _phace 3: successive calls show "", "a", "ab" and
                    // "abc". The call showing "ab" raises _messCount to 3 and so schedules
                    // MessageShown alongside the next step. After "abc" the count is 4, so neither
                    // test passes and the chain stops.
                    if (_messCount <= _message.Length)
                    {
                        _text.SetText(_message.Substring(0, _messCount));
                        _messCount++;
                        CutsceneController.Pause(_secPerChar, ShowMessage);
                    }
                    if (_messCount == _message.Length)
                    {
                        CutsceneController.Pause(_secPauseMessage, MessageShown);
                    }
                }
                else
                {
                    // The shown prefix is capped at the message length, and the whole message
                    // appears once _messCount reaches _phace. For "hello" with _phace 2 the steps
                    // show "", "h", then all of "hello".
                    if (_messCount <= _phace)
                    {
                        int count = _messCount < _message.Length ? _messCount : _message.Length;
                        string text = _messCount < _phace ? _message.Substring(0, count) : _message;
                        _text.SetText(text);
                        _messCount++;
                        CutsceneController.Pause(_secPerChar, ShowMessage);
                    }
                    if (_messCount == _phace)
                    {
                        CutsceneController.Pause(_secPauseMessage, MessageShown);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// The static flag is cleared when first seen, so with several instances only one starts
        /// the typing. Without an active instance, a stored message never starts.
        /// </summary>
        public void FixedUpdate()
        {
            if (_showMess)
            {
                _showMess = false;
                ShowMessage();
            }
        }

        /// <summary>
        /// Drops the cached text object, so any pending ShowMessage steps return at once, and Init
        /// must run again before messages can be shown.
        /// </summary>
        internal static void Destruct()
        {
            IsShown = false;
            _message = string.Empty;
            if (_text != null) 
                _text.SetText(string.Empty);
            _text = null;
            _cameraGui = null;
            _cimematic = null;
        }
    }
}
