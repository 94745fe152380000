/*
 * Poison-injection object that fires itself: Init schedules Use on a short timer. Use then applies
 * the Poisoned effect, with arguments 20 and 1, to NPCs flagged CanBePoisioned through the base
 * helper. A knife weapon and a kill score are set up in Init.
 */
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Npc;
using Assets.Scripts.Weapons;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    public class UObjPoisonInjectionAi : UObjectBase
    {
        public override void Init(GameObject clip)
        {
            base.Init(clip);
            _weapon = new Weapon(Weapon.WeaponTypeE.Knife, Vector2.zero);
            SetScoreOnKill(23, Lang.Transl("poisoned"));
            StatusBarText = Lang.Transl("use");
            AddTimer(10, Use, true);
        }

        public override void Use()
        {
            base.Use();
            AddEffectToNpcList(StatusEffectData.EffectTidE.Poisoned, 20, 1, NpcStatusDataController.StatusE.CanBePoisioned);
        }

        public void InflictDamage()
        {
        }

        private void OnDestroy()
        {
            Destruct();
        }
    }
}
