using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Weapons;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    /// <summary>
    /// Tree trap. Works as UObjLogsAi, with the TreeFall weapon that its name asks for: use fells
    /// it when a victim is available; the blow lands on the Active animation's event, and when the
    /// animation ends the fallen tree blocks the path nodes under it.
    /// </summary>
    public class UObjTreeAi : UObjectBase
    {
        private const int WEAPON_RADIUS = 32;

        private tk2dSpriteAnimator _activeComp;
        private tk2dSpriteAnimator _usedComp;

        public override void Init(GameObject clip)
        {
            base.Init(clip);
            _activeComp = GOManager.GetChildByName(gameObject, "Active").GetComponent<tk2dSpriteAnimator>();
            _usedComp = GOManager.GetChildByName(gameObject, "Used").GetComponent<tk2dSpriteAnimator>();
            _weapon = new Weapon(Weapon.WeaponTypeE.TreeFall, new Vector2());
            _weapon.Radius = WEAPON_RADIUS;
            _weapon.SoundString = AudioController.Instance.S_LOGS_FALL;
            SearchMask = 6656;
            SetUObjTypeAnimation(UObjTypeAnimationE.UObjTargetSign.ToString());

            SetScoreOnKill(23, string.Empty);
            StatusBarText = Lang.Transl("Push");
        }

        public override void Use()
        {
            base.Use();

            HighLight.SetActive(false);
            Active.SetActive(true);
            Normal.SetActive(false);
            if (!IsAvailableVictim())
            {
                return;
            }
            _activeComp.AnimationEventTriggered = delegate
            {
                InflictDamage();
            };
            _activeComp.AnimationCompleted = delegate
            {
                if (_weapon.LastVictim == null)
                {
                    _usedComp.DefaultClipId = _usedComp.GetClipIdByName("Dropped");
                }
                Used.SetActive(true);
                LockBlockedNodes();
                _activeComp.Stop();
                Active.SetActive(false);
                TargetController.NeedRescanAstar();
            };
        }

        private void InflictDamage()
        {
            DamageController.PlayDamageInPosition(GetRaycastPosition(), _weapon);
            if (_weapon.LastVictim == null)
            {
                NpcController.GetPlayer().GetDialogController().ShowDialogTextAndRemoveOnTimer(Lang.Transl("I need a victim"), 50);
            }
        }

        private void OnDestroy()
        {
            Destruct();
        }
    }
}
