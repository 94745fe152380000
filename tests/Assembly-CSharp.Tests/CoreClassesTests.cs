/*
 * Tests four pieces of the game's core against the engine test base: saving and reloading game
 * options, looking up translations, a queued task executor, and a tick-counted timer. The options
 * test goes through the shared GameOptionsController.Instance and a gameOptions.xml file under
 * Application.persistentDataPath. The localisation test changes static Localisator state, so it
 * restores English afterwards. The task and timer tests advance time only by explicit calls:
 * PlayerLoop.Run for the queue and ProcessTimer for the timers.
 */
using System.Collections.Generic;
using System.IO;
using Assets.Scripts.Controllers.Engine;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Core.TaskManager;
using Assets.Scripts.Npc;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class CoreClassesTests : EngineTest
    {
        [Fact]
        public void OptionsAreSavedAndReadBack()
        {
            GameOptionsController options = GameOptionsController.Instance;
            // The first load is expected to leave the language at English before anything is
            // saved.
            options.LoadGameOptions();
            Assert.Equal(GameOptionsController.LanguageE.en.ToString(), options.Language);

            options.Language = GameOptionsController.LanguageE.ru.ToString();
            options.SetSoundVolume("70");
            options.SetMusicVolume("40");
            // The test relies on UpdateAudioOptions writing the file, since the file check comes
            // right after it.
            options.UpdateAudioOptions();
            Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "gameOptions.xml")));

            options.Language = GameOptionsController.LanguageE.de.ToString();
            options.SetSoundVolume("10");
            // Language and sound volume were changed to de and 10 without saving, so the reload
            // must bring back the saved ru, 70 and 40.
            options.LoadGameOptions();

            Assert.Equal("ru", options.Language);
            Assert.Equal(70, (int)options.GetSoundVolume());
            Assert.Equal(40, (int)options.GetMusicVolume());
            // Nothing in the test turns Twitch on, so the saved options must keep it off.
            Assert.False(options.IsTwitchEnable());
        }

        [Fact]
        public void ChosenLanguageTranslatesKnownKeysAndKeepsUnknownOnes()
        {
            Localisator.Init();
            try
            {
                Localisator.Localisation = Localisator.LocalisationE.Russian;
                Assert.Equal("Играть", Lang.Transl("play"));
                // A key with no translation comes back as the same text, both through Lang.Transl
                // and through the string extension.
                Assert.Equal("no such key", "no such key".Transl());

                Localisator.Localisation = Localisator.LocalisationE.English;
                Assert.Equal("Russian", Lang.Transl("ru"));
                Assert.Equal("play", "play".Transl());
            }
            finally
            {
                // Localisation is static, so English is put back even if an assertion fails,
                // keeping other tests unaffected.
                Localisator.Localisation = Localisator.LocalisationE.English;
            }
        }

        [Fact]
        public void TaskQueueRunsInOrderAndWaitsOnFunction()
        {
            var log = new List<string>();
            bool loaded = false;
            var taskManager = new TaskExecutor();

            taskManager.AddInstantTask(new TaskAction(() => log.Add("show")));
            taskManager.Pause(3);
            taskManager.AddTask(new TaskFunction(() => loaded));
            taskManager.AddInstantTask(new TaskAction(text => log.Add(text), "loaded"));
            taskManager.AddInstantTask(() => log.Add("hide"));

            // The function task blocks the queue while loaded is false, so ten frames get past the
            // three-frame pause but no further than "show".
            PlayerLoop.Run(10);
            Assert.Equal(new[] { "show" }, log);

            loaded = true;
            // Once the function returns true, two frames are enough for "loaded", and "hide" only
            // comes one frame later.
            PlayerLoop.Run(2);
            Assert.Equal(new[] { "show", "loaded" }, log);
            PlayerLoop.Run(1);
            Assert.Equal(new[] { "show", "loaded", "hide" }, log);

            taskManager.AddInstantTask(new TaskAction(() => log.Add("dropped")));
            // Clean drops the task queued just before it, so three more frames leave the log at
            // its three entries.
            taskManager.Clean();
            PlayerLoop.Run(3);
            Assert.Equal(3, log.Count);
        }

        [Fact]
        public void TimerFiresAfterItsTicks()
        {
            int once = 0;
            int repeated = 0;
            var timer = new TimerCustom();
            // The true flag makes the timer fire once, and the false flag makes it repeat. Traced
            // over 7 ticks with a period of 3, the one-shot fires at tick 3 only, and the
            // repeating one fires at ticks 3 and 6, which gives the expected counts of 1 and 2.
            timer.InitTimer(3, () => once++, true);
            var repeating = new TimerCustom();
            repeating.InitTimer(3, () => repeated++, false);

            for (int tick = 1; tick <= 7; tick++)
            {
                timer.ProcessTimer();
                repeating.ProcessTimer();
                if (tick == 2)
                    Assert.Equal(0, once);
                if (tick == 3)
                    Assert.Equal(1, once);
            }

            Assert.Equal(1, once);
            Assert.Equal(2, repeated);
        }
    }
}
