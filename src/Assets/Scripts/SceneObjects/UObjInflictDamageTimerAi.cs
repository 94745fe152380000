/*
 * Delayed damage trigger. Use shows a timer sign and schedules InflictDamage after DELAY.
 * InflictDamage then switches to the Used sprite, stops timers, deals damage at the raycast
 * position, locks blocked nodes and hides the sign.
 */
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Weapons;

namespace Assets.Scripts.SceneObjects
{
	public class UObjInflictDamageTimerAi : UObjectBase
	{
		private const int DELAY = 200;
		
		public override void Init(UnityEngine.GameObject clip)
		{
			base.Init(clip);
			_weapon = new Weapon(Weapon.WeaponTypeE.InflictDamage);
			
			AddTimer(RefreshRateSearch, SearchPlayerInRange);
			
			SearchMask = 6656;
			
			SetUObjTypeAnimation(UObjTypeAnimationE.UObjTargetSign.ToString());
			
			StatusBarText = Assets.Scripts.Core.Localization.Lang.Transl("mar object");
		}

		public override void Use()
		{
			base.Use();
            HighLight.SetActive(false);
            Active.SetActive(true);
			ShowForcedUObjTypeAnimation(UObjTypeAnimationE.UObjTimerSign.ToString());
			// One-shot timer. The DeleteTimers call inside InflictDamage also ends the proximity
			// search started in Init.
			AddTimer(DELAY, InflictDamage, true);
		}
		
		public void InflictDamage()
		{
			Used.SetActive(true);
			Normal.SetActive(false);
			Active.SetActive(false);
			DeleteTimers();
			DamageController.PlayDamageInPosition(GetRaycastPosition(), _weapon);
			LockBlockedNodes();
			HideForcedUObjTypeAnimation();
		}
		
		private void OnDestroy()
		{
			Destruct();
		}
	}
}
