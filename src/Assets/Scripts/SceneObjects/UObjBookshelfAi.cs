/*
 * A bookshelf trap the player knocks over onto someone. Init finds the Active animator and builds
 * a bookshelf weapon with radius 15 and a 15 activation radius. It also starts a player search,
 * shows Normal with a target sign and sets the status text and score. Use switches to the Active
 * visual, plays the use sound, shows the timer sign and arms the trap after STANDART_DELAY. Arming
 * adds the player's id to ObjectIdMask and searches for living targets. The first one found calls
 * InflictDamage, which switches to Used, clears the timers, deals damage and hides the sign.
 */
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Npc;
using UnityEngine;
using Assets.Scripts.Weapons;

namespace Assets.Scripts.SceneObjects
{
    public class UObjBookshelfAi : UObjectBase
    {
        const int DELAY = 400;

        tk2dSpriteAnimator _bookshelfActiveComp;

        public UObjBookshelfAi()
        {

        }

        public override void Init(GameObject clip)
        {
            base.Init(clip);
            // The animator lives on the Active child, and Use and InflictDamage toggle its
            // GameObject.
            _bookshelfActiveComp = GOManager.GetChildByName(base.gameObject, "Active").GetComponent<tk2dSpriteAnimator>();

            _weapon = new Weapon(Weapon.WeaponTypeE.Bookshelf);
            _weapon.Radius = 15;

            ActivationRadius = 15;

            Normal.SetActive(true);

            AddTimer(RefreshRateSearch, SearchPlayerInRange, false);
            SetUObjTypeAnimation(UObjTypeAnimationE.UObjTargetSign.ToString());

            StatusBarText = Lang.Transl("MAR BOOKSHELF");
            SetScoreOnKill(23, string.Empty);

        }

        public override void Use()
        {
            base.Use();            
            HighLight.SetActive(false);
            Normal.SetActive(false);
            _bookshelfActiveComp.gameObject.SetActive(true);

            AddTimer(STANDART_DELAY, LaunchSearchVictimProcess);

            PlayUseActiveSound();
            ShowForcedUObjTypeAnimation(UObjTypeAnimationE.UObjExplosionTimerSign.ToString());
        }

        /// <summary>
        /// This method is virtual, so a derived class can replace the whole arming sequence unless
        /// it calls base.
        /// </summary>
        public virtual void LaunchSearchVictimProcess()
        {
            // Timers are deleted before the live search starts.
            DeleteTimers();
            
            ObjectIdMask.Add(NpcController.GetPlayerId());
            OnLiveNearbyList.Add(InflictDamage);
            AddTimer(RefreshRateSearch, SearchAnyLiveInRange, false);
        }

        public void InflictDamage()
        {   
            //переключаем визуал на сработавшую ловушку
            Used.SetActive(true);
            HighLight.SetActive(false);
            Normal.SetActive(false);
            _bookshelfActiveComp.gameObject.SetActive(false);
            // Timers are cleared before damage is dealt.
            DeleteTimers();

            //наносим повреждения
            DamageController.PlayDamageInPosition(GetRaycastPosition(), _weapon);
            HideForcedUObjTypeAnimation();
        }

        void OnDestroy()
        {
            // The field is cleared before Destruct runs.
            _bookshelfActiveComp = null;
            Destruct();
        }
    }
}
