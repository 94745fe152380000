namespace Assets.Scripts.SceneObjects
{
    /// <summary>
    /// Spotlight turned left. Works as UObjAnimatedObject: a decorative prop, locked so it can never be used.
    /// </summary>
    public class SpotLightLeftAi : UObjAnimatedObject
    {
    }
}
