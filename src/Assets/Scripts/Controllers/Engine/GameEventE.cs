// The game's input events: what a key, a button or a gesture asks the game to do.
namespace Assets.Scripts.Controllers.Engine
{
    /// <summary>
    /// The ingame actions are numbered from 1 in the order of the controls screen's rows (row
    /// index + 1); None is 0. The menu actions follow them.
    /// </summary>
    public enum GameEventE
    {
        None = 0,
        WalkUp = 1,
        WalkDown = 2,
        WalkLeft = 3,
        WalkRight = 4,
        Attack = 5,
        PickBody = 6,
        Dance = 7,
        Sprint = 8,
        UseEnvironment = 9,
        UseItem = 10,
        ShowSuspect = 11,
        MenuUp = 12,
        MenuDown = 13,
        MenuLeft = 14,
        MenuRight = 15,
        MenuSelect = 16,
        MenuSelectAlt = 17,
        MenuBack = 18
    }
}
