namespace Assets.Scripts.SceneObjects
{
    /// <summary>
    /// Tent fire. Works as UObjRoomFireAi: after a STANDART_DELAY fuse it burns, damaging
    /// characters within WEAPON_RADIUS every 10 with a pulsing red light, and goes out 1900 later.
    /// </summary>
    public class UObjFireTentAi : UObjRoomFireAi
    {
    }
}
