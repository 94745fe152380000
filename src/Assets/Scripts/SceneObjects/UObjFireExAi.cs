namespace Assets.Scripts.SceneObjects
{
    /// <summary>
    /// Fire extinguisher trap. Works as UObjHydrantAi: use arms it; after STANDART_DELAY it
    /// watches for any living character in range other than the player, then explodes with a
    /// radius of 20 and turns Used 500 later.
    /// </summary>
    public class UObjFireExAi : UObjHydrantAi
    {
    }
}
