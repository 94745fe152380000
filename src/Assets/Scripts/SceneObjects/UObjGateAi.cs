namespace Assets.Scripts.SceneObjects
{
    /// <summary>
    /// Gate. Works as UObjDoorWithColiderAi: use opens it for good; its collider goes off at once,
    /// or after the InProgress animation when there is one, and then the path grid is rescanned.
    /// </summary>
    public class UObjGateAi : UObjDoorWithColiderAi
    {
    }
}
