namespace Assets.Scripts.SceneObjects
{
    /// <summary>
    /// Vegas sports car. Works as UObjLawnMowerAi: use starts the engine and it drives 1000 units left over 6
    /// seconds, killing the characters in its path (half leave a blood trace, half vanish) until
    /// the drive ends.
    /// </summary>
    public class UObjVegasCarAi : UObjLawnMowerAi
    {
    }
}
