using App.View.Interface;

namespace App.View.Screens
{
    /// <summary>
    /// A screen, window or menu: a VisualComponent with its default depth given at construction
    /// (Init() uses it) and the two screens that menus and submenus address by name.
    /// </summary>
    public class ScreenComponent : VisualComponent
    {
        public ScreenComponent(string name, int number = 0)
            : base(name)
        {
            _number = number;
        }

        protected static TitleScreen TitleScrn
        {
            get { return Gui.TitleScrn; }
        }

        protected static GamePauseScreen GamePauseScrn
        {
            get { return Gui.GamePauseScrn; }
        }
    }
}
