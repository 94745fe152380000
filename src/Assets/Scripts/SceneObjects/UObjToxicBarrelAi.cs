using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    /// <summary>
    /// Toxic barrel. Works as UObjPoisonedFoodAi: once used it waits 10 ticks, poisons the
    /// characters within WEAPON_RADIUS that can be poisoned once, DELAY_BETWEEN_DAMAGE later, and
    /// disarms for good at DAMAGE_TIME; its status bar keeps the default text.
    /// </summary>
    public class UObjToxicBarrelAi : UObjPoisonedFoodAi
    {
        public override void Init(GameObject clip)
        {
            base.Init(clip);
            StatusBarText = "USE";
        }
    }
}
