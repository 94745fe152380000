using App.Core.ButtonsManager;
using App.View;
using App.View.Interface;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Game.SaveGame;

namespace Assets.Scripts.View.Menu
{
    /// <summary>
    /// The levels on the board: button i is level i + 1, open when the save has it completed
    /// (winning a level completes the next one too); level 1 is always open, as its pin on the
    /// board is always shown (a new save stands at the tutorial, level 0). Choosing one makes it
    /// the level to play and opens the skins menu of the board. The last button, hidden, is back:
    /// to the title screen.
    /// </summary>
    public class BoardLevelsMenu : MenuContext
    {
        public override void PreInit()
        {
            SetBundlPrefab("menu", "BoardLevelsMenu");
        }

        protected override void OnShow()
        {
            if (!buttonsCreated)
                CreateButtons();
            SaveGameData save = SaveGameController.Instance.GetSaveGameData();
            for (int i = 0; i < _menuButtons.Count - 1; i++)
                _menuButtons[i].SetActivate(i == 0 || save.IsLevelOpen(i + 1));
            MenuInputManager.Instance.SetMenuContext(this);
            SelectFirstActive();
        }

        protected override void CreateButtons()
        {
            for (int i = 0; i < _menuButtonsGO.Count - 1; i++)
            {
                int level = i + 1;
                GestureButton button = new GestureButton(_menuButtonsGO[i], () => SelectLevel(level));
                button.SetLabel(level.ToString());
                _menuButtons.Add(button);
            }
            _backButton = new GestureButton(_menuButtonsGO[_menuButtonsGO.Count - 1], () => Gui.ShowScreen(Gui.ScreenType.TitleScreen));
            _backButton.Visible = false;
            _menuButtons.Add(_backButton);
            buttonsCreated = true;
        }

        private void SelectLevel(int level)
        {
            SaveGameController.Instance.GetSaveGameData().CurrentLevelNum = level;
            Gui.BoardScrn.SelectItemsMenu();
        }
    }
}
