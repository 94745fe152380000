/*
 * Maps cutscene audio cues and channels onto the shared AudioController. GetAudioSet turns a
 * CutsceneAudio value into a two-string array, either built inline from a resource path under
 * Audio/ and a short name, or read from a member of AudioController.Instance. AudioAct picks a
 * channel, carries out a play, pause, stop or fade-out with that array, and raises IsPlayed when
 * it returns. Destruct stops all audio and resets the controller. Every member is static, so the
 * class is used without an instance even though it derives from MonoBehaviour.
 */
using Assets.Scripts.Controllers.Audio;
using UnityEngine;

namespace Assets.Scripts.Cutscene.Controllers
{
    public class CutsceneAudioController : MonoBehaviour
    {
        /// <summary>
        /// Cleared at the start of AudioAct and set at its end within the same call. It therefore
        /// means the request was handed to AudioController, not that the sound has finished
        /// playing.
        /// </summary>
        public static bool IsPlayed = false;

        /// <summary>
        /// The values are explicit and not contiguous, and declaration order is irrelevant
        /// (GenerdynInstLoops02 = 17 is declared before HeavyBreath = 15). GetAudioSet has a case
        /// for each named member, so any new member needs a matching case there or it gets the
        /// empty default.
        /// </summary>
        public enum CutsceneAudio
            {
                BrokenGlass = 1,
                DoorClosed = 2,
                DoorOpen = 3,
                Screem = 4,
                Heart = 5,
                BreakCar=6,
                Bikers = 7,
                PoliceArrive = 8,
                KnifeKill = 9,
                KnifeRope = 10,
                Ambulance = 11,
                ClockSignal = 12,
                LoudDoor = 13,
                GenerdynInstLoops05 = 14,
                GenerdynInstLoops02 = 17,
                GenerdynInstLoops09 = 18,
                HeavyBreath = 15,
                DarkSound = 16,
                Thunder = 19,
                MainThemeBass2 = 20,
                MainTheme1 = 21,
                MainTheme2 = 22,
                Murder = 23,
                MainTheme3 = 24,
                MainTheme4 = 25,
                MainTheme5 = 26,
                MainTheme6 = 27,
                MainTheme7 = 28,
                MainTheme8 = 29,
                MainTheme9 = 30,
                MainTheme10 = 31,
                MainTheme11 = 32,
                Rain=70,
                Sea = 71,
                Wood = 72,
                Wolf = 73,
                Voice01P1 = 111,
				Voice01P2 = 112,
                Voice02 = 121,
                Voice03 = 131,
                Voice04 = 141,
                Voice05 = 151,
                Voice06 = 161,
                Voice07 = 171,
                Voice08 = 181,
                Voice09 = 191,
                Voice10 = 201,
                Voice11 = 211,
                Voice12 = 221,
                Voice13 = 231,
                Voice14 = 241
            }

        /// <summary>
        /// Only Play uses the channel, loop and fadeIn arguments. Pause, Stop and FadeOut identify
        /// the sound by its audio set alone.
        /// </summary>
        public enum CutsceneAudioAct
            {
                Play,
                Pause,
                Stop,
                FadeOut
            }

        /// <summary>
        /// Sfx and Sound both map to the CutsceneSfx channel in AudioAct, so they behave the same
        /// there.
        /// </summary>
        public enum CutsceneChannel
            {
                Voiceover,
                Sfx,
                Sound,
                Ambient
            }

