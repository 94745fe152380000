/*
 * Moves, ages, rotates, scales and recolours a single particle once per FixedUpdate from the
 * settings in its ParticleData, and destroys it when its life counter runs out. Start does
 * one-time set-up: child sprite or mesh lists, life and colour-segment units, flipping and
 * prewarm, guarded by NeedInitialization so it cannot repeat. UpdateLogic first turns remaining
 * life into a percentage for the gravity, speed and scale curves, then applies motion, the floor
 * clamp and colour, and finally ages the particle. A global freeze flag pauses every particle. On
 * death, the parent emitter's particle count is lowered before the object is removed.
 */
using Holoville.HOTween;
using UnityEngine;
using Assets.Scripts.Core.SpriteManager;
using Assets.Scripts.Utilites;
using Assets.Scripts.Utilites.MeshGenerator;

namespace Assets.Scripts.Core.ParticlesSystem
{
    /// <summary>
    /// Runs in the editor as well, which is why Destruct uses DestroyImmediate outside play mode.
    /// </summary>
    [ExecuteInEditMode]
    public class Zennerel_particle : MonoBehaviour
    {
        #region Create_var

        /// <summary>
        /// Holds all settings and runtime state. Start and every update step read and write it, and
        /// Destruct clears it.
        /// </summary>
        public ParticleData PartData = new ParticleData();

        #endregion

        /// <summary>
        /// Set first in Destruct, so any UpdateLogic call after death does nothing. That covers the
        /// rest of a prewarm loop and ticks before Unity actually removes the object.
        /// </summary>
        private bool _destructed;

        void Start()
        {
            // Set-up must run only once, because it decrements ColorKeysCount and negates speeds;
            // repeating it would shift them again.
            if (!PartData.NeedInitialization) return;

            if (transform.childCount > 0)
            {
                foreach (Transform child in transform)
                {
                    // Plain sprite particles copy their colour to tk2d sprite children, and mesh
                    // particles share vertex colour with GeneratedMesh children. Non-mesh emitters
                    // collect no children. Update_Color later keeps these lists in step.
                    if (!PartData.IsMesh && !PartData.IsEmitter)
                    {
                        var emitterRef = child.gameObject.GetComponent<tk2dBaseSprite>();
                        if (emitterRef != null)
                        {
                            PartData.SpriteChildList.Add(emitterRef);
                            emitterRef.color = PartData._sprite.color;
                        }
                    }
                    
                    if (PartData.IsMesh)
                    {
                        var emitterRef = child.gameObject.GetComponent<GeneratedMesh>();
                        if (emitterRef != null)
                        {
                            PartData.MeshChildList.Add(emitterRef);
                            emitterRef.ColorVerts = PartData.Mesh.ColorVerts;
                        }
                    }

                    
                }
            }

            // One percent of the lifespan in ticks. With ParticleLife.x of 200 it is 2, so 150
            // ticks left reads as 75 percent in UpdateLogic.
            PartData.LifeOnePercent = PartData.ParticleLife.x*0.01f;

            // From here on, ColorKeysCount counts the gaps between colour keys, and _colorKeyUnit
            // is the ticks spent on each gap. For example, 3 keys over 100 remaining ticks give 2
            // gaps of 50 ticks.
            PartData.ColorKeysCount = PartData.ColorKeysCount - 1;
            PartData._colorKeyUnit = PartData.ParticleLifeFloat / PartData.ColorKeysCount;


            // Flipping negates the float speed once, here. The curve speed is negated every tick
            // in Update_Speed_Vector instead, because it is re-read from the curve.
            if (PartData.Fliped)
            {
                PartData.RotationSpeed = -PartData.RotationSpeed;
                PartData.SpeedFloat = -PartData.SpeedFloat;
            }

            // Prewarm runs whole update steps before the first frame, so the particle starts
            // part-way through its motion and life, and can even die here.
            if (PartData.PrewarmFrames > 0)
            {
                for (var i = 0; i < PartData.PrewarmFrames; i++)
                {
                    UpdateLogic();
                }
            }

            PartData.NeedInitialization = false;
        }

        private void FixedUpdate()
        {
            UpdateLogic();
        }


