using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.ParticlesSystem;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    /// <summary>
    /// Spider. Works as UObjBatAi: a trigger that plays its particle burst the first time the
    /// player is found in range; its sprite shows only in the workshop.
    /// </summary>
    public class UObjSpiderAi : UObjectBase
    {
        private ZennerelEmitter _particle;
        private bool _playParticle;

        public override void Init(GameObject clip)
        {
            base.Init(clip);

            SearchMask = 6656;

            AddTimer(RefreshRateSearch, SearchPlayerInRange, false);

            OnFoundPlayerList.Add(() => PlayParticle());
            _particle = GOManager.GetChildByName(clip, "Particle").GetComponent<ZennerelEmitter>();

            if (!GameController.Instance.IsWorkshop)
            {
                Normal.SetActive(false);
            }

            IsTrigger = true;
        }

        private void PlayParticle()
        {
            if (_playParticle)
            {
                return;
            }

            _playParticle = true;

            _particle.PlayEmitter();
            AddTimer(100, () => _particle.StopEmitter());
        }

        private void OnDestroy()
        {
            Destruct();
        }
    }
}
