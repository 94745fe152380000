/*
 * Lets the player frighten a horse that kicks whatever stands behind it, and makes the horse lie
 * down for a while after enough kills. Init caches the Normal and Active animators and arms a
 * KillingHorse weapon. Use plays the active clip. That clip's animation event deals the damage
 * through InflictDamage, and its completion restores the normal sprite. _currentVictimsCount keeps
 * the weapon's victim counter from the previous kick, so InflictDamage can tell when a kick hit no
 * one. Once KILLS victims are reached, both counters are cleared and the horse plays Down, waits
 * DELAY on a timer, then plays Up and calls Reset.
 */
using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Controllers.Game.AchievementController;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Weapons;

namespace Assets.Scripts.SceneObjects
{
    public class UObjHorseAi : UObjectBase
	{
        /// <summary>
        /// Wait, in the units AddTimer takes, between the Down clip finishing and the Up clip
        /// starting.
        /// </summary>
        private const int DELAY = 18000;
        private const int KILLS = 3;

        private tk2dSpriteAnimator _horseActiveComp;
        
        /// <summary>
        /// Victim count seen after the previous kick. If the count is the same after a kick, that
        /// kick hit nobody.
        /// </summary>
        private int _currentVictimsCount;

        public override void Init(UnityEngine.GameObject clip)
        {
            base.Init(clip);
            _horseActiveComp = GOManager.GetChildByName(gameObject, "Active").GetComponent<tk2dSpriteAnimator>();
            aob = GOManager.GetChildByName(gameObject, "Normal").GetComponent<tk2dSpriteAnimator>();
			_weapon = new Assets.Scripts.Weapons.Weapon(Weapon.WeaponTypeE.KillingHorse);

            SearchMask = 6656;
            SetUObjTypeAnimation(UObjTypeAnimationE.UObjTargetSign.ToString());

            SetScoreOnKill(23, string.Empty);

            stopNormalAnim = true;

			StatusBarText = Assets.Scripts.Core.Localization.Lang.Transl("Frighten horse");
            aob.Play("Normal");
		}

        public override void Use()
        {
            base.Use();

            HighLight.SetActive(false);
            Active.SetActive(true);
            Normal.SetActive(false);

            // The sprite switch above runs even when no victim is available, and the check then
            // resets it; the sound, animation and damage are skipped.
            if (!IsAvailableVictim())
            {
                return;
            }

            AudioController.Instance.PlayAudio(AudioController.Instance.S_HORSE, AudioController.ChannelTypeE.Effects, false);
            AudioController.Instance.SetSoundProps(AudioController.Instance.S_HORSE, Clip.transform.position, 150, 50);

            _horseActiveComp.Play();

            // Damage lands on the clip's event frame, not when Use is called. The handler is
            // assigned, not added, so a later Use replaces it instead of stacking a second one.
            _horseActiveComp.AnimationEventTriggered = delegate { InflictDamage(); };

            _horseActiveComp.AnimationCompleted = delegate(tk2dSpriteAnimator a, tk2dSpriteAnimationClip b)
            {       
                 Active.SetActive(false);
                Normal.SetActive(true);

                _horseActiveComp.StopAndResetFrame();

                // Example: a third victim makes VictimsCount 3, so both counters drop to 0 and the
                // horse lies down. With 2 it only resets for the next use.
                if (_weapon.VictimsCount >= KILLS)
                {
                    _weapon.VictimsCount = 0;
                    _currentVictimsCount = 0;

                    DownAnim();
                }
                else
                {
                    Reset();
                }

                DeleteTimers();
            };
        }

        private void DownAnim()
        {
            HighLight.SetActive(false);
            aob.Play("Down");

            // The timer is scheduled only after Down has finished, so DELAY counts from the horse
            // being fully down.
            aob.AnimationCompleted = delegate
            {
                AddTimer(DELAY, UpAnim, true);
            };
        }

        private void UpAnim()
        {
            aob.Play("Up");

            // This overwrites the handler set in DownAnim, so finishing Up does not schedule
            // another delay.
            aob.AnimationCompleted = delegate(tk2dSpriteAnimator a, tk2dSpriteAnimationClip clipAnimation)
            {
                aob.Play("Normal");
                Reset();
            };
        }

        private void InflictDamage()
        {
			DamageController.PlayDamageInPosition(GetRaycastPosition(), _weapon);

            // An unchanged count means this kick killed no one, so the player is told to find a
            // victim.
            if (_weapon.VictimsCount == _currentVictimsCount)
            {
                Controllers.Npc.NpcController.GetPlayer().GetDialogController().ShowDialogTextAndRemoveOnTimer(Assets.Scripts.Core.Localization.Lang.Transl("I need a victim"), 50);
            }

            _currentVictimsCount = _weapon.VictimsCount;
            
            // Passes the running total, not the gain from this kick, to the achievement.
            AchievementController.Instance.ProcessAchievement(SteamStatsAndAchievements.EClientGameState.KillWithHorse,_currentVictimsCount);
        }

        private void OnDestroy()
        {
            Destruct();
        }
    }
}
