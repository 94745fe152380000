namespace App.View.Screens
{
    /// <summary>
    /// A screen, window or menu: a VisualComponent with its default depth given at construction
    /// (Init() uses it).
    /// </summary>
    public class ScreenComponent : VisualComponent
    {
        public ScreenComponent(string name, int number = 0)
            : base(name)
        {
            _number = number;
        }
    }
}
