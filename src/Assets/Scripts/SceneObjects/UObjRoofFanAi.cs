/*
 * Roof fan that a person is thrown onto. Use hides the highlight, adds the player's id to the
 * weapon's mask and calls InflictDamage. InflictDamage shows the used sprite and runs the base
 * victim check between player and trap; with no victim it resets and returns. Otherwise it deletes
 * the timers, and 20 ticks later LaunchAnimation hides the victim's body and keeps the used sprite
 * shown. If the check passes but the weapon holds no LastVictim, the object resets and the player
 * says a victim is needed.
 */
using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Controllers.Game;
using UnityEngine;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Weapons;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Npc;

namespace Assets.Scripts.SceneObjects
{
    public class UObjRoofFanAi : UObjectBase
    {
        public const int RELOAD_TIME = 100;

        public override void Init(GameObject clip)
        {
            base.Init(clip);
            _weapon = new Weapon(Weapon.WeaponTypeE.KillAndHideBodyAfterFallAndCarriedBody, Vector2.zero);
            _weapon.Radius = 25;
            _weapon.SoundString = AudioController.Instance.S_ROOF_FAN;

            SearchMask = 6656;

            StatusBarText = Lang.Transl("throw person on fan");
            SetScoreOnKill(23, Lang.Transl("person is sliced"));

            SetUObjTypeAnimation(UObjTypeAnimationE.UObjTargetSign.ToString());
        }

        public override void Use()
        {
            base.Use();

            HighLight.SetActive(false);

            _weapon.MaskId.Add(NpcController.GetPlayerId());
            InflictDamage();
        }

        public void InflictDamage()
        {
            Used.SetActive(true);
            Normal.SetActive(false);

            var victim = CheckVictimBetweenPlayerAndTrapAndInflictDamage();
            if (!victim)
            {
                Reset();
                return;
            }
            // Timers are cleared only after a victim is confirmed, just before the body-hiding
            // delay is queued.
            DeleteTimers();

            AddTimer(20, LaunchAnimation, true); // задержку подогнал под анимацию

            if (_weapon.LastVictim == null)
            {
                Reset();
                NpcController.GetPlayer().GetDialogController().ShowDialogTextAndRemoveOnTimer(Lang.Transl("I need a victim"), 50);
            }
        }

        private void Reload()
        {
            Normal.SetActive(true);
            Used.SetActive(false);
            Reload();
        }

        private void OnDestroy()
        {
            Destruct();
        }

        private void LaunchAnimation()
        {
            if (_weapon.LastVictim != null)
            {
                _weapon.LastVictim.BaseAiComp.HideBody();
            }
            // Sets the sprites again after the delay so the fan stays in its used state.
            Normal.SetActive(false);
            Used.SetActive(true);
        }
    }
}
