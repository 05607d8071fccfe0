/*
 * Walks the progression screens reached from the main screen: tasks, achievements, referral
 * binding, the event panels, the weekly free deck, the banner's sign-in and first-recharge gift,
 * and the timed chest. Each test runs in its own GameSession.Play, clicks through UI paths, waits
 * with Until, UntilText or UntilGone for the server's answer to show, and asserts on texts and
 * balances. The const prefixes point at the first cloned row of a list, so adding a child name
 * reads that row's fields, and a "#n" suffix is used to reach later clones.
 */
using Xunit;

namespace Game.Tests
{
    /// <summary>Tasks, achievements, events and referral, from the main screen.</summary>
    public class ProgressionTests
    {
        /// <summary>
        /// Prefix of the first task row. Its Value, Light and Finish children are read through it,
        /// so the row it names changes as the tasks re-sort.
        /// </summary>
        const string Tasks = "Canvas/OpenedRoot/TaskUI/Root/Tasks/TaskWeekItem(Clone)";

        [Fact]
        public void AFinishedTaskIsClaimedItsRewardShowsAndTheBadgeGoes()
        {
            GameSession.Play(game =>
            {
                game.EnterMainScreen();
                // The task button shows its hint mark while a task can be claimed, and the test
                // later waits for that mark to disappear.
                game.UntilText("MainBottomPanel/Task/Hint", "!");
                game.Click("MainBottomPanel/Task");
                game.Until("TaskUI/Root/Tasks");
                // The claimable task sorts first, its light on; the daily one in progress after it.
                Assert.Equal("达到1可领取", game.Text(Tasks + "/Value"));
                Assert.Equal("可领取", game.Text(Tasks + "/Light"));
                Assert.Equal("达到60可领取", game.Text("Rewards/TaskWeekItem(Clone)/Value"));
                // Clicking the claimable row claims it. The award tip lists 100 gold, the hint
                // goes, and gold rises from the 12345 read on the profile to 12345 + 100 = 12445.
                game.Click(Tasks);
                game.Until("AwardTipUI/Root/BackGroud/Award/1");
                Assert.Equal("100", game.Text("AwardTipUI/Root/BackGroud/Award/1/Text"));
                Assert.Equal("金币", game.Text("AwardTipUI/Root/BackGroud/Award/1/Name"));
                game.UntilGone("MainBottomPanel/Task/Hint");
                game.UntilText("MainUpPanel/Currency/Gold", "12445");
                // Claimed, it sorts last and shows the claimed mark.
                Assert.Equal("达到3可领取", game.Text(Tasks + "/Value"));
                game.UntilText("Tasks/TaskWeekItem(Clone)/Finish", "已领取");
                // The claim finished an achievement: it pops up once the rewards are closed.
                game.Click("AwardTipUI/Root/BackGroud/CloseBtn");
                game.Until("AchievementFinishUI/Root/Name");
                Assert.Equal("勤勉", game.Text("AchievementFinishUI/Root/Name"));
                Assert.Equal("领取1个任务奖励", game.Text("AchievementFinishUI/Root/DescBg/Desc"));
                game.Click("AchievementFinishUI/Root/CloseBtn");
                Assert.False(game.Has("AchievementFinishUI/Root/Name"));
            });
        }

        /// <summary>
        /// Prefix of the first achievement group row, which is the group with a claimable step.
        /// </summary>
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
                // The total reads 10/10, so its current tier is reached and its listed reward is
                // 30. Once that reward is claimed, the total moves on to 15/50, the next tier.
                Assert.Equal("10/10", game.Text("AchievementUI/Root/Total/Point"));
                Assert.Equal("30", game.Text("Total/Awards/KnapSmallItem(Clone)/Text"));
                Assert.Equal("2", game.Text("AchievementUI/Root/Cups/Cup/Num"));
                // A group with a reward to claim sorts first, showing its last finished step.
                Assert.Equal("首胜", game.Text(Achievements + "/Name"));
                Assert.Equal("!", game.Text(Achievements + "/Tip"));

