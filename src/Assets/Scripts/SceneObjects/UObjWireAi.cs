/*
 * A one-shot rope trap that, when cut, drops damage at its raycast position. Init gives it an
 * accident-type weapon with a scream sound and starts a search for the player. Use shows the
 * Active sprite, plays the knife-on-rope sound at the clip and calls InflictDamage straight away.
 * InflictDamage switches to Used, clears the timers and applies the weapon. When the weapon
 * reports no victim, Reset restores the object and the player says a victim is needed.
 */
using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Weapons;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    /// <summary>
    /// Wire. Works as UObjRoofBreakRopeAi: a one-shot trap; cutting it drops damage at its raycast
    /// position as a reported, covered accident; with no victim it resets and the player asks for
    /// one.
    /// </summary>
    public class UObjWireAi : UObjectBase
    {
        public override void Init(GameObject clip)
        {
            base.Init(clip);
            _weapon = new Weapon(Weapon.WeaponTypeE.InflictDamageAccidentReportedCovered, Vector2.zero);
            _weapon.SoundString = AudioController.Instance.S_MAN_SCREAM_11;
            AddTimer(RefreshRateSearch, SearchPlayerInRange);
            SearchMask = 6656;
            SetScoreOnKill(23, string.Empty);
            SetUObjTypeAnimation(UObjTypeAnimationE.UObjTargetSign.ToString());
        }

        public override void Use()
        {
            base.Use();
            HighLight.SetActive(false);

            // Active is shown only briefly, because InflictDamage hides it again within the same
            // call.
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
            // Removes every timer, the player search started in Init included.
            DeleteTimers();

            DamageController.PlayDamageInPosition(GetRaycastPosition(), _weapon);

            // The victim check runs right after the blow; on a miss, Reset undoes the Used state
            // and a dialog line appears for 50.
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
