using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Weapons;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    /// <summary>
    /// Hatchway. Works as UObjKillAndHideBodyAfterFallAi: use throws a body or person down it,
    /// damaging at the object's own position (never the player); RELOAD_TIME later it returns to
    /// Normal and can be used again.
    /// </summary>
    public class UObjHatchwayAi : UObjectBase
    {
        public const int RELOAD_TIME = 700;

        public override void Init(GameObject clip)
        {
            base.Init(clip);
            _weapon = new Weapon(Weapon.WeaponTypeE.KillAndHideBodyAfterFallAndCarriedBody);

            AddTimer(RefreshRateSearch, SearchPlayerInRange);

            SearchMask = 6656;
            SetScoreOnKill(23, Lang.Transl("kill and hide"));

            StatusBarText = Lang.Transl("throw person");
        }

        public override void Use()
        {
            base.Use();
            HighLight.SetActive(false);

            _weapon.MaskId.Add(NpcController.GetPlayerId());
            InflictDamage();

            AddTimer(RELOAD_TIME, Reload, true);
        }

        public void InflictDamage()
        {
            Used.SetActive(true);
            Normal.SetActive(false);
            DeleteTimers();
            DamageController.PlayDamageInPosition(Clip.transform.position, _weapon);
        }

        private void Reload()
        {
            Normal.SetActive(true);
            Used.SetActive(false);
            Reactivate();
        }

        private void OnDestroy()
        {
            Destruct();
        }
    }
}