        /// <summary>
        /// For the inline cases, element [0] is a resource path such as "Audio/Sound/thunder" and
        /// element [1] the short name "thunder". AudioAct's Pause uses element [1] on its own.
        /// </summary>
        private static string[] GetAudioSet(CutsceneAudio audio)
            {
                // A value with no case, such as an integer cast to CutsceneAudio that matches no
                // member, falls through and returns two empty strings.
                var set = new[] {string.Empty, string.Empty};
                switch (audio)
                    {
                        case CutsceneAudio.MainThemeBass2:
                            // MainThemeBass2 resolves to an inline path, whereas the
                            // M_MAIN_THEME_BASS2 member is what MainTheme1 returns.
                            set = new[] {"Audio/Music/DontStopParty_Cutscene", "DontStopParty_Cutscene"};
                            break;
                        case CutsceneAudio.MainTheme1:
                            // These cases return whatever array the named AudioController.Instance
                            // member yields, so the actual path and name come from
                            // AudioController, not from this file.
                            set = AudioController.Instance.M_MAIN_THEME_BASS2;
                            break;
                        case CutsceneAudio.MainTheme2:
                            set = AudioController.Instance.M_THE_GOON_SQUAD_LEVEL;
                            break;
                        case CutsceneAudio.MainTheme3:
                            set = AudioController.Instance.M_RETRO_VIDEOGAME;
                            break;
                        case CutsceneAudio.MainTheme4:
                            set = AudioController.Instance.M_NEON_COBRA;
                            break;
                        case CutsceneAudio.MainTheme5:
                            set = AudioController.Instance.M_COME_ON_BABY;
                            break;
                        case CutsceneAudio.MainTheme6:
                            set = AudioController.Instance.M_MY_FUTURE_BROKEN_HEART;
                            break;
                        case CutsceneAudio.MainTheme7:
                            set = AudioController.Instance.M_PAID_TO_PARTY;
                            break;
                        case CutsceneAudio.MainTheme8:
                            set = AudioController.Instance.M_PURE_DANCE;
                            break;
                        case CutsceneAudio.MainTheme9:
                            set = AudioController.Instance.M_IN_THE_LIGHT;
                            break;
                        case CutsceneAudio.MainTheme10:
                            set = AudioController.Instance.M_THE_NEW_VIBE;
                            break;
                        case CutsceneAudio.MainTheme11:
                            set = AudioController.Instance.M_AFTERPARTY;
                            break;
                        case CutsceneAudio.Murder:
                            // Inline pairs like this one are built as a new array on every call.
                            set = new[] {"Audio/Music/Murder_volume_increase_echo", "Murder"};
                            break;
                        case CutsceneAudio.Rain:
                            set = AudioController.Instance.A_RAIN;
                            break;
                        case CutsceneAudio.Sea:
                            set = AudioController.Instance.A_SEA;
                            break;
                        case CutsceneAudio.Wood:
                            set = AudioController.Instance.A_OPEN_AIR;
                            break;
                        case CutsceneAudio.Wolf:
					        set = new[] { "Audio/Ambients/amb_wolf", "amb_wolf" };
                            break;
                        case CutsceneAudio.BrokenGlass:
                            set = AudioController.Instance.S_BROKEN_GLASS;
                            break;
                        case CutsceneAudio.DoorClosed:
                            set = AudioController.Instance.S_DOOR_CLOSED;
                            break;
                        case CutsceneAudio.DoorOpen:
                            set = AudioController.Instance.S_DOOR_OPEN;
                            break;
                        case CutsceneAudio.Screem:
                            set = AudioController.Instance.S_WOMAN_SCREAM;
                            break;
                        case CutsceneAudio.Heart:
                            set = AudioController.Instance.S_HEART;
                            break;
                        case CutsceneAudio.BreakCar:
                            set = AudioController.Instance.S_BRAKE_CAR;
                            break;
                        case CutsceneAudio.Bikers:
                            set = AudioController.Instance.S_BIKER_1;
                            break;
                        case CutsceneAudio.PoliceArrive:
                            set = AudioController.Instance.S_POLICE_ARRIVE;
                            break;
                        case CutsceneAudio.KnifeKill:
                            set = AudioController.Instance.S_KNIFE_KILL;
                            break;
                        case CutsceneAudio.KnifeRope:
                            set = AudioController.Instance.S_KNIFE_ROPE;
                            break;
                        case CutsceneAudio.Ambulance:
                            set = AudioController.Instance.S_AMBULANCE;
                            break;
                        case CutsceneAudio.ClockSignal:
                            set = AudioController.Instance.S_CLOCK_SIGNAL;
                            break;
                        case CutsceneAudio.LoudDoor:
                            set = AudioController.Instance.S_LOUD_DOOR;
                            break;
                        case CutsceneAudio.GenerdynInstLoops05:
                            set = new[] {"Audio/Sound/GenerdynINSTLoops05", "GenerdynINSTLoops05"};
                            break;
                        case CutsceneAudio.GenerdynInstLoops02:
                            set = new[] {"Audio/Sound/GenerdynINSTLoops02", "GenerdynINSTLoops02"};
                            break;
                        case CutsceneAudio.GenerdynInstLoops09:
                            set = new[] { "Audio/Sound/GenerdynINSTLoops09", "GenerdynINSTLoops09" };
                            break;
                        case CutsceneAudio.HeavyBreath:
                            set = new[] {"Audio/Sound/heavy-breathing", "heavy-breathing"};
                            break;
                        case CutsceneAudio.DarkSound:
                            set = new[] {"Audio/Sound/dark-texture", "dark-texture"};
                            break;
                        case CutsceneAudio.Thunder:
                            set = new[] {"Audio/Sound/thunder", "thunder"};
                            break;
                        // Voiceover entries follow one pattern: the path Audio/Voiceover/X with
                        // short name X. Voice01P1 and Voice01P2 map to Voice01_1 and Voice01_2.
                        case CutsceneAudio.Voice01P1:
                            set = new[] {"Audio/Voiceover/Voice01_1", "Voice01_1"};
                            break;
						case CutsceneAudio.Voice01P2:
                            set = new[] {"Audio/Voiceover/Voice01_2", "Voice01_2"};
                            break;
                        case CutsceneAudio.Voice02:
                            set = new[] {"Audio/Voiceover/Voice02", "Voice02"};
                            break;
                        case CutsceneAudio.Voice03:
                            set = new[] {"Audio/Voiceover/Voice03", "Voice03"};
                            break;
                        case CutsceneAudio.Voice04:
                            set = new[] {"Audio/Voiceover/Voice04", "Voice04"};
                            break;
                        case CutsceneAudio.Voice05:
                            set = new[] {"Audio/Voiceover/Voice05", "Voice05"};
                            break;
                        case CutsceneAudio.Voice06:
                            set = new[] {"Audio/Voiceover/Voice06", "Voice06"};
                            break;
                        case CutsceneAudio.Voice07:
                            set = new[] {"Audio/Voiceover/Voice07", "Voice07"};
                            break;
                        case CutsceneAudio.Voice08:
                            set = new[] {"Audio/Voiceover/Voice08", "Voice08"};
                            break;
                        case CutsceneAudio.Voice09:
                            set = new[] {"Audio/Voiceover/Voice09", "Voice09"};
                            break;
                        case CutsceneAudio.Voice10:
                            set = new[] {"Audio/Voiceover/Voice10", "Voice10"};
                            break;
                        case CutsceneAudio.Voice11:
                            set = new[] {"Audio/Voiceover/Voice11", "Voice11"};
                            break;
                        case CutsceneAudio.Voice12:
                            set = new[] {"Audio/Voiceover/Voice12", "Voice12"};
                            break;
                        case CutsceneAudio.Voice13:
                            set = new[] {"Audio/Voiceover/Voice13", "Voice13"};
                            break;
                        case CutsceneAudio.Voice14:
                            set = new[] {"Audio/Voiceover/Voice14", "Voice14"};
                            break;
                    }
                return set;
            }

