namespace Assets.Scripts.SceneObjects
{
    /// <summary>
    /// Hatchway. Works as UObjKillAndHideBodyAfterFallAi: use throws a body or person down it,
    /// damaging at the object's own position (never the player); RELOAD_TIME later it returns to
    /// Normal and can be used again.
    /// </summary>
    public class UObjHatchwayAi : UObjKillAndHideBodyAfterFallAi
    {
    }
}
