using Assets.Scripts.Controllers.Npc;

namespace Assets.Scripts.SceneObjects
{
    /// <summary>
    /// Zombie trap. Works as UObjTrapAi (the player rigs it; after STANDART_DELAY it hits the
    /// first character within 15 units, once), but waits with the base's zombie search, so only a
    /// living zombie or poisoned character sets it off.
    /// </summary>
    public class UObjTrapZombieAi : UObjTrapAi
    {
        public override void LaunchSearchVictimProcess()
        {
            DeleteTimers();

            ObjectIdMask.Add(NpcController.GetPlayerId());
            OnLiveNearbyList.Add(InflictDamage);
            AddTimer(RefreshRateSearch, SearchAnyZombieInRange, false);
        }
    }
}
