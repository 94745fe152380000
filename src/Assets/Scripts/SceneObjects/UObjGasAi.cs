namespace Assets.Scripts.SceneObjects
{
    /// <summary>
    /// Gas trap. Works as UObjBusExplosionAi: use starts the looping use sound and the timer
    /// sign; after STANDART_DELAY it explodes on the first living character other than the player
    /// that comes within WEAPON_RADIUS.
    /// </summary>
    public class UObjGasAi : UObjBusExplosionAi
    {
    }
}
