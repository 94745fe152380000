// The game's particle emitter: while it plays, it makes copies of its particle template (a
// Zennerel_particle) at its place every fixed step and counts the living ones.
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Core.ParticlesSystem
{
    public class ZennerelEmitter : MonoBehaviour
    {
        public Zennerel_particle ParticleTemplate;

        /// <summary>
        /// Particles made per fixed step while playing.
        /// </summary>
        public int EmitRate = 1;

        /// <summary>The most live particles at once: a plain default.</summary>
        public int MaxParticles = 50;

        /// <summary>
        /// Fixed steps that one play lasts; 0 plays until StopEmitter.
        /// </summary>
        public int EmitTime;

        public bool PlayOnStart;

        public bool Fliped;

        public bool Painted;
        public Color PaintColor = Color.white;

        /// <summary>
        /// Called each time the emitter stops playing.
        /// </summary>
        public System.Action OnStopAction;

        /// <summary>
        /// Called once after a play, when the emitter has stopped and its last particle is gone.
        /// </summary>
        public System.Action OnClearParticlesAction;

        private bool _playing;
        private bool _clearPending;
        private int _emitCounter;
        private readonly List<Zennerel_particle> _particles = new List<Zennerel_particle>();

        void Start()
        {
            if (PlayOnStart)
            {
                PlayEmitter();
            }
        }

        /// <summary>
        /// The settings of the particles it makes: those of its template, which each new particle
        /// copies.
        /// </summary>
        public ParticleData PartData
        {
            get { return ParticleTemplate.PartData; }
        }

        public void PlayEmitter()
        {
            _playing = true;
            _clearPending = true;
            _emitCounter = EmitTime;
        }

        public void StopEmitter()
        {
            if (!_playing)
            {
                return;
            }
            _playing = false;
            if (OnStopAction != null)
            {
                OnStopAction();
            }
        }

        /// <summary>
        /// Mirrors the direction of the particles made from now on.
        /// </summary>
        public void FlipParams()
        {
            Fliped = !Fliped;
        }

        /// <summary>
        /// Sets whether the particles made from now on go mirrored.
        /// </summary>
        public void FlipParams(bool flipped)
        {
            Fliped = flipped;
        }

        /// <summary>
        /// Tints the particles made from now on; with paintLiving the living ones too.
        /// </summary>
        public void PaintAllEmmiter(Color color, bool paintLiving)
        {
            Painted = true;
            PaintColor = color;
            if (paintLiving)
            {
                foreach (var particle in _particles)
                {
                    Paint(particle);
                }
            }
        }

        /// <summary>
        /// Whether the emitter plays; with withParticles, also while particles it made live.
        /// </summary>
        public bool GetEmmState(bool withParticles)
        {
            return _playing || (withParticles && _particles.Count > 0);
        }

        public void DecreaseParticleCount()
        {
            _particles.RemoveAll(p => p == null || p.PartData.ParticleLifeFloat <= 0);
        }

        void FixedUpdate()
        {
            if (!_playing)
            {
                DecreaseParticleCount();
                if (_clearPending && _particles.Count == 0)
                {
                    _clearPending = false;
                    if (OnClearParticlesAction != null)
                    {
                        OnClearParticlesAction();
                    }
                }
                return;
            }
            if (EmitterGlobalData.FreezeEmmiter || ParticleTemplate == null)
            {
                return;
            }
            for (int i = 0; i < EmitRate && _particles.Count < MaxParticles; i++)
            {
                Emit();
            }
            if (EmitTime > 0 && --_emitCounter <= 0)
            {
                StopEmitter();
            }
        }

        private void Emit()
        {
            var particle = Object.Instantiate(ParticleTemplate);
            particle.transform.parent = transform.parent;
            particle.transform.position = transform.position;
            particle.gameObject.SetActive(true);
            particle.PartData.ParentEmitter = this;
            particle.PartData.Fliped = Fliped;
            particle.PartData.NeedInitialization = true;
            particle.PartData.ParticleLifeFloat = particle.PartData.ParticleLife.x;
            if (Painted)
            {
                Paint(particle);
            }
            _particles.Add(particle);
        }

        private void Paint(Zennerel_particle particle)
        {
            if (particle != null && particle.PartData._sprite != null)
            {
                particle.PartData._sprite.color = PaintColor;
            }
        }
    }
}
