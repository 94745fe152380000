
/*
 * Runs a torture device that kills one NPC standing right at it. Use shows the device as active,
 * adds the player's id to MaskId, stops if no victim is available, and otherwise registers
 * SetSpecialDead as a kill callback and calls InflictDamage. InflictDamage resets the device when
 * no victim or the player was hit; otherwise it shows the Used state, clears timers and asks for a
 * pathfinding rescan.
 */
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Weapons;

using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    public class UObjTorture : UObjectBase
    {
        public UObjTorture()
            : base()
        {
        }

        public override void Init(GameObject clip)
        {
            base.Init(clip);
            _weapon = new Weapon(Weapon.WeaponTypeE.InflictDamage, new Vector2());

            // Radius 8 with SingleTarget: only one NPC very close to the device is affected.
            _weapon.Radius = 8;
            _weapon.SingleTarget = true;
            SearchMask = 6656;

            SetScoreOnKill(23, Core.Localization.Lang.Transl("tortured"));

            SetUObjTypeAnimation(UObjTypeAnimationE.UObjTargetSign.ToString());

            StatusBarText = Core.Localization.Lang.Transl("start torture");
        }

        public override void Use()
        {
            base.Use();

            HighLight.SetActive(false);
            Active.SetActive(true);

            _weapon.MaskId.Add(NpcController.GetPlayerId());

            // The device is already shown as active before this check; without a victim the check
            // resets it and it returns.
            if (!IsAvailableVictim())
                return;

            // SetSpecialDead runs when the weapon kills, so the victim is flagged before
            // InflictDamage checks LastVictim.
            _weapon.OnKillList.Add(SetSpecialDead);

            InflictDamage();

        }

        public void InflictDamage()
        {

            DamageController.PlayDamageInPosition(GetRaycastPosition(), _weapon);

            // A missing victim, or the player as the victim, resets the device instead of using it
            // up.
            if(_weapon.LastVictim == null || _weapon.LastVictim.GetinstId() == NpcController.GetPlayerId())
            {
                Reset();
                return;
            }

            // From here the device stays in its Used state.
            Used.SetActive(true);
            Normal.SetActive(false);
            Active.SetActive(false);


            DeleteTimers();

            TargetController.NeedRescanAstar();

        }
        
        void OnDestroy()
        {
            
            Destruct();
        }

        void SetSpecialDead()
        {
            if (_weapon.LastVictim != null)
            {
                // Logs the flag's value from before it is set.
                Debug.Log("_weapon.LastVictim" + _weapon.LastVictim.StatusData.IsSpecialDead);
                _weapon.LastVictim.StatusData.IsSpecialDead = true;
            }
        }
    }
}
