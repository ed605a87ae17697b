/*
 * Starts the game with "--scene" so it builds a developer scene instead of the first scene, then
 * clicks the buttons that scene's OnGUI draws, matched by their captions in the screen text. One
 * test picks a model from the list and checks its Animation component plays the pressed clip. The
 * other picks a font and checks that the demo label moves between two screens.
 */
using System.Text.RegularExpressions;
using Player;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// The developer scenes the start builds instead of the first scene, driven through
    /// what their OnGUI draws.
    public class MobResViewerTests : TestGame
    {
        public MobResViewerTests() : base("--scene", "mob-res-viewer") { }

        [Fact]
        public void aModelChosenFromTheListPlaysTheAnimationPressed()
        {
            Assert.Contains("GUI MobResViewer button \"选择模型\"", run("wait 3"));
            Assert.Contains("GUI MobResViewer button \"mob_slime/23000001\"", run("click 选择模型"));

            string screen = run("click mob_slime/23000001", "wait 2", "click 播放动画", "click win", "wait 0.2");
            Assert.Contains("GUI MobResViewer button \"循环wrap\"", screen);
            Assert.Contains("ui_debug/lab_fps label \"FPS: ", screen);
            // Checks the animation on the model object itself, not only the screen text.
            Assert.True(Commands.find("model_point/mob_slime").GetComponent<Animation>().IsPlaying("win"));
        }
    }

    public class UnityGUIExampleTests : TestGame
    {
        public UnityGUIExampleTests() : base("--scene", "gui-example") { }

        private static string numberAt(string screen)
        {
            // Returns the "x,y" after "at" for the demo label drawn in font_3 24. When no such
            // label is on screen it returns an empty string, which the NotEqual("") checks catch.
            return Regex.Match(screen, "label_template\\(Clone\\) label \"1234\" at (-?\\d+,-?\\d+) in font_3 24").Groups[1].Value;
        }

        [Fact]
        public void theChosenFontDrawsTheDemoNumberThatMoves()
        {
            Assert.Contains("grid [Font 1] | Font 2 | Font 3", run("wait 0.5"));

            string first = numberAt(run("click Font 3", "click Play", "wait 0.2"));
            string later = numberAt(run("wait 0.5"));
            Assert.NotEqual("", first);
            Assert.NotEqual("", later);
            // Two positions 0.5 s apart must differ, which shows the number is moving.
            Assert.NotEqual(first, later);
        }
    }
}
