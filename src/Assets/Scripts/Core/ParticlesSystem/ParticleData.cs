// The game's settings and running state of one particle, which Zennerel_particle updates every
// fixed step: life, gravity, speed, rotation, scale and color keys of a sprite or mesh particle.
using System;
using System.Collections.Generic;
using Assets.Scripts.Utilites.MeshGenerator;
using UnityEngine;

namespace Assets.Scripts.Core.ParticlesSystem
{
    [Serializable]
    public class ParticleData
    {
        public enum GravityEnum
        {
            None,
            Float,
            Curve
        }

        public enum SpeedEnum
        {
            None,
            Float,
            Curve
        }

        public enum ScaleParticleE
        {
            None,
            Curve,
            CurveXY,
            Relative
        }

        public enum FloorParticleE
        {
            None,
            Floor
        }

        public bool NeedInitialization = true;
        public bool IsMesh;
        public bool IsEmitter;
        public bool UseTweenAsUpdate;
        public bool Fliped;
        public int PrewarmFrames;

        // Life, in fixed steps: x is the starting life.
        public Vector2 ParticleLife = new Vector2(100f, 100f);
        public float ParticleLifeFloat = 100f;
        public float LifeOnePercent;
        public float LifeCurrPercent = 100f;

        public GravityEnum GravityType;
        public AnimationCurve GravityCurve;
        public float GravityFloat;
        public float GravityIncVal;

        public SpeedEnum SpeedType;
        public AnimationCurve ParticleSpeed;
        public Vector3 SpeedVector;
        public float SpeedFloat;
        public float SpeedValue;

        public Vector3 RotationSpeed;
        public bool AutoRotateUpdate;
        public float AutoRotateAngleMod;
        public float AutoRotateUpdateTime;
        public Vector3 _previousRotationHolder;

        public ScaleParticleE ScaleParticleType;
        public AnimationCurve ScaleCurveX;
        public AnimationCurve ScaleCurveY;
        public Vector3 ScaleSpeed;
        public Vector2 _scaleSpeedCurve;

        public FloorParticleE FloorParticleType;
        public float ParticleFloorVal;

        public Color32[] ColorKeys = new Color32[0];
        public int ColorKeysCount;
        public float _colorKeyUnit;
        public int curKeyColor = -1;
        public Vector4 ColorSpeed;
        public Color currColor;

        public tk2dBaseSprite _sprite;
        public GeneratedMesh Mesh;
        public List<tk2dBaseSprite> SpriteChildList = new List<tk2dBaseSprite>();
        public List<GeneratedMesh> MeshChildList = new List<GeneratedMesh>();

        /// <summary>
        /// The emitter that made this particle; it is told when the particle dies.
        /// </summary>
        public ZennerelEmitter ParentEmitter;

        /// <summary>
        /// Drops the references to other objects as the particle is destroyed.
        /// </summary>
        public void Clear()
        {
            SpriteChildList.Clear();
            MeshChildList.Clear();
            _sprite = null;
            Mesh = null;
            ParentEmitter = null;
        }
    }
}