        private void UpdateLogic()
        {
            // EmitterGlobalData.FreezeEmmiter pauses every particle at once, ageing included.
            if (EmitterGlobalData.FreezeEmmiter || _destructed) return;

            // Computed before the steps below because the gravity, speed and scale curves read it.
            PartData.LifeCurrPercent = PartData.ParticleLifeFloat/PartData.LifeOnePercent;


            // With UseTweenAsUpdate, motion and colour are left to tweens, but the particle still
            // ages and dies here.
            if (!PartData.UseTweenAsUpdate)
            {
                Update_Gravity();
                Update_Speed_Vector();
                Update_Rotation();
                Update_ScaleSpeed();

                Update_AutoRotation();

                // Runs after gravity and speed so the clamp sees this tick's final height.
                UpdateFloorVector();


                if (!PartData.IsEmitter) Update_Color();
            }

            Update_Life();

            OutOfBounds();
        }

        private void OutOfBounds()
        {
        }

        private void Update_Life()
        {
            PartData.ParticleLifeFloat--;

            if (PartData.ParticleLifeFloat <= 0)
            {
                // The parent's count is lowered before Destruct, which clears PartData.
                if (PartData.ParentEmitter != null) PartData.ParentEmitter.DecreaseParticleCount();
                PartData.LifeCurrPercent = PartData.ParticleLifeFloat*PartData.LifeOnePercent;

                Destruct();

                
            }
        }

        
        private void Destruct()
        {
            _destructed = true;

            if (PartData != null)
            {
                PartData.Clear();
            }

            if (gameObject != null)
            {
                // Stops any HOTween tweens targeting this component before the object is removed.
                HOTween.Kill(this);

                // Destroy cannot be used outside play mode, so edit-mode particles are removed at
                // once.
                if (!Application.isPlaying)
                {
                    DestroyImmediate(gameObject);
                }
                else
                {
                    Destroy(gameObject);
                }
            }
        }

        private void Update_AutoRotation()
        {
            if(!PartData.AutoRotateUpdate) return;

            // The reference point only moves after more than 0.1 units of travel, so tiny
            // movements do not swing the rotation.
            if (Vector3.Distance(PartData._previousRotationHolder, transform.position) > 0.1f)
            {

                // GetAngleOfVectors adds 180 and this line subtracts it, leaving the plain
                // direction of travel: moving straight right gives 0 plus AutoRotateAngleMod.
                // LerpAngle then turns only that fraction of the way, along the shorter arc.
                float ang = GetAngleOfVectors(PartData._previousRotationHolder, transform.position) - 180f +
                            PartData.AutoRotateAngleMod;

                transform.eulerAngles = new Vector3(0, 0, Mathf.LerpAngle(transform.eulerAngles.z, ang, PartData.AutoRotateUpdateTime));

                PartData._previousRotationHolder = transform.position;
            }


        }

        private void Update_Gravity()
        {
            if (PartData.GravityType == ParticleData.GravityEnum.Curve && PartData.GravityCurve != null && PartData.GravityCurve.length > 0)
            {
                // Curves are read over life as lastKey.time * (1 - LifeCurrPercent/100). With a
                // last key at 2 and 75 percent life left, the curve is read at 0.5; full life
                // reads time 0 and death reads the last key.
                var key = PartData.GravityCurve[PartData.GravityCurve.length - 1];

                float tempLerp = key.time*0.01f;

                PartData.GravityFloat = PartData.GravityCurve.Evaluate(key.time - tempLerp*PartData.LifeCurrPercent);


                if (PartData.GravityFloat != 0)
                {
                    // Curve gravity is added to y, so positive values lift. Float gravity below is
                    // subtracted, so there positive values pull down.
                    transform.position = new Vector3(transform.position.x, transform.position.y + PartData.GravityFloat, transform.position.z);
                }
            }
            else if (PartData.GravityType == ParticleData.GravityEnum.Float)
            {

                // Float gravity accelerates. With GravityFloat 0.5 and an increment starting at 0,
                // the increment first jumps to 0.5 and then grows by 0.005 each tick, giving drops
                // of 0.5, 0.505, 0.51 and so on.
                if (PartData.GravityIncVal >= PartData.GravityFloat)
                {
                    PartData.GravityIncVal += Mathf.Abs(PartData.GravityFloat * 0.01f);
                }
                else
                {
                    PartData.GravityIncVal = PartData.GravityFloat;
                }


                if (PartData.GravityIncVal != 0)
                {
                    transform.position = new Vector3(transform.position.x, transform.position.y - PartData.GravityIncVal, transform.position.z);
                }
            }
        }

