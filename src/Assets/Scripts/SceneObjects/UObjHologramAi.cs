namespace Assets.Scripts.SceneObjects
{
    /// <summary>
    /// Hologram. Works as UObjAnimatedObject: a decorative prop, locked so it can never be used.
    /// </summary>
    public class UObjHologramAi : UObjAnimatedObject
    {
    }
}
