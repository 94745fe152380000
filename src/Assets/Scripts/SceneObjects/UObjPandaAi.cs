/*
 * Turns a panda enclosure into a trap: using it applies a kill-and-hide-body weapon at the raycast
 * position with the player's id in its mask. If that hit sets a victim, the active animation
 * plays, nearby NPCs get a run-away behaviour and the cage is swapped for a bloodied one; with no
 * victim the player says one is needed and the object resets. When the active animation ends, a
 * timer calls Reactivate, which returns the panda to its walk loop and resets it. Init must run
 * first because it builds the weapon and looks up the child animators and cage objects that every
 * later step uses.
 */
using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Npc;
using Assets.Scripts.Weapons;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    public class UObjPandaAi : UObjectBase
    {
        /// <summary>
        /// Damage radius handed to the weapon in Init.
        /// </summary>
        private int WEAPON_RADIUS = 25;
        private int TIME_ANIM = 200;
        /// <summary>
        /// Delay before Reactivate runs, counted from the end of the kill animation.
        /// </summary>
        private int DELAY = 1000;
        private bool waitForVictim;

        /// <summary>
        /// Animator on the "Active" child, played on a kill; aob holds the "Normal" child's
        /// animator for the walk and sleep loops.
        /// </summary>
        private tk2dSpriteAnimator _activeAnimation;
        private GameObject _cage;
        private GameObject _cageWithBlood;

        public override void Init(GameObject clip)
        {
            base.Init(clip);

            _weapon = new Weapon(Weapon.WeaponTypeE.KillAndHideBody, Vector2.zero);
            _weapon.Radius = WEAPON_RADIUS;
            _weapon.SoundString = AudioController.Instance.S_PANDA;

            StatusBarText = Lang.Transl("throw person");

            _activeAnimation = GOManager.GetChildByName(gameObject, "Active").GetComponent<tk2dSpriteAnimator>();
            aob = GOManager.GetChildByName(gameObject, "Normal").GetComponent<tk2dSpriteAnimator>();
            _cage = GOManager.GetChildByName(gameObject, "Cage");
            _cageWithBlood = GOManager.GetChildByName(gameObject, "CageWithBlood");

            SetScoreOnKill(23, Lang.Transl("killing panda"));
            Normal.SetActive(true);

            SetUObjTypeAnimation(UObjTypeAnimationE.UObjTargetSign.ToString());
            aob.Play("Walk");
        }

        public override void Use()
        {
            base.Use();
            // Adds the player's id to the weapon's mask before any damage is applied; each Use
            // adds it again.
            _weapon.MaskId.Add(NpcController.GetPlayerId());
            
            // Returns early when IsAvailableVictim reports no victim, and the object is not reset
            // on this path.
            if (!IsAvailableVictim()) return;

            DamageController.PlayDamageInPosition(GetRaycastPosition(), _weapon);

            // LastVictim is read after the damage call, so it reflects whether this hit found
            // someone.
            if (_weapon.LastVictim != null)
            {
                Activation();
            }
            else
            {
                Reload();
            }
        }

        private void Reload()
        {
            NpcController.GetPlayer()
                .GetDialogController()
                .ShowDialogTextAndRemoveOnTimer(Lang.Transl("I need a victim"), 50);

            Reset();
        }

        public void Activation()
        {
            Active.SetActive(true);
            HighLight.SetActive(false);
            Normal.SetActive(false);

            _activeAnimation.Play();
            LaunchNewBeheviourToNpcList(BehaviourController.TreeBehE.RunAwayFromCrimeBeh, 40);

            // Assigned rather than added, so each Activation replaces any earlier completion
            // handler.
            _activeAnimation.AnimationCompleted = (animator, clip) =>
            {
                Normal.SetActive(true);
                _activeAnimation.StopAndResetFrame();
                Active.SetActive(false);
                _cage.SetActive(false);
                _cageWithBlood.SetActive(true);
                // Schedules Reactivate after DELAY, while the panda shows its sleeping loop.
                AddTimer(DELAY, Reactivate, true);
                aob.Play("Sleeping");
            };
        }

        private void Reactivate()
        {
            aob.Play("Walk");
            Reset();
        }

        private void OnDestroy()
        {
            Destruct();
        }
    }
}
