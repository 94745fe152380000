using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Weapons;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    /// <summary>
    /// Electric gate. Works as UObjDoorWithColiderLockedAi: it starts locked; once unlocked, use
    /// opens it for good and its collider goes off at once, or after the InProgress animation when
    /// there is one.
    /// </summary>
    public class UObjElectricGateAi : UObjectBase
    {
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

            InProgressAnimation = GOManager.GetChildByName(Clip, "InProgress").GetComponent<tk2dSpriteAnimator>();
            if (InProgressAnimation != null)
                InProgressAnimation.gameObject.SetActive(false);

            collider = GOManager.GetChildByName(Clip, "Collider");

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
                InProgressAnimation.AnimationCompleted = delegate
                {
                    collider.SetActive(false);
                    InProgressAnimation.gameObject.SetActive(false);
                };
            }
        }

        private void OnDestroy()
        {
            Destruct();
            InProgressAnimation = null;
            Star = null;
            GOManager.Destroy(collider);
        }
    }
}