        private void Update_Speed_Vector()
        {
            if (PartData.SpeedType == ParticleData.SpeedEnum.Curve && PartData.ParticleSpeed != null && PartData.ParticleSpeed.length > 0)
            {
                var key = PartData.ParticleSpeed[PartData.ParticleSpeed.length - 1];
                
                float tempLerp = key.time*0.01f;

                // Same life-to-time mapping as the gravity curve; the value scales SpeedVector for
                // this tick's step.
                PartData.SpeedValue = PartData.ParticleSpeed.Evaluate(key.time - tempLerp*PartData.LifeCurrPercent);

                if (PartData.Fliped) PartData.SpeedValue *= -1;

                // A zero SpeedVector means no movement, so the step is skipped.
                if (PartData.SpeedVector.x != 0 || PartData.SpeedVector.y != 0 || PartData.SpeedVector.z != 0)
                {
                    if (transform != null)
                    {
                        transform.position = transform.position + PartData.SpeedVector * PartData.SpeedValue;
                    }
                }

            }
            else if (PartData.SpeedType == ParticleData.SpeedEnum.Float)
            {
                if (transform != null && transform != null)
                {
                    transform.position = transform.position + PartData.SpeedVector * PartData.SpeedFloat;
                }
            }
        }

        private void UpdateFloorVector()
        {
            if (PartData.FloorParticleType != ParticleData.FloorParticleE.None)
            {
                // Only lifts: particles below ParticleFloorVal are raised to it, and anything
                // above is left alone.
                if (transform.position.y < PartData.ParticleFloorVal)
                {
                    transform.position = new Vector3(transform.position.x, PartData.ParticleFloorVal, transform.position.z);
                }
            }
        }

        private void Update_Color()
        {
            Color colorRef;

            if (PartData.IsMesh)
            {
                if (PartData.Mesh == null) return;
                colorRef = PartData.Mesh.ColorVerts;

            }
            else
            {
                if (PartData._sprite == null) return;
                colorRef = PartData._sprite.color;

            }

            // Needs at least two keys, since each segment blends from one key to the next.
            if (PartData.ColorKeys.Length > 1)
            {
                PartData.currColor = colorRef;

                // Maps remaining life to a segment, with 2 gaps of 50 ticks as the example. 99
                // left gives floor 1, then abs(2-1)-1 = 0, the first gap. 49 left gives 0, then 1,
                // the second gap. 100 left gives -1 and is skipped.
                int index = (int)Mathf.Floor(PartData.ParticleLifeFloat / PartData._colorKeyUnit);

                index = Mathf.Abs(PartData.ColorKeysCount - index) - 1;

                // curKeyColor keeps the slope from being rebuilt every tick. On entering a new
                // segment the colour snaps to its start key, and the index bound keeps index + 1
                // inside the key array.
                if (PartData.curKeyColor != index && index < PartData.ColorKeysCount && index >= 0)
                {
                    colorRef = PartData.ColorKeys[index];
                    PartData.curKeyColor = index;

                    // Per-tick step toward the next key, treating key channels as 0 to 255 values,
                    // so after _colorKeyUnit ticks the colour reaches that key.
                    PartData.ColorSpeed = new Vector4(
                        ((float)PartData.ColorKeys[index + 1].r - (float)PartData.ColorKeys[index].r) / PartData._colorKeyUnit/255f,
                        ((float)PartData.ColorKeys[index + 1].g - (float)PartData.ColorKeys[index].g) / PartData._colorKeyUnit/255f,
                        ((float)PartData.ColorKeys[index + 1].b - (float)PartData.ColorKeys[index].b) / PartData._colorKeyUnit/255f,
                        ((float)PartData.ColorKeys[index + 1].a - (float)PartData.ColorKeys[index].a) / PartData._colorKeyUnit/255f);


                }

                if (PartData.ColorSpeed.x != 0 || PartData.ColorSpeed.y != 0 || PartData.ColorSpeed.z != 0 ||
                    PartData.ColorSpeed.w != 0)
                {
                    // The step is added to the current colour each tick, so the blend builds up
                    // instead of being recomputed from the key.
                    colorRef = new Color(colorRef.r, colorRef.g, colorRef.b, colorRef.a) +
                                    new Color(PartData.ColorSpeed.x, PartData.ColorSpeed.y, PartData.ColorSpeed.z, PartData.ColorSpeed.w);

                    if (PartData.IsMesh)
                    {
                        PartData.Mesh.ColorVerts = colorRef;

                        // Children get the same colour so the whole particle fades together.
                        PartData.MeshChildList.ForEach(t =>
                        {  
                             t.SetMeshVertColor(colorRef);
                        });

                    }
                    else
                    {
                        PartData._sprite.color = colorRef;

                        if (PartData.SpriteChildList.Count > 0 && PartData._sprite != null)
                        {
                            PartData.SpriteChildList.ForEach(t =>
                            {
                                 t.color = colorRef;
                            });
                        }
                    }
                }
            }
        }

