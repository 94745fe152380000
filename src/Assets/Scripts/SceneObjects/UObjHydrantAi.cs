/*
 * Turns a hydrant into a delayed gas trap. Use starts a hiss, shows an explosion-timer sign and,
 * after STANDART_DELAY, calls LaunchSearchVictimProcess. That method adds the player's id to the
 * object mask and replaces the player-range search started in Init with a search of live objects
 * that calls Explosion. Explosion stops the hiss, deals GasExplosion damage of radius 20 at the
 * raycast position, and 500 later Disarm leaves the object in its Used state.
 */
using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Weapons;

namespace Assets.Scripts.SceneObjects
{
    public class UObjHydrantAi : UObjectBase
    {
        private const int DELAY = 400;
        private const int WEAPON_RADIUS = 20;

        private tk2dSpriteAnimator _animation;

        public override void Init(UnityEngine.GameObject clip)
        {
            base.Init(clip);
			_animation = GOManager.GetChildByName(gameObject, "Active").GetComponent<tk2dSpriteAnimator>();
			_weapon = new Weapon(Weapon.WeaponTypeE.GasExplosion);
			_weapon.Radius = WEAPON_RADIUS;
            ActivationRadius = 15;

            AddTimer(RefreshRateSearch, SearchPlayerInRange);

			SearchMask = 6656;
			SetScoreOnKill(23, Assets.Scripts.Core.Localization.Lang.Transl("explosion"));

            Normal.SetActive(true);

			SetUObjTypeAnimation(UObjTypeAnimationE.UObjTargetSign.ToString());

			StatusBarText = Assets.Scripts.Core.Localization.Lang.Transl("mar object");
		}

        public override void Use()
        {
            base.Use();
            // Explosion is the only place here that stops this sound, so it plays through the
            // whole wait.
            AudioController.Instance.PlayAudio(useActiveSound, AudioController.ChannelTypeE.Effects, true);
            AudioController.Instance.SetSoundProps(useActiveSound, Clip.transform.position, 100, 50, Clip);
            AddTimer(STANDART_DELAY, LaunchSearchVictimProcess, true);
            ShowForcedUObjTypeAnimation(UObjTypeAnimationE.UObjExplosionTimerSign.ToString());
        }

        public void LaunchSearchVictimProcess()
        {
            // Clears the player-range search from Init before the live-object search starts, so
            // the two do not run together.
            DeleteTimers();
            ObjectIdMask.Add(NpcController.GetPlayerId());
            OnLiveNearbyList.Add(Explosion);
            AddTimer(RefreshRateSearch, SearchAnyLiveInRange);
        }

        private void Disarm()
        {
            DeleteTimers();
            Active.SetActive(false);
            Used.SetActive(true);
        }

        public void Explosion()
        {
            Active.SetActive(true);
            Normal.SetActive(false);

			AudioController.Instance.StopAudio(useActiveSound);
			DamageController.PlayDamageInPosition(GetRaycastPosition(), _weapon);
            HideForcedUObjTypeAnimation();

            // Clears the search timer so Explosion is not triggered again. The Disarm timer is
            // added after this call, so it survives.
            DeleteTimers();

            AddTimer(500, Disarm, true);
        }

		private void OnDestroy()
		{
			Destruct();
		}
    }
}
