/*
 * Turns a toilet into a one-time trap. Use checks for a victim first and, if none is found,
 * returns with only the highlight hidden. Otherwise it switches to the Active animation. The
 * animation's event calls InflictDamage, and its end shows the Used state, hides the others and
 * asks for a pathfinding rescan.
 */
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Controllers.UObjects;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Weapons;

using UnityEngine;
using Assets.Scripts.Controllers.Audio;

namespace Assets.Scripts.SceneObjects
{
    public class UObjToiletAi : UObjectBase
    {
        tk2dSpriteAnimator _toiletActiveComp;
        private const int WEAPON_RADIUS = 25;

        public UObjToiletAi()
            : base()
        {
        }

        public override void Init(GameObject clip)
        {
            base.Init(clip);

            // The animator on the Active child drives both the damage timing and the switch to
            // Used.
            _toiletActiveComp = GOManager.GetChildByName(base.gameObject, "Active").GetComponent<tk2dSpriteAnimator>();

            _weapon = new Weapon(Weapon.WeaponTypeE.KillAndHideBody, new Vector2());
            _weapon.Radius = WEAPON_RADIUS;
            _weapon.SoundString = AudioController.Instance.S_TOILET_FALL;
            SearchMask = 6656;

            SetUObjTypeAnimation(UObjTypeAnimationE.UObjTargetSign.ToString());

            SetScoreOnKill(23, string.Empty);    // строки нет text "toilet kill" убили ни локализац
            StatusBarText = Core.Localization.Lang.Transl("use");
        }

        public override void Use()
        {
            base.Use();
            //Play animation
            HighLight.SetActive(false);

            bool isAvailableVictim = IsAvailableVictim();

            // Without a victim the toilet stays in Normal and can be used again.
            if (!isAvailableVictim)
            {
                return;
            }

            Active.SetActive(true);
            Normal.SetActive(false);
            PlayUseActiveSound();

            // Damage lands at the animation's event frame, not when Use is pressed.
            _toiletActiveComp.AnimationEventTriggered = (animator, clip, eventId) =>
            {
                InflictDamage();
            };

            // Used becomes the final look, with Normal and Active both hidden.
            _toiletActiveComp.AnimationCompleted = (animator, clip) =>
            {
                Used.SetActive(true);
                _toiletActiveComp.Stop();
                Active.SetActive(false);
                Normal.SetActive(false);
                // The rescan follows the state change so pathfinding sees the Used object.
                TargetController.NeedRescanAstar();
            };
        }


        private void InflictDamage()
        {
            // The player's id is added to MaskId before each hit, once per animation event.
            _weapon.MaskId.Add(NpcController.GetPlayerId());

            DamageController.PlayDamageInPosition(GetRaycastPosition(), _weapon);
        }

        void OnDestroy()
        {

            Destruct();
        }

    }
}
