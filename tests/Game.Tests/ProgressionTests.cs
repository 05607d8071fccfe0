using Xunit;

namespace Game.Tests
{
    /// <summary>Tasks, achievements, events and referral, from the main screen.</summary>
    public class ProgressionTests
    {
        const string Tasks = "Canvas/OpenedRoot/TaskUI/Root/Tasks/TaskWeekItem(Clone)";

        [Fact]
        public void AFinishedTaskIsClaimedItsRewardShowsAndTheBadgeGoes()
        {
            GameSession.Play(game =>
            {
                game.EnterMainScreen();
                game.UntilText("MainBottomPanel/Task/Hint", "!");
                game.Click("MainBottomPanel/Task");
                game.Until("TaskUI/Root/Tasks");
                // The claimable task sorts first, its light on; the daily one in progress after it.
                Assert.Equal("达到1可领取", game.Text(Tasks + "/Value"));
                Assert.Equal("可领取", game.Text(Tasks + "/Light"));
                Assert.Equal("达到60可领取", game.Text("Rewards/TaskWeekItem(Clone)/Value"));
                game.Click(Tasks);
                game.Until("AwardTipUI/Root/Award/1");
                Assert.Equal("100", game.Text("AwardTipUI/Root/Award/1/Text"));
                Assert.Equal("金币", game.Text("AwardTipUI/Root/Award/1/Name"));
                game.UntilGone("MainBottomPanel/Task/Hint");
                game.UntilText("MainUpPanel/Currency/Gold", "12445");
                // Claimed, it sorts last and shows the claimed mark.
                Assert.Equal("达到3可领取", game.Text(Tasks + "/Value"));
                game.UntilText("Tasks/TaskWeekItem(Clone)/Finish", "已领取");
                // The claim finished an achievement: it pops up once the rewards are closed.
                game.Click("AwardTipUI/Root/Bg");
                game.Until("AchievementFinishUI/Root/Name");
                Assert.Equal("勤勉", game.Text("AchievementFinishUI/Root/Name"));
                Assert.Equal("领取1个任务奖励", game.Text("AchievementFinishUI/Root/DescBg/Desc"));
                game.Click("AchievementFinishUI/Root/CloseBtn");
                Assert.False(game.Has("AchievementFinishUI/Root/Name"));
            });
        }

        const string Achievements = "Canvas/OpenedRoot/AchievementUI/Root/List/Viewport/Content/AchievementItem(Clone)";

        [Fact]
        public void AchievementsListTheirGroupsAndTheTotalAndClaimFromTheDetailAndTheTotal()
        {
            GameSession.Play(game =>
            {
                game.EnterMainScreen();
                game.UntilText("MainBottomPanel/Achievement/Hint", "!");
                game.Click("MainBottomPanel/Achievement");
                game.Until("AchievementUI/Root/Total/Point");
                Assert.Equal("10/10", game.Text("AchievementUI/Root/Total/Point"));
                Assert.Equal("30", game.Text("Total/Awards/KnapSmallItem(Clone)/Text"));
                Assert.Equal("2", game.Text("AchievementUI/Root/Cups/Cup/Num"));
                // A group with a reward to claim sorts first, showing its last finished step.
                Assert.Equal("首胜", game.Text(Achievements + "/Name"));
                Assert.Equal("!", game.Text(Achievements + "/Tip"));

                game.Click(Achievements);
                game.Until("AchievementDetailUI/Root/Items/Step2");
                Assert.Equal("(3/10)", game.Text("Items/Step2/Progress"));
                game.UntilText("Items/Step1/RewardBtn/ChestItem(Clone)/Light", "可领取");
                game.Click("Items/Step1/RewardBtn");
                game.Until("AwardTipUI/Root/Award/1");
                Assert.Equal("50", game.Text("AwardTipUI/Root/Award/1/Text"));
                game.UntilText("Items/Step1/RewardBtn/ChestItem(Clone)/Finish/Label", "已领取");
                game.Click("AwardTipUI/Root/Bg");
                game.Click("AchievementDetailUI/Root/CloseBtn");

                game.Click("Total/GetReward");
                game.Until("AwardTipUI/Root/Award/3");
                Assert.Equal("30", game.Text("AwardTipUI/Root/Award/3/Text"));
                game.UntilText("AchievementUI/Root/Total/Point", "15/50");
                game.UntilGone("MainBottomPanel/Achievement/Hint");
                game.Click("AwardTipUI/Root/Bg");

                game.Click("Total/LookReward");
                game.UntilText("AchievementAwardItem(Clone)/Finish", "已领取");
                Assert.Equal("10", game.Text("Canvas/OpenedRoot/AchievementAwardUI/Root/List/Viewport/Content/AchievementAwardItem(Clone)/Num"));
            });
        }

        const string Rewards = "Canvas/OpenedRoot/SetUI/Root/Panels/RecommendPanel/List/Viewport/Content/RecommendItem(Clone)";

        [Fact]
        public void AnInviterIsBoundAfterABadIdItsRewardClaimedAndTheOwnCodeShown()
        {
            GameSession.Play(game =>
            {
                game.EnterMainScreen();
                game.Click("Entries/Set");
                game.Until("RecommendPanel/BindId");
                Assert.Equal("未绑定", game.Text("RecommendPanel/BindId"));
                Assert.Equal("1", game.Text("RecommendPanel/Count"));
                game.UntilText(Rewards + "/NotYet", "未达成");

                // The server knows no player 9999.
                game.Click("RecommendPanel/BindBtn");
                game.Until("RecommondUI/Root/Input");
                game.Type("RecommondUI/Root/Input", "9999");
                game.Click("RecommondUI/Root/OkBtn");
                game.UntilText("TooltipUI/Root/SmallTip/Bg/Text", "绑定失败");
                Assert.Equal("未绑定", game.Text("RecommendPanel/BindId"));

                game.Click("RecommendPanel/BindBtn");
                game.Until("RecommondUI/Root/Input");
                game.Type("RecommondUI/Root/Input", "1002");
                game.Click("RecommondUI/Root/OkBtn");
                game.UntilText("RecommendPanel/BindId", "1002");
                Assert.Equal("绑定成功", game.Text("TooltipUI/Root/SmallTip/Bg/Text"));

                // Bound, the first reward can be claimed.
                game.Click(Rewards + "/AwardBtn");
                game.UntilText(Rewards + "/Got", "已领取");
                game.UntilText("MainUpPanel/Currency/Diamond", "350");

                game.Click("RecommendPanel/InviteBtn");
                game.Until("RecommondPlayerUI/Root/Code");
                Assert.Equal("1001", game.Text("RecommondPlayerUI/Root/Code"));
            });
        }
    }
}
