namespace Assets.Scripts.SceneObjects
{
    /// <summary>
    /// The eye that UObjTentacleAi reports to: the tentacle adds its kills to victumCount and pokes
    /// the eye through EventCustom after each strike. Like UObjTentacleAi it is locked, so the
    /// player never uses it; beyond that no sibling shows what it does, so it works as
    /// UObjAnimatedObject (locked, never used) and EventCustom runs the given action, here none.
    /// </summary>
    public class UObjEyeAi : UObjAnimatedObject
    {
        /// <summary>
        /// Kills that the tentacles have reported.
        /// </summary>
        public int victumCount;
    }
}
