/*
 * Drives the profile flows through a scripted game session. Each test passes a lambda to
 * GameSession.Play that enters the main screen, clicks UI paths, waits with Until or UntilText for
 * the next screen, and then asserts on the texts built from the server's player data. The tests
 * cover the own profile with its season history, the three leaderboards, another player's
 * read-only card and profile, renaming for a price, a pushed level-up, wearing and buying looks,
 * and an album head upload that runs with android set. Each test makes its own Play call, so no
 * screen state is shared between them.
 */
using Xunit;

namespace Game.Tests
{
    /// <summary>Jobs 17 and 18: the profile, the season history, the leaderboards, another
    /// player's card and renaming, from the main screen.</summary>
    public class ProfileTests
    {
        [Fact]
        public void TheHeadOpensTheOwnProfileAndItsSeasonHistory()
        {
            // Opens the own profile from the head button and checks its identity, gold and season
            // record, then follows the history button into the season data and the list of past
            // seasons.
            GameSession.Play(game =>
            {
                game.EnterMainScreen();
                game.Click("MainUpPanel/Player/HeadBtn");
                // The Until on the name comes before the reads, so the asserts run against a built
                // profile and not a half-opened one.
                game.Until("PersonnalDataUI/Root/PersonDataPanel/Message/Name");
                Assert.Equal("Aria", game.Text("PersonDataPanel/Message/Name"));
                Assert.Equal("1001", game.Text("PersonDataPanel/Message/Id"));
                // Only the own profile carries the Current gold block; the other test asserts that
                // this same path is absent on another player's profile.
                Assert.Equal("12345", game.Text("PersonnalDataUI/Root/Current/Gold"));
                // Season wins read as wins/matches: 12 wins of the 20 matches that the history
                // screen reports below. The past-season row at the end reads 12/8 as wins/losses,
                // and 12 + 8 also gives 20.
                Assert.Equal("12/20", game.Text("CombatGains/SeasonWin"));
                Assert.Equal("黄金", game.Text("HistorySeason/RankName"));

                game.Click("HistorySeason/HistoryBtn");
                game.Until("HistorySeasonUI/Root/BattleData/Matches");
                Assert.Equal("20", game.Text("BattleData/Matches"));
                Assert.Equal("本周金币 300/800", game.Text("BattleData/WeeklyGold"));
                Assert.Equal("红色老兵", game.Text("Honor/RedTitle"));
                // The past-season list is made of cloned CompetitionItem rows, and the short paths
                // read the first clone.
                game.Click("HisSeasonBtn");
                game.Until("SeasonRecords/Content/CompetitionItem(Clone)/Season");
                Assert.Equal("第一赛季", game.Text("CompetitionItem(Clone)/Season"));
                Assert.Equal("12/8", game.Text("CompetitionItem(Clone)/WinLose"));
            });
        }

        [Fact]
        public void TheRankButtonShowsTheBoardsAndARowOpensThatPlayersProfile()
        {
            GameSession.Play(game =>
            {
                game.EnterMainScreen();
                game.Click("MainBottomPanel/Rank");
                // This is the shared prefix of the first division row. It is reused below for that
                // row's Name and for its Head, and the Head opens that player's card.
                const string division = "Canvas/OpenedRoot/RankUI/Root/DivisionPanel/List/Viewport/Content/Item(Clone)/";
                game.Until(division + "Name");
                Assert.Equal("Bram", game.Text(division + "Name"));
                // The Mine block holds the own standing, separate from the list rows, so it can
                // show a rank while the first row belongs to someone else.
                Assert.Equal("白银", game.Text("DivisionPanel/Mine/Dan"));

                game.Click("Tabs/Glory");
                game.Until("GloryPanel/Mine/Honor");
                Assert.Equal("120", game.Text("GloryPanel/Mine/Honor"));
                Assert.Equal("Cora", game.Text("Canvas/OpenedRoot/RankUI/Root/GloryPanel/List/Viewport/Content/Item(Clone)/Name"));

                // On the popularity board the own rank reads as not listed, while the own praise
                // count of 15 still shows.
                game.Click("Tabs/Popularity");
                game.Until("Canvas/OpenedRoot/RankUI/Root/PopularityPanel/List/Viewport/Content/Item(Clone)/Praise");
                Assert.Equal("未上榜", game.Text("PopularityPanel/Mine/Rank"));
                Assert.Equal("15", game.Text("PopularityPanel/Mine/Praise"));

                // The test switches back to the division tab because the head click needs a
                // division row. The card's data button then opens the same PersonnalDataUI as the
                // own profile, this time with the view-details title and the other player's 40/52
                // season record.
                game.Click("Tabs/Division");
                game.Until(division + "Head");
                game.Click(division + "Head");
                game.Until("FriendInfoUI/Root/PlayerName");
                Assert.Equal("Bram", game.Text("FriendInfoUI/Root/PlayerName"));
                Assert.Equal("21", game.Text("FriendInfoUI/Root/Fans"));
                game.Click("Btns/DataBtn");
                game.Until("PersonnalDataUI/Root/PersonDataPanel/Message/Name");
                Assert.Equal("查看详情", game.Text("PersonnalDataUI/Root/Title"));
                Assert.Equal("Bram", game.Text("PersonDataPanel/Message/Name"));
                Assert.Equal("40/52", game.Text("CombatGains/SeasonWin"));
                // For another player's profile, the gold block, the rename button and the look
                // change button are all left out.
                Assert.False(game.Has("PersonnalDataUI/Root/Current"));
                Assert.False(game.Has("Message/RenameBtn"));
                Assert.False(game.Has("Figure/ChangeBtn"));
                // Clicking the head here is expected to make the session throw
                // InvalidOperationException. The head-upload screen that the own profile opens is
                // not reached from someone else's profile.
                Assert.Throws<System.InvalidOperationException>(() => game.Click("Message/Head"));
            });
        }

