using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Weapons;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    /// <summary>
    /// Place to hide a body (UObjectsController keeps these in its HideBodyList and shows their
    /// trash sign while the player carries a body). Works as UObjKillAndHideBodyAi, with the
    /// HideBody weapon that takes only uncovered dead bodies: use hides the body at the object's
    /// own position with the box-cover sound; with no body the sprites revert.
    /// </summary>
    public class UObjHideBodyAi : UObjectBase
    {
        public override void Init(GameObject clip)
        {
            base.Init(clip);
            _weapon = new Weapon(Weapon.WeaponTypeE.HideBody);

            AddTimer(RefreshRateSearch, SearchPlayerInRange);

            SearchMask = 6656;
            SetScoreOnKill(23, Lang.Transl("kill and hide body"));

            StatusBarText = Lang.Transl("throw person");
        }

        public override void Use()
        {
            base.Use();
            HighLight.SetActive(false);

            AudioController.Instance.PlayAudio(AudioController.Instance.S_BOX_COVER, AudioController.ChannelTypeE.Effects, false);
            AudioController.Instance.SetSoundProps(AudioController.Instance.S_BOX_COVER, Clip.transform.position, 100, 50, Clip);

            _weapon.MaskId.Add(NpcController.GetPlayerId());
            InflictDamage();
        }

        public void InflictDamage()
        {
            Used.SetActive(true);
            Normal.SetActive(false);
            DeleteTimers();

            DamageController.PlayDamageInPosition(Clip.transform.position, _weapon);

            if (_weapon.LastVictim == null)
            {
                Used.SetActive(false);
                Normal.SetActive(true);
            }
        }

        private void OnDestroy()
        {
            Destruct();
        }
    }
}