                // The group's detail shows step 2 at 3 of 10. Step 1's chest lights as claimable,
                // gives 50 when claimed, and then switches to the claimed label.
                game.Click(Achievements);
                game.Until("AchievementDetailUI/Root/Items/Step2");
                Assert.Equal("(3/10)", game.Text("Items/Step2/Progress"));
                game.UntilText("Items/Step1/RewardBtn/ChestItem(Clone)/Light", "可领取");
                game.Click("Items/Step1/RewardBtn");
                game.Until("AwardTipUI/Root/BackGroud/Award/1");
                Assert.Equal("50", game.Text("AwardTipUI/Root/BackGroud/Award/1/Text"));
                game.UntilText("Items/Step1/RewardBtn/ChestItem(Clone)/Finish/Label", "已领取");
                game.Click("AwardTipUI/Root/BackGroud/CloseBtn");
                game.Click("AchievementDetailUI/Root/CloseBtn");

                // Claiming the total pays the 30 that Total/Awards listed, shown in the third
                // award slot.
                game.Click("Total/GetReward");
                game.Until("AwardTipUI/Root/BackGroud/Award/3");
                Assert.Equal("30", game.Text("AwardTipUI/Root/BackGroud/Award/3/Text"));
                game.UntilText("AchievementUI/Root/Total/Point", "15/50");
                game.Click("AwardTipUI/Root/BackGroud/CloseBtn");

