// The game's choice of the button signs shown in prompts and menus: gamepad signs while a gamepad
// is attached (UpdateInfo asks InControl), keyboard signs otherwise.
using Assets.Scripts.Controllers.Npc;
using InControl;

namespace Assets.Scripts.Controllers.InputButton
{
    /// <summary>
    /// The Get...Sign methods give the sign type of an npc or object prompt; the Get...Button
    /// methods give the name of a button sign animation clip of the menus.
    /// </summary>
    public class InputButtonSignController
    {
        private static InputButtonSignController _instance;

        public static InputButtonSignController Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new InputButtonSignController();
                }
                return _instance;
            }
        }

        public bool IsGamepad;

        public void Init()
        {
            UpdateInfo();
        }

        public void UpdateInfo()
        {
            IsGamepad = InputManager.ActiveDevice.IsAttached;
        }

        public SignBase.StateAnimationTypeE GetAttackButtonSign()
        {
            return IsGamepad ? SignBase.StateAnimationTypeE.XboxAttackButton : SignBase.StateAnimationTypeE.KeyboardAttackButton;
        }

        public SignBase.StateAnimationTypeE GetPickButtonSign()
        {
            return IsGamepad ? SignBase.StateAnimationTypeE.XboxRBButton : SignBase.StateAnimationTypeE.KeyboardPickBodyButton;
        }

        public SignBase.StateAnimationTypeE GetUseGoButtonSign()
        {
            return IsGamepad ? SignBase.StateAnimationTypeE.XboxUseGoButton : SignBase.StateAnimationTypeE.KeyboardUseGoButton;
        }

        public SignBase.StateAnimationTypeE GetUseItemButtonSign()
        {
            return IsGamepad ? SignBase.StateAnimationTypeE.XboxUseHandItemButton : SignBase.StateAnimationTypeE.KeyboardUseHandItemButton;
        }

        public string GetAdvanceButton()
        {
            return IsGamepad ? "XboxAdvanceButton" : "KeyboardAdvanceButton";
        }

        public string GetBackButton()
        {
            return IsGamepad ? "XboxBackButton" : "KeyboardBackButton";
        }

        public string GetAdditionalActionButton()
        {
            return IsGamepad ? "XboxAdditionalActionButton" : "KeyboardAdditionalActionButton";
        }

        public string GetHorizontalSelectorButton()
        {
            return IsGamepad ? "XboxHorizontalSelectorButton" : "KeyboardHorizontalSelectorButton";
        }
    }
}
