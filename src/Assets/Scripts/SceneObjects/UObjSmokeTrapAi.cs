namespace Assets.Scripts.SceneObjects
{
    /// <summary>
    /// Smoke grenade that the SmokeGranade item puts down. Works as UObjNinjaSmokeGrenadeAi, with
    /// its weapon: it fires itself from Init, plays its smoke and applies its blow every 5 until
    /// DISARM_DELAY.
    /// </summary>
    public class UObjSmokeTrapAi : UObjNinjaSmokeGrenadeAi
    {
    }
}
