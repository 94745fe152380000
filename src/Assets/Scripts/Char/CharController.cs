/*
 * A static input layer that merges the active InControl gamepad, a KeyboardInputMapper found by
 * tag, and the on-screen KillerTouchGui into the movement and action flags the player code reads.
 * Init must run before any property is read, because keyboardInputMapper stays null until then.
 * Every property re-queries the active device through CheckGamepad, so connecting or removing a
 * pad takes effect on the next read. UpdateCode collects released D-pad and face buttons plus the
 * I, D and Q keys into keyPressSequence. When that sequence equals one of two cheat strings, it
 * kills every non-player NPC and marks the win as cheated.
 */
using Assets.Scripts.Controllers.Engine;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Controllers.Touch;
using Assets.Scripts.Npc;
using InControl;
using UnityEngine;

namespace Assets.Scripts.Char {
    public class CharController : MonoBehaviour {        
        /// <summary>
        /// Spelled with the face-button letters that ReadGamePadRawInput appends.
        /// </summary>
        public const string KONAMI_CODE = "ABYXA";
        /// <summary>
        /// Typed with the I, D and Q keys. A D-pad down release also appends "D".
        /// </summary>
        public const string DOOM_CODE = "IDDQD";        

        private static InputDevice _gamepad;
        public static bool IsGamepad = false;        
        /// <summary>
        /// Frame at which the current cheat-input window started, used for the 700-frame reset in
        /// UpdateCode.
        /// </summary>
        private static int _lastFrameCount = 0;

        private static KeyboardInputMapper keyboardInputMapper;

        /// <summary>
        /// FindGameObjectWithTag returns null when no object carries the tag, and then GetComponent
        /// throws.
        /// </summary>
        public static void Init () {
            _gamepad = InputManager.ActiveDevice;
            keyboardInputMapper = GameObject.FindGameObjectWithTag("KeyboardMapper").GetComponent<KeyboardInputMapper>();
        }        

        /// <summary>
        /// Also refreshes _gamepad as a side effect. Returns false for InControl's InputDevice.Null
        /// placeholder or a detached device.
        /// </summary>
        public static bool CheckGamepad() {
            _gamepad = InputManager.ActiveDevice;

            if(_gamepad != null && _gamepad != InputDevice.Null && _gamepad.IsAttached) return true;            
            return false;
        }

        public static string keyPressSequence = string.Empty;

        /// <summary>
        /// Gamepad stick first when it is nonzero, then the keyboard axis, and touch only when both
        /// are exactly 0. Example: stick 0, keyboard 0, touch 0.4 gives 0.4, but keyboard -1 with
        /// touch 0.4 gives -1.
        /// </summary>
        public static float Hor { 
            get { 
                bool b = CheckGamepad() && _gamepad.LeftStickX != 0f;
                float v = b ? _gamepad.LeftStickX.Value : keyboardInputMapper.GetAxis("Horizontal");
                
                float control = KillerTouchGui.Move.x;                
                return v != 0 ? v : control; 
            } 
        }

        public static float Vert { 
            get { 
                bool b = CheckGamepad() && _gamepad.LeftStickY != 0f;
                float v = b ? _gamepad.LeftStickY.Value : keyboardInputMapper.GetAxis("Vertical");
                float control = KillerTouchGui.Move.y;                
                return v != 0 ? v : control; 
            } 
        }

        /// <summary>
        /// Any nonzero axis counts as walking, however small.
        /// </summary>
        public static bool Walk {
            get {
                return Hor != 0f || Vert != 0f || KillerTouchGui.Move.magnitude > 0f;
            }
        }
        
        /// <summary>
        /// Uses IsPressed, so it stays true while the button is held. Attack, PickBody, Use and
        /// UseItem instead use WasPressed, which is true for one frame.
        /// </summary>
        public static bool Dance {
            get {                
                bool b1 = CheckGamepad() && _gamepad.Action1.IsPressed;
                bool b2 = keyboardInputMapper.GetAction(GameEventE.Dance);
                bool b3 = KillerTouchGui.Dance;                
                return b1 || b2 || b3;
            }
        }        

        /// <summary>
        /// Stays true while the player's animator plays any of the four attack clips, so a single
        /// press keeps reporting an attack through the animation. These checks need a player NPC
        /// whenever the keyboard action is false.
        /// </summary>
        public static bool Attack {
            get {
                bool b1 = CheckGamepad() && _gamepad.Action3.WasPressed;

                bool b2 = keyboardInputMapper.GetAction(GameEventE.Attack)
                    || NpcController.GetPlayer().GetNpcCompsData().AnimatorComp.IsPlaying("Attack")
                    || NpcController.GetPlayer().GetNpcCompsData().AnimatorComp.IsPlaying("Attack2")
                    || NpcController.GetPlayer().GetNpcCompsData().AnimatorComp.IsPlaying("Attack3")
                    || NpcController.GetPlayer().GetNpcCompsData().AnimatorComp.IsPlaying("LowKick");

                bool b3 = KillerTouchGui.Attack;

                return b1 || b2 || b3;
            }
        }        

        /// <summary>
        /// True while the trigger, sprint key or touch rapid control is held.
        /// </summary>
        public static bool Sprint {
            get {
                bool b1 = CheckGamepad() && _gamepad.RightTrigger.IsPressed;
                bool b2 = keyboardInputMapper.GetAction(GameEventE.Sprint);
                bool b3 = KillerTouchGui.Rapid;
                return b1 || b2 || b3;
            }
        }

