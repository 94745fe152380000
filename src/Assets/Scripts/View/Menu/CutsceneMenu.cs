using System;
using System.Text.RegularExpressions;
using App.View;
using App.View.Interface;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Cutscene;

namespace Assets.Scripts.View.Menu
{
    /// <summary>
    /// Replays cutscenes: button i plays cutscene i of CutsceneController.CutscenesEn (the game
    /// comes back to this menu afterwards); the button after them is Back.
    /// </summary>
    public class CutsceneMenu : MenuContext
    {
        public override void PreInit()
        {
            SetBundlPrefab("menu", "CutsceneMenu");
        }

        protected override void OnShow()
        {
            if (!buttonsCreated)
                CreateButtons();
            MenuInputManager.Instance.SetMenuContext(this);
            SelectFirstActive();
        }

        protected override void CreateButtons()
        {
            Array cutscenes = Enum.GetValues(typeof(CutsceneController.CutscenesEn));
            for (int i = 0; i < cutscenes.Length && i < _menuButtonsGO.Count - 1; i++)
            {
                var cutscene = (CutsceneController.CutscenesEn)cutscenes.GetValue(i);
                // The cutscene's name in words ("FirstMurder": "First Murder"), as the other menus' keys.
                AddButton(i, Regex.Replace(cutscene.ToString(), "\\B([A-Z])", " $1"), () => Play(cutscene));
            }

            _backButton = AddButton(_menuButtonsGO.Count - 1, "Back", OnClickBack);
            buttonsCreated = true;
        }

        private void Play(CutsceneController.CutscenesEn cutscene)
        {
            EnterPointCutscene.Cutscene = cutscene;
            GameController.Instance.CutsceneFromMenu();
        }

        private void OnClickBack()
        {
            Hide();
            MenuInputManager.Instance.SetMenuContext(Gui.TitleScrn.optionsMenu);
        }
    }
}