        private void Update_Rotation()
        {
            if (PartData.RotationSpeed != Vector3.zero)
            {
                // RotationSpeed is added in degrees every tick, so it acts as an angular speed,
                // not a target angle.
                transform.eulerAngles = new Vector3(transform.eulerAngles.x + PartData.RotationSpeed.x, transform.eulerAngles.y + PartData.RotationSpeed.y, transform.eulerAngles.z + PartData.RotationSpeed.z);
            }
        }

        private void Update_ScaleSpeed()
        {
            if (PartData.IsEmitter) return;

            // Fallback when there is neither mesh nor sprite; in that case the result is not
            // written anywhere.
            Vector3 newScale = Vector2.one;


            if (PartData.IsMesh)
            {
                newScale = PartData.Mesh.Scale;
            }
            else if (PartData._sprite != null)
            {
                newScale = PartData._sprite.scale;
            }


            if (PartData.ScaleParticleType != ParticleData.ScaleParticleE.None)
            {
                // Both curves' last keys are read for any curve type, so ScaleCurveY needs at
                // least one key even when only X is used.
                var keyX = PartData.ScaleCurveX[PartData.ScaleCurveX.length - 1];
                var keyY = PartData.ScaleCurveY[PartData.ScaleCurveY.length - 1];

                float tempLerp = keyX.time * 0.01f;
                float tempLerpY = keyY.time * 0.01f;


                PartData._scaleSpeedCurve.x = PartData.ScaleCurveX.Evaluate(keyX.time - tempLerp * PartData.LifeCurrPercent);
                // The X curve drives both axes unless the type is CurveXY.
                PartData._scaleSpeedCurve.y = PartData._scaleSpeedCurve.x;

                if (PartData.ScaleParticleType == ParticleData.ScaleParticleE.CurveXY)
                {
                    PartData._scaleSpeedCurve.y = PartData.ScaleCurveY.Evaluate(keyY.time - tempLerpY * PartData.LifeCurrPercent);
                }

                // Relative sets the scale straight from the curve. Other curve types add one
                // hundredth of the curve value per tick, so a value of 5 adds 0.05 each tick.
                if (PartData.ScaleParticleType == ParticleData.ScaleParticleE.Relative)
                {
                    newScale = new Vector3(PartData._scaleSpeedCurve.x, PartData._scaleSpeedCurve.y, newScale.z);
                }
                else
                {
                    if (PartData._scaleSpeedCurve != Vector2.zero) PartData._scaleSpeedCurve = PartData._scaleSpeedCurve * 0.01f;

                    newScale = new Vector3(newScale.x + PartData._scaleSpeedCurve.x, newScale.y + PartData._scaleSpeedCurve.y, newScale.z);
                }

            }
            else
            {
                // Without curves, ScaleSpeed x and y are added every tick; z never changes.
                if (PartData.ScaleSpeed != Vector3.zero) newScale = new Vector3(newScale.x + PartData.ScaleSpeed.x, newScale.y + PartData.ScaleSpeed.y, newScale.z);
            }

            if (PartData.IsMesh)
            {
                PartData.Mesh.Scale = newScale;
            }
            else if (PartData._sprite != null)
            {
                PartData._sprite.scale = newScale;
            }
        }

        /// <summary>
        /// Atan2 gives -180 to 180 degrees, and adding 180 shifts the result into 0 to 360.
        /// </summary>
        float GetAngleOfVectors(Vector2 p1, Vector2 p2)
        {
            float dx = p2.x - p1.x;
            float dy = p2.y - p1.y;
            return Mathf.Atan2(dy, dx) * Mathf.Rad2Deg + 180;
        }

    }
}
