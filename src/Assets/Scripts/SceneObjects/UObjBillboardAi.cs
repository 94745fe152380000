/*
 * A billboard trap the player triggers. Init builds a gas explosion weapon with radius 40, sets a
 * 30 activation radius, finds the Advertising and Used animators, starts a player search, sets the
 * kill score, shows Normal with a target sign and chains random advertising clips. Use hides the
 * highlight, shows the timer sign and arms the trap after DELAY. Arming clears the timers, adds
 * the player's id to ObjectIdMask and searches for any living target. The first one found calls
 * Explosion, which switches to the Used visual. Damage is dealt when the Used animation raises an
 * event.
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
    public class UObjBillboardAi : UObjectBase
    {
        const int DELAY = 200;
        const int WEAPON_RADIUS = 40;
        tk2dSpriteAnimator _advertisingAnim;
        tk2dSpriteAnimator _usedAnim;
        tk2dSpriteAnimator _animation;

        /// <summary>
        /// The index of the clip last played. Its start value of 0 keeps index 0 out of the first
        /// pick.
        /// </summary>
        int _currentClip = 0;

        public UObjBillboardAi()
        {
        }

        public override void Init(GameObject clip)
        {
            base.Init(clip);

            _weapon = new Weapon(Weapon.WeaponTypeE.GasExplosion);            
            _weapon.Radius = WEAPON_RADIUS;

            ActivationRadius = 30;

            _advertisingAnim = GOManager.GetChildByName(Normal, "Advertising").GetComponent<tk2dSpriteAnimator>();
            _usedAnim = Used.GetComponent<tk2dSpriteAnimator>();

            AddTimer(RefreshRateSearch, SearchPlayerInRange, false);
            
            //инициализируем маску, всех, кроме майка
            SearchMask = 6656;

            SetScoreOnKill(23, Lang.Transl("explosion"));
            
            Normal.SetActive(true);
            SetUObjTypeAnimation(UObjTypeAnimationE.UObjTargetSign.ToString());
            StatusBarText = Lang.Transl("mar object");

            // The first completed clip starts the random chain.
            _advertisingAnim.AnimationCompleted = (a, b) => PlayRandomClip();
        }

        public override void Use()
        {
            base.Use();            
            HighLight.SetActive(false);

            // The trap does not react right away; the victim search starts only after DELAY.
            AddTimer(DELAY, LaunchSearchVictimProcess);
            ShowForcedUObjTypeAnimation(UObjTypeAnimationE.UObjExplosionTimerSign.ToString());
        }

        void PlayRandomClip() 
        {
            int randomNum = 0;

            // The loop draws again until it finds an index that is not the current clip and not
            // "Explode". For example, with current 2 and clips [A, Explode, C], it can end only on
            // 0. The loop needs such a clip to exist.
            while(_currentClip == randomNum || _advertisingAnim.Library.clips[randomNum].name == "Explode")
            {
                randomNum = Random.Range(0, _advertisingAnim.Library.clips.Length);
            }
            _currentClip = randomNum;
            _advertisingAnim.Play(_advertisingAnim.Library.clips[randomNum]);

            // The handler is set again so each finished clip plays the next one.
            _advertisingAnim.AnimationCompleted = (a, b) => PlayRandomClip();
        }

        public void LaunchSearchVictimProcess()
        {
            DeleteTimers();
            
            // The player's id goes into ObjectIdMask before the search for living targets is
            // scheduled.
            ObjectIdMask.Add(NpcController.GetPlayerId());
            OnLiveNearbyList.Add(Explosion);
            AddTimer(RefreshRateSearch, SearchAnyLiveInRange, false);
        }

        public void Explosion()
        {
            //переключаем визуал на сработавшую ловушку
            Used.SetActive(true);
            HighLight.SetActive(false);
            Normal.SetActive(false);
            DeleteTimers();

            // Damage is dealt on each event raised by the Used animation, not when Explosion is
            // called.
            _usedAnim.AnimationEventTriggered = (a, b, c) =>
            {
                //наносим повреждения
                DamageController.PlayDamageInPosition(GetRaycastPosition(), _weapon);
            };
            HideForcedUObjTypeAnimation();
        }

        void OnDestroy()
        {
            Destruct();
        }
    }
}
