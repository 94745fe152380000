/*
 * Drives the main menu and pause screens through the player loop with simulated keys and clicks.
 * After each step it checks which screen or menu holds the keys, and what reached the options and
 * the audio. Each test starts on an empty scene with its own save folder, and ends by asserting
 * that no frame threw. The frame counts given to Run and RunUntil are bounds for transitions,
 * fades and key repeat delays to finish.
 */
using App.View;
using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Controllers.Engine;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Cutscene;
using Assets.Scripts.View.Menu;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class GuiTests : EngineTest
    {
        [Fact]
        public void AKeyCutsTheSplashShortForTheTitleScreen()
        {
            LoadMainMenu(AppLoaderMainMenu.AppLoaderAction.ShowSplash);
            // The splash must become the current screen within 20 frames, then still be showing 40
            // frames later with no key pressed.
            Assert.True(PlayerLoop.RunUntil(() => Gui.CurrentScreen == Gui.SplashScrn, 20));
            PlayerLoop.Run(40);
            Assert.True(Gui.SplashScrn.IsShow());

            // A single press with no frames run by hand; the title must come within 20 frames,
            // whereas StartTests gives the unattended splash up to 400.
            Input.PressKey(KeyCode.Space);
            Assert.True(PlayerLoop.RunUntil(() => Gui.CurrentScreen == Gui.TitleScrn, 20));
            Assert.True(Gui.TitleScrn.IsShow());
            Assert.False(Gui.SplashScrn.IsShow());
            Assert.Empty(PlayerLoop.Exceptions);
        }

        [Fact]
        public void AfterACutsceneFromTheOptionsItsMenuAloneTakesTheKeys()
        {
            LoadMainMenu(AppLoaderMainMenu.AppLoaderAction.OpenTitleMenu);
            PlayerLoop.Run(5);
            // OPTIONS, third on the title menu; CUTSCENES, sixth on the options; the first cutscene.
            Press(KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.Return);
            Press(KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.Return);
            // Only the cutscene list may hold the menu keys before Return plays its first entry.
            Assert.IsType<CutsceneMenu>(MenuInputManager.Instance.menu);
            Press(KeyCode.Return);
            // Return only asks for the cutscene scene; it is loaded here as the Player loads a
            // requested scene.
            LoadRequestedScene("cutscene");
            PlayerLoop.Run(60);
            // The cutscene's root, not the voice channel, is the object that the cutscene finds by name.
            Assert.True(AudioController.GetAudioContainer().transform.Find("CutsceneChannel").gameObject.activeInHierarchy);
            // Escape leaves the cutscene, which asks for the main menu scene again.
            Input.PressKey(KeyCode.Escape);
            LoadRequestedScene("MainMenu");

            // Waits for the title to show with the fade shadow down before checking which menu
            // holds the keys.
            Assert.True(PlayerLoop.RunUntil(() => Gui.TitleScrn.IsShow() && !Gui.Shadow.IsShow(), 100));
            // Assert.Same checks the very instance: the title's cutscene list, not its main menu,
            // owns the keys.
            Assert.Same(Gui.TitleScrn.cutsceneMenu, MenuInputManager.Instance.menu);
            Assert.True(Gui.TitleScrn.cutsceneMenu.IsShow());
            Assert.False(Gui.TitleScrn.mainMenu.IsShow());
            // Its keys play the second cutscene.
            Press(KeyCode.DownArrow, KeyCode.Return);
            RunUntilSceneRequested("cutscene");
            // The scene name alone does not tell which cutscene was asked for;
            // EnterPointCutscene.Cutscene does, and Dispose puts it back to Intro for the tests
            // after.
            Assert.Equal(CutsceneController.CutscenesEn.FirstMurder, EnterPointCutscene.Cutscene);
            Assert.Empty(PlayerLoop.Exceptions);
        }

        [Fact]
        public void VolumePickersStepTheirValuesIntoTheOptionsAndTheAudio()
        {
            // Level 1 running as the game starts it, so that Escape opens the pause menu.
            RunningLevel.Start();
            GameOptionsController options = GameOptionsController.Instance;
            // Volumes are set as strings on a 0 to 100 scale.
            options.SetMusicVolume("50");
            options.SetSoundVolume("100");
            // The pause (Escape), then OPTIONS, third on its menu.
            Press(KeyCode.Escape, KeyCode.S, KeyCode.S, KeyCode.Return);
            // OPTIONS opens with the music picker holding the keys.
            Assert.IsType<MusicSubmenu>(MenuInputManager.Instance.subMenu);
            Press(KeyCode.D, KeyCode.RightArrow, KeyCode.A);
            Assert.Equal(60, (int)options.GetMusicVolume());
            // The level's music.
            AudioSource music = AudioController.GetAudioContainer().transform.Find("MusicChannel/ComeOnBaby").GetComponent<AudioSource>();
            // A source's volume is the option's value over 100, so 60 gives 0.6, compared to three
            // decimal places.
            Assert.Equal(0.6f, music.volume, 3);

            // S moves down from the music picker to the sound picker.
            Press(KeyCode.S);
            Assert.IsType<SoundSubmenu>(MenuInputManager.Instance.subMenu);
            Press(KeyCode.D, KeyCode.A, KeyCode.A);
            Assert.Equal(90, (int)options.GetSoundVolume());
            // The menus' click is an effect.
            Assert.Equal(0.9f, AudioController.GetAudioContainer().transform.Find("EffectsChannel/gui_click").GetComponent<AudioSource>().volume, 3);
            // Changing the sound volume leaves the music channel where it was.
            Assert.Equal(0.6f, music.volume, 3);

            // Escape closes the options and hands the keys back to the pause menu.
            Press(KeyCode.Escape);
            Assert.Same(Gui.GamePauseScrn.gamePauseMenu, MenuInputManager.Instance.menu);
            Assert.False(Gui.GamePauseScrn.optionsMenu.IsShow());

            // A second start: a new process's audio is at full volume until the saved options are loaded.
            options.SetMusicVolume("100");
            // The menu channel is forced to full volume as well, so the 0.6 checked below can only
            // come from the options that the main menu scene reads back.
            AudioController.Instance.SetAudioVolumeAll(AudioController.ChannelTypeE.Menu, 1f);
            LoadMainMenu(AppLoaderMainMenu.AppLoaderAction.OpenTitleMenu);
            // Loading the main menu scene brings back the 60 set through the picker, not the 100
            // set in memory just above.
            Assert.Equal(60, (int)options.GetMusicVolume());
            Assert.Equal(0.6f, AudioController.GetAudioContainer().transform.Find("MenuChannel/MainMenu").GetComponent<AudioSource>().volume, 3);
            Assert.Empty(PlayerLoop.Exceptions);
        }

        [Fact]
        public void ClickingAControlsMainSlotThenAKeyRebindsThatControl()
        {
            LoadMainMenu(AppLoaderMainMenu.AppLoaderAction.OpenTitleMenu);
            // OPTIONS, then CONTROLS.
            Press(KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.Return, KeyCode.DownArrow, KeyCode.Return);
            Assert.True(Gui.TitleScrn.gameControlsOptions.IsShow());

            // The fifth row is the attack, bound to E.
            Click("GameControlsOptions/Menu/Buttons/Button4/Main");
            // The submission prompt shows while the slot waits for a key.
            Assert.True(GameObject.Find("GameControlsOptions/Menu/ButtonSubmition") != null);
            // The next key pressed is taken as the new binding.
            Press(KeyCode.K);
            // The mapper is looked up by its tag, not reached through the menu.
            var mapper = GameObject.FindGameObjectWithTag("KeyboardMapper").GetComponent<KeyboardInputMapper>();
            Assert.Equal(KeyCode.K, mapper.GetKeyByAction(GameEventE.Attack, KeyboardInputMapperData.KeyboardInputKeyE.Main));
            // The slot's label is redrawn with the new key's name.
            Assert.Equal("K", GameObject.Find("GameControlsOptions/Menu/Buttons/Button4/Main/Label").GetComponent<tk2dTextMesh>().text);
            // Taking the key closes the prompt; GameObject.Find returns null for an inactive or
            // destroyed object.
            Assert.Null(GameObject.Find("GameControlsOptions/Menu/ButtonSubmition"));
            Assert.Empty(PlayerLoop.Exceptions);
        }
    }
}
