using App.Core.ButtonsManager;
using App.View;
using App.View.Interface;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core.Localization;

namespace Assets.Scripts.View.Menu
{
    /// <summary>
    /// The title screen's main list: Play opens the board of levels, Workshop the workshop
    /// screen, Options the options menu.
    /// </summary>
    public class TitleScreenMenu : MenuContext
    {
        public override void PreInit()
        {
            SetBundlPrefab("menu", "TitleScreenMenu");
        }

        protected override void OnShow()
        {
            if (!buttonsCreated)
                CreateButtons();
            MenuInputManager.Instance.SetMenuContext(this);
            UpdateMenu(false);
        }

        protected override void CreateButtons()
        {
            AddButton(0, "Play", () => Gui.ShowScreen(Gui.ScreenType.BoardSceeen));
            AddButton(1, "Workshop", () => Gui.ShowScreen(Gui.ScreenType.WorkshopMainScreen));
            AddButton(2, "Options", () => Gui.TitleScrn.ShowOptions());
            buttonsCreated = true;
        }
    }
}
