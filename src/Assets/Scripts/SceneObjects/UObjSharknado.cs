using Assets.Scripts.Weapons;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    /// <summary>
    /// A shark that UObjTornadoAi's spawner drops. Works as UObjInflictDamageInstantAi (damage at
    /// its raycast position, then Used), used by itself 10 after Init the way UObjPoisonInjectionAi
    /// is, since no player is there to use it.
    /// </summary>
    public class UObjSharknado : UObjectBase
    {
        public override void Init(GameObject clip)
        {
            base.Init(clip);
            _weapon = new Weapon(Weapon.WeaponTypeE.InflictDamage);

            SearchMask = 6656;
            SetScoreOnKill(23, string.Empty);

            AddTimer(10, Use, true);
        }

        public override void Use()
        {
            base.Use();
            HighLight.SetActive(false);
            Active.SetActive(true);
            InflictDamage();
        }

        public void InflictDamage()
        {
            Used.SetActive(true);
            Normal.SetActive(false);
            Active.SetActive(false);
            DeleteTimers();
            DamageController.PlayDamageInPosition(GetRaycastPosition(), _weapon);
        }

        private void OnDestroy()
        {
            Destruct();
        }
    }
}
