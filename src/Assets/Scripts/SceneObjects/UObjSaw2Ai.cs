namespace Assets.Scripts.SceneObjects
{
    /// <summary>
    /// Second saw trap: works as UObjSawAi.
    /// </summary>
    public class UObjSaw2Ai : UObjSawAi { }
}
