/*
 * Checks rule helpers directly on the live game state. After entering the main screen, each test
 * calls game.Run with a lambda that calls RankUtil, ArenaUtil, ChannelUtil, IAPUtil or SystemUtil
 * and packs the answers into strings, which are asserted outside Run. Where a case needs changed
 * state (arena times, channel, config switches, player level), the lambda sets it before that
 * case. The last test's UI checks then drive SystemUtil and a GoTo against the same state.
 */
using System.Linq;
using Xunit;

namespace Game.Tests
{
    /// <summary>L12: the rank preview, the arena's daily window, the top-up offers of a channel and
    /// the feature unlock rules, called on a running game's own state.</summary>
    public class RankRulesTests
    {
        [Fact]
        public void TheRankPreviewListsEveryRankWithItsSeasonEndRewardAndMarksTheCurrentRank()
        {
            GameSession.Play(game =>
            {
                game.EnterMainScreen();
                // Each preview is flattened to name|icon|current flag|items, with each item
                // written as type x num. Four ranks come back, and only the second is flagged as
                // current.
                var previews = game.Run(() => RankUtil.GetRanksPreview().Select(p =>
                    p.Name + "|" + p.Ico + "|" + p.IsCurSeason + "|" + string.Join(",", p.Items.Select(i => i.Type + "x" + i.Num))).ToArray());
                Assert.Equal(new[]
                {
                    "青铜|Picture/BattleRecord/icon_c_1|False|1x500",
                    "白银|Picture/BattleRecord/icon_c_2|True|1x800",
                    "黄金|Picture/BattleRecord/icon_c_3|False|1x1000",
                    "大师|Picture/BattleRecord/icon_c_6|False|1x2000",
                }, previews);
            });
        }

        [Fact]
        public void TheArenaIsOpenFromItsStartUntilItsEndAndTheTipCountsToTheNextChange()
        {
            GameSession.Play(game =>
            {
                game.EnterMainScreen();
                var cases = game.Run(() =>
                {
                    var now = Singleton<ProxyLogin>.Instance.GetServerTime();
                    // s is the number of seconds since server midnight, and every window below is
                    // set as an offset from it.
                    int s = (int)(now - now.Date).TotalSeconds;
                    var arena = Singleton<ProxyArena>.Instance.DeafultArena;
                    // The lambda rewrites the default arena's start and end as offsets from now,
                    // then reports IsPlaying together with the tip.
                    System.Func<int, int, string> at = (start, end) =>
                    {
                        arena.start_time = s + start;
                        arena.end_time = s + end;
                        return ArenaUtil.IsPlaying() + " " + ArenaUtil.GetTimeTip();
                    };
                    // An end 7230 s away shows as 2 hours, and 90 s shows as 1 minute, so the tip
                    // drops the remainder. A start 630 s away shows as 10 minutes. A window that
                    // began 2.5 h ago and ends this second counts as closed, and tomorrow's start
                    // is 24 − 2.5 = 21.5 h away, which shows as 21 hours.
                    return new[]
                    {
                        at(-60, 2 * 3600 + 30),          // open: counts to the end
                        at(0, 90),                       // opens at its start second
                        at(10 * 60 + 30, 3 * 3600),      // not yet open: counts to today's start
                        at(-2 * 3600 - 1800, 0),         // closed at its end second: tomorrow's start
                    };
                });
                Assert.Equal("True 2小时后结束", cases[0]);
                Assert.Equal("True 1分钟后结束", cases[1]);
                Assert.Equal("False 10分钟后开始", cases[2]);
                Assert.Equal("False 21小时后开始", cases[3]);
            });
        }