                // The reward list's first row shows the claimed mark and a number of 10, which
                // matches the 10 points of the tier just claimed.
                game.Click("Total/LookReward");
                game.UntilText("AchievementAwardItem(Clone)/Finish", "已领取");
                Assert.Equal("10", game.Text("Canvas/OpenedRoot/AchievementAwardUI/Root/List/Viewport/Content/AchievementAwardItem(Clone)/Num"));
            });
        }

        /// <summary>
        /// Prefix of the first referral reward row.
        /// </summary>
        const string Rewards = "Canvas/OpenedRoot/SetUI/Root/Panels/RecommendPanel/List/Viewport/Content/RecommendItem(Clone)";

        [Fact]
        public void AnInviterIsBoundAfterABadIdItsRewardClaimedAndTheOwnCodeShown()
        {
            GameSession.Play(game =>
            {
                game.EnterMainScreen();
                game.Click("Entries/Set");
                game.Until("SetUI/Root/Tabs/Recommend");
                game.Click("SetUI/Root/Tabs/Recommend");
                game.Until("RecommendPanel/BindId");
                // Before binding, the panel shows no inviter, a count of 1, and a first reward
                // that is not yet reached.
                Assert.Equal("未绑定", game.Text("RecommendPanel/BindId"));
                Assert.Equal("1", game.Text("RecommendPanel/Count"));
                game.UntilText(Rewards + "/NotYet", "未达成");

                // The server knows no player 9999.
                game.Click("RecommendPanel/BindBtn");
                game.Until("RecommondUI/Root/Input");
                // Id 9999 brings the failure tip, and the bind id stays unbound.
                game.Type("RecommondUI/Root/Input", "9999");
                game.Click("RecommondUI/Root/OkBtn");
                game.UntilText("TooltipUI/Root/SmallTip/Bg/Text", "绑定失败");
                Assert.Equal("未绑定", game.Text("RecommendPanel/BindId"));

                game.Click("RecommendPanel/BindBtn");
                game.Until("RecommondUI/Root/Input");
                // UntilText waits for BindId to read 1002 before the success tip is checked, so
                // the tip is read after the bind has been applied.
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
                // The own invite code equals the own player id, 1001, which the profile shows as
                // Id.
                Assert.Equal("1001", game.Text("RecommondPlayerUI/Root/Code"));
            });
        }

        /// <summary>
        /// Prefix shared by the event panels, which are cloned into Panels when an event is
        /// selected.
        /// </summary>
        const string Panels = "Canvas/OpenedRoot/ActivityUI/Root/ActivityPanel/Root/Panels/";

        [Fact]
        public void EventsListTheirPanelsAndClaimATaskExchangeAndTakeAnOnlineReward()
        {
            GameSession.Play(game =>
            {
                game.EnterMainScreen();
                game.Click("Entries/Activity");
                // The first event of the list shows first: its tasks, the claimable one first.
                game.Until("List/ActivityItem(Clone)/Selected#1");
                Assert.Equal("新手任务", game.Text("List/ActivityItem(Clone)/Title#1"));
                Assert.Equal("本周免费卡组", game.Text("List/ActivityItem(Clone)/Title#4"));
                Assert.Equal("累计登录", game.Text("ActivityTaskItem(Clone)/Title#1"));
                Assert.Equal("4/10", game.Text("ActivityTaskItem(Clone)/ProgressValue#2"));
                // GetBtn without an index hits the first task row, the claimable one, which pays
                // 300.
                game.Click("ActivityTaskItem(Clone)/GetBtn");
                game.Until("AwardTipUI/Root/BackGroud/Award/1");
                Assert.Equal("300", game.Text("AwardTipUI/Root/BackGroud/Award/1/Text"));
                game.UntilText("ActivityTaskItem(Clone)/Already/Label", "已领取");
                game.Click("AwardTipUI/Root/BackGroud/CloseBtn");

                game.Click("List/ActivityItem(Clone)#2");
                game.Until(Panels + "ExchangePanel(Clone)/Offers");
                // The exchange asks for confirmation first. Confirming costs 1000 gold, so gold
                // goes from 12345 to 11345.
                game.Click("ExchangeBtn");
                game.Until("OkCancelTip/OkBtn");
                Assert.Equal("确定消耗1000金币兑换10钻石吗？", game.Text("OkCancelTip/Bg/Text"));
                game.Click("OkCancelTip/OkBtn");
                game.Until("AwardTipUI/Root/BackGroud/Award/3");
                game.UntilText("MainUpPanel/Currency/Gold", "11345");
                game.Click("AwardTipUI/Root/BackGroud/CloseBtn");

                // Online rewards: the all-day slot can be taken, the midnight one is past.
                game.Click("List/ActivityItem(Clone)#3");
                game.Until("ActivityOnlineItem(Clone)/GetBtn");
                game.UntilText("ActivityOnlineItem(Clone)/NotNow/Label", "未到时间");
                game.Click("ActivityOnlineItem(Clone)/GetBtn");
                game.Until("AwardTipUI/Root/BackGroud/Award/1");
                game.UntilText("ActivityOnlineItem(Clone)/Already/Label", "已领取");
                game.Click("AwardTipUI/Root/BackGroud/CloseBtn");

                game.Click("List/ActivityItem(Clone)#4");
                game.Until(Panels + "WeeklyPanel(Clone)/Decks");
                Assert.Equal("本周免费卡组", game.Text("ActivityWeeklyItem(Clone)/Name"));
                Assert.True(game.Has("ActivityWeeklyItem(Clone)/Colors/Point3"));   // white 2, green 1
                // The weekly deck card opens the card display with the same 20/8 count that the
                // deck editor shows in the next test.
                game.Click("ActivityWeeklyItem(Clone)");
                game.UntilText("CardsShowUI/Root/Info/StageCardsInfoPanel(Clone)/Count", "20/8");
            });
        }

        [Fact]
        public void TheWeeklyFreeDeckIsOnTheDeckChoicesWeeklyTabWithItsCards()
        {
            GameSession.Play(game =>
            {
                game.EnterMainScreen();
                // Reuses the ModesTests helper, then opens the deck slot of the matching panel to
                // reach the deck choice.
                ModesTests.ChooseTheStarterDeckAndOpenTheTournament(game);
                game.Until("MatchingPanel/Deck/CardGroupEquipItem(Clone)");
                game.Click("MatchingPanel/Deck/CardGroupEquipItem(Clone)");
                game.Until("CardGroupSelectUI/Root/Tabs/Weekly");
                // The default tab has a third deck, while the weekly tab has no second one. Its
                // first deck opens the editor with 20/8 cards, a fight value of 3650 and the named
                // card in its list.
                Assert.True(game.Has("CardGroupSelectUI/Root/Decks/Viewport/Content/Deck(Clone)#3"));
                game.Click("CardGroupSelectUI/Root/Tabs/Weekly");
                Assert.False(game.Has("CardGroupSelectUI/Root/Decks/Viewport/Content/Deck(Clone)#2"));
                game.Click("CardGroupSelectUI/Root/Decks/Viewport/Content/Deck(Clone)#1");
                game.UntilText("EditCardUI/Root/Deck/Count", "20/8");
                Assert.Equal("3650", game.Text("EditCardUI/Root/Deck/Fight"));
                Assert.Contains("藤蔓缠绕", game.Texts("EditCardUI/Root/Deck/Cards/Viewport/Content/DeckCardItem(Clone)/CardItem(Clone)/Item/OneCardItem(Clone)/Name"));
            });
        }

        /// <summary>
        /// Prefix of the banner page on show. Its title changes as the banner turns.
        /// </summary>
        const string Banner = "Canvas/OpenedRoot/MainUI/Root/ActivityPageView/ScrollFlow/Item(Clone)";

        [Fact]
        public void TheBannerOpensTheSignInAndTheFirstRechargeGiftAndBothAreClaimed()
        {
            GameSession.Play(game =>
            {
                game.EnterMainScreen();
                // The first banner page is the three-day sign-in, so clicking the banner opens it.
                game.UntilText(Banner + "/TitleName", "三日签到");
                game.Click(Banner);
                game.Until("SignUI/Root/NoRepeat/SignBtn");
                // Two days signed, the third is today's.
                Assert.Equal("第3天", game.Text("Days/SignItem(Clone)/Day#3"));
                game.UntilText("Days/SignItem(Clone)/Today/Label", "今日");
                // Signing pays 20 in the third award slot, and the today mark goes away.
                game.Click("SignUI/Root/NoRepeat/SignBtn");
                game.Until("AwardTipUI/Root/BackGroud/Award/3");
                Assert.Equal("20", game.Text("AwardTipUI/Root/BackGroud/Award/3/Text"));
                game.UntilGone("Days/SignItem(Clone)/Today");
                game.Click("AwardTipUI/Root/BackGroud/CloseBtn");
                game.Click("SignUI/Root/CloseBtn");

                // The banner turns every three seconds.
                game.UntilText(Banner + "/TitleName", "首充礼包", 10);
                game.Click(Banner);
                game.Until("FirstChangeUI/Root/RewardBtn");
                Assert.Equal("100", game.Text("FirstChangeUI/Root/Items/KnapItem(Clone)/Text"));
                // Claiming the gift shows the award tip, and the reward button is removed.
                game.Click("FirstChangeUI/Root/RewardBtn");
                game.Until("AwardTipUI/Root/BackGroud/Award/3");
                Assert.False(game.Has("FirstChangeUI/Root/RewardBtn"));
            });
        }

        [Fact]
        public void TheTimedChestIsClaimedThenCountsDownToTheNextWhoseRewardsShow()
        {
            GameSession.Play(game =>
            {
                game.EnterMainScreen();
                game.UntilText("MainUpPanel/TimeBox/TimeBoxTxt", "可领取");
                game.Click("MainUpPanel/TimeBox");
                game.Until("AwardTipUI/Root/BackGroud/Award/1");
                Assert.Equal("100", game.Text("AwardTipUI/Root/BackGroud/Award/1/Text"));
                // The test polls every 1/30 s for up to 600 rounds, about 20 seconds, until the
                // chest text stops reading claimable. The regex then accepts 00:30:00 or 00:29:xx,
                // so a second that ticks between the claim and the read still passes.
                for (int i = 0; i < 600 && game.Text("MainUpPanel/TimeBox/TimeBoxTxt") == "可领取"; i++) game.Wait(1 / 30f);
                Assert.Matches(@"^00:(30:00|29:\d\d)$", game.Text("MainUpPanel/TimeBox/TimeBoxTxt"));   // the next box's countdown
                game.Click("AwardTipUI/Root/BackGroud/CloseBtn");
                // A second click on the chest, now counting down, opens the detail list. There,
                // row #2 names the 30-minute chest, matching the countdown, and the first row's
                // hook reads claimed.
                game.Click("MainUpPanel/TimeBox");
                game.Until("AwardDetailUI/Root/Time/List");
                Assert.Equal("30分钟宝箱", game.Text("AwardDetailItem(Clone)/Name#2"));
                Assert.Equal("已领取", game.Text("AwardDetailItem(Clone)/Hook/Label"));
            });
        }
    }
}
