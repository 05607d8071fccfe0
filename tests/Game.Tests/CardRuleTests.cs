using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Game.Tests
{
    // L4-L6: deck rules and costs (CardUtil), card and item filtering and sorting (CardFilter,
    // ProxyCard, ItemHelper, ShopHelper), deck codes (ToolUtils), run in the game's domain on the
    // shipped tables and, where they need it, the tester's cards synced at login.
    public class CardRuleTests
    {
        // Runs checks in the game's domain; an assertion's message comes back in a plain exception
        // (xunit's own do not cross domains).
        static void InGame(Action checks)
        {
            try { checks(); }
            catch (Exception e) { throw new Exception(e.GetType().Name + ": " + e.Message); }
        }

        static Card Owned(uint uid) { return Singleton<ProxyCard>.Instance.GetCardByUid(uid); }

        static List<Card> Deck(params uint[] uids) { return uids.Select(Owned).ToList(); }

        static List<string> Names(List<Card> cards) { return cards.Select(c => c.card.name).OrderBy(n => n).ToList(); }

        static List<string> Sorted(params string[] names) { return names.OrderBy(n => n).ToList(); }

        [Fact]
        public void DeckLimitsCountColourPointsCopiesAndOwnedCopies()
        {
            GameSession.Play(game =>
            {
                game.EnterMainScreen();
                game.Run(() => InGame(() =>
                {
                    // The tester's deck 1: red 1~1 and 1~2 cards and white 2~1 ones, three points.
                    var deck = Singleton<ProxyCard>.Instance.GetGroupCards(1);
                    Assert.Equal(7, deck.Count);
                    Assert.Equal(new Dictionary<int, int> { { 1, 2 }, { 2, 1 } }, CardUtil.GetColorType(deck));
                    Assert.False(CardUtil.IsColorLimit(deck));
                    Assert.True(CardUtil.CheckEditLimit(deck, Owned(117)));    // a green point more
                    Assert.False(CardUtil.CheckEditLimit(deck, Owned(109)));   // red 1~2 adds nothing
                    // 火焰剑士: grade 1 allows three copies; the tester owns four, two are in the deck.
                    Assert.False(CardUtil.IsCountLimit(deck, Owned(102)));
                    deck.Add(Owned(102));
                    Assert.True(CardUtil.IsCountLimit(deck, Owned(104)));
                    Assert.False(CardUtil.IsUsedLimit(deck, Owned(104)));
                    // 白羽射手: its only copy is in the deck.
                    Assert.True(CardUtil.IsUsedLimit(deck, Owned(114)));
                    Assert.True(CardUtil.CheckEditLimit(deck, Owned(114)));
                    // Level 5: eight cards and three decks; the fourth deck opens at level 6.
                    Assert.Equal(8, CardUtil.GetMaxCardCountByCurLv());
                    Assert.Equal(3, CardUtil.GetCardGroupCount());
                    Assert.Equal(10, CardUtil.GetMaxCardCountByExpConfig());
                    Assert.Equal(6, CardUtil.GetCardGridUnlockLv(9));
                    Assert.Equal(4, CardUtil.MaxCardGroupCount);
                    Assert.Equal(4, CardUtil.GetUnlockPlayerLv(3));
                    Assert.Equal("新卡组2", CardUtil.GetCardGroupName(Singleton<ProxyCard>.Instance.GetGroupData(2)));
                }));
            });
        }

        [Fact]
        public void UpgradeAndBreakCostsComeFromTheGradeAndLevelTables()
        {
            GameSession.Play(game =>
            {
                game.EnterMainScreen();
                game.Run(() => InGame(() =>
                {
                    var swordsman = Owned(103);   // 火焰剑士, grade 1, red, level 2
                    Assert.Equal(200, CardUtil.GetUpgradeGold(swordsman, 3));
                    Assert.Equal(200 + 300 + 400, CardUtil.GetUpgradeGold(swordsman, 5));
                    Assert.Empty(CardUtil.GetUpgradeMaterials(swordsman, 3));
                    var materials = CardUtil.GetUpgradeMaterials(swordsman, 5);   // steps 3 and 4
                    Assert.Equal(1301, materials.Single().Type);
                    Assert.Equal(1 + 2, materials.Single().Num);
                    var mage = Owned(105);   // 烈焰法师, grade 2, red, level 3
                    Assert.Equal((300 + 600) / 2 + 30, CardUtil.GetResolveGold(mage));
                    Assert.Equal(3, CardUtil.GetResolveMaterials(mage).Single(m => m.Type == 1301).Num);
                    var knight = Owned(110);  // 圣光骑士, grade 2, white, level 2
                    Assert.Equal(CardUtil.GetResolveGold(mage) + CardUtil.GetResolveGold(knight), CardUtil.GetResolveGold(new List<Card> { mage, knight }));
                    Assert.Equal(3, CardUtil.GetResolveMaterials(new List<Card> { mage, knight }).Single(m => m.Type == 1302).Num);
                    Assert.False(CardUtil.IsMaxLv(1301, 9));
                    Assert.True(CardUtil.IsMaxLv(1301, 10));
                    Assert.True(CardUtil.IsMaxLv(1312, 1));   // 自然之怒 does not upgrade
                    Assert.Equal(5, CardUtil.GetUnlockLv(5));
                    Assert.Equal("烈焰斩：对一个敌人造成4点伤害。", CardUtil.GetSkillDesc(swordsman.card, 3));
                    Assert.Equal(new List<int> { 1301 }, CardUtil.GetAllSkillIds(swordsman.card, 1));
                }));
            });
        }

        [Fact]
        public void FiltersQueriesAndSortsPickTheCardsAndItemsTheirRulesName()
        {
            GameSession.Play(game =>
            {
                game.EnterMainScreen();
                game.Run(() => InGame(() =>
                {
                    var filter = new CardFilter();
                    Assert.Equal(11, filter.GetByCustomList().Count);   // owned cards, one a config id
                    filter.ChangeHasCrads(true, false);
                    Assert.Equal(15, filter.GetByCustomList().Count);
                    filter.ChangeColor(new List<int> { 2 }, false);
                    Assert.Equal(Sorted("圣光骑士", "治愈之光", "白羽射手", "天使长"), Names(filter.GetByCustomList()));
                    filter.ChangeColor(new List<int> { 0 }, false);
                    filter.ChangeCost(1, false);      // cost 1 or less
                    Assert.Equal(Sorted("林地斥候", "治愈之光", "藤蔓缠绕"), Names(filter.GetByCustomList()));
                    filter.ChangeCost(8, false);      // 8 and more
                    Assert.Equal(Sorted("炎龙"), Names(filter.GetByCustomList()));
                    filter.ChangeCost(0, false);
                    filter.ChangeJob(4, false);       // strategies
                    Assert.Equal(4, filter.GetByCustomList().Count);
                    filter.ChangeJob(2, false);
                    filter.ChangeGrade(3, false);
                    Assert.Equal(Sorted("古树之灵", "天使长"), Names(filter.GetByCustomList()));
                    filter.ResetData(true, true, true, true, true, false, false, false);
                    filter.ChangeKeywords("火", false);
                    Assert.Equal(Sorted("火焰剑士", "火球术"), Names(filter.GetByCustomList()));

                    var cards = Singleton<ProxyCard>.Instance;
                    Assert.Equal(2, cards.GetCardByMaxLv(1301).Lv);
                    Assert.Equal(4, cards.GetCardCount(1301));
                    // Copies past the grade's deck limit, at level 1 and in no deck: a 火焰剑士 (the
                    // lower uid is spared) and the third 圣光骑士; the automatic break takes grade 1.
                    Assert.Equal(new uint[] { 104, 119 }, cards.GetBreakCards().Select(c => c.Uid).OrderBy(u => u));
                    Assert.Equal(104u, cards.GetAutoBreakCards(cards.GetBreakCards()).Single().Uid);
                    // Sellable red cards: above grade 1 and in no deck.
                    Assert.Equal(new uint[] { 106, 109 }, cards.GetCardsBySell(1).Select(c => c.Uid).OrderBy(u => u));
                    Assert.Equal(new uint[] { 106, 109, 110, 119, 17006 }, cards.GetCardsBySell().Select(c => c.Uid).OrderBy(u => u));   // every colour

                    var sorted = cards.GetGroupCards(1);
                    sorted.CustomSort("cost_rev,lv_rev,id");
                    Assert.Equal(new uint[] { 105, 107, 111, 103, 101, 114, 112 }, sorted.Select(c => c.Uid));

                    var rewards = ItemHelper.ConvertToItemModels("1~100|1301~2|1~50|0");
                    Assert.Equal(2, rewards.Count);
                    Assert.Equal(150, rewards.Single(r => r.Type == 1).Num);
                    Assert.Equal(2, rewards.Single(r => r.Type == 1301).Num);

                    var offer = new ShopConfig.shop { gold_price = 100, diamond_price = 0, coupon_price = 20, sale_start_time = "2023-11-01", sale_end_time = "2023-12-01" };
                    Assert.Equal(new[] { 1, 5 }, offer.GetBuyInfos().Select(m => m.Type));
                    Assert.True(ToolUtils.IsDiscounting(offer));          // server time is 2023-11-14
                    offer.sale_end_time = "2023-11-10";
                    Assert.False(ToolUtils.IsDiscounting(offer));
                    Assert.False(ToolUtils.IsLimitBuy(offer));
                    offer.week_buy_limit = 2;
                    Assert.True(ToolUtils.IsLimitBuy(offer));
                }));
            });
        }

        [Fact]
        public void DeckCodesCarryEachCardsStrIdAndLevelBothWays()
        {
            GameSession.Play(game =>
            {
                game.Until("LoginBtns/Official");   // the tables load once the game has started
                game.Run(() => InGame(() =>
                {
                    // Header 2, then str_id << 4 | level 1, low byte first.
                    string code = ToolUtils.Cardgroup2string(new List<int> { 1301, 1310, 1312 });
                    Assert.Equal(Convert.ToBase64String(new byte[] { 2, 0x11, 0, 0xA1, 0, 0xC1, 0 }), code);
                    Assert.Equal(code, ToolUtils.CardgroupUInt2string(new List<uint> { 1301, 1310, 1312 }));
                    Assert.Equal(new List<int> { 1, 10, 12 }, ToolUtils.ToHexCardGroup(code));
                    Assert.Equal(new List<int> { 1301, 1310, 1312 }, ToolUtils.FindCardDateByStrID(ToolUtils.ToHexCardGroup(code)));
                    var withLevels = ToolUtils.ToHexCardGroupAndLV(Convert.ToBase64String(new byte[] { 2, 0xC5, 0x12, 0x13, 0 }));
                    Assert.Equal(300, withLevels[0].id);
                    Assert.Equal(5, withLevels[0].lv);
                    Assert.Equal(1, withLevels[1].id);
                    Assert.Equal(3, withLevels[1].lv);
                    Assert.Equal(Convert.ToBase64String(new byte[] { 2 }), ToolUtils.Cardgroup2string(new List<int>()));
                    // A starter deck's cards, as the weekly decks carry them.
                    var starter = ToolUtils.GetCardDeck(CardDeckConfig.FindcarddeckById(2));
                    Assert.Equal(8, starter.Count);
                    Assert.Equal(new List<int> { 1305, 1306, 1307, 1307, 1308, 1308, 1309, 1310 }, ToolUtils.FindCardDateByStrID(ToolUtils.ToHexCardGroup(ToolUtils.Cardgroup2string(starter))));
                }));
            });
        }
    }
}
