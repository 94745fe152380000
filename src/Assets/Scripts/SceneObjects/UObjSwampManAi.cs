/*
 * Runs a swamp trap that the player sets off. Use hides the highlight, adds the player's id to the
 * weapon's MaskId list and calls InflictDamage. InflictDamage resets the object when the victim
 * check fails. Otherwise it schedules LaunchAnimation, which hides the victim's body, plays the
 * normal-state animation and resets the object when that animation completes.
 */
using UnityEngine;
using Assets.Scripts.Npc;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Controllers.UObjects;
using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Core.TaskManager;
using Assets.Scripts.Weapons;

namespace Assets.Scripts.SceneObjects
{
    public class UObjSwampManAi : UObjectBase
    {
        tk2dSpriteAnimator animNormal;

        public UObjSwampManAi()
            : base()
        {
        }

        public override void Init(GameObject clip)
        {
            base.Init(clip);
            // The weapon is built here so that InflictDamage and LaunchAnimation can read its
            // LastVictim. A radius of 100 sets how far the victim check reaches.
            _weapon = new Weapons.Weapon(Weapons.Weapon.WeaponTypeE.KillAndHideBodyAfterFallAndCarriedBody, new Vector2());

            _weapon.Radius = 100;
            _weapon.SoundString = AudioController.Instance.S_ROOF_FAN;
            SearchMask = 6656;
            StatusBarText = Core.Localization.Lang.Transl("throw person on swamp");
            SetScoreOnKill(23, Core.Localization.Lang.Transl("person is sliced"));
            SetUObjTypeAnimation(UObjTypeAnimationE.UObjTargetSign.ToString());

            animNormal = Normal.GetComponent<tk2dSpriteAnimator>();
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
            // The check finds a victim and also applies the damage, so the rest of this method
            // only handles the outcome.
            bool isVictim = CheckVictimBetweenPlayerAndTrapAndInflictDamage();

            if (!isVictim)
            {
                Reset();

                return;
            }

            // Clears earlier timers before scheduling LaunchAnimation 20 timer units later.
            DeleteTimers();

            AddTimer(20, LaunchAnimation, true);


            // The check can pass while LastVictim is still null. In that case the object is reset
            // and the player shows a line for 50 units.
            if (_weapon.LastVictim == null)
            {
                Reset();
                NpcController.GetPlayer().GetDialogController().ShowDialogTextAndRemoveOnTimer(Core.Localization.Lang.Transl("I need a victim"), 50);
            }
            
        }
        
        void OnDestroy()
        {
            
            Destruct();
        }

        void LaunchAnimation()
        {
            if (_weapon.LastVictim != null)
            {
                // Only a real victim's body is hidden; the animation plays in either case.
                _weapon.LastVictim.BaseAiComp.HideBody();
            }

            if (!animNormal.Playing)
            {
                animNormal.Play();
            }

            // Assigning with = replaces any earlier completion handler, so repeated launches keep
            // one Reset callback.
            animNormal.AnimationCompleted = (animator, clip) =>
            {
                Reset();
            };
        }

    }
}
