// The game's names of the input events, as the controls screen shows them (keys of the
// translation table).
namespace Assets.Scripts.Controllers.Engine
{
    public static class EventControlsNamesParser
    {
        public static string Parse(GameEventE gameEvent)
        {
            switch (gameEvent)
            {
                case GameEventE.WalkUp:
                    return "walk up";
                case GameEventE.WalkDown:
                    return "walk down";
                case GameEventE.WalkLeft:
                    return "walk left";
                case GameEventE.WalkRight:
                    return "walk right";
                case GameEventE.Attack:
                    return "attack";
                case GameEventE.PickBody:
                    return "pick body";
                case GameEventE.Dance:
                    return "dance";
                case GameEventE.Sprint:
                    return "sprint";
                case GameEventE.UseEnvironment:
                    return "use environment";
                case GameEventE.UseItem:
                    return "use item";
                case GameEventE.ShowSuspect:
                    return "show suspect";
                case GameEventE.MenuUp:
                    return "menu up";
                case GameEventE.MenuDown:
                    return "menu down";
                case GameEventE.MenuLeft:
                    return "menu left";
                case GameEventE.MenuRight:
                    return "menu right";
                case GameEventE.MenuSelect:
                    return "menu select";
                case GameEventE.MenuSelectAlt:
                    return "menu select alt";
                case GameEventE.MenuBack:
                    return "menu back";
                default:
                    return string.Empty;
            }
        }
    }
}
