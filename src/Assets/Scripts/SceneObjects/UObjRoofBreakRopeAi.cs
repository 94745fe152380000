/*
 * Rope on the roof that drops whoever hangs below it. Init starts a periodic player search, and
 * Use plays the knife-on-rope sound at the object and then calls InflictDamage at once.
 * InflictDamage puts the sprites into their used state, deletes all timers, which ends the player
 * search, and applies the weapon at the raycast position. If the weapon records no victim, the
 * object resets and the player says a victim is needed.
 */
using Assets.Scripts.Controllers.Game;
using UnityEngine;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Weapons;
using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Core.Localization;

namespace Assets.Scripts.SceneObjects
{
    public class UObjRoofBreakRopeAi : UObjectBase
    {
        public override void Init(GameObject clip)
        {
            base.Init(clip);
            _weapon = new Weapon(Weapon.WeaponTypeE.InflictDamageAccidentReportedCovered, Vector2.zero);
            _weapon.SoundString = AudioController.Instance.S_MAN_SCREAM_11;
            AddTimer(RefreshRateSearch, SearchPlayerInRange);
            SearchMask = 6656;
            SetScoreOnKill(23, Lang.Transl("free fall"));
            SetUObjTypeAnimation(UObjTypeAnimationE.UObjTargetSign.ToString());
            StatusBarText = Lang.Transl("cut the rope");
        }

        public override void Use()
        {
            base.Use();
            HighLight.SetActive(false);

            Active.SetActive(true);
            AudioController.Instance.PlayAudio(AudioController.Instance.S_KNIFE_ROPE, AudioController.ChannelTypeE.Effects);
            AudioController.Instance.SetSoundProps(AudioController.Instance.S_KNIFE_ROPE, Clip.transform.position, 100, 50, Clip);
            
            InflictDamage();
        }

        public void InflictDamage()
        {
            Used.SetActive(true);
            Normal.SetActive(false);
            Active.SetActive(false);
            DeleteTimers();

            DamageController.PlayDamageInPosition(GetRaycastPosition(), _weapon);

            // The reset lets the rope be cut again after a miss; a hit leaves it in the used
            // state.
            if (_weapon.LastVictim == null)
            {
                Reset();
                NpcController.GetPlayer().GetDialogController().ShowDialogTextAndRemoveOnTimer(Lang.Transl("I need a victim"), 50);
            }
        }

        private void OnDestroy()
        {
            Destruct();
        }
    }
}
