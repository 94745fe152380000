/*
 * Uses a KillAndHideBody weapon on whoever is near. Use plays the S_BOX_COVER sound at the object,
 * adds the player's id to the weapon mask, deals damage at the object's position and starts a
 * Reload timer. Reload restores the Normal sprite and calls Reactivate. InflictDamage switches
 * back to Normal at once when the weapon reports no last victim.
 */
using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Weapons;

namespace Assets.Scripts.SceneObjects
{
	public class UObjKillAndHideBodyAi : UObjectBase
	{
		public const int RELOAD_TIME = 100;
		
		public override void Init(UnityEngine.GameObject clip)
		{
			base.Init(clip);
			_weapon = new Weapon(Weapon.WeaponTypeE.KillAndHideBody);

			AddTimer(RefreshRateSearch, SearchPlayerInRange);
			
			SearchMask = 6656;
            StatusBarText = Assets.Scripts.Core.Localization.Lang.Transl("use");
			SetScoreOnKill(23, Assets.Scripts.Core.Localization.Lang.Transl("kill and hide body"));

			StatusBarText = Assets.Scripts.Core.Localization.Lang.Transl("throw person");
		}
		
		public override void Use()
		{
			base.Use();
			HighLight.SetActive(false);

			AudioController.Instance.PlayAudio(AudioController.Instance.S_BOX_COVER, AudioController.ChannelTypeE.Effects, false);
			AudioController.Instance.SetSoundProps(AudioController.Instance.S_BOX_COVER, Clip.transform.position, 100, 50, Clip);
			
			_weapon.MaskId.Add(Controllers.Npc.NpcController.GetPlayerId());
			InflictDamage();
			// Added after InflictDamage so that its DeleteTimers call does not cancel this timer.
			AddTimer(RELOAD_TIME, Reload);
		}
		
		public void LaunchSearchVictimProcess()
		{
			DeleteTimers();
			ObjectIdMask.Add(Controllers.Npc.NpcController.GetPlayerId());
			// Whenever the live-object search finds something, InflictDamage is called directly.
			OnLiveNearbyList.Add(InflictDamage);
			AddTimer(RefreshRateSearch, SearchAnyLiveInRange);
		}
		
		public void InflictDamage()
		{
			Used.SetActive(true);
			Normal.SetActive(false);
			DeleteTimers();

			DamageController.PlayDamageInPosition(this.Clip.transform.position, _weapon);

			// No victim was hit, so the Used sprite set above is undone and the object looks
			// unused again.
			if (_weapon.LastVictim == null)
			{
				Used.SetActive(false);
				Normal.SetActive(true);
			}
		}

		private void Reload()
		{
			Normal.SetActive(true);
			Used.SetActive(false);
			Reactivate();
		}
		
		private void OnDestroy()
		{
			Destruct();
		}
	}
}
