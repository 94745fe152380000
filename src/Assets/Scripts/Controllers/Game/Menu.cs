namespace Assets.Scripts.Controllers.Game
{
    /// <summary>The buttons of the in-game menu, in the menu's order; each names its child object.</summary>
    public enum Menu
    {
        Continue,
        Restart,
        Sound,
        Exit
    }
}
