namespace Assets.Scripts.SceneObjects
{
    /// <summary>
    /// Smoke of the sinking yacht. Works as UObjNinjaSmokeGrenadeAi (its smoke, its blow once 5
    /// ticks on, the smoke stopped at DISARM_DELAY), started by ActivateTrap from the yacht's SinkingController instead of
    /// from Init; until then it is deactivated, as the UObjOutsideVehicle* objects are, so the
    /// player never uses it.
    /// </summary>
    public class UObjYachtSmoke : UObjNinjaSmokeGrenadeAi
    {
        /// <summary>
        /// The grenade uses itself from Init; this smoke is only deactivated there.
        /// </summary>
        public override void Use()
        {
            Deactivate();
        }

        /// <summary>
        /// Called by the sinking yacht's controller.
        /// </summary>
        public void ActivateTrap()
        {
            Activate();
        }
    }
}
