namespace Assets.Scripts.SceneObjects
{
    /// <summary>
    /// Shark attack. Works as UObjBortBreachAi: use throws a victim between the player and the
    /// water to the shark (the Active animation), hides the body and resets RELOAD_TIME later; with
    /// no victim it is usable again at once.
    /// </summary>
    public class UObjSharkAttack : UObjBortBreachAi
    {
    }
}
