/*
 * Runs an in-game pause menu with four buttons and a score readout. Enabling the object freezes
 * time by setting Time.timeScale to 0 and refreshes the score. Update moves the highlight with the
 * arrow keys or the gamepad stick, wrapping at both ends, and activates the highlighted button on
 * confirm. Escape or the pad's back or menu button resumes play. Each handler that leaves the menu
 * sets timeScale back to 1.
 */
using System;
using System.Linq;
using Assets.Scripts.Core;
using InControl;
using UnityEngine;
using GameObjectManager = Assets.Scripts.Core.GameObjectManager;

namespace Assets.Scripts.Controllers.Game
{
    public class MenuManager : MonoBehaviour
    {
        /// <summary>
        /// One slot per name in the Menu enum; Start fills the slots indexed by Continue, Restart,
        /// Sound and Exit.
        /// </summary>
        private Button[] _buttons = new Button[Enum.GetNames(typeof(Menu)).Length];
        private GameObject _bg;
        private int _selectedNum;
        private int _digitCount = 5;
        private GameObject[] digits;
        private GameObject _score;
        private int _highScore;
        private ScoreGui _scoreComp;  
        /// <summary>
        /// Stick latch: a stick move steps the selection once, then waits until LeftStickY is
        /// exactly 0 again.
        /// </summary>
        bool _updown = true;

        void Start()
        {
            _bg = GameObjectManager.GOManager.GetChildByName(gameObject, "Bg");

            _buttons[(int) Menu.Continue] =
                        GameObjectManager.GOManager.GetChildByName(gameObject, Menu.Continue.ToString("G")).
                            GetComponent<Button>();

            _buttons[(int)Menu.Restart] =
                GameObjectManager.GOManager.GetChildByName(gameObject, Menu.Restart.ToString("G")).
                    GetComponent<Button>();
            _buttons[(int)Menu.Sound] =
                GameObjectManager.GOManager.GetChildByName(gameObject, Menu.Sound.ToString("G")).
                    GetComponent<Button>();
            _buttons[(int)Menu.Exit] =
                GameObjectManager.GOManager.GetChildByName(gameObject, Menu.Exit.ToString("G")).
                    GetComponent<Button>();

            _buttons[(int) Menu.Sound].ChangeOnClick("sound-off", "sound-on");

            // Indices 0 to 3 are bound to the Continue, Restart, sound toggle and Exit handlers,
            // in that order.
            _buttons[0].ActOnMouseUp(OnContinue);
            _buttons[1].ActOnMouseUp(OnRestart);
            _buttons[2].ActOnMouseUp(OnSoundOff);
            _buttons[3].ActOnMouseUp(OnExit);

            _score = GameObjectManager.GOManager.GetChildByName(gameObject, "score_number");
            _scoreComp = _score.GetComponent<ScoreGui>();
            _scoreComp.Init();
        }

        /// <summary>
        /// Unity calls OnEnable before Start on first activation, so the score component may not
        /// exist yet and is looked up and initialized here as well.
        /// </summary>
        void OnEnable()
        {
            Time.timeScale = 0f;
            if (_scoreComp == null)
            {
                _score = GameObjectManager.GOManager.GetChildByName(gameObject, "score_number");
                _scoreComp = _score.GetComponent<ScoreGui>();
                _scoreComp.Init();           
            }
            if (_scoreComp != null)
            {
                _scoreComp.UpdateScore();           
            }
        }

        /// <summary>
        /// Wraps _selectedNum at both ends. With four buttons, 4 becomes 0 and -1 becomes 3.
        /// Callers pass _selectedNum by ref, so num is already the wrapped value when it is
        /// highlighted.
        /// </summary>
        void SelectButton(ref int num)
        {
            if (_selectedNum > _buttons.Length - 1)
                _selectedNum = 0;
            else
            {
                if (_selectedNum < 0)
                {
                    _selectedNum = _buttons.Length - 1;
                }
            }
            foreach (Button b in _buttons)
            {
                b.Select(false);
            }
            _buttons[num].Select(true);
           
        }

        /// <summary>
        /// Returns -10 as the marker for "no button selected".
        /// </summary>
        int GetSelectButton()
        {
            for (int i = 0; i < _buttons.Count(); i++)
            {
                if (_buttons[i].IsSelected())
                {
                    return i;
                }
            }
            return -10;
        }

        void Update()
        {
            // If nothing is highlighted, button 0 is highlighted so confirm has a visible target.
            if (GetSelectButton() == -10)
            {
                _buttons[0].Select(true);
            }
#region gamepad
            var device = InputManager.ActiveDevice;
            // Down and stick-down are checked first, so a frame with both directions moves down.
            // Any nonzero stick value counts while the latch is open.
            if (Input.GetKeyDown(KeyCode.DownArrow) || (device.LeftStickY < 0f && _updown))
            {
                _updown = false;
                _selectedNum += 1;
                SelectButton(ref _selectedNum);
            }
            else
            {
                if (Input.GetKeyDown(KeyCode.UpArrow) || (device.LeftStickY > 0f && _updown))
                {
                    _updown = false;
                    _selectedNum -= 1;
                    SelectButton(ref _selectedNum);
                }
                else if (device.LeftStickY == 0f)
                {
                    _updown = true;
                }
            }

            // Confirm triggers the button at _selectedNum as if it had been clicked with the
            // mouse.
            if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.E) || device.Action1.WasPressed)
            {
                _buttons[_selectedNum].OnMouseUp();
            } 
            #region gamepad
            if (Input.GetKeyDown(KeyCode.Escape) || device.Action2.WasPressed || device.MenuWasPressed)
            {
                OnContinue();
            }
            #endregion
#endregion
        }

        /// <summary>
        /// Clears the pause flag and hides the menu. The timeScale reset happens after
        /// SetActive(false), so OnEnable's freeze is undone.
        /// </summary>
        public void OnContinue()
        {
            GameController.Instance.Paused = false;
            gameObject.SetActive(false);
            Time.timeScale = 1f;
        }

        public void OnRestart()
        {
            GameController.Instance.ReloadLevel(false);
            Time.timeScale = 1f;
        }

        public void OnSoundOff()
        {
            Debug.Log("Sound");
            GameController.SwitchMute();
        }

        public void OnExit()
        {
            Debug.Log("OnExit");
            Time.timeScale = 1f;
            Application.Quit();
        }
    }
}
