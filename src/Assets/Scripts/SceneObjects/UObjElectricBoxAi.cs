namespace Assets.Scripts.SceneObjects
{
    /// <summary>
    /// Electric box trap. Works as UObjInflictDamageTimerAi: on use it shows the timer sign and
    /// deals damage at its raycast position DELAY later, then stays Used and locks the path nodes
    /// under it.
    /// </summary>
    public class UObjElectricBoxAi : UObjInflictDamageTimerAi
    {
    }
}
