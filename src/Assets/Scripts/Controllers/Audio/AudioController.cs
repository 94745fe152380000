// The game's sound controller. Sounds are art and are not here: Resources.Load<AudioClip> gives a
// blank placeholder clip for each path. What plays on which channel, looped or not, and at what
// volume is real state, kept on AudioSource components: one GameObject per channel under the
// audio container that Init creates, and one child GameObject with an AudioSource per sound.
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Controllers.Audio
{
    /// <summary>
    /// A sound is a pair { resource path, name }; the name is the key that play, stop, pause,
    /// fade and volume calls use. A sound is loaded on the channel it is first played on (or
    /// loaded with LoadAudio) and keeps that channel until it is destructed. A set whose name is
    /// empty (an npc that does not scream) plays nothing.
    /// </summary>
    public class AudioController
    {
        public enum ChannelTypeE
        {
            Music,
            Ambients,
            Effects,
            Weapons,
            Menu,
            Cutscene,
            CutsceneSfx,
            CutsceneAmbient
        }

        /// <summary>
        /// Seconds that a fade in or fade out takes: a plain default.
        /// </summary>
        private const float FadeTime = 1f;

        private static AudioController _instance;

        public static AudioController Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new AudioController();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Base volume of the sound effects, scaled by the player's sound option.
        /// </summary>
        public float SoundVolume = 1f;

        // The sound sets, read by name through reflection as well (UObjectBase, PlaySoundTask),
        // so they stay public instance fields.
        public string[] A_OPEN_AIR = { "Audio/Ambients/amb_open_air", "amb_open_air" };
        public string[] A_RAIN = { "Audio/Ambients/amb_rain", "amb_rain" };
        public string[] A_SEA = { "Audio/Ambients/amb_sea", "amb_sea" };
        public string[] A_TORNADO = { "Audio/Ambients/amb_tornado", "amb_tornado" };
        public string[] M_AFTERPARTY = { "Audio/Music/Afterparty", "Afterparty" };
        public string[] M_COME_ON_BABY = { "Audio/Music/ComeOnBaby", "ComeOnBaby" };
        public string[] M_IN_THE_LIGHT = { "Audio/Music/InTheLight", "InTheLight" };
        public string[] M_MAIN_MENU = { "Audio/Music/MainMenu", "MainMenu" };
        public string[] M_MAIN_THEME_BASS2 = { "Audio/Music/MainThemeBass2", "MainThemeBass2" };
        public string[] M_MY_FUTURE_BROKEN_HEART = { "Audio/Music/MyFutureBrokenHeart", "MyFutureBrokenHeart" };
        public string[] M_NEON_COBRA = { "Audio/Music/NeonCobra", "NeonCobra" };
        public string[] M_PAID_TO_PARTY = { "Audio/Music/PaidToParty", "PaidToParty" };
        public string[] M_PSYCHO = { "Audio/Music/Psycho", "Psycho" };
        public string[] M_PURE_DANCE = { "Audio/Music/PureDance", "PureDance" };
        public string[] M_RETRO_VIDEOGAME = { "Audio/Music/RetroVideogame", "RetroVideogame" };
        public string[] M_THE_GOON_SQUAD_LEVEL = { "Audio/Music/TheGoonSquadLevel", "TheGoonSquadLevel" };
        public string[] M_THE_NEW_VIBE = { "Audio/Music/TheNewVibe", "TheNewVibe" };
        public string[] S_AMBULANCE = { "Audio/Sound/ambulance", "ambulance" };
        public string[] S_BAR_BROKEN = { "Audio/Sound/bar_broken", "bar_broken" };
        public string[] S_BIKER_1 = { "Audio/Sound/biker_1", "biker_1" };
        public string[] S_BOMB_BEEP = { "Audio/Sound/bomb_beep", "bomb_beep" };
        public string[] S_BOX_COVER = { "Audio/Sound/box_cover", "box_cover" };
        public string[] S_BRAKE_CAR = { "Audio/Sound/brake_car", "brake_car" };
        public string[] S_BROKEN_GLASS = { "Audio/Sound/broken_glass", "broken_glass" };
        public string[] S_BULL_SCREAM = { "Audio/Sound/bull_scream", "bull_scream" };
        public string[] S_BULL_STEP = { "Audio/Sound/bull_step", "bull_step" };
        public string[] S_BURNING_MAN = { "Audio/Sound/burning_man", "burning_man" };
        public string[] S_BURNING_WOMAN = { "Audio/Sound/burning_woman", "burning_woman" };
        public string[] S_CLOCK_SIGNAL = { "Audio/Sound/clock_signal", "clock_signal" };
        public string[] S_DOOR_CLOSED = { "Audio/Sound/door_closed", "door_closed" };
        public string[] S_DOOR_OPEN = { "Audio/Sound/door_open", "door_open" };
        public string[] S_ELECTRICITY = { "Audio/Sound/electricity", "electricity" };
        public string[] S_FIRE = { "Audio/Sound/fire", "fire" };
        public string[] S_GARAGE_DOOR = { "Audio/Sound/garage_door", "garage_door" };
        public string[] S_GUI_CLICK = { "Audio/Sound/gui_click", "gui_click" };
        public string[] S_HEART = { "Audio/Sound/heart", "heart" };
        public string[] S_HORSE = { "Audio/Sound/horse", "horse" };
        public string[] S_KNIFE_KILL = { "Audio/Sound/knife_kill", "knife_kill" };
        public string[] S_KNIFE_ROPE = { "Audio/Sound/knife_rope", "knife_rope" };
        public string[] S_LETTERFALL = { "Audio/Sound/letterfall", "letterfall" };
        public string[] S_LOGS_FALL = { "Audio/Sound/logs_fall", "logs_fall" };
        public string[] S_LOUD_DOOR = { "Audio/Sound/loud_door", "loud_door" };
        public string[] S_MAN_FALL = { "Audio/Sound/man_fall", "man_fall" };
        public string[] S_MAN_SCREAM_11 = { "Audio/Sound/man_scream_11", "man_scream_11" };
        public string[] S_MAN_SCREAM_15 = { "Audio/Sound/man_scream_15", "man_scream_15" };
        public string[] S_MAN_SCREAM_2 = { "Audio/Sound/man_scream_2", "man_scream_2" };
        public string[] S_MOTORCYCLE = { "Audio/Sound/motorcycle", "motorcycle" };
        public string[] S_MOTOR_BOAT = { "Audio/Sound/motor_boat", "motor_boat" };
        public string[] S_MOWER = { "Audio/Sound/mower", "mower" };
        public string[] S_NPCHIT = { "Audio/Sound/npc_hit", "npc_hit" };
        public string[] S_PANDA = { "Audio/Sound/panda", "panda" };
        public string[] S_PHONE = { "Audio/Sound/phone", "phone" };
        public string[] S_POISONED_BEER = { "Audio/Sound/poisoned_beer", "poisoned_beer" };
        public string[] S_POLICERADIO = { "Audio/Sound/police_radio", "police_radio" };
        public string[] S_POLICE_ARRIVE = { "Audio/Sound/police_arrive", "police_arrive" };
        public string[] S_PUT_BODY = { "Audio/Sound/put_body", "put_body" };
        public string[] S_ROOF_FAN = { "Audio/Sound/roof_fan", "roof_fan" };
        public string[] S_RUSTLE_FABRIC = { "Audio/Sound/rustle_fabric", "rustle_fabric" };
        public string[] S_SHARK_ATTACK = { "Audio/Sound/shark_attack", "shark_attack" };
        public string[] S_SIREN = { "Audio/Sound/siren", "siren" };
        public string[] S_TAKE_BODY = { "Audio/Sound/take_body", "take_body" };
        public string[] S_TANK_FIRE = { "Audio/Sound/tank_fire", "tank_fire" };
        public string[] S_TENTACLE = { "Audio/Sound/tentacle", "tentacle" };
        public string[] S_TOILET_FALL = { "Audio/Sound/toilet_fall", "toilet_fall" };
        public string[] S_WALK_WATER = { "Audio/Sound/walk_water", "walk_water" };
        public string[] S_WOMAN_FALL = { "Audio/Sound/woman_fall", "woman_fall" };
        public string[] S_WOMAN_SCREAM = { "Audio/Sound/woman_scream", "woman_scream" };
        public string[] S_WOMAN_SCREAM_1 = { "Audio/Sound/woman_scream_1", "woman_scream_1" };
        public string[] S_WOMAN_SCREAM_3 = { "Audio/Sound/woman_scream_3", "woman_scream_3" };
        public string[] S_WOMAN_SCREAM_5 = { "Audio/Sound/woman_scream_5", "woman_scream_5" };

        private class Sound
        {
            public AudioSource Source;
            public ChannelTypeE Channel;
            public float Volume = 1f;
            public bool Paused;
            public float FadeStep;
            public bool DestroyAfterFade;
        }

        /// <summary>
        /// Runs the fades once a frame.
        /// </summary>
        private class Fader : MonoBehaviour
        {
            void Update()
            {
                Instance.UpdateFades(Time.deltaTime);
            }
        }

        private GameObject _container;
        private GameObject _listener;
        private readonly Dictionary<ChannelTypeE, GameObject> _channels = new Dictionary<ChannelTypeE, GameObject>();
        private readonly Dictionary<ChannelTypeE, float> _channelVolumes = new Dictionary<ChannelTypeE, float>();
        private readonly Dictionary<string, Sound> _sounds = new Dictionary<string, Sound>();

        private AudioController()
        {
            foreach (ChannelTypeE channel in System.Enum.GetValues(typeof(ChannelTypeE)))
            {
                _channelVolumes[channel] = 1f;
            }
        }

        /// <summary>
        /// Creates the audio container, kept across scenes, with the listener and one GameObject
        /// per channel. Calling it again while the container lives does nothing.
        /// </summary>
        public void Init()
        {
            if (_container != null)
            {
                return;
            }
            _sounds.Clear();
            _channels.Clear();
            _container = new GameObject("AudioController");
            Object.DontDestroyOnLoad(_container);
            _container.AddComponent<Fader>();
            _listener = new GameObject("AudioListener");
            _listener.AddComponent<AudioListener>();
            _listener.transform.parent = _container.transform;
            foreach (ChannelTypeE channel in System.Enum.GetValues(typeof(ChannelTypeE)))
            {
                // "Channel" is added so that no scene object shares the name (the cutscene's
                // root is found as "Cutscene").
                var go = new GameObject(channel + "Channel");
                go.transform.parent = _container.transform;
                _channels[channel] = go;
            }
        }

        public static GameObject GetAudioContainer()
        {
            Instance.Init();
            return Instance._container;
        }

        /// <summary>
        /// Loads the clip at sound[0] under the name sound[1] on the channel, unless a sound of
        /// that name is already loaded.
        /// </summary>
        public static void LoadAudio(string[] sound, ChannelTypeE channel)
        {
            Instance.Load(sound, channel);
        }

        private Sound Load(string[] sound, ChannelTypeE channel)
        {
            string name = NameOf(sound);
            if (name == string.Empty)
            {
                return null;
            }
            Init();
            Sound s;
            if (_sounds.TryGetValue(name, out s) && s.Source != null)
            {
                return s;
            }
            var go = new GameObject(name);
            go.transform.parent = _channels[channel].transform;
            s = new Sound { Source = go.AddComponent<AudioSource>(), Channel = channel };
            s.Source.playOnAwake = false;
            s.Source.clip = Resources.Load<AudioClip>(sound[0]);
            s.Source.volume = TargetVolume(s);
            _sounds[name] = s;
            return s;
        }

        public void PlayAudio(string[] sound, ChannelTypeE channel, bool loop = false, bool fadeIn = false)
        {
            var s = Load(sound, channel);
            if (s == null)
            {
                return;
            }
            s.Source.loop = loop;
            s.DestroyAfterFade = false;
            if (fadeIn)
            {
                s.Source.volume = 0f;
                s.FadeStep = TargetVolume(s) / FadeTime;
            }
            else
            {
                s.FadeStep = 0f;
                s.Source.volume = TargetVolume(s);
            }
            if (s.Paused)
            {
                s.Paused = false;
                s.Source.UnPause();
            }
            else
            {
                s.Source.Play();
            }
        }

        /// <summary>
        /// Plays the clip once at a position, at the given volume, on a source of its own that is
        /// removed when the clip ends; the sound's named source is not touched.
        /// </summary>
        public void PlayInstantAudio(string[] sound, Vector3 position, float volume)
        {
            if (NameOf(sound) == string.Empty)
            {
                return;
            }
            Init();
            var go = new GameObject("One shot audio");
            go.transform.parent = _channels[ChannelTypeE.Effects].transform;
            go.transform.position = position;
            var source = go.AddComponent<AudioSource>();
            source.clip = Resources.Load<AudioClip>(sound[0]);
            source.volume = volume;
            source.Play();
            Object.Destroy(go, source.clip.length);
        }

        public void PauseAudio(string[] sound)
        {
            var s = Find(sound);
            if (s != null && s.Source.isPlaying)
            {
                s.Source.Pause();
                s.Paused = true;
            }
        }

        public void StopAudio(string[] sound)
        {
            var s = Find(sound);
            if (s != null)
            {
                Stop(s);
            }
        }

        public void StopAllAudio()
        {
            foreach (var s in _sounds.Values)
            {
                if (s.Source != null)
                {
                    Stop(s);
                }
            }
        }

        private static void Stop(Sound s)
        {
            s.Source.Stop();
            s.Paused = false;
            s.FadeStep = 0f;
        }

        /// <summary>
        /// Fades the sound down to silence, then stops it; with destruct it is then removed too.
        /// </summary>
        public void FadeOutChannel(string[] sound, bool destruct = false)
        {
            var s = Find(sound);
            if (s == null)
            {
                return;
            }
            s.FadeStep = -TargetVolume(s) / FadeTime;
            s.DestroyAfterFade = destruct;
            if (s.FadeStep == 0f)
            {
                FinishFadeOut(NameOf(sound), s);
            }
        }

        /// <summary>
        /// Stops the sound and removes its source, at once or after a fade out.
        /// </summary>
        public void DestructAudio(string[] sound, bool fadeOut)
        {
            if (fadeOut)
            {
                FadeOutChannel(sound, true);
                return;
            }
            var s = Find(sound);
            if (s != null)
            {
                Remove(NameOf(sound), s);
            }
        }

        private void Remove(string name, Sound s)
        {
            Stop(s);
            Object.Destroy(s.Source.gameObject);
            _sounds.Remove(name);
        }

        /// <summary>
        /// Stops and removes every loaded sound, as a scene or level is left. Channel volumes stay.
        /// </summary>
        public void ResetController()
        {
            foreach (var pair in new List<KeyValuePair<string, Sound>>(_sounds))
            {
                if (pair.Value.Source != null)
                {
                    Remove(pair.Key, pair.Value);
                }
            }
            _sounds.Clear();
        }

        /// <summary>
        /// The volume of one sound, scaled by its channel's volume.
        /// </summary>
        public void SetAudioVolume(float volume, string name)
        {
            Sound s;
            if (_sounds.TryGetValue(name, out s) && s.Source != null)
            {
                s.Volume = volume;
                s.FadeStep = 0f;
                s.Source.volume = TargetVolume(s);
            }
        }

        public void SetAudioVolumeAll(ChannelTypeE channel, float volume)
        {
            _channelVolumes[channel] = volume;
            foreach (var s in _sounds.Values)
            {
                if (s.Channel == channel && s.Source != null)
                {
                    s.FadeStep = 0f;
                    s.Source.volume = TargetVolume(s);
                }
            }
        }

        /// <summary>
        /// Places the sound in the world: at position, heard fully within minDistance and not
        /// beyond maxDistance; with a parent it moves along with that object.
        /// </summary>
        public void SetSoundProps(string[] sound, Vector3 position, float maxDistance = 100f, float minDistance = 50f, GameObject parent = null)
        {
            var s = Find(sound);
            if (s == null)
            {
                return;
            }
            if (parent != null)
            {
                s.Source.transform.parent = parent.transform;
            }
            s.Source.transform.position = position;
            s.Source.maxDistance = maxDistance;
            s.Source.minDistance = minDistance;
        }

        /// <summary>
        /// The listener follows the given object (the player).
        /// </summary>
        public void SetFixedListenerParent(GameObject parent)
        {
            Init();
            _listener.transform.parent = parent.transform;
            _listener.transform.localPosition = Vector3.zero;
        }

        /// <summary>
        /// The music of a level, by its number. Nothing tells which track a level has: the level
        /// tracks (every music set but the menu's, in the order they are declared) go round the
        /// level numbers, a plain default.
        /// </summary>
        public string[] GetMusicAcordingLevel(int levelNum)
        {
            var music = new[]
            {
                M_AFTERPARTY, M_COME_ON_BABY, M_IN_THE_LIGHT, M_MAIN_THEME_BASS2, M_MY_FUTURE_BROKEN_HEART,
                M_NEON_COBRA, M_PAID_TO_PARTY, M_PSYCHO, M_PURE_DANCE, M_RETRO_VIDEOGAME,
                M_THE_GOON_SQUAD_LEVEL, M_THE_NEW_VIBE
            };
            return music[System.Math.Abs(levelNum) % music.Length];
        }

        /// <summary>
        /// The ambient of the level. Nothing tells which ambient a level has: open air, a plain
        /// default.
        /// </summary>
        public string[] GetAmbientAcordingLevel()
        {
            return A_OPEN_AIR;
        }

        private void UpdateFades(float deltaTime)
        {
            foreach (var pair in new List<KeyValuePair<string, Sound>>(_sounds))
            {
                var s = pair.Value;
                if (s.FadeStep == 0f || s.Source == null)
                {
                    continue;
                }
                float target = TargetVolume(s);
                float volume = s.Source.volume + s.FadeStep * deltaTime;
                if (s.FadeStep > 0f && volume >= target)
                {
                    s.Source.volume = target;
                    s.FadeStep = 0f;
                }
                else if (s.FadeStep < 0f && volume <= 0f)
                {
                    FinishFadeOut(pair.Key, s);
                }
                else
                {
                    s.Source.volume = volume;
                }
            }
        }

        private void FinishFadeOut(string name, Sound s)
        {
            if (s.DestroyAfterFade)
            {
                Remove(name, s);
                return;
            }
            Stop(s);
            s.Source.volume = TargetVolume(s);
        }

        private Sound Find(string[] sound)
        {
            Sound s;
            if (_sounds.TryGetValue(NameOf(sound), out s) && s.Source != null)
            {
                return s;
            }
            return null;
        }

        private float TargetVolume(Sound s)
        {
            return _channelVolumes[s.Channel] * s.Volume;
        }

        private static string NameOf(string[] sound)
        {
            return sound.Length > 1 ? sound[1] : sound[0];
        }
    }
}