        [Fact]
        public void RenamingRefusesAnEmptyNameThenTakesTheNewNameForItsPrice()
        {
            GameSession.Play(game =>
            {
                game.EnterMainScreen();
                game.Click("MainUpPanel/Player/HeadBtn");
                game.Until("Message/RenameBtn");
                game.Click("Message/RenameBtn");
                game.Until("ModifyNameUI/Root/Name");
                // The rename price reads 100. After the successful rename the diamond balance is
                // asserted as 200.
                Assert.Equal("100", game.Text("ModifyNameUI/Root/Price"));

                // An empty name brings the too-short tip, and the OK button is still present, so
                // the dialog stays open and nothing is charged.
                game.Type("ModifyNameUI/Root/Name", "");
                game.Click("ModifyNameUI/Root/OkBtn");
                game.Until("TooltipUI/Root/SmallTip");
                Assert.Equal("名字太短", game.Text("SmallTip/Bg/Text"));
                Assert.True(game.Has("ModifyNameUI/Root/OkBtn"));

                game.Type("ModifyNameUI/Root/Name", "Nova");
                game.Click("ModifyNameUI/Root/OkBtn");
                // On success the tip changes, the main header's role name becomes the new one, and
                // the dialog's OK button is gone.
                game.UntilText("SmallTip/Bg/Text", "修改成功");
                game.UntilText("MainUpPanel/Player/RoleName", "Nova");
                Assert.Equal("200", game.Text("MainUpPanel/Currency/Diamond"));
                Assert.False(game.Has("ModifyNameUI/Root/OkBtn"));
            });
        }
    
        [Fact]
        public void TheLevelUpPushOpensTheUpgradeAndUnlockScreens()
        {
            GameSession.Play(game =>
            {
                game.EnterMainScreen();
                // The test waits half a second on the main screen before the server pushes the
                // level-up.
                game.Wait(0.5f);
                game.Server("push level_up");
                game.Until("UpgradeUI/Root/Rows/Template(Clone)/Name");
                Assert.Equal("等级", game.Text("Template(Clone)/Name"));
                // The level row starts at 5 in Original. UntilText waits for Current to reach 6,
                // after which the exp panel and the main header also show level 6, with 50/800
                // exp.
                Assert.Equal("5", game.Text("Template(Clone)/Shake/Original"));
                game.UntilText("Template(Clone)/Shake/Current", "6");
                Assert.Equal("Lv.6", game.Text("SummerExpUpgradeUI/Root/Exp/Level"));
                Assert.Equal("50/800", game.Text("SummerExpUpgradeUI/Root/Exp/Exp"));
                Assert.Equal("6", game.Text("MainUpPanel/Player/Level"));

                // Closing the upgrade screen is followed by the system unlock screen, which names
                // the newly opened feature.
                game.Click("UpgradeUI/Root/CloseBtn");
                game.Until("SystemUnlockUI/Root/Name");
                Assert.Equal("冒险", game.Text("SystemUnlockUI/Root/Name"));
            });
        }

