/*
 * Tests cutscene pieces by driving them frame by frame with PlayerLoop: a screenplay of a pause
 * followed by a control switch, a typed message, a fade through a list of backgrounds, and the
 * level's red flash. Each test loads a scene, either the cutscene scene or level 1 through
 * RunningLevel.Start, then starts the piece and runs a set number of frames. It checks the state
 * between runs and ends by asserting that PlayerLoop.Exceptions stayed empty.
 */
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Cutscene;
using Assets.Scripts.Cutscene.Controllers;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class ScreenplayTests : EngineTest
    {
        [Fact]
        public void ScreenplayWaitsOutItsPauseThenTakesControlFromThePlayer()
        {
            // Turned on first, so that a later false can only come from the screenplay's
            // SwitchPlayerControll task.
            GameController.Instance.PlayerCanControll = true;
            // The cutscene scene: its CutsceneController ticks the screenplay's timers.
            Assert.True(Program.Load("cutscene"));
            // The screenplay is built in memory; its tasks run in the order added, so control is
            // switched only once the pause is over.
            var screenplay = ScriptableObject.CreateInstance<ExternalBehavior>();
            screenplay.Tasks.Add(new PauseCS { Time = 5 });
            screenplay.Tasks.Add(new SwitchPlayerControll { CanControll = false });
            var cutscene = GameObject.Find("AssetRootCutscene/Cutscene").GetComponent<CutsceneComponent>();
            cutscene.Screenplay = screenplay;

            cutscene.StartBeh();
            // Four frames fall short of the pause's Time of 5: the switch has not run and the
            // player keeps control.
            PlayerLoop.Run(4);
            Assert.False(CutsceneController.IsPaused);
            Assert.True(GameController.Instance.PlayerCanControll);

            // Two more frames, six in all, take the screenplay past the pause and through the
            // switch.
            PlayerLoop.Run(2);
            Assert.True(CutsceneController.IsPaused);
            Assert.False(GameController.Instance.PlayerCanControll);
            Assert.Empty(PlayerLoop.Exceptions);
        }

        [Fact]
        public void CutsceneMessageIsTypedOneCharacterPerStepOfItsPace()
        {
            // The cutscene scene binds the text controller to its cinematic camera's text.
            Assert.True(Program.Load("cutscene"));
            GameObject camera = GameObject.Find("CameraCinematic");

            // As MessageCS shows its message: 16 characters, typed in full, 5 frames each.
            CutsceneTextController.ShowMessage("A PARTY TONIGHT!", 5, 70, 16);
            // At 5 frames per character, 12 frames type two full characters, "A" and the space
            // after it.
            PlayerLoop.Run(12);

            Assert.Equal("A ", camera.transform.Find("Cinematic/Text").GetComponent<tk2dTextMesh>().text);
            // Then the rest, and the pause after it, which ends the message.
            Assert.True(PlayerLoop.RunUntil(() => CutsceneTextController.IsShown, 200));
            Assert.Empty(PlayerLoop.Exceptions);
        }

        [Fact]
        public void ABackgroundListLongerThanSevenFadesThroughToItsEnd()
        {
            Assert.True(Program.Load("cutscene"));

            // Eight names, one more than seven, so the fade has to go past the seventh to reach
            // its end.
            CutsceneBgController.ChangeBackground("a, b, c, d, e, f, g, h", CutsceneBgController.BgChangeEffects.FadeList, 2, 0, 1);

            Assert.True(PlayerLoop.RunUntil(() => CutsceneBgController.IsChanged, 200));
            Assert.Empty(PlayerLoop.Exceptions);
        }

        [Fact]
        public void RedFlashRampsUpThenFadesOutAndHides()
        {
            // The level's red light, from its view: hidden, transparent red.
            RunningLevel.Start();
            var game = GameController.Instance;
            Assert.False(game.RedFlashSprite.gameObject.activeSelf);

            game.ActivateRedFlash();
            Assert.True(game.RedFlashSprite.gameObject.activeSelf);
            // Five frames into the ramp, the alpha is part way up.
            PlayerLoop.Run(5);
            Assert.InRange(game.RedFlashSprite.color.a, 0.3f, 0.7f);
            // After ten frames the alpha is at 1, to three decimals.
            PlayerLoop.Run(5);
            Assert.Equal(1f, game.RedFlashSprite.color.a, 3);

            // Fifty-five more frames, 65 in all, take the alpha back to 0, and the sprite is
            // hidden again.
            PlayerLoop.Run(55);
            Assert.Equal(0f, game.RedFlashSprite.color.a, 3);
            Assert.False(game.RedFlashSprite.gameObject.activeSelf);
            Assert.Empty(PlayerLoop.Exceptions);
        }
    }
}
