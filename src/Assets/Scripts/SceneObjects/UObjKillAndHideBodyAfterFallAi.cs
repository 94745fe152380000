/*
 * Lets the player throw a person using a KillAndHideBodyAfterFallAndCarriedBody weapon. Use adds
 * the player's id to the weapon mask, deals damage at the object's transform position, and after
 * RELOAD_TIME restores the Normal sprite and calls Reactivate. LaunchSearchVictimProcess instead
 * makes any live object found in range trigger InflictDamage.
 */
using Assets.Scripts.Weapons;
using UnityEngine;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core.GameObjectManager;

namespace Assets.Scripts.SceneObjects
{
	public class UObjKillAndHideBodyAfterFallAi : UObjectBase
	{
		public const int RELOAD_TIME = 700;
		
		public override void Init(UnityEngine.GameObject clip)
		{
			base.Init(clip);
			_weapon = new Weapon(Weapon.WeaponTypeE.KillAndHideBodyAfterFallAndCarriedBody);

			AddTimer(RefreshRateSearch, SearchPlayerInRange);
			
			SearchMask = 6656;
			SetScoreOnKill(23, Assets.Scripts.Core.Localization.Lang.Transl("kill and hide"));

			StatusBarText = Assets.Scripts.Core.Localization.Lang.Transl("throw person");
		}

		public override void Use()
		{
			base.Use();
			HighLight.SetActive(false);
			
			_weapon.MaskId.Add(NpcController.GetPlayerId());
			InflictDamage();
			
			// The reload timer is added after InflictDamage, because the DeleteTimers call in
			// there would otherwise remove it.
			AddTimer(RELOAD_TIME, Reload, true);
		}
		
		public void LaunchSearchVictimProcess()
		{
			Debug.Log("LaunchSearchVictimProcess");
			DeleteTimers();
			ObjectIdMask.Add(NpcController.GetPlayerId());
			OnLiveNearbyList.Add(InflictDamage);
			AddTimer(RefreshRateSearch, SearchAnyLiveInRange);
		}
		
		public void InflictDamage()
		{
			Debug.Log("InflictDamage" + _weapon.WeaponType);
			Used.SetActive(true);
			Normal.SetActive(false);
			DeleteTimers();
			// Damage is placed at the transform position, not at the raycast position the timed
			// and instant triggers use.
			DamageController.PlayDamageInPosition(this.Clip.transform.position, _weapon);
		}

		private void Reload()
		{
			Debug.Log("Reload");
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
