/*
 * Roof-breach trap that throws a person off the roof. Use adds the player's id to the weapon's
 * mask, calls InflictDamage and schedules Reload after RELOAD_TIME. InflictDamage shows the used
 * sprite and asks the base check for a victim between player and trap; with none it resets at
 * once. Otherwise it plays the victim's falling scream, and 20 ticks later LaunchAnimation hides
 * the victim's body. Reload restores the normal sprite and resets, so the trap can be used again.
 */
using UnityEngine;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Npc;
using Assets.Scripts.Weapons;
using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Core.GameObjectManager;

namespace Assets.Scripts.SceneObjects
{
    public class UObjRoofBreachAi : UObjectBase
    {
        public const int RELOAD_TIME = 200;

        public override void Init(GameObject clip)
        {
            base.Init(clip);
            _weapon = new Weapon(Weapon.WeaponTypeE.KillAndHideBodyAfterFallAndCarriedBody, Vector2.zero);
            _weapon.Radius = 25;

            SearchMask = 6656;

            StatusBarText = Lang.Transl("throw person from the roof");
            SetScoreOnKill(23, Lang.Transl("person is falling"));

            SetUObjTypeAnimation(UObjTypeAnimationE.UObjTargetSign.ToString());
        }

        public override void Use()
        {
            base.Use();

            HighLight.SetActive(false);

            _weapon.MaskId.Add(NpcController.GetPlayerId());
            InflictDamage();

            AddTimer(RELOAD_TIME, Reload, true);
        }

        public void InflictDamage()
        {
            Used.SetActive(true);
            Normal.SetActive(false);

            var victim = CheckVictimBetweenPlayerAndTrapAndInflictDamage();
            Debug.Log("victim=" + victim);
            // On a miss, Reset runs here and Reload still fires later from the timer set in Use.
            if (!victim)
            {
                Reset();
                return;
            }

            AddTimer(20, LaunchAnimation, true); // задержку подогнал под анимацию

            // The scream clip comes from the victim itself, so it is fetched only when LastVictim
            // is set.
            if (_weapon.LastVictim != null)
            {
                AudioController.Instance.PlayAudio(_weapon.LastVictim.GetFallingVictimScream(), AudioController.ChannelTypeE.Effects);
                AudioController.Instance.SetSoundProps(_weapon.LastVictim.GetFallingVictimScream(), Clip.transform.position, 100, 50);
            }
        }

        private void Reload()
        {
            Normal.SetActive(true);
            Used.SetActive(false);
            Reset();
        }

        private void OnDestroy()
        {
            Destruct();
        }

        private void LaunchAnimation()
        {
            if (_weapon.LastVictim != null)
            {
                _weapon.LastVictim.BaseAiComp.HideBody();
            }
        }
    }
}
