namespace Assets.Scripts.SceneObjects
{
    /// <summary>
    /// Window of the Vegas level. Works as UObjActiveWindowAi: the player squeezes through to
    /// whichever side point is farther away, and it rests RELOAD_TIME after each squeeze.
    /// </summary>
    public class UObjVegasWindow : UObjActiveWindowAi
    {
    }
}
