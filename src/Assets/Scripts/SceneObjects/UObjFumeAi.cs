namespace Assets.Scripts.SceneObjects
{
    /// <summary>
    /// Fumes. Works as UObjAcidSmokeTrapAi: it arms itself on Init, shows the explosion timer
    /// sign and its smoke, damages once after 50 + STANDART_DELAY + 5, sparing NPCs whose name
    /// contains "Ozk", and goes inert after DISARM_DELAY.
    /// </summary>
    public class UObjFumeAi : UObjAcidSmokeTrapAi
    {
    }
}
