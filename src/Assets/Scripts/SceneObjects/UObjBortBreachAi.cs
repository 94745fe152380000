/*
 * A spot at a ship's side where the player throws a victim overboard. Init builds a weapon that
 * kills and hides the body, gives it the shark attack sound and radius 25, and starts a player
 * search. It also sets the status text, score and target sign, takes the animator from Active and
 * hides Normal. Use shows Active and calls InflictDamage. If
 * CheckVictimBetweenPlayerAndTrapAndInflictDamage reports no hit, the object is reactivated at
 * once. Otherwise the shark animation plays, LaunchAnimation hides the last victim's body after
 * 20, and Reload resets the visuals after RELOAD_TIME.
 */
using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Weapons;
using UnityEngine;


namespace Assets.Scripts.SceneObjects
{
    public class UObjBortBreachAi : UObjectBase
    {
        public const int RELOAD_TIME = 100;
        private tk2dSpriteAnimator sharkAnimator;
        
        public UObjBortBreachAi()
        { 
        }

        public override void Init(GameObject clip)
        {
            base.Init(clip);

            _weapon = new Weapon(Weapon.WeaponTypeE.KillAndHideBodyAfterFallAndCarriedBody);
            _weapon.SoundString = AudioController.Instance.S_SHARK_ATTACK;
            _weapon.Radius = 25;

            AddTimer(RefreshRateSearch, SearchPlayerInRange, false);

            //инициализируем маску, всех, кроме майка
            SearchMask = 6656;

            StatusBarText = Lang.Transl("throw person from the bort");
            SetScoreOnKill(23, Lang.Transl("person is falling"));
            SetUObjTypeAnimation(UObjTypeAnimationE.UObjTargetSign.ToString());
            sharkAnimator = Active.GetComponent<tk2dSpriteAnimator>();
            Normal.SetActive(false);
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
            // The player's id goes into the weapon's MaskId before the check deals damage.
            _weapon.MaskId.Add(NpcController.GetPlayerId());
            bool isInflicted = CheckVictimBetweenPlayerAndTrapAndInflictDamage();

            if (!isInflicted)
            {
                // A miss skips the animation and the reload timer entirely.
                Reactivate();
                return;
            }
            
            if (sharkAnimator != null)
            {
                // The shark animation plays only when Active has an animator.
                sharkAnimator.Play();
            }

            AddTimer(20, LaunchAnimation);
        }

        private void LaunchAnimation()
        {
            // LastVictim can be null, and then no body is hidden; the reload still runs.
            if (_weapon.LastVictim != null)
            {
                _weapon.LastVictim.BaseAiComp.HideBody();
            }

            AddTimer(RELOAD_TIME, Reload);
        }

        private void Reload()
        {
            Used.SetActive(false);
            Reset();
            // Normal stays hidden after the reset, as it is after Init.
            Normal.SetActive(false);
        }

        void OnDestroy()
        {
            Destruct();
        }
    }
}
