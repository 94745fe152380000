/*
 * A billboard trap that arms itself without player use. Init builds a gas explosion weapon with
 * radius 40, sets a 30 activation radius, finds the Advertising and Used animators, starts a
 * player search, sets the kill score, shows Normal and the timer sign, and schedules
 * LaunchSearchVictimProcess after DELAY. It then chains random advertising clips and deactivates
 * the object. When armed, the first live target in range calls Explosion. Damage is dealt when the
 * Used animation raises an event. Unlike UObjBillboardAi, no id is added to ObjectIdMask before
 * the live search.
 */
using Assets.Scripts.Core;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Npc;
using UnityEngine;
using Assets.Scripts.Weapons;

namespace Assets.Scripts.SceneObjects
{
    public class UObjBillboardActiveAi : UObjectBase
    {
        const int DELAY = 200;
        const int WEAPON_RADIUS = 40;
        tk2dSpriteAnimator _advertisingAnim;
        tk2dSpriteAnimator _usedAnim;
        tk2dSpriteAnimator _animation;

        /// <summary>
        /// Starts at 0, so the first clip picked is never index 0.
        /// </summary>
        int _currentClip = 0;

        public UObjBillboardActiveAi()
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
            StatusBarText = Lang.Transl("mar object");

            AddTimer(DELAY, LaunchSearchVictimProcess);
            ShowForcedUObjTypeAnimation(UObjTypeAnimationE.UObjExplosionTimerSign.ToString());

            // Each finished advertising clip starts another one through PlayRandomClip.
            _advertisingAnim.AnimationCompleted = (a, b) => PlayRandomClip();

            Deactivate();
        }

        public override void Use()
        {
            base.Use();
        }

        void PlayRandomClip() 
        {
            int randomNum = 0;

            // The loop draws again until the index differs from the current clip and is not named
            // "Explode". Because the upper bound is exclusive, any index can be drawn. For
            // example, with clips [Idle, Explode, Promo] and current 0: 0 repeats, 1 is Explode,
            // and 2 is accepted. The library needs at least one such clip.
            while(_currentClip == randomNum || _advertisingAnim.Library.clips[randomNum].name == "Explode")
            {
                randomNum = Random.Range(0, _advertisingAnim.Library.clips.Length);
            }
            _currentClip = randomNum;
            _advertisingAnim.Play(_advertisingAnim.Library.clips[randomNum]);

            // The handler is set again after Play so the chain keeps going.
            _advertisingAnim.AnimationCompleted = (a, b) => PlayRandomClip();
        }

        public void LaunchSearchVictimProcess()
        {
            // Timers are cleared before the victim search starts.
            DeleteTimers();
            
            // Explosion is added as a callback, so it runs when the search finds a living target
            // in range.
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

            // No damage is dealt at this point. It happens on every event the Used animation
            // triggers, at the raycast position.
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
