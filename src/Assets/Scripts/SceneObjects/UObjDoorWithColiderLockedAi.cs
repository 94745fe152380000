/*
 * Works like the unlocked collider door, but starts locked through SetLocked(true). It plays no
 * sound, sets no status text and does not ask pathfinding to rescan when the collider drops. Use
 * shows the Used sprite and disables the Collider child, either at once when there is no
 * InProgress child or after the InProgress animation completes.
 */
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Weapons;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    public class UObjDoorWithColiderLockedAi : UObjectBase
    {
        bool waitForVictim;
        private tk2dSpriteAnimator InProgressAnimation;
        private GameObject collider;
		
        public override void Init(GameObject clip)
        {
            base.Init(clip);
			
			SetLocked(true);
			IsDoor = true;
            _weapon = new Weapon(Weapon.WeaponTypeE.InflictDamage);
            AddTimer(RefreshRateSearch, SearchPlayerInRange, false);
            SearchMask = Layers.GENERIC_NPC_MASK | Layers.PLAYER_MASK;

            GameObject inProgress = GOManager.GetChildByName(Clip,"InProgress");
            // A missing InProgress child gives a null animator, which selects the instant branch
            // in Use.
            InProgressAnimation = inProgress != null ? inProgress.GetComponent<tk2dSpriteAnimator>() : null;
            if (InProgressAnimation != null)
                InProgressAnimation.gameObject.SetActive(false);

            collider = GOManager.GetChildByName(Clip,"Collider");

            Normal.SetActive(true);
        }

        public override void Use()
        {
            base.Use();
			
            HighLight.SetActive(false);
            Normal.SetActive(false);
            Used.SetActive(true);
			
            if (InProgressAnimation == null)
            {
                collider.SetActive(false);
            }
            else
            {
               InProgressAnimation.gameObject.SetActive(true);
                // Assignment replaces any earlier completion handler.
                InProgressAnimation.AnimationCompleted = delegate
                {
                    collider.SetActive(false);
                    InProgressAnimation.gameObject.SetActive(false);
                };
            }
        }

        void OnDestroy()
        {
            Destruct();
            InProgressAnimation = null;
            Star = null;
            GOManager.Destroy(collider);
        }
    }
}
