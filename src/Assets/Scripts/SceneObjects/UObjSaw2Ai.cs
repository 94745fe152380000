using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Weapons;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    /// <summary>
    /// Second saw trap. Works as UObjTorture, with the Saw weapon that its name asks for: use kills a single
    /// victim within radius 8 (never the player) and marks it as a special death, then stays Used;
    /// with no victim it resets.
    /// </summary>
    public class UObjSaw2Ai : UObjectBase
    {
        public override void Init(GameObject clip)
        {
            base.Init(clip);
            _weapon = new Weapon(Weapon.WeaponTypeE.Saw, new Vector2());

            _weapon.Radius = 8;
            _weapon.SingleTarget = true;
            SearchMask = 6656;

            SetScoreOnKill(23, Lang.Transl("tortured"));

            SetUObjTypeAnimation(UObjTypeAnimationE.UObjTargetSign.ToString());

            StatusBarText = Lang.Transl("start torture");
        }

        public override void Use()
        {
            base.Use();

            HighLight.SetActive(false);
            Active.SetActive(true);

            _weapon.MaskId.Add(NpcController.GetPlayerId());

            if (!IsAvailableVictim())
                return;

            _weapon.OnKillList.Add(SetSpecialDead);

            InflictDamage();
        }

        public void InflictDamage()
        {
            DamageController.PlayDamageInPosition(GetRaycastPosition(), _weapon);

            if (_weapon.LastVictim == null || _weapon.LastVictim.GetinstId() == NpcController.GetPlayerId())
            {
                Reset();
                return;
            }

            Used.SetActive(true);
            Normal.SetActive(false);
            Active.SetActive(false);

            DeleteTimers();

            TargetController.NeedRescanAstar();
        }

        private void SetSpecialDead()
        {
            if (_weapon.LastVictim != null)
            {
                _weapon.LastVictim.StatusData.IsSpecialDead = true;
            }
        }

        private void OnDestroy()
        {
            Destruct();
        }
    }
}
