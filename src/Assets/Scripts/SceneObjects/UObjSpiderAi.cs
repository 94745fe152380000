namespace Assets.Scripts.SceneObjects
{
    /// <summary>
    /// Spider. Works as UObjBatAi: a trigger that plays its particle burst the first time the
    /// player is found in range; its sprite shows only in the workshop.
    /// </summary>
    public class UObjSpiderAi : UObjBatAi
    {
    }
}
