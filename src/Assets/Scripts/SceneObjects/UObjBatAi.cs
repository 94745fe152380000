/*
 * A hidden bat trigger that plays one particle burst. Init starts a periodic player search, sets
 * the search mask and adds PlayParticle to the found-player callbacks. It also looks up the
 * Particle child's emitter, hides Normal outside workshop mode and marks the object as a trigger.
 * PlayParticle plays the emitter and stops it 100 timer units later.
 */
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.ParticlesSystem;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    public class UObjBatAi : UObjectBase
    {
        ZennerelEmitter _particleBat;

        /// <summary>
        /// Set on the first burst and never cleared, so each instance plays its particles at most
        /// once, however often the search fires.
        /// </summary>
        bool _playParticle = false;

        public UObjBatAi()
        {

        }

        public override void Init(GameObject clip)
        {
            base.Init(clip);      
            
            // инициализируем маску, всех, кроме майка  
            SearchMask = 6656;

            AddTimer(RefreshRateSearch, SearchPlayerInRange, false);

            OnFoundPlayerList.Add(() => PlayParticle());
            _particleBat = GOManager.GetChildByName(clip, "Particle").GetComponent<ZennerelEmitter>();

            // The Normal visual stays visible only in the workshop.
            if(!GameController.Instance.IsWorkshop)
            {
                Normal.SetActive(false);
            }

            IsTrigger = true;
        }

        private void PlayParticle()
        {
            if(_playParticle)
            {
                return;
            }

            _playParticle = true;

            _particleBat.PlayEmitter();
            AddTimer(100, () => _particleBat.StopEmitter());
        }

        void OnDestroy()
        {
            Destruct();
        }
    }
}
