/*
 * Runs a door that blocks with a separate Collider child until it is used. While idle, it searches
 * for the player in range. Use swaps to the Used sprite and then takes one of two paths. If there
 * is no InProgress child, it drops the collider at once. Otherwise it plays the garage-door sound
 * and the InProgress animation, and drops the collider when the animation completes.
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
    public class UObjDoorWithColiderAi : UObjectBase
    {
        bool waitForVictim;

        private tk2dSpriteAnimator InProgressAnimation;
        private GameObject collider;

        public override void Init(GameObject clip)
        {
            base.Init(clip);

            IsDoor = true;
            _weapon = new Weapon(Weapon.WeaponTypeE.InflictDamage);
            AddTimer(RefreshRateSearch, SearchPlayerInRange, false);
			SearchMask = Layers.GENERIC_NPC_MASK | Layers.PLAYER_MASK;

            GameObject inProgress = GOManager.GetChildByName(Clip, "InProgress");
            // The InProgress child is optional; a null animator selects the instant-open branch in
            // Use.
            InProgressAnimation = inProgress != null ? inProgress.GetComponent<tk2dSpriteAnimator>() : null;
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

                // Assignment replaces any earlier completion handler.
                InProgressAnimation.AnimationCompleted = delegate
                {
                    collider.SetActive(false);
                    InProgressAnimation.gameObject.SetActive(false);
                    // Pathfinding is asked to rescan so that NPCs can route through the opened
                    // doorway.
                    Controllers.Npc.TargetController.NeedRescanAstar();
                };
            }
        }

        void OnDestroy()
        {
            Destruct();
            InProgressAnimation = null;
            Star = null;
            // The Collider child is destroyed explicitly along with the door.
            GOManager.Destroy(collider);
        }
    }
}
