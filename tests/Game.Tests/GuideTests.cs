using Xunit;

namespace Game.Tests
{
    // Job 46: the tutorial on the main screen (GuideLstConfig 2001, GuideConfig 200101..200103,
    // the story PoltConfig_cn 2001..2017), for the scenario's rookie, whose SyncGuideMsg lists no
    // guide.
    public class GuideTests
    {
        [Fact]
        public void ANewPlayersFirstGuidePlaysTheStoryShowsTheHintWaitsForTheStageButtonAndSavesIt()
        {
            GameSession.Play(game =>
            {
                game.EnterMainScreen("rookie", "123456");
                Assert.Equal("Rookie", game.Text("MainUpPanel/Player/RoleName"));
                // The guide waits for the main screen to be on top: the announcement closes first.
                Assert.False(game.Has("PoltUI"));
                game.Click("AnnouncementUI/Root/Panel/CloseBtn");

                // Step 1, the story: narration, a pause that a tap ends, two talk lines.
                game.UntilText("PoltTextPanel/Item", "黎明之城，一位新的召唤师来到了这里。");
                game.Click("PoltUI/Root/Continue");
                game.UntilText("PoltTalkPanel/Content", "欢迎你，召唤师！我是你的向导。");
                Assert.Equal("向导", game.Text("PoltTalkPanel/Right/Title"));
                Assert.False(game.Has("PoltTextPanel/Item"));
                game.Click("PoltTalkPanel/NextBtn");
                game.UntilText("PoltTalkPanel/Content", "欢迎你，召唤师！我是你的向导。先去闯关，熟悉一下战斗吧。");
                game.Click("PoltTalkPanel/NextBtn");

                // Step 2, the hint: a tap on it goes on.
                game.UntilText("GuideDescPanel/Root/Bg/Txt", "冒险从这里开始，点击「闯关」挑战第一章。");
                Assert.False(game.Has("PoltUI"));
                game.Click("GuideDescPanel/ClickTrans");

                // Step 3: the stage button is lifted above the mask until it is clicked.
                game.Until("GuideUI/Root/StageBtn");
                Assert.False(game.Has("MainUI/Root/Entries/Stage/StageBtn"));
                game.Click("GuideUI/Root/StageBtn");
                game.Until("MainUI/Root/Entries/Stage/StageBtn");
                Assert.False(game.Has("GuideUI"));
                game.UntilLogged("TCP <- MSG_UPDATE_GUIDE_REQ {\"guide_id\":2001,");
            });
        }

        [Fact]
        public void TheSkipButtonSavesTheGuideAndEndsItsSteps()
        {
            GameSession.Play(game =>
            {
                game.EnterMainScreen("rookie", "123456");
                game.Click("AnnouncementUI/Root/Panel/CloseBtn");
                game.Until("PoltUI/Root/SkipBtn");
                game.Click("PoltUI/Root/SkipBtn");
                game.Until("GuideDescPanel/Root/Bg/Txt");
                game.UntilText("GuideUI/Root/JumpBtn/Text", "跳过");   // shown 3.5 s into the step
                game.Click("GuideUI/Root/JumpBtn");
                game.UntilLogged("TCP <- MSG_UPDATE_GUIDE_REQ {\"guide_id\":2001,");
                game.Wait(1);
                Assert.False(game.Has("GuideUI"));
                Assert.True(game.Has("MainUI/Root/Entries/Stage/StageBtn"));
            });
        }

        [Fact]
        public void AGuideTheServerListsAsDoneDoesNotStart()
        {
            GameSession.Play(game =>
            {
                game.EnterMainScreen();
                game.Click("AnnouncementUI/Root/Panel/CloseBtn");
                game.Wait(2);
                Assert.False(game.Has("PoltUI"));
                Assert.False(game.Has("GuideUI"));
                Assert.True(game.Has("MainUI/Root/Entries/Stage/StageBtn"));
            });
        }
    }
}
