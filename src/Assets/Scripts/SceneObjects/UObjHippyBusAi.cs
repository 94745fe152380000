namespace Assets.Scripts.SceneObjects
{
    /// <summary>
    /// Hippy bus. Works as UObjLawnMowerAi: use starts the engine and it drives 1000 units left over 6
    /// seconds; 2 ticks into the drive it kills the characters near it, once (half leave a blood
    /// trace, half vanish).
    /// </summary>
    public class UObjHippyBusAi : UObjLawnMowerAi
    {
    }
}
