using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Weapons;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    /// <summary>
    /// Gate. Works as UObjDoorWithColiderAi: use opens it for good; its collider goes off at once,
    /// or after the InProgress animation when there is one, and then the path grid is rescanned.
    /// </summary>
    public class UObjGateAi : UObjectBase
    {
        private tk2dSpriteAnimator InProgressAnimation;
        private GameObject collider;

        public override void Init(GameObject clip)
        {
            base.Init(clip);

            IsDoor = true;
            _weapon = new Weapon(Weapon.WeaponTypeE.InflictDamage);
            AddTimer(RefreshRateSearch, SearchPlayerInRange, false);
            SearchMask = Layers.GENERIC_NPC_MASK | Layers.PLAYER_MASK;

            InProgressAnimation = GOManager.GetChildByName(Clip, "InProgress").GetComponent<tk2dSpriteAnimator>();
            if (InProgressAnimation != null)
                InProgressAnimation.gameObject.SetActive(false);

            collider = GOManager.GetChildByName(Clip, "Collider");

            Normal.SetActive(true);
            StatusBarText = Lang.Transl("Open");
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
                AudioController.Instance.PlayAudio(AudioController.Instance.S_GARAGE_DOOR, AudioController.ChannelTypeE.Effects, false, false);
                AudioController.Instance.SetSoundProps(AudioController.Instance.S_GARAGE_DOOR, Clip.transform.position, 100, 50, Clip);
                InProgressAnimation.gameObject.SetActive(true);

                InProgressAnimation.AnimationCompleted = delegate
                {
                    collider.SetActive(false);
                    InProgressAnimation.gameObject.SetActive(false);
                    TargetController.NeedRescanAstar();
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
