using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Weapons;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    /// <summary>
    /// Shark attack. Works as UObjBortBreachAi: use throws a victim between the player and the
    /// water to the shark (the Active animation), hides the body and resets RELOAD_TIME later; with
    /// no victim it is usable again at once.
    /// </summary>
    public class UObjSharkAttack : UObjectBase
    {
        public const int RELOAD_TIME = 100;
        private tk2dSpriteAnimator sharkAnimator;

        public override void Init(GameObject clip)
        {
            base.Init(clip);

            _weapon = new Weapon(Weapon.WeaponTypeE.KillAndHideBodyAfterFallAndCarriedBody);
            _weapon.SoundString = AudioController.Instance.S_SHARK_ATTACK;
            _weapon.Radius = 25;

            AddTimer(RefreshRateSearch, SearchPlayerInRange, false);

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
            _weapon.MaskId.Add(NpcController.GetPlayerId());
            bool isInflicted = CheckVictimBetweenPlayerAndTrapAndInflictDamage();

            if (!isInflicted)
            {
                Reactivate();
                return;
            }

            if (sharkAnimator != null)
            {
                sharkAnimator.Play();
            }

            AddTimer(20, LaunchAnimation);
        }

        private void LaunchAnimation()
        {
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
            Normal.SetActive(false);
        }

        private void OnDestroy()
        {
            Destruct();
        }
    }
}
