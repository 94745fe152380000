/*
 * Runs a tower that falls onto a wharf. Use plays the Active animation: at its event, targets are
 * hit and the wharf sprite switches to its broken frame; at its end, Used is shown and drawn,
 * blocked nodes are locked and a pathfinding rescan is requested. DestroyBridgeMessage gives the
 * same result without the animation, leaving Used active but not drawn.
 */
using Assets.Scripts.Npc;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Controllers.UObjects;
using Assets.Scripts.Weapons;


using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    public class UObjTowerAi : UObjectBase
    {
        tk2dSpriteAnimator _towerActiveComp;
        /// <summary>
        /// The sprite on the InstObj child, switched to wharf_1-broken when the tower falls.
        /// </summary>
        tk2dSprite _instObjSprite;

        private const int WEAPON_RADIUS = 40;

        public UObjTowerAi()
            : base()
        {
        }

        public override void Init(GameObject clip)
        {
            base.Init(clip);

            _instObjSprite = GOManager.GetChildByName(base.gameObject, "InstObj").GetComponent<tk2dSprite>();

            _towerActiveComp = GOManager.GetChildByName(base.gameObject, "Active").GetComponent<tk2dSpriteAnimator>();
            
            _weapon = new Weapon(Weapon.WeaponTypeE.KillAndHideBody, new Vector2());
            _weapon.Radius = WEAPON_RADIUS;
            // Hits every target within radius 40, not just one.
            _weapon.SingleTarget = false;
            SearchMask = 6656;

            SetUObjTypeAnimation(UObjTypeAnimationE.UObjTargetSign.ToString());
            SetScoreOnKill(23, string.Empty);   // строки нет text "tower explosion" убили ни локализац
            StatusBarText = Core.Localization.Lang.Transl("Undermine tower");
        }


        /// <summary>
        /// A path without the animation: damage and the broken sprite come at once, then
        /// ActivateUsed runs after 20 timer units.
        /// </summary>
        public void DestroyBridgeMessage()
        {
            InflictDamage();
            _instObjSprite.spriteId = _instObjSprite.GetSpriteIdByName("wharf_1-broken");
            AddTimer(20, ActivateUsed, true);
        }

        private void ActivateUsed()
        {
            TargetController.NeedRescanAstar();

            Used.SetActive(true);
            // On this path Used is active but its renderer is off, so it is not drawn, unlike
            // after the animation in Use.
            Used.GetComponent<tk2dSprite>().GetComponent<Renderer>().enabled = false;

            // Locks pathfinding nodes after the rescan request on this path; the animated path
            // locks them first.
            LockBlockedNodes();
        }

        public override void Use()
        {
            base.Use();

            //Play animation
            HighLight.SetActive(false);
            Active.SetActive(true);
            Normal.SetActive(false);

            // At the animation event, damage lands and the wharf breaks before the animation has
            // finished.
            _towerActiveComp.AnimationEventTriggered = (animator, clip, eventId) =>
            {
                InflictDamage();
                _instObjSprite.spriteId = _instObjSprite.GetSpriteIdByName("wharf_1-broken");
            };

            _towerActiveComp.AnimationCompleted = (animator, clip) =>
            {
                Used.SetActive(true);
                // Here Used is drawn, the opposite of ActivateUsed.
                Used.GetComponent<tk2dSprite>().GetComponent<Renderer>().enabled = true;
                LockBlockedNodes();

                _towerActiveComp.Stop();
                Active.SetActive(false);
                // Requested last, after nodes are locked and Active is hidden.
                TargetController.NeedRescanAstar();
            };
        }

        private void InflictDamage()
        {
            DamageController.PlayDamageInPosition(GetRaycastPosition(), _weapon);
        }

        void OnDestroy()
        {
            
            Destruct();
        }

    }
}