        [Fact]
        public void TopUpOffersAreTheChannelsForTheDistrictElseThePlatforms()
        {
            GameSession.Play(game =>
            {
                game.EnterMainScreen();
                var offers = game.Run(() =>
                {
                    var bootstrap = UnitySingleton<LanteBex_Bootstrap>.Instance;
                    System.Func<DistrictType, string> ids = d => string.Join(",", ChannelUtil.GetTopupConfigs(d).Select(c => c.id));
                    // These two are read before the channel switch, while GooglePlay is set, but
                    // the returned array places them after the three AppStore results.
                    string googlePlay = ids(DistrictType.ChineseMainland), googlePlayHongKong = ids(DistrictType.HongKong);
                    bootstrap.ChannelType = ChannelType.AppStore;
                    string mainland = ids(DistrictType.ChineseMainland), hongKong = ids(DistrictType.HongKong), thailand = ids(DistrictType.Tailand);
                    // The product keys are read while AppStore is still set.
                    string products = string.Join(",", IAPUtil.GetProducts().Keys);
                    // Sets the channel to GooglePlay again before Run returns.
                    bootstrap.ChannelType = ChannelType.GooglePlay;
                    return new[] { mainland, hongKong, thailand, googlePlay, googlePlayHongKong, products };
                });
                // Under AppStore each district gets one offer: 1401, 1402 or 1403. Under
                // GooglePlay the mainland gets 1701,1702, and Hong Kong gets 1403.
                Assert.Equal("1401", offers[0]);
                Assert.Equal("1402", offers[1]);
                Assert.Equal("1403", offers[2]);
                Assert.Equal("1701,1702", offers[3]);
                Assert.Equal("1403", offers[4]);
                Assert.Equal("diamond60.appstore", offers[5]);
            });
        }

        [Fact]
        public void FeaturesUnlockByLevelOrBestRankUnlessTheSwitchOpensThemAll()
        {
            GameSession.Play(game =>
            {
                game.EnterMainScreen();
                var rules = game.Run(() =>
                {
                    var cfg = GameConfig.Instance.GuideStaticData;
                    var decks = SystemConfig.FindsystemById(81, false);
                    // At level 5 (the lambda sets the level back to 5 below), feature 51 is open
                    // and feature 71 is not. Raising the level to 6 opens 71.
                    string byLevel = SystemUtil.IsUnlock(51) + "," + SystemUtil.IsUnlock(71);
                    string byRank = SystemUtil.IsUnlock(61).ToString();
                    string noConfig = SystemUtil.IsUnlock(999).ToString();
                    // TournamentUI is bound to feature 51, and ShopUI has no bound config, so that
                    // lookup returns null.
                    string bound = SystemUtil.GetSystemConfigByBindUI("TournamentUI").id + "," + (SystemUtil.GetSystemConfigByBindUI("ShopUI") == null);
                    // A need_guide of 5 keeps feature 81 locked. It is then set to -1 before the
                    // switch case.
                    decks.need_guide = 5;
                    string guide = SystemUtil.IsUnlock(81).ToString();
                    decks.need_guide = -1;
                    // With SystemEnable on, feature 71 and unconfigured 999 both read open. The
                    // call with the third argument false still reads False.
                    cfg.SystemEnable = true;
                    string allOpen = SystemUtil.IsUnlock(71) + "," + SystemUtil.IsUnlock(999) + "," + SystemUtil.IsUnlock(71, false, false);
                    cfg.SystemEnable = false;
                    Singleton<ProxyUser>.Instance.SyncCharMsg.level = 6;
                    string levelled = SystemUtil.IsUnlock(71).ToString();
                    Singleton<ProxyUser>.Instance.SyncCharMsg.level = 5;
                    return new[] { byLevel, byRank, noConfig, bound, guide, allOpen, levelled };
                });
                Assert.Equal("True,False", rules[0]);
                Assert.Equal("False", rules[1]);
                Assert.Equal("False", rules[2]);
                Assert.Equal("51,True", rules[3]);
                Assert.Equal("False", rules[4]);
                Assert.Equal("True,True,False", rules[5]);
                Assert.Equal("True", rules[6]);

                // A rank-gated feature names the rank in its prompt; a screen bound to a locked
                // feature stays shut when a GoTo asks for it.
                game.Run(() => SystemUtil.IsUnlock(61, true));
                game.UntilText("SmallTip/Bg/Text", "达到大师段位解锁");
                // At level 4, GoTo to TournamentUI, which is bound to feature 51, shows the
                // level-5 prompt and does not open the screen. This matches 51 being open at level
                // 5 above.
                game.Run(() => { Singleton<ProxyUser>.Instance.SyncCharMsg.level = 4; ((MainUI)Singleton<UIManager>.Instance.GetCurUI(UIType.MainUI)).GoTo("TournamentUI"); return 0; });
                game.UntilText("SmallTip/Bg/Text", "5级解锁");
                Assert.False(game.Has("TournamentUI"));
            });
        }
    }
}
