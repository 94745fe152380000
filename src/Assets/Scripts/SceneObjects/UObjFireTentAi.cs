namespace Assets.Scripts.SceneObjects
{
    /// <summary>
    /// Tent fire. Works as UObjRoomFireAi: after a STANDART_DELAY fuse it burns with a pulsing red
    /// light, damages characters within WEAPON_RADIUS once 10 ticks on, and goes out 1900 later.
    /// </summary>
    public class UObjFireTentAi : UObjRoomFireAi
    {
    }
}