        /// <summary>
        /// Resolves the channel first, then dispatches on act, calling GetAudioSet inside each
        /// branch, so Pause resolves the set twice. For example, AudioAct(Thunder, Play, Sound,
        /// false) plays {"Audio/Sound/thunder", "thunder"} on CutsceneSfx with no loop and no
        /// fade-in.
        /// </summary>
        public static void AudioAct(CutsceneAudio audio, CutsceneAudioAct act, CutsceneChannel channel, bool loop, bool fadeIn = false)
            {
                IsPlayed = false;

                // Cutscene is the starting value, so a channel value outside the four cases also
                // ends up on the Cutscene channel.
                var ch = AudioController.ChannelTypeE.Cutscene;
                switch (channel)
                    {
                        case CutsceneChannel.Voiceover:
                            ch = AudioController.ChannelTypeE.Cutscene;
                            break;
                        case CutsceneChannel.Sfx:
                            ch = AudioController.ChannelTypeE.CutsceneSfx;
                            break;
                        case CutsceneChannel.Sound:
                            ch = AudioController.ChannelTypeE.CutsceneSfx;
                            break;
                        case CutsceneChannel.Ambient:
                            ch = AudioController.ChannelTypeE.CutsceneAmbient;
                            break;
                    }
                switch (act)
                    {
                        case CutsceneAudioAct.Play:
                            // The caller's loop and fadeIn flags are forwarded unchanged, and
                            // fadeIn defaults to false.
                            AudioController.Instance.PlayAudio(GetAudioSet(audio), ch, loop, fadeIn);
                            break;
                        case CutsceneAudioAct.Pause:
                            // The volume for the set's short name, element [1], is set to 1 before
                            // the pause is requested.
                            AudioController.Instance.SetAudioVolume(1f, GetAudioSet(audio)[1]);
                            AudioController.Instance.PauseAudio(GetAudioSet(audio));
                            break;
                        case CutsceneAudioAct.Stop:
                            AudioController.Instance.StopAudio(GetAudioSet(audio));
                            break;
                        case CutsceneAudioAct.FadeOut:
                            // Receives the set and false. No channel is passed, so AudioAct's
                            // channel argument has no effect on a fade-out.
                            AudioController.Instance.FadeOutChannel(GetAudioSet(audio), false);
                            break;
                    }

                // Set unconditionally at the end, so if an AudioController call throws, this line
                // is skipped and IsPlayed stays false.
                IsPlayed = true;
            }

        /// <summary>
        /// Leaves IsPlayed untouched, so it keeps its last value until the next AudioAct call.
        /// </summary>
        public static void Destruct()
            {
                AudioController.Instance.StopAllAudio();
                AudioController.Instance.ResetController();
            }
    }
}
