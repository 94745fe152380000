/*
 * Runs a campfire trap that is armed as soon as it is initialised. Arming starts the fire sound
 * and particles and excludes the player from both the search and the weapon. Using it calls
 * Explosion, which goes on only when a victim is found between the player and the fire; otherwise
 * the trap is reset and rearmed. On a hit, nearby NPCs are given the run-away behaviour and the
 * victim screams. A timer then leads to LaunchAnimation, which hides the body and plays the
 * burning animation before Disarm shuts the fire down.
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
    public class UObjCampfireAi : UObjectBase
    {
        const int weaponRadius = 20;

        bool waitForVictim;

        private tk2dSpriteAnimator InProgressAnimation;
        private GameObject particlesEmitter;

        private GameObject activeHighlight;
        public override void Init(GameObject clip)
        {
            base.Init(clip);

            _weapon = new Weapon(Weapon.WeaponTypeE.KillAndHideBodyAfterFallAndCarriedBody);
            _weapon.Radius = weaponRadius;
            SetUObjTypeAnimation(UObjTypeAnimationE.UObjTargetSign.ToString());

            InProgressAnimation = GOManager.GetChildByName(Clip, "InProgress").GetComponent<tk2dSpriteAnimator>();
            InProgressAnimation.gameObject.SetActive(false);

            activeHighlight = GOManager.GetChildByName(Clip, "ActiveHighlight");

            particlesEmitter = GOManager.GetChildByName(Clip, "ParticlesEmitter");

            SetScoreOnKill(23, Lang.Transl("burning"));

            Normal.SetActive(true);

            StatusBarText = Lang.Transl("push man into the fire");

            particlesEmitter.SetActive(true);
            // Because the trap is armed here, Use is the only step the player needs to trigger it.
            ActivateTrap();	
        }

        public override void Use()
        {
            base.Use();
            Explosion();
        }

        private void ActivateTrap()
        {
            Active.SetActive(true);

            AudioController.Instance.PlayAudio(AudioController.Instance.S_FIRE, AudioController.ChannelTypeE.Effects, true, false);
            AudioController.Instance.SetSoundProps(AudioController.Instance.S_FIRE, Clip.transform.position, 100, 50, null);

            ObjectIdMask.Add(NpcController.GetPlayerId()); //victim no player
            _weapon.MaskId.Add(NpcController.GetPlayerId());
        }

        public void Explosion()
        {
            _weapon.MaskId.Add(NpcController.GetPlayerId());
            // This result decides the whole branch below; a false result aborts with no damage
            // effects.
            bool _victim = CheckVictimBetweenPlayerAndTrapAndInflictDamage();

            //some mistake or unexpected situation
            if (!_victim)
            {
                // The trap is reset and then rearmed, so it returns to its waiting state and the
                // looping fire sound starts again.
                Reactivate();
                ActivateTrap();
                return;
            }

            LaunchNewBeheviourToNpcList(BehaviourController.TreeBehE.RunAwayFromCrimeBeh, 40);
            // LastVictim can be null even when a victim was reported, so the scream is guarded.
            if (_weapon.LastVictim != null)
            {
                AudioController.Instance.PlayAudio(_weapon.LastVictim.GetBurningVictimScream(), AudioController.ChannelTypeE.Effects, false, false);
                AudioController.Instance.SetSoundProps(_weapon.LastVictim.GetBurningVictimScream(), Clip.transform.position, 100, 50);
            }

            Normal.SetActive(false);
            Active.SetActive(true);
            HighLight.SetActive(false);

            AddTimer(weaponRadius, LaunchAnimation, true);

            // The fire sound stops at once, while the particles keep running until Disarm.
            AudioController.Instance.StopAudio(AudioController.Instance.S_FIRE);
        }

        void OnDestroy()
        {
            Destruct();
        }

        private void ChangeHighlight()
        {
            HighLight = activeHighlight;
        }

        public void Disarm()
        {
            Used.SetActive(true);

            Normal.SetActive(false);
            Active.SetActive(false);
            InProgressAnimation.gameObject.SetActive(false);

            // Turning the particles off marks the fire as spent; nothing in this class turns them
            // back on.
            particlesEmitter.SetActive(false);
        }

        private void LaunchAnimation()
        {
            if (_weapon.LastVictim != null)
                _weapon.LastVictim.BaseAiComp.HideBody();

            InProgressAnimation.gameObject.SetActive(true);

            // Disarm runs when the burning animation finishes, which leaves the Used state
            // showing.
            InProgressAnimation.AnimationCompleted = delegate
            {
                Disarm();
            };
        }
    }
}
