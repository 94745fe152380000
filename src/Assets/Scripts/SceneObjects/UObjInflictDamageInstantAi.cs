/*
 * Deals InflictDamage-type weapon damage at the object's raycast position the moment it is used,
 * then leaves it showing its Used sprite. Init starts the player-proximity search. InflictDamage
 * deletes the timers, which ends that search, so the object is not offered again.
 */
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Weapons;

namespace Assets.Scripts.SceneObjects
{
	public class UObjInflictDamageInstantAi : UObjectBase
	{
		public override void Init(UnityEngine.GameObject clip)
		{
			base.Init(clip);
			_weapon = new Weapon(Weapon.WeaponTypeE.InflictDamage);

			AddTimer(RefreshRateSearch, SearchPlayerInRange);

            SearchMask = 6656;
			SetScoreOnKill(23, "gun fire");

			SetUObjTypeAnimation(UObjTypeAnimationE.UObjTargetSign.ToString());

			StatusBarText = Assets.Scripts.Core.Localization.Lang.Transl("mar object");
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
			Used.SetActive(true);
			Normal.SetActive(false);
			Active.SetActive(false);
			DeleteTimers();
			DamageController.PlayDamageInPosition(GetRaycastPosition(), _weapon);
		}
		
		private void OnDestroy()
		{
			Destruct();
		}
	}
}
