namespace Assets.Scripts.SceneObjects
{
    /// <summary>
    /// Shotgun. Works as UObjInflictDamageInstantAi: use deals damage at its raycast position at
    /// once (scored as gun fire) and leaves it Used.
    /// </summary>
    public class UObjShotgun : UObjInflictDamageInstantAi
    {
    }
}
