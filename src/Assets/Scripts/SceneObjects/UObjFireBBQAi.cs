namespace Assets.Scripts.SceneObjects
{
    /// <summary>
    /// Barbecue fire. Works as UObjCampfireAi: the fire burns from Init; use pushes a character
    /// between the player and the fire into it, kills and hides the body and frightens the
    /// characters around; with no victim the fire re-arms. The player is never the victim.
    /// </summary>
    public class UObjFireBBQAi : UObjCampfireAi
    {
    }
}
