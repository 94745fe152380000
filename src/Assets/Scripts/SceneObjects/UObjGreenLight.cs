namespace Assets.Scripts.SceneObjects
{
    /// <summary>
    /// Green light. Works as UObjAnimatedObject: a decorative prop, locked so it can never be used.
    /// </summary>
    public class UObjGreenLight : UObjAnimatedObject
    {
    }
}
