/*
 * Tests the keyboard mapper and the cutscene audio controller directly, without loading a scene.
 * Each test builds what it needs, steps the player loop by hand and reads the state back. The
 * mapper test also checks that a rebind outlives the mapper that made it, since a new mapper picks
 * it up.
 */
using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Controllers.Engine;
using Assets.Scripts.Cutscene.Controllers;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class KeyboardInputMapperTests : EngineTest
    {
        /// <summary>
        /// Each call makes a new object holding a new mapper, which starts from whatever bindings
        /// it can load.
        /// </summary>
        private static KeyboardInputMapper NewMapper()
        {
            return new GameObject("KeyboardMapper").AddComponent<KeyboardInputMapper>();
        }

        [Fact]
        public void KeysFireTheirEventsAndARebindIsSavedAndLoaded()
        {
            var mapper = NewMapper();
            Input.PressKey(KeyCode.W);
            Input.PressKey(KeyCode.E);
            // One frame lets the mapper read both pressed keys: W gives +1 on the vertical axis
            // and E fires the attack, while the unpressed dance stays false.
            PlayerLoop.Step();
            Assert.Equal(1f, mapper.GetAxis("Vertical"));
            Assert.True(mapper.GetAction(GameEventE.Attack));
            Assert.False(mapper.GetAction(GameEventE.Dance));

            // W is already bound, since it moved the vertical axis, so the rebind is refused with
            // false; K is accepted.
            Assert.False(mapper.CheckKeyAvailableAndUpdate(GameEventE.Attack, KeyboardInputMapperData.KeyboardInputKeyE.Main, KeyCode.W));
            Assert.True(mapper.CheckKeyAvailableAndUpdate(GameEventE.Attack, KeyboardInputMapperData.KeyboardInputKeyE.Main, KeyCode.K));
            PlayerLoop.Run(3);
            // DestroyImmediate removes the mapper at once rather than at the end of the frame.
            Object.DestroyImmediate(mapper.gameObject);

            var loaded = NewMapper();
            // The new mapper can only have K as the attack's main key from the saved rebind.
            Assert.Equal(KeyCode.K, loaded.GetKeyByAction(GameEventE.Attack, KeyboardInputMapperData.KeyboardInputKeyE.Main));
            Input.PressKey(KeyCode.K);
            PlayerLoop.Step();
            Assert.True(loaded.GetAction(GameEventE.Attack));
        }
    }

    public class CutsceneAudioTests : EngineTest
    {
        [Fact]
        public void CutsceneSoundPlaysOnItsChannelAndFadesOut()
        {
            // Nothing has set up the audio controller here, so the test calls Init itself.
            AudioController.Instance.Init();
            CutsceneAudioController.AudioAct(CutsceneAudioController.CutsceneAudio.MainTheme1,
                CutsceneAudioController.CutsceneAudioAct.Play, CutsceneAudioController.CutsceneChannel.Ambient, true);

            // MainTheme1 plays the clip named at index 1 of M_MAIN_THEME_BASS2, found under the
            // ambient cutscene channel's object.
            string name = AudioController.Instance.M_MAIN_THEME_BASS2[1];
            var source = AudioController.GetAudioContainer().transform.Find("CutsceneAmbientChannel/" + name).GetComponent<AudioSource>();
            Assert.True(source.isPlaying);
            Assert.True(source.loop);
            Assert.True(CutsceneAudioController.IsPlayed);

            // Setting the channel's volume sets its source's volume; 0.4 is the level the fade
            // starts from.
            AudioController.Instance.SetAudioVolumeAll(AudioController.ChannelTypeE.CutsceneAmbient, 0.4f);
            Assert.Equal(0.4f, source.volume, 3);

            CutsceneAudioController.AudioAct(CutsceneAudioController.CutsceneAudio.MainTheme1,
                CutsceneAudioController.CutsceneAudioAct.FadeOut, CutsceneAudioController.CutsceneChannel.Ambient, false);
            // After one frame the fade has begun: the source still plays but is quieter than 0.4,
            // and it must stop within 200 frames.
            PlayerLoop.Step();
            Assert.True(source.isPlaying);
            Assert.True(source.volume < 0.4f);
            Assert.True(PlayerLoop.RunUntil(() => !source.isPlaying, 200));

            // Destruct removes the sources; after a frame, Unity's overloaded == reports the
            // destroyed source as null.
            CutsceneAudioController.Destruct();
            PlayerLoop.Step();
            Assert.True(source == null);
        }
    }
}
