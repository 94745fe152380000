/*
 * Runs a timed explosive. While idle it searches for the player in range. On use it starts a
 * looping active sound and shows a timer sign. After STANDART_DELAY it switches to searching for
 * any living NPC within the 80-unit radius and explodes once one is found. Explosion clears the
 * timers, so the search stops after the single blast.
 */
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Npc;
using Assets.Scripts.Weapons;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    public class UObjBusExplosionAi : UObjectBase
    {
        tk2dSpriteAnimator _animation;
		
		const int DELAY = 400;
		const int WEAPON_RADIUS = 80;

        public override void Init(GameObject clip)
        {
            base.Init(clip);

            _animation = GOManager.GetChildByName(gameObject, "Active").GetComponent<tk2dSpriteAnimator>();
            _weapon = new Weapon(Weapon.WeaponTypeE.GasExplosion);
            _weapon.Radius = WEAPON_RADIUS;
            // Activation and blast share one radius, so the trigger range matches the damage area.
            ActivationRadius = WEAPON_RADIUS;

            AddTimer(RefreshRateSearch, SearchPlayerInRange, false);
            SearchMask = Layers.GENERIC_NPC_MASK | Layers.PLAYER_MASK;
            SetScoreOnKill(23, Lang.Transl("explosion"));
            Normal.SetActive(true);
            SetUObjTypeAnimation(UObjTypeAnimationE.UObjTargetSign.ToString());
            StatusBarText = Lang.Transl("mar object");
        }

        public override void Use()
        {
            base.Use();
            HighLight.SetActive(false);		
			// The sound loops until Explosion stops it.
			AudioController.Instance.PlayAudio(useActiveSound, AudioController.ChannelTypeE.Effects, true, false);
            AudioController.Instance.SetSoundProps(useActiveSound, Clip.transform.position, 100, 50, Clip);
			AddTimer(STANDART_DELAY, LaunchSearchVictimProcess);
            ShowForcedUObjTypeAnimation(UObjTypeAnimationE.UObjExplosionTimerSign.ToString());
        }

        public void LaunchSearchVictimProcess()
        {
            // Clears the idle player search before the victim search begins.
            DeleteTimers();
            ObjectIdMask.Add(NpcController.GetPlayerId()); //victim nonplayer
            OnLiveNearbyList.Add(Explosion);
            AddTimer(RefreshRateSearch, SearchAnyLiveInRange, false);
        }

        public void Explosion()
        {
            Used.SetActive(true); //disable
            HighLight.SetActive(false);
            Normal.SetActive(false);
            Active.SetActive(false);
            // Stops the victim search, so a second living object in range cannot set off another
            // blast.
            DeleteTimers();
            AudioController.Instance.StopAudio(useActiveSound);
			
            DamageController.PlayDamageInPosition(GetRaycastPosition(), _weapon);

            HideForcedUObjTypeAnimation();
        }

        void OnDestroy()
        {
            Destruct();
        }
    }
}
