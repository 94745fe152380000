namespace Assets.Scripts.SceneObjects
{
    /// <summary>
    /// Frightening fire. Works as UObjLampOilAi: use sets a fire; from the Active animation's event it kills
    /// killable characters near its raycast point as accidents, and DELAY after use it turns Used
    /// and stops killing.
    /// </summary>
    public class UObjFrightenFireAi : UObjLampOilAi
    {
    }
}
