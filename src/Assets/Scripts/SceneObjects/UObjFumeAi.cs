namespace Assets.Scripts.SceneObjects
{
    /// <summary>
    /// Fumes. Works as UObjAcidSmokeTrapAi: it arms itself on Init, shows the explosion timer
    /// sign and its smoke, damages every 5 ticks from 50 + STANDART_DELAY + 5 on, sparing NPCs
    /// whose name contains "Ozk", and goes inert at DISARM_DELAY.
    /// </summary>
    public class UObjFumeAi : UObjAcidSmokeTrapAi
    {
    }
}
