namespace Assets.Scripts.SceneObjects
{
    /// <summary>
    /// Smoke grenade that the SmokeGranade item puts down. Works as UObjNinjaSmokeGrenadeAi, with
    /// its weapon: it fires itself from Init, plays its smoke, applies its blow once 5 ticks on and
    /// stops its smoke at DISARM_DELAY.
    /// </summary>
    public class UObjSmokeTrapAi : UObjNinjaSmokeGrenadeAi
    {
    }
}
