namespace Assets.Scripts.SceneObjects
{
    /// <summary>
    /// Bow on the Vegas car. Works as UObjAnimatedObject: a decorative prop, locked so it can never be used.
    /// </summary>
    public class UObjVegasCarBow : UObjAnimatedObject
    {
    }
}
