namespace Assets.Scripts.SceneObjects
{
    /// <summary>
    /// Car crossing the level horizontally. Works as UObjOutsideVehicleRightToLeft: 2 ticks after Init it kills
    /// the characters within 10 of where it stands, once, as reported, covered accidents; after a random 3600 to
    /// 18000 tick wait it drives 1000 units left over 5 seconds, then snaps back to its start.
    /// </summary>
    public class CarHorisontalAi : UObjOutsideVehicleRightToLeft
    {
    }
}
