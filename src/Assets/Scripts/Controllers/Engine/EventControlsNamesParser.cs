// The game's names of the ingame input events, as the rows of the controls screen show them
// (keys of the translation table). The menu events have no row and no name.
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
                default:
                    return string.Empty;
            }
        }
    }
}
