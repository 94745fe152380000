using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Npc;
using Assets.Scripts.Weapons;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    /// <summary>
    /// Barbecue fire. Works as UObjCampfireAi: the fire burns from Init; use pushes a character
    /// between the player and the fire into it, kills and hides the body and frightens the
    /// characters around; with no victim the fire re-arms. The player is never the victim.
    /// </summary>
    public class UObjFireBBQAi : UObjectBase
    {
        private const int weaponRadius = 20;

        private tk2dSpriteAnimator InProgressAnimation;
        private GameObject particlesEmitter;

        public override void Init(GameObject clip)
        {
            base.Init(clip);

            _weapon = new Weapon(Weapon.WeaponTypeE.KillAndHideBodyAfterFallAndCarriedBody);
            _weapon.Radius = weaponRadius;
            SetUObjTypeAnimation(UObjTypeAnimationE.UObjTargetSign.ToString());

            InProgressAnimation = GOManager.GetChildByName(Clip, "InProgress").GetComponent<tk2dSpriteAnimator>();
            InProgressAnimation.gameObject.SetActive(false);

            particlesEmitter = GOManager.GetChildByName(Clip, "ParticlesEmitter");

            SetScoreOnKill(23, Lang.Transl("burning"));

            Normal.SetActive(true);

            StatusBarText = Lang.Transl("push man into the fire");

            particlesEmitter.SetActive(true);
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

            ObjectIdMask.Add(NpcController.GetPlayerId());
            _weapon.MaskId.Add(NpcController.GetPlayerId());
        }

        public void Explosion()
        {
            _weapon.MaskId.Add(NpcController.GetPlayerId());
            bool victim = CheckVictimBetweenPlayerAndTrapAndInflictDamage();

            if (!victim)
            {
                Reactivate();
                ActivateTrap();
                return;
            }

            LaunchNewBeheviourToNpcList(BehaviourController.TreeBehE.RunAwayFromCrimeBeh, 40);
            if (_weapon.LastVictim != null)
            {
                AudioController.Instance.PlayAudio(_weapon.LastVictim.GetBurningVictimScream(), AudioController.ChannelTypeE.Effects, false, false);
                AudioController.Instance.SetSoundProps(_weapon.LastVictim.GetBurningVictimScream(), Clip.transform.position, 100, 50);
            }

            Normal.SetActive(false);
            Active.SetActive(true);
            HighLight.SetActive(false);

            AddTimer(weaponRadius, LaunchAnimation, true);

            AudioController.Instance.StopAudio(AudioController.Instance.S_FIRE);
        }

        /// <summary>
        /// Final state: shows only Used and stops the particles.
        /// </summary>
        public void Disarm()
        {
            Used.SetActive(true);

            Normal.SetActive(false);
            Active.SetActive(false);
            InProgressAnimation.gameObject.SetActive(false);

            particlesEmitter.SetActive(false);
        }

        private void LaunchAnimation()
        {
            if (_weapon.LastVictim != null)
                _weapon.LastVictim.BaseAiComp.HideBody();

            InProgressAnimation.gameObject.SetActive(true);

            InProgressAnimation.AnimationCompleted = delegate
            {
                Disarm();
            };
        }

        private void OnDestroy()
        {
            Destruct();
        }
    }
}
