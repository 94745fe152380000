/*
 * Drives one weapon shot tick by tick. Play arms the counters and starts the shell effect and any
 * back emitters. Each FixedUpdate then counts down to start the sound after a delay, shakes the
 * gun object sideways, and tints through the colour listener. When the shot ends it fires the shot
 * callback once and puts the gun back. Init registers the clip alongside the object's name, and
 * the later play, stop and release calls pass only that name. SetGunObject should come before
 * Play, because Play captures the gun's rest position.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Controllers.Audio;
using UnityEngine;
using Assets.Scripts.Core.SpriteManager;

namespace Assets.Scripts.Core.ParticlesSystem
{
    public class ShotGun : MonoBehaviour
    {
        /// <summary>
        /// Length of a shot in FixedUpdate ticks. When its countdown reaches zero, the callback
        /// fires, the gun returns to rest and the shot ends.
        /// </summary>
        public int HitTimer;
        /// <summary>
        /// Half-width of the sideways shake in world units. Integer Random.Range excludes its upper
        /// bound, so 5 gives offsets from -5 to 4, and zero turns shaking off.
        /// </summary>
        public int VibroPower = 5;


        /// <summary>
        /// Zero or less means this class never stops the sound itself.
        /// </summary>
        public int AudioTimer;

        private int _hitTimerCounter;
        private int _audioTimerCounter;
        private GameObject _gunObject;

        /// <summary>
        /// Ticks before shaking starts. With VibroDelay 2 and HitTimer 5, the delay counter reaches
        /// zero on tick 2, the gun shakes on ticks 3 and 4, and tick 5 ends the shot. A delay of
        /// HitTimer minus one or more gives no shake.
        /// </summary>
        public int VibroDelay;
        private int _vibroDelaycounter;
        private int _prevVibro;

        /// <summary>
        /// The sound starts on tick AudioDelay + 1, but only while the shot still runs. An
        /// AudioDelay of HitTimer or more leaves the shot silent.
        /// </summary>
        public int AudioDelay;
        private int _audioDelayCounter;

        private bool _audioPlayed;
        /// <summary>
        /// Clip name appended to the weapon sound folder when Init registers the sound.
        /// </summary>
        public string AudioClip = string.Empty;

        private System.Action _onShot;
        private System.Action<Color> _setColorAction;

        private bool _isPlay;

        private float _splashTimer;
        private bool _playSplash;

        private Vector3 _standartPos = Vector3.zero;

        /// <summary>
        /// Either flag makes Play colour and start every added emitter, and makes the end of the
        /// shot stop them. If both are set, the blue tint wins.
        /// </summary>
        public bool LaunchBackEmmiter;
        public bool LaunchBackRedEmmiter;

        public bool Launch;

        private ZennerelEmitter _emitterEffect;

        /// <summary>
        /// Tint strength per tick, read by UpdateSpalshColor. The default keys are flat at zero, so
        /// the listener is sent plain white for 50 ticks unless the curve is edited.
        /// </summary>
        public AnimationCurve SplashEffect = new AnimationCurve(keys);

        public Color SplashColor = Color.red;

        private List<ZennerelEmitter> emmList = new List<ZennerelEmitter>();

        private static Action<ZennerelEmitter> ags;

        private static Keyframe[] keys = new Keyframe[]{new Keyframe(0f,0f,0,0), new Keyframe(50f,0)};


        public void Init()
        {
            // Needs a Weapon_shell child holding an Effect child, or the chained lookup throws. A
            // missing ZennerelEmitter only leaves the field null.
            _emitterEffect = transform.FindChild("Weapon_shell").transform.FindChild("Effect").GetComponent<ZennerelEmitter>();

            // The later PlayAudio, StopAudio and DestructAudio calls pass only gameObject.name,
            // the same string registered here beside the clip path.
            AudioController.LoadAudio(new string[] { "Audio/Sound/Weapon/" + AudioClip, string.Empty + gameObject.name }, AudioController.ChannelTypeE.Effects);
        }

        public void FlipWeapon()
        {
            // Init runs here when the effect has not been found yet, so flipping can be the first
            // call made on this component.
            if (_emitterEffect == null) Init();

            if (_emitterEffect != null)
            {
                _emitterEffect.FlipParams();
            }
        }



        void FixedUpdate()
        {

            // The sound is stopped AudioTimer ticks after it starts, because this counter only
            // runs once the sound has played.
            if (_audioPlayed && _audioTimerCounter > 0)
            {
                _audioTimerCounter--;

                if (_audioTimerCounter <= 0)
                {
                    AudioController.Instance.StopAudio(new string[] { gameObject.name, gameObject.name });
                }
                
            }

            // Runs whether or not a shot is playing, so the tint can outlast the shot.
            UpdateSpalshColor();

            if (!_isPlay) return;

            _hitTimerCounter--;

            // End of the shot: the callback runs once and is cleared, the gun goes back to the
            // position captured by Play, and the back emitters stop.
            if (_hitTimerCounter <= 0)
            {
                if (_onShot != null)
                {
                    _onShot();
                    _onShot = null;
                }
                
                if (_gunObject != null) _gunObject.transform.position = _standartPos;

                if (LaunchBackEmmiter || LaunchBackRedEmmiter) emmList.ForEach(e => { e.StopEmitter(); });
            }

            // Runs after the end-of-shot block in the same tick, so a sound whose delay expires on
            // the final tick still starts.
            UpdateAudio();
            

            // Each shake is taken from the rest position, not the current one, so offsets never
            // build up, and y and z stay pinned. Once the counter reaches zero this branch is
            // skipped, which leaves the gun where the end block put it.
            if (_vibroDelaycounter <= 0 && _hitTimerCounter > 0)  
            {
                if (_gunObject != null && VibroPower > 0)
                {
                     int rand = UnityEngine.Random.Range(-VibroPower, VibroPower);
                    _gunObject.transform.position = new Vector3(_standartPos.x - _prevVibro + rand, _standartPos.y, _standartPos.z);
                }
            }
            else
            {
                _vibroDelaycounter--;      
            }
     

            if (_hitTimerCounter <= 0)
            {
                _isPlay = false;
            }
        }

        
        private void UpdateAudio()
        {
            if (_audioDelayCounter <= 0 && !_audioPlayed)
            {
                _audioPlayed = true;
                AudioController.Instance.PlayAudio(new string[] { gameObject.name, gameObject.name }, AudioController.ChannelTypeE.Effects, true, false);
            }
            else
            {
                _audioDelayCounter--;
            }
        }

        public void UpdateSpalshColor()
        {
            if (_setColorAction != null && _playSplash)
            {
                // The last key's time is the splash length in ticks, so the curve needs at least
                // one key.
                float tempTimer = SplashEffect[SplashEffect.length - 1].time;

                _splashTimer += 1f;
                // With the default last key at 50, ticks 1 to 50 apply a colour and tick 51 stops
                // and resets the timer. The tick-50 colour stays in place, so a curve that does
                // not end at zero leaves a tint.
                if (_splashTimer <= tempTimer)
                {
                    float k = SplashEffect.Evaluate(_splashTimer);

                    // Color.Lerp clamps k to 0..1, so curve values outside that give plain white
                    // or full SplashColor.
                    _setColorAction(Color.Lerp(Color.white, SplashColor, k));

                }
                else
                {
                    _playSplash = false;
                    _splashTimer = 0;
                }
            }
        }

        /// <summary>
        /// Calling this mid-shot replaces the pending callback, which then never runs. It also
        /// takes the current, possibly shaken, position as the new rest position.
        /// </summary>
        public void Play(System.Action act)
        {
            _onShot = act;

            _isPlay = true;
            _audioPlayed = false;

            // _emitterEffect is only set by Init, so without Init the shell effect does not play.
            if (_emitterEffect != null) _emitterEffect.PlayEmitter();

            _hitTimerCounter = HitTimer;
            // Counts from the start of the sound, so the sound plays for AudioTimer ticks once the
            // delay has passed.
            _audioTimerCounter = AudioTimer;
            _vibroDelaycounter = VibroDelay;
            _audioDelayCounter = AudioDelay;

            _splashTimer = 0;

            _playSplash = true;

            if (LaunchBackEmmiter || LaunchBackRedEmmiter)
            {
                foreach (var e in emmList)
                {
                    // Only emitters named FloorEmmiter are recoloured; the rest are just started.
                    if (e.name == "FloorEmmiter")
                    {
                        if (LaunchBackEmmiter)
                        {
                            e.PaintAllEmmiter(new Color32(34, 124, 255, 255), false);
                        }
                        else
                        {
                            e.PaintAllEmmiter(Color.red, false);
                        }

                    }

                    e.PlayEmitter();
                }
            }

            if (_gunObject != null)
            {
                _standartPos = _gunObject.transform.position;
            }
        }

        public bool EndAnimation()
        {
            if (_emitterEffect == null)
            {
                return true;
            }
            else
            {
                // Reports finished when there is no effect, or when GetEmmState(false) on it
                // returns false.
                return !_emitterEffect.GetEmmState(false);
            }
        }

        public void AddListeners(Action<Color> action)
        {
            // Replaces any earlier listener; only one is kept.
            _setColorAction = action;
        }


        public void AddEmmiter(ZennerelEmitter emmiter)
        {
            // There is no duplicate check, so an emitter added twice is started and stopped twice
            // per shot.
            emmList.Add(emmiter);
        }

        public void SetGunObject(GameObject gunObject)
        {
            _gunObject = gunObject;
        }


        void OnDestroy()
        {
            AudioController.Instance.DestructAudio(new string[] { gameObject.name, gameObject.name}, false);
        }

        /// <summary>
        /// Drops the callback, tint listener and gun reference but leaves the sound, emitters and
        /// counters as they are. The null checks in FixedUpdate keep later ticks from touching the
        /// dropped references.
        /// </summary>
        public void Destruct()
        {
            _onShot = null;
            _setColorAction = null;
            _gunObject = null;
        }

    }
}
