/*
 * A bed cover that turns bloody when a dead body lies nearby. Init locks the object, sets a 25
 * activation radius, adds SetBlooded to the dead-nearby callbacks and starts a periodic search for
 * any dead body, then shows Normal and sets the mask. SetBlooded deletes the timers, switches to
 * the Used visual and awards 37 trap points.
 */
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Npc;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    public class UObjBedCoverAi : UObjectBase
    {
        public UObjBedCoverAi()
        {
        }

        public override void Init(GameObject clip)
        {
            base.Init(clip);
            SetLocked(true);
            ActivationRadius = 25;

            OnDeadNearbyList.Add(SetBlooded);
            AddTimer(RefreshRateSearch, SearchAnyDeadInRange, false);
            
            Normal.SetActive(true);
            Used.SetActive(false);
            SearchMask = 2560;
        }

        public void SetBlooded()
        {
            // DeleteTimers runs before the visual switch and the score award.
            DeleteTimers();

            Normal.SetActive(false);
            Used.SetActive(true);

            // 37 points, awarded with the translated "blood cover" label.
            GameController.Instance.AddScoreTraps(37, Lang.Transl("blood cover"));
        }

        void OnDestroy()
        {
            Destruct();
        }
    }
}