        [Fact]
        public void AnOwnedLookIsPutOnAndOneNotOwnedIsBoughtFirst()
        {
            GameSession.Play(game =>
            {
                game.EnterMainScreen();
                game.Click("MainUpPanel/Player/HeadBtn");
                game.Until("Figure/ChangeBtn");
                game.Click("Figure/ChangeBtn");
                // The look screen opens on the figure that is currently worn.
                game.Until("FigureChangUI/Root/Display/Name");
                Assert.Equal("学徒", game.Text("Display/Name"));

                // The second pedestal is owned, so the change button puts it on directly, and the
                // in-use mark moves from item #1 to item #2.
                game.Click("Tabs/Pedestal");
                game.Until("PedestalPanel/List/Viewport/Content/Item(Clone)#2");
                game.Click("PedestalPanel/List/Viewport/Content/Item(Clone)#2");
                Assert.Equal("青铜台", game.Text("Display/Name"));
                Assert.Equal("已拥有", game.Text("Display/LookDesc/Obtain"));
                game.Click("Display/ChangeBtn");
                game.Until("PedestalPanel/List/Viewport/Content/Item(Clone)#2/Using");
                Assert.False(game.Has("PedestalPanel/List/Viewport/Content/Item(Clone)#1/Using"));

                // The second figure is not owned and costs 200. With the second magic item also
                // picked, the change button opens the buy filter, which lists both picks in order:
                // figure first, then magic.
                game.Click("Tabs/Figure");
                game.Until("FigurePanel/List/Viewport/Content/Item(Clone)#2");
                game.Click("FigurePanel/List/Viewport/Content/Item(Clone)#2");
                Assert.Equal("游侠", game.Text("Display/Name"));
                Assert.Equal("200", game.Text("Display/LookDesc/Price/Value"));
                game.Click("Tabs/Magic");
                game.Until("MagicPanel/List/Viewport/Content/Item(Clone)#2");
                game.Click("MagicPanel/List/Viewport/Content/Item(Clone)#2");
                game.Click("Display/ChangeBtn");
                game.Until("FigureBuyFilterUI/Root/List/Viewport/Content/Item(Clone)#2/Name");
                Assert.Equal(new[] { "游侠", "铜铃" }, game.Texts("FigureBuyFilterUI/Root/List/Viewport/Content/Item(Clone)/Name"));
                // After the second filter row is clicked, the total reads 200 diamonds, the
                // figure's price alone. Buying then shows only the figure's info screen.
                game.Click("FigureBuyFilterUI/Root/List/Viewport/Content/Item(Clone)#2");
                Assert.Equal("200", game.Text("FigureBuyFilterUI/Root/Total/Diamond/Price"));
                game.Click("FigureBuyFilterUI/Root/BuyBtn");
                game.Until("FigureInfoUI/Root/ClickTips");
                Assert.Equal("游侠", game.Text("FigureInfoUI/Root/Name"));
                game.Click("FigureInfoUI/Root/Mask");
                game.Click("Tabs/Figure");
                game.Until("FigurePanel/List/Viewport/Content/Item(Clone)#2/Using");
                // The change request sent after the purchase holds two entries, look types 3 and
                // 6, both with look id 1401.
                Assert.Contains("MSG_CHANGE_CHAR_LOOK_REQ {\"change_list\":[{\"look_type\":3,\"look_id\":1401},{\"look_type\":6,\"look_id\":1401}]}", game.ServerLog());
                Assert.Equal("已拥有", game.Text("Display/LookDesc/Obtain"));
                Assert.Equal("游侠", game.Text("FigurePanel/List/Viewport/Content/Item(Clone)#2/Cell/SummonerFigureItem(Clone)/Name"));
                game.Click("Tabs/Magic");
                // Magic keeps item #1 in use and not #2, which shows the magic pick was left out
                // of the purchase above.
                game.Until("MagicPanel/List/Viewport/Content/Item(Clone)#1/Using");
                Assert.False(game.Has("MagicPanel/List/Viewport/Content/Item(Clone)#2/Using"));

                // Picking magic #2 again now lists it alone in the filter. Buying it leaves the
                // second panel's gold at 9345, and the change request carries look type 13 with id
                // 1403.
                game.Click("MagicPanel/List/Viewport/Content/Item(Clone)#2");
                game.Click("Display/ChangeBtn");
                game.Until("FigureBuyFilterUI/Root/List/Viewport/Content/Item(Clone)/Name");
                Assert.Equal(new[] { "铜铃" }, game.Texts("FigureBuyFilterUI/Root/List/Viewport/Content/Item(Clone)/Name"));
                game.Click("FigureBuyFilterUI/Root/BuyBtn");
                game.Until("FigureInfoUI/Root/ClickTips");
                Assert.Equal("铜铃", game.Text("FigureInfoUI/Root/Name"));
                Assert.Equal("9345", game.Text("SecondUIPanel(Clone)/Root/Gold"));
                game.Click("FigureInfoUI/Root/Mask");
                game.Until("MagicPanel/List/Viewport/Content/Item(Clone)#2/Using");
                Assert.Contains("{\"look_type\":13,\"look_id\":1403}]}", game.ServerLog());
            });
        }

        [Fact]
        public void OnAPhoneThePictureFromTheAlbumIsUploadedAsTheHead()
        {
            GameSession.Play(game =>
            {
                game.EnterMainScreen();
                game.Click("MainUpPanel/Player/HeadBtn");
                game.Until("Message/Head");
                game.Click("Message/Head");
                game.Until("ReviseHeadUI/Root/Info/Name");
                Assert.Equal("学徒", game.Text("ReviseHeadUI/Root/Info/Name"));
                // This test runs with android true. The album button uploads the picture, and the
                // upload-success tip appears.
                game.Click("Upload/Album");
                game.Until("TooltipUI/Root/SmallTip");
                Assert.Equal("头像上传成功", game.Text("SmallTip/Bg/Text"));
            }, android: true);
        }
    }
}
