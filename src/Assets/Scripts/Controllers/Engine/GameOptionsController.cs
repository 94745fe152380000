using System.Globalization;
using Assets.Scripts.AppData;
using Assets.Scripts.Controllers.Audio;
using UnityEngine;

namespace Assets.Scripts.Controllers.Engine
{
    /// <summary>
    /// The player's options: language, volumes, full screen and the Twitch switches. They are kept
    /// as XML in gameOptions.xml under Application.persistentDataPath: LoadGameOptions reads the
    /// file (defaults when there is none), UpdateGameOptions writes it.
    /// </summary>
    public class GameOptionsController
    {
        /// <summary>The language codes that Language holds.</summary>
        public enum LanguageE
        {
            en,
            ru,
            de,
            ro,
            es,
            fr,
            ua,
            jp,
            ptbr,
            smch
        }

        /// <summary>
        /// The saved options. The defaults of a first start are plain ones: English, full volumes,
        /// full screen, Twitch off, three minutes a vote and between votes.
        /// </summary>
        public class GameOptionsData
        {
            public string Language = LanguageE.en.ToString();
            public float SoundVolume = 100f;
            public float MusicVolume = 100f;
            public bool Fullscreen = true;
            public bool TwitchEnable;
            public bool TwitchChatEnable;
            public bool TwitchExpandedMode;
            public bool TwitchOfflineEnable;
            public bool TwitchPositionTopEnable;
            /// <summary>Seconds a Twitch vote lasts.</summary>
            public int TwitchVoteDuration = 180;
            /// <summary>Seconds between Twitch votes.</summary>
            public int TwitchPauseDuration = 180;
            /// <summary>The streamer's Twitch channel, also the name the chat client logs in with.</summary>
            public string TwitchChannel = string.Empty;
            /// <summary>The chat login token of that channel ("oauth:..." or the bare token).</summary>
            public string TwitchOauth = string.Empty;
        }

        private static readonly GameOptionsController _instance = new GameOptionsController();

        private const string FileName = "/gameOptions.xml";

        private GameOptionsData _data = new GameOptionsData();

        public static GameOptionsController Instance
        {
            get { return _instance; }
        }

        /// <summary>A code of LanguageE, such as "en".</summary>
        public string Language
        {
            get { return _data.Language; }
            set { _data.Language = value; }
        }

        public void LoadGameOptions()
        {
            GameOptionsData loaded = GetSerializator().Load();
            _data = loaded ?? new GameOptionsData();
            ApplyAudioVolumes();
        }

        public void UpdateGameOptions()
        {
            GetSerializator().Save(_data);
        }

        /// <summary>
        /// Saves the options after a volume change and gives the volumes to the audio.
        /// </summary>
        public void UpdateAudioOptions()
        {
            UpdateGameOptions();
            ApplyAudioVolumes();
        }

        /// <summary>
        /// The music volume sets the music's channels (the levels' and the menus'), the sound
        /// volume the other channels, the effects'.
        /// </summary>
        private void ApplyAudioVolumes()
        {
            foreach (AudioController.ChannelTypeE channel in System.Enum.GetValues(typeof(AudioController.ChannelTypeE)))
            {
                bool music = channel == AudioController.ChannelTypeE.Music || channel == AudioController.ChannelTypeE.Menu;
                AudioController.Instance.SetAudioVolumeAll(channel, (music ? _data.MusicVolume : _data.SoundVolume) / 100f);
            }
        }

        /// <summary>Sound effects volume, 0 to 100.</summary>
        public float GetSoundVolume()
        {
            return _data.SoundVolume;
        }

        /// <summary>Takes the volume as the options menu shows it, such as "70".</summary>
        public void SetSoundVolume(string volume)
        {
            _data.SoundVolume = float.Parse(volume, CultureInfo.InvariantCulture);
        }

        /// <summary>Music volume, 0 to 100.</summary>
        public float GetMusicVolume()
        {
            return _data.MusicVolume;
        }

        public void SetMusicVolume(string volume)
        {
            _data.MusicVolume = float.Parse(volume, CultureInfo.InvariantCulture);
        }

        /// <summary>Puts the screen in the full-screen state that the options ask for.</summary>
        public void CheckFullscreen()
        {
            Screen.fullScreen = _data.Fullscreen;
        }

        public bool IsTwitchEnable()
        {
            return _data.TwitchEnable;
        }

        public bool IsTwitchChatEnable()
        {
            return _data.TwitchChatEnable;
        }

        public bool IsTwitchExpandedMode()
        {
            return _data.TwitchExpandedMode;
        }

        public bool IsTwitchOfflineEnable()
        {
            return _data.TwitchOfflineEnable;
        }

        public bool IsTwitchPositionTopEnable()
        {
            return _data.TwitchPositionTopEnable;
        }

        /// <summary>Seconds a Twitch vote lasts.</summary>
        public int GetTwitchVoteDurationInt()
        {
            return _data.TwitchVoteDuration;
        }

        /// <summary>Seconds between Twitch votes.</summary>
        public int GetTwitchPauseDurationInt()
        {
            return _data.TwitchPauseDuration;
        }

        /// <summary>
        /// Sets the Twitch switches and the vote and pause seconds (the options' TWITCH CONFIG);
        /// UpdateGameOptions saves them.
        /// </summary>
        public void SetTwitchOptions(bool enable, bool chat, bool expanded, bool positionTop, bool offline, int voteDuration, int pauseDuration)
        {
            _data.TwitchEnable = enable;
            _data.TwitchChatEnable = chat;
            _data.TwitchExpandedMode = expanded;
            _data.TwitchPositionTopEnable = positionTop;
            _data.TwitchOfflineEnable = offline;
            _data.TwitchVoteDuration = voteDuration;
            _data.TwitchPauseDuration = pauseDuration;
        }

        public string GetTwitchChannel()
        {
            return _data.TwitchChannel;
        }

        public string GetTwitchOauth()
        {
            return _data.TwitchOauth;
        }

        private static Serializator<GameOptionsData> GetSerializator()
        {
            return new Serializator<GameOptionsData>(Application.persistentDataPath + FileName);
        }
    }
}
