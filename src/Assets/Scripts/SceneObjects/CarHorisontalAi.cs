namespace Assets.Scripts.SceneObjects
{
    /// <summary>
    /// Car crossing the level horizontally. Works as UObjOutsideVehicleRightToLeft: after a random 3600 to 18000 wait it
    /// drives 1000 units left over 5 seconds, killing the characters in its path as reported, covered accidents,
    /// then snaps back to its start.
    /// </summary>
    public class CarHorisontalAi : UObjOutsideVehicleRightToLeft
    {
    }
}
