namespace Assets.Scripts.View.Menu
{
    /// <summary>
    /// The play-next window's keys, as the rate window's: button 0 (back) goes to the main menu,
    /// button 1 (advance) plays the next level. The window sets onClickButton0 and onClickButton1.
    /// </summary>
    public class WinPlayNextWindowMenu : WinRateWindowMenu
    {
        public override void PreInit()
        {
            SetBundlPrefab("menu", "WinPlayNextWindowMenu");
        }
    }
}
