/*
 * Turns keyboard and gamepad input into menu navigation for the menu and submenu contexts it is
 * given. Init registers Update with FrameCreator, records the mouse position and finds the
 * KeyboardInputMapper by tag. Update must run after Init has set the mapper. Each frame,
 * ObtainMenuActionFromRawInput queues at most one navigation action and HandleMenuAction consumes
 * it. Select, alternate select and back are then checked directly and forwarded to buttons on the
 * current MenuContext. The canBeUpdated latch keeps a held gamepad stick or D-pad to one step per
 * push. mouseControl tracks whether the mouse or the keys were used last.
 */
using App.View.Interface;
using Assets.Scripts.Controllers.Engine;
using Assets.Scripts.Core;
using Assets.Scripts.Core.FrameManager;
using Assets.Scripts.View.Menu;
using InControl;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Controllers.Game
{
    public class MenuInputManager : MonoBehaviour
    {
        /// <summary>
        /// Navigation intents. HandleMenuAction has cases only for next, previous, submenuNext and
        /// submenuPrevious; select and back are acted on elsewhere in Update.
        /// </summary>
        public enum MenuActionE
        {
            no,
            next,
            previous,
            submenuNext,
            submenuPrevious,
            select,
            back,
        };

        /// <summary>
        /// Latch for repeated navigation. It is cleared when an action is consumed and set again
        /// only once the gamepad is back in the dead zone, or at once on any frame without an
        /// attached gamepad.
        /// </summary>
        private bool canBeUpdated = true;

        public MenuContext menu;
        public SubmenuContext subMenu;

        /// <summary>
        /// Holds at most one entry per frame, because ObtainMenuActionFromRawInput returns after
        /// adding. HandleMenuAction clears it every frame.
        /// </summary>
        public List<MenuActionE> menuActions = new List<MenuActionE>();


        private bool menuWasUpdated = false;
        private bool submenuWasUpdated = false;
        public bool mouseControl;
        public Vector3 mousePosition;

        private InputDevice _gamepad;

        private bool _updown = true;
        private bool _leftright = true;
        private bool skipFrame;

        private static KeyboardInputMapper keyboardInputMapper;

        private static MenuInputManager instance = new MenuInputManager();
        public static MenuInputManager Instance
        {
            get
            {
                return instance;
            }
        }



        public void SetMenuContext(MenuContext m)
        {
            menu = m;
        }

        public void SetSubmenuContext(SubmenuContext m)
        {
            subMenu = m;
        }

        public void Init()
        {
            FrameCreator.AddNormal(Update);
            mousePosition = Input.mousePosition;
            _gamepad = InputManager.ActiveDevice;
            keyboardInputMapper = GameObject.FindGameObjectWithTag("KeyboardMapper").GetComponent<KeyboardInputMapper>();
        }





        /// <summary>
        /// Nothing is processed while no menu context is set. The active device is refreshed before
        /// the skip check, so a skipped frame still picks up a newly connected gamepad.
        /// </summary>
        private void Update()
        {
            if (menu == null)
                return;

            _gamepad = InputManager.ActiveDevice;

            if (skipFrame)
            {
                skipFrame = false;
                return;
            }

            // Any mouse movement switches to mouse mode. HandleMenuAction switches back when a key
            // or pad action is consumed.
            if (mousePosition != Input.mousePosition) {
                mousePosition = Input.mousePosition;
                mouseControl = true;
            }



            menuWasUpdated = false;
            submenuWasUpdated = false;


            ObtainMenuActionFromRawInput();
            HandleMenuAction();


            // Alternate select, pad button Action4, clicks the menu's second forward button if it
            // has one.
            if (keyboardInputMapper.GetAction(GameEventE.MenuSelectAlt) || (CheckGamepad() && _gamepad.Action4.WasPressed))
            {
                if (menu.GetForwardButton2() != null)
                {
                    menu.GetForwardButton2().OnClick();
                }
            }

            // Select prefers the highlighted button and falls back to the forward button when none
            // is highlighted.
            if (keyboardInputMapper.GetAction(GameEventE.MenuSelect) || (CheckGamepad() && _gamepad.Action1.WasPressed))
            {
                if (menu.GetSelectedButton() != null)
                {
                    menu.GetSelectedButton().OnClick();
                }
                else if (menu.GetForwardButton() != null)
                {
                    menu.GetForwardButton().OnClick();
                }
            }



            // Back is bound to Action2 and to the pad's Menu button. With no back button on the
            // menu, back resumes play through the pause screen; while paused, the pause and
            // control checks are told to skip first.
            if (keyboardInputMapper.GetAction(GameEventE.MenuBack) || (CheckGamepad() && _gamepad.Action2.WasPressed) || (CheckGamepad() && _gamepad.MenuWasPressed))
            {

                if (menu == null || menu.GetBackButton() == null)
                {
                    if (GameController.Instance.Paused)
                    {
                        GameController.Instance.IgnorePauseCheck = true;
                        GameController.Instance.IgnoreControllCheck = true;
                    }
                    GamePauseScreenMenu.OnClickContinue(); 
                }
                
                // An open submenu takes priority: back closes it and drops the reference instead
                // of pressing the menu's back button.
                if (subMenu != null)
                {
                    subMenu.DeselectButtons();

                    subMenu.ExitSubmenu();
                    subMenu = null;
                }
                else if (menu != null && menu.GetBackButton() != null)
                {                  
                    menu.GetBackButton().OnClick();              
                }

            }

        }

        public bool IsActiveMenu()
        {
            return menu != null;
        }

        /// <summary>
        /// Checks inputs in a fixed priority: submenu next, next, submenu previous, previous,
        /// select. It queues only the first that matches. With a submenu open, right goes to the
        /// submenu before menu navigation, and left goes to the submenu before "previous".
        /// </summary>
        public void ObtainMenuActionFromRawInput()
        {
            // Dead zone: both stick axes under 0.2 and no D-pad direction held re-arms navigation.
            if (CheckGamepad() && Math.Abs(_gamepad.LeftStickX) < 0.2 && Math.Abs(_gamepad.LeftStickY) < 0.2
                && !_gamepad.DPad.Up && !_gamepad.DPad.Down && !_gamepad.DPad.Left && !_gamepad.DPad.Right)
            {
                canBeUpdated = true;
            }
            if (!CheckGamepad())
            {
                canBeUpdated = true;
            }

            float x=0f, y=0f;
            if (CheckGamepad())
            {
                x = _gamepad.LeftStickX;
                y = _gamepad.LeftStickY;
            }

            var possitive_x = Math.Abs(x);
            var possitive_y = Math.Abs(y);

            // A stick direction counts only on its dominant axis and beyond 0.5. For example, x =
            // 0.6, y = 0.3 gives right; x = 0.4, y = 0.3 gives nothing.
            var final_up = (possitive_y > possitive_x && y > 0.5);
            var final_down = (possitive_y > possitive_x && y < -0.5);
            var final_left = (possitive_x > possitive_y && x < -0.5);
            var final_right = (possitive_x > possitive_y && x > 0.5);

            var submenuNext = subMenu != null && (keyboardInputMapper.GetAction(GameEventE.MenuRight) || (CheckGamepad() && _gamepad.DPad.Right) || final_right);
            if (submenuNext)
            {
                menuActions.Add(MenuActionE.submenuNext);
                return;
            }

            var down = keyboardInputMapper.GetAction(GameEventE.MenuDown) || final_down || (CheckGamepad() && _gamepad.DPad.Down);
            var right = keyboardInputMapper.GetAction(GameEventE.MenuRight) || final_right || (CheckGamepad() && _gamepad.DPad.Right);
            var next = down || right;
            // Horizontal menus ignore up and down for moving between buttons, so only right means
            // next.
            if (menu.IsHorisontalMenu())
            {
                next = right;
            }
            if (next)
            {
                menuActions.Add(MenuActionE.next);
                return;
            }

            var submenuPrevious = subMenu != null && (keyboardInputMapper.GetAction(GameEventE.MenuLeft) || (CheckGamepad() && _gamepad.DPad.Left) || final_left);
            if (submenuPrevious)
            {
                menuActions.Add(MenuActionE.submenuPrevious);
                return;
            }

            var up = keyboardInputMapper.GetAction(GameEventE.MenuUp) || final_up || (CheckGamepad() && _gamepad.DPad.Up);
            var left = keyboardInputMapper.GetAction(GameEventE.MenuLeft) || final_left || (CheckGamepad() && _gamepad.DPad.Left);
            var prev = up || left;
            if (menu.IsHorisontalMenu())
            {
                prev = left;
            }
            if (prev)
            {
                menuActions.Add(MenuActionE.previous);
                return;
            }

            var selected = keyboardInputMapper.GetAction(GameEventE.MenuSelect) || (CheckGamepad() && _gamepad.Action1.WasPressed);
            if (selected)
            {
                menuActions.Add(MenuActionE.select);
                return;
            }
        }

        /// <summary>
        /// Takes the first queued action. If it is not "no", it locks navigation until the latch is
        /// re-armed. A select entry also locks and clears mouse mode, though the switch does
        /// nothing with it.
        /// </summary>
        public void HandleMenuAction()
        {
            var menuAction = MenuActionE.no;

            if (!canBeUpdated)
            {
                menuActions.Clear();
                return;
            }

            if (menuActions.Count > 0)
            {
                menuAction = menuActions[0];
                menuActions.Clear();
                canBeUpdated = false;
            }

            if (menuAction.Equals(MenuActionE.no))
            {
                return;
            }

            mouseControl = false;

            switch (menuAction)
            {
                case MenuActionE.submenuNext:
                    HandleSubmenuMenuActionNext();
                    break;
                case MenuActionE.submenuPrevious:
                    HandleSubmenuActionPrevious();
                    break;
                case MenuActionE.next:
                    HandleMenuActionNext();
                    break;
                case MenuActionE.previous:
                    HandleMenuActionPrevious();
                    break;
            }
        }

        public void HandleMenuActionNext()
        {
            if (menu != null)
            {
                menu.SelectNextButton();
            }
        }

        public void HandleMenuActionPrevious()
        {
            if (menu != null)
            {
                menu.SelectPrevButton();
            }
        }

        public void HandleSubmenuMenuActionNext()
        {
            if (subMenu != null)
            {
                subMenu.NextValue();
            }
        }

        public void HandleSubmenuActionPrevious()
        {
            if (subMenu != null)
            {
                subMenu.PreviousValue();
            }
        }

        /// <summary>
        /// A gamepad counts only if it is set, is not InControl's InputDevice.Null placeholder, and
        /// is attached.
        /// </summary>
        private bool CheckGamepad()
        {
            if (_gamepad != null && _gamepad != InputDevice.Null && _gamepad.IsAttached)
                return true;

            return false;
        }

        /// <summary>
        /// Makes the next Update return right after refreshing the gamepad, so input from the
        /// current frame is not handled twice.
        /// </summary>
        internal void SetSkipFrame()
        {
            skipFrame = true;
        }
    }
}
