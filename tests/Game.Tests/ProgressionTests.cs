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
                game.Click("AwardTipUI/Root/Bg");
                Assert.False(game.Has("AwardTipUI/Root/Bg"));
            });
        }
    }
}
