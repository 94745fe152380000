/*
 * Drowns a victim who stands between the player and the water, then hides the body and plays the
 * water animation. Init builds a kill-and-hide weapon with radius 100 and a sound, and caches the
 * animator of the Normal sprite. Use keeps the player out of the weapon's targets and calls
 * InflictDamage, which asks the base to find and hit a victim between the player and the trap.
 * After a hit, a one-shot timer runs LaunchAnimation 20 later; that hides the last victim's body,
 * plays the animation and resets the object once it completes.
 */
using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Weapons;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    /// <summary>
    /// Water. Works as UObjSwampManAi: use throws a victim between the player and the water into
    /// it, which kills and hides the body 20 later and plays the Normal animation; with no victim
    /// it resets at once.
    /// </summary>
    public class UObjWaterAi : UObjectBase
    {
        /// <summary>
        /// Cached in Init; LaunchAnimation plays it and attaches Reset to its completion.
        /// </summary>
        private tk2dSpriteAnimator animNormal;

        public override void Init(GameObject clip)
        {
            base.Init(clip);
            _weapon = new Weapon(Weapon.WeaponTypeE.KillAndHideBodyAfterFallAndCarriedBody, new Vector2());

            _weapon.Radius = 100;
            _weapon.SoundString = AudioController.Instance.S_ROOF_FAN;
            SearchMask = 6656;
            SetScoreOnKill(23, string.Empty);
            SetUObjTypeAnimation(UObjTypeAnimationE.UObjTargetSign.ToString());

            animNormal = Normal.GetComponent<tk2dSpriteAnimator>();
        }

        public override void Use()
        {
            base.Use();

            HighLight.SetActive(false);

            // Adds the player's id to the weapon's mask so the blow cannot land on the player.
            _weapon.MaskId.Add(NpcController.GetPlayerId());

            InflictDamage();
        }

        public void InflictDamage()
        {
            bool isVictim = CheckVictimBetweenPlayerAndTrapAndInflictDamage();

            if (!isVictim)
            {
                Reset();
                return;
            }

            // Clears every pending timer before scheduling the animation, so that one-shot timer
            // is the only one left.
            DeleteTimers();

            AddTimer(20, LaunchAnimation, true);

            // The base found a victim, but the weapon recorded none: the object resets and the
            // player asks for a victim, while the timer scheduled above still runs.
            if (_weapon.LastVictim == null)
            {
                Reset();
                NpcController.GetPlayer().GetDialogController().ShowDialogTextAndRemoveOnTimer(Lang.Transl("I need a victim"), 50);
            }
        }

        private void LaunchAnimation()
        {
            if (_weapon.LastVictim != null)
            {
                _weapon.LastVictim.BaseAiComp.HideBody();
            }

            // Starts the animation only when it is not already playing, so a running animation is
            // not restarted.
            if (!animNormal.Playing)
            {
                animNormal.Play();
            }

            // The handler is assigned, not added, so it replaces any earlier one and each
            // completion calls Reset once.
            animNormal.AnimationCompleted = (animator, clip) =>
            {
                Reset();
            };
        }

        private void OnDestroy()
        {
            Destruct();
        }
    }
}
