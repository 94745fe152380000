/*
 * Runs a trap that uses itself one timer tick after Init. It shows its Active animation and
 * searches for any living thing within a 15-unit radius. Once something is found, it deals
 * Bookshelf weapon damage at its raycast position a single time. When the victim is the player,
 * the Active animator plays "Show" and, after a delay of 600, "Hide".
 */
using System;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Npc;
using Assets.Scripts.Weapons;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    public class UObjDarkHandAi : UObjectBase
    {
        tk2dSpriteAnimator _bookshelfActiveComp;
		
		const int DELAY = 400;

        public override void Init(GameObject clip)
        {
            base.Init(clip);
            _bookshelfActiveComp = GOManager.GetChildByName(gameObject, "Active").GetComponent<tk2dSpriteAnimator>();

            _weapon = new Weapon(Weapon.WeaponTypeE.Bookshelf);
            _weapon.Radius = 15;
            ActivationRadius = 15;
            Normal.SetActive(true);
            AddTimer(RefreshRateSearch, SearchPlayerInRange, false);
            SetUObjTypeAnimation(UObjTypeAnimationE.UObjTargetSign.ToString());
            StatusBarText = Lang.Transl(String.Empty);
			// The object triggers itself, so no player action is needed.
			AddTimer(1,Use);
        }

        public override void Use()
        {
            base.Use();
            HighLight.SetActive(false);
            Normal.SetActive(false);

            _bookshelfActiveComp.gameObject.SetActive(true);

            LaunchSearchVictimProcess();
        }

        public void LaunchSearchVictimProcess()
        {
            // InflictDamage becomes the callback for the search started on the next line.
            OnLiveNearbyList.Add(InflictDamage);
            AddTimer(RefreshRateSearch, SearchAnyLiveInRange, false);
        }

        public void InflictDamage()
        {
            Used.SetActive(true); //disable
            HighLight.SetActive(false);
            Normal.SetActive(false);
            _bookshelfActiveComp.gameObject.SetActive(false);

            // Ends the search, so only one hit is dealt.
            DeleteTimers();

            DamageController.PlayDamageInPosition(GetRaycastPosition(), _weapon);

            if (NpcStatusDataController.CompareToStatus(_weapon.LastVictim, NpcStatusDataController.StatusE.IsPlayer))
            {
                _bookshelfActiveComp.Play("Show");
                AddTimer(600, () => _bookshelfActiveComp.Play("Hide"));
            }			
        }

        void OnDestroy()
        {
            _bookshelfActiveComp = null;
            Destruct();
        }
    }
}
