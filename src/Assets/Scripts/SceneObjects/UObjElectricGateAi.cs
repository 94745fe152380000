namespace Assets.Scripts.SceneObjects
{
    /// <summary>
    /// Electric gate. Works as UObjDoorWithColiderLockedAi: it starts locked; once unlocked, use
    /// opens it for good and its collider goes off at once, or after the InProgress animation when
    /// there is one.
    /// </summary>
    public class UObjElectricGateAi : UObjDoorWithColiderLockedAi
    {
    }
}