        /// <summary>
        /// One-frame press on the B button (Action2), the keyboard action or the touch pick-up
        /// control.
        /// </summary>
        public static bool PickBody {          
            get {
                bool b1 = CheckGamepad() && _gamepad.Action2.WasPressed;
                bool b2 = keyboardInputMapper.GetAction(GameEventE.PickBody);
                bool b3 = KillerTouchGui.PickUp;               
                return b1 || b2 || b3;
            }
        }

        /// <summary>
        /// One-frame press on the Y button (Action4), the keyboard action or the touch use control.
        /// </summary>
        public static bool Use {
            get {
                bool b1 = CheckGamepad() && _gamepad.Action4.WasPressed;
                bool b2 = keyboardInputMapper.GetAction(GameEventE.UseEnvironment);
                bool b3 = KillerTouchGui.Use;
                return b1 || b2 || b3;
            }
        }

        /// <summary>
        /// Like Attack, stays true while the player plays "BatonAttack".
        /// </summary>
        public static bool UseItem {
            get {
                bool b1 = CheckGamepad() && _gamepad.RightBumper.WasPressed;
                bool b2 = keyboardInputMapper.GetAction(GameEventE.UseItem)
                    || NpcController.GetPlayer().GetNpcCompsData().AnimatorComp.IsPlaying("BatonAttack");
                bool b3 = KillerTouchGui.UseItem;
                return b1 || b2 || b3;
            }
        }

        /// <summary>
        /// The right mouse button (button 1) also counts. This flag has no touch source.
        /// </summary>
        public static bool SuspDetect {
            get {                
                bool b1 = CheckGamepad() && _gamepad.LeftTrigger.IsPressed;
                bool b2 = Input.GetMouseButton(1) || keyboardInputMapper.GetAction(GameEventE.ShowSuspect);
                return b1 || b2;
            }
        }

        /// <summary>
        /// After 700 frames (about 11.7 seconds at 60 fps) the sequence is cleared. The window
        /// restarts only when a gamepad character starts an empty sequence, because the keyboard
        /// branches append after that check.
        /// </summary>
        public static void UpdateCode () {
            if (Time.frameCount - _lastFrameCount >= 700) {
                _lastFrameCount = Time.frameCount;
                keyPressSequence = string.Empty;
            }
            int count = keyPressSequence.Length;
            ReadGamePadRawInput();            
            // Example: empty sequence, A released on frame 1000, so the window starts at 1000 and
            // clears on frame 1700 or later.
            if (count == 0 && keyPressSequence.Length == 1)
                _lastFrameCount = Time.frameCount;
            // Each keyboard branch returns at once, so a sequence completed by a key is matched on
            // the next call.
            if (Input.GetKeyUp (KeyCode.I)) {
                keyPressSequence += "I";
                return;
            }
            else if (Input.GetKeyUp (KeyCode.D)) {
                keyPressSequence += "D";
                return;
            }
            else if (Input.GetKeyUp (KeyCode.Q)) {
                keyPressSequence += "Q";
                return;
            }
            // The match must be exact and nothing trims a stray prefix. "UABYXA" never matches
            // until the timeout clears it.
            if (keyPressSequence.Equals(KONAMI_CODE)) {
                keyPressSequence = string.Empty;
                GameController.Instance.IsWinGameWithCheat = true;
                // Every NPC whose StatusData.IsPlayer is false is killed.
                NpcController.GetNpcList().ForEach(e => {
					if(!e.StatusData.IsPlayer) e.Kill();
                });
            }
            if (keyPressSequence.Equals(DOOM_CODE)) {
                keyPressSequence = string.Empty;
                GameController.Instance.IsWinGameWithCheat = true;
                NpcController.GetNpcList().ForEach(e => {
					if(!e.StatusData.IsPlayer) e.Kill();
                });
            }
        }
        
        static System.Action<NpcBase> rs;
        static System.Action<NpcBase> rt;
        /// <summary>
        /// Appends at most one character per call. The first released control wins, checked in this
        /// order: D-pad up, down, left, right, then B, A, X, Y.
        /// </summary>
        public static void ReadGamePadRawInput () {
            if (!CheckGamepad())
                return;
            else {
                if (_gamepad.DPadUp.WasReleased) {
                    keyPressSequence += "U";
                    return;
                }
                if (_gamepad.DPadDown.WasReleased) {
                    keyPressSequence += "D";
                    return;
                }
                if (_gamepad.DPadLeft.WasReleased) {
                    keyPressSequence += "L";
                    return;
                }
                if (_gamepad.DPadRight.WasReleased) {
                    keyPressSequence += "R";
                    return;
                }
                if (_gamepad.Action2.WasReleased) {
                    keyPressSequence += "B";
                    return;
                }
                if (_gamepad.Action1.WasReleased) {
                    keyPressSequence += "A";
                    return;
                }
                if (_gamepad.Action3.WasReleased) {
                    keyPressSequence += "X";
                    return;
                }
                if (_gamepad.Action4.WasReleased) {
                    keyPressSequence += "Y";
                    return;
                }                
            }
        }
    }
}
