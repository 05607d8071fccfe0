/*
 * StoryTests plays the rookie's opening story through the UI and checks how taps, typing and Skip
 * behave. StoryRuleTests calls the story parsing helpers directly, with no session. Through small
 * steps built by Step, it checks how a step's command and text become a command object, and how
 * direction, colour, time and integer arguments fall back to defaults on bad input.
 */
using Xunit;

namespace Game.Tests
{
    // L2: stories (PoltManager, PoltUI and the PoltCommand steps of PoltConfig_cn.xml).
    public class StoryTests
    {
        [Fact]
        public void TapsGoOnOnlyAtAPauseOrAFinishedLineAndSkipEndsTheStoryWithItsCallback()
        {
            GameSession.Play(game =>
            {
                // The rookie's guide starts story 2001 (GuideBehaviour_Polt).
                game.EnterMainScreen("rookie", "123456");
                game.Click("AnnouncementUI/Root/Panel/CloseBtn");
                game.Until("PoltTextPanel/Item");
                game.Click("PoltUI/Root/Continue");          // not at the pause yet: nothing happens
                game.UntilText("PoltTextPanel/Item", "黎明之城，一位新的召唤师来到了这里。");
                // The talk panel is still absent, so the earlier tap did not advance the story.
                Assert.False(game.Has("PoltTalkPanel/Content"));
                game.Click("PoltUI/Root/Continue");

                game.Until("PoltTalkPanel/Content");
                // Read while the line is still typing, the content is not yet the full text.
                Assert.NotEqual("欢迎你，召唤师！我是你的向导。", game.Text("PoltTalkPanel/Content"));
                game.Click("PoltTalkPanel/NextBtn");         // a tap while the line types finishes it
                Assert.Equal("欢迎你，召唤师！我是你的向导。", game.Text("PoltTalkPanel/Content"));
                game.Wait(1);
                // After a one-second wait the content is unchanged, so a finished line stays as it
                // is.
                Assert.Equal("欢迎你，召唤师！我是你的向导。", game.Text("PoltTalkPanel/Content"));

                game.Until("PoltUI/Root/SkipBtn");
                game.Click("PoltUI/Root/SkipBtn");
                // PoltUI is gone right after the Skip click, with no wait.
                Assert.False(game.Has("PoltUI"));
                // The story's callback ends the guide's story step, and the next step shows.
                game.Until("GuideDescPanel/Root/Bg/Txt");
            });
        }
    }

    public class StoryRuleTests
    {
        /// <summary>
        /// Builds a story step with id 1 and the given command and text; the text defaults to
        /// empty.
        /// </summary>
        static PoltConfig.polt Step(string command, string text = "") { return new PoltConfig.polt { id = 1, command = command, text = text }; }

        [Fact]
        public void AStepWithoutACommandIsTextAndUnknownOrUnhandledCommandsMakeNoStep()
        {
            // A step with no command counts as Text only when it has text; with neither,
            // ParseCommand returns an empty string.
            Assert.Equal("Text", PoltUtil.ParseCommand(Step("", "hello")));
            Assert.Equal("", PoltUtil.ParseCommand(Step("")));
            Assert.IsType<PoltCommandTalk>(PoltCommandParser.CreateCommand(Step("Talk", "hi"), null));
            Assert.IsType<PoltCommandText>(PoltCommandParser.CreateCommand(Step("", "hello"), null));
            Assert.IsType<PoltCommandPause>(PoltCommandParser.CreateCommand(Step("Pause"), null));
            // CreateCommandDefault returns null for each of these. Because "talk" gives null while
            // "Talk" gives a talk command, command names are matched case by case.
            foreach (var id in new[] { "Camera", "TeXieOff", "GroupOff", "talk", "" })
                Assert.Null(PoltCommandParser.CreateCommandDefault(id, Step(id), null));
        }

        [Fact]
        public void ArgumentsParseWithTheirDefaults()
        {
            Assert.Equal(PoltUtil.PoltDir.Left, PoltUtil.ParseDir("0"));
            Assert.Equal(PoltUtil.PoltDir.Center, PoltUtil.ParseDir("1"));
            // Per these asserts, "5" maps to Right and the non-number "x" falls back to Left.
            Assert.Equal(PoltUtil.PoltDir.Right, PoltUtil.ParseDir("5"));
            Assert.Equal(PoltUtil.PoltDir.Left, PoltUtil.ParseDir("x"));
            // Each of the four ~-separated channels is divided by 255, so 128 becomes 128/255. A
            // string with only three parts returns the default colour.
            Assert.Equal(new UnityEngine.Color(1, 128 / 255f, 0, 1), PoltUtil.ParseColor("255~128~0~255", UnityEngine.Color.white));
            Assert.Equal(UnityEngine.Color.white, PoltUtil.ParseColor("255~0~0", UnityEngine.Color.white));
            // The time is length divided by rate: 40 characters at 20 gives 2 seconds. A rate of 0
            // returns the default of 5.
            Assert.Equal(2f, PoltUtil.ParseTime(20, new string('x', 40), 5f));
            Assert.Equal(5f, PoltUtil.ParseTime(0, "abc", 5f));
            Assert.Equal(7, PoltUtil.ParseInt("x", 7));
            // From this step, arg2 "2" gives Right and arg3 "1" turns Append on. The escaped \n in
            // the text becomes a real newline.
            var talk = new PoltTalkArg(new PoltConfig.polt { arg1 = "向导", arg2 = "2", arg3 = "1", arg4 = "10", text = "a\\nbcd" });
            Assert.Equal(PoltUtil.PoltDir.Right, talk.Dir);
            Assert.True(talk.Append);
            Assert.Equal("a\nbcd", talk.Content);
            // The content "a\nbcd" is 5 characters at a rate of 10 from arg4, so its time is 5 /
            // 10 = 0.5.
            Assert.Equal(0.5f, talk.Time);
        }
    }
}
