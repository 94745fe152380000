namespace Assets.Scripts.SceneObjects
{
    /// <summary>
    /// Trap that arms itself. Works as UObjDarkHandAi: it uses itself right after Init and then
    /// hits the first character that enters its 15-unit range, once.
    /// </summary>
    public class UObjTrapActiveAi : UObjDarkHandAi
    {
    }
}
