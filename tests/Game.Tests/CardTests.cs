/*
 * Drives the game's card screens through a GameSession, each test running its whole flow inside
 * one GameSession.Play call. A test clicks, drags or types on UI paths, waits with Until,
 * UntilText, UntilLogged or UntilGone for a screen, a text or a server log line, and then asserts
 * on the shown text and on the requests recorded in ServerLog. OpenCards, Filter and EditFirstDeck
 * bundle the navigation the tests share. The Page, Face and DeckName paths are joined onto longer
 * paths to reach a card cell, its name label or a deck's name label.
 */
using Xunit;

namespace Game.Tests
{
    // Jobs 8-14: the starter deck, the collection, decks, upgrade, disassembly, collection rewards
    // and the pictorial, played from the main screen against the shipped scenario.
    public class CardTests
    {
        /// <summary>
        /// A card cell in the paged grids of LookCardUI, EditCardUI and PictorialUI; Page + "/" +
        /// Face reads that card's name.
        /// </summary>
        const string Page = "Pages/Flow/Page(Clone)/Cards/CardItem(Clone)";
        const string Face = "Item/OneCardItem(Clone)/Name";
        /// <summary>
        /// A deck's name label, appended after a Deck(Clone) or CardGroupEquipItem(Clone) path.
        /// </summary>
        const string DeckName = "Item/CardGroupItem(Clone)/Group/CardGroupBaseItem(Clone)/Name";

        /// <summary>
        /// Enters the main screen and opens the decks entrance, then waits for the requested entry
        /// button (LookBtn, EditBtn or TopicBtn) to appear before clicking it.
        /// </summary>
        static void OpenCards(GameSession game, string button)
        {
            game.EnterMainScreen();
            game.Click("MainBottomPanel/Decks");
            game.Until("CardEntranceUI/Root/" + button);
            game.Click("CardEntranceUI/Root/" + button);
        }

        // The collection (or a deck's editor) filtered to one colour and one cost.
        static void Filter(GameSession game, string ui, string color, int cost)
        {
            // Filter does not wait for anything, so callers must already have the ui's screen
            // open, as at the earlier Until on LookCardUI/Root/ScreenBtn.
            game.Click(ui + "/Root/Colors/" + color);
            game.Click(ui + "/Root/ScreenBtn");
            game.Click(ui + "/Root/Screen/Cost/Cost" + cost);
            game.Click(ui + "/Root/Screen/FinishBtn");
        }

        /// <summary>
        /// The first tournament tap offers two starter decks; the second tap goes straight to the
        /// tournament.
        /// </summary>
        [Fact]
        public void TheFirstTournamentTapOffersStarterDecksAndTheChosenOneLeadsToTheTournament()
        {
            GameSession.Play(game =>
            {
                game.EnterMainScreen();
                game.Click("Entries/Tournament");
                game.Until("CardGroupInitUI/Root/Decks/Deck2/ChoiceBtn");
                Assert.Equal("烈焰之心", game.Text("Decks/Deck1/Name"));
                Assert.Equal("森林之歌", game.Text("Decks/Deck2/Name"));
                game.Click("Decks/Deck2/ChoiceBtn");
                game.Until("CardGroupGetUI/Root/MatchBtn");
                // The granted deck's first card is 古树之灵, the grade 3 green card from the filter
                // checks.
                Assert.Equal("古树之灵", game.Text("CardGroupGetUI/Root/Cards/CardsViewPanel(Clone)/Cards/Viewport/Content/DeckCardItem(Clone)/CardItem(Clone)/" + Face + "#1"));
                Assert.False(game.Has("CardGroupInitUI"));
                // The guide log line is awaited first, so the assertion below finds the request
                // that selected Deck2 (森林之歌) already in the log.
                game.UntilLogged("MSG_ADD_GUIDE_NEW_FUN {\"_value\":10000}");
                Assert.Contains("MSG_SELECT_INIT_CARD_GROUP {\"_value\":2}", game.ServerLog());
                game.Click("CardGroupGetUI/Root/CloseBtn");
                // A second tap must not show the starter choice again; it reaches the matching
                // panel, whose equipped deck is the tester's 红白速攻 rather than the starter just
                // chosen.
                game.Click("Entries/Tournament");
                game.Until("TournamentUI/Root/MatchingPanel/MatchBtn");
                Assert.Equal("12", game.Text("MatchingPanel/SeasonWin"));
                Assert.Equal("红白速攻", game.Text("MatchingPanel/Deck/CardGroupEquipItem(Clone)/" + DeckName));
                Assert.False(game.Has("CardGroupInitUI"));
            });
        }

        [Fact]
        public void TheCollectionFollowsItsFiltersAndACardOpensItsDetailsRelatedCardsAndExplanation()
        {
            GameSession.Play(game =>
            {
                OpenCards(game, "LookBtn");
                // The sixth cell must exist before reading the page text; the unfiltered
                // collection spans two pages.
                game.Until("LookCardUI/Root/" + Page + "#6");
                Assert.Equal("1/2", game.Text("LookCardUI/Root/Pages/PageText"));
                game.Click("LookCardUI/Root/Colors/Green");
                // UntilText waits for the page count to become 1/1; after that the green grid has
                // exactly three cells, since a third is present and a fourth is not.
                game.UntilText("LookCardUI/Root/Pages/PageText", "1/1");
                Assert.Equal("藤蔓缠绕", game.Text(Page + "/" + Face + "#1"));
                Assert.True(game.Has(Page + "#3"));
                Assert.False(game.Has(Page + "#4"));
                // The cost screen is opened by hand rather than through Filter, because Filter
                // would also click a colour button while green is already chosen.
                game.Click("LookCardUI/Root/ScreenBtn");
                game.Click("LookCardUI/Root/Screen/Cost/Cost2");
                game.Click("LookCardUI/Root/Screen/FinishBtn");
                // Green and cost 2 together leave one card, 森林守卫, read from the unnumbered cell
                // path.
                Assert.False(game.Has(Page + "#2"));
                Assert.Equal("森林守卫", game.Text(Page + "/" + Face));
                game.Click(Page);
                game.Until("CardDetailUI/Root/Title");
                Assert.Equal("森林守卫", game.Text("CardDetailUI/Root/Title"));
                Assert.Equal("坚守：获得2点护甲。", game.Text("CardDetailUI/Root/Desc/Text"));
                // The details screen has its own two-page card strip, separate from the
                // collection's pages.
                Assert.Equal("1/2", game.Text("CardDetailUI/Root/Cards/PageText"));
                // The related-cards screen lists 藤蔓缠绕 for 森林守卫; it is closed before opening the
                // explanation screen.
                game.Click("CardDetailUI/Root/Btns/RelevanceBtn");
                game.Until("RelatedUI/Root/Cards/Template(Clone)");
                Assert.Equal("藤蔓缠绕", game.Text("RelatedUI/Root/Cards/Template(Clone)/Card/OneCardItem(Clone)/Name"));
                game.Click("RelatedUI/Root/CloseBtn");
                game.Click("CardDetailUI/Root/Btns/ExplainBtn");
                game.Until("CardExplainUI/Root/Items/Template(Clone)/Text#1");
                Assert.Equal("费用：使用这张卡牌需要的费点", game.Text("CardExplainUI/Root/Items/Template(Clone)/Text#1"));
            });
        }

        [Fact]
        public void ADeckTakesCardsUnderItsLimitsIsSavedRenamedAndAnotherDeckDeleted()
        {
            GameSession.Play(game =>
            {
                OpenCards(game, "EditBtn");
                // Waiting for the second deck item ensures the list has loaded before reading deck
                // 1's name.
                game.Until("DeckUI/Root/Decks/Viewport/Content/Deck(Clone)#2");
                Assert.Equal("红白速攻", game.Text("Deck(Clone)/" + DeckName + "#1"));
                game.Click("DeckUI/Root/Decks/Viewport/Content/Deck(Clone)#1");
                game.Until("EditCardUI/Root/Deck/Count");
                // Deck 1 holds seven of eight cards at the tester's level.
                Assert.Equal("7/8", game.Text("EditCardUI/Root/Deck/Count"));
                // A green card would make four colour points: the game's prompt, the deck unchanged.
                game.Click("EditCardUI/Root/Colors/Green");
                // With green chosen, each card in the grid carries the colour-limit label.
                Assert.Equal("颜色超限", game.Text(Page + "/Limit/Text#1"));
                game.Click(Page + "#1");
                // Trying to add the card from its details gives the three-point tip and leaves the
                // count at 7/8.
                game.Until("CardDetailUI/Root/Btns/CardGroupBtn");
                game.Click("CardDetailUI/Root/Btns/CardGroupBtn");
                game.UntilText("TooltipUI/Root/SmallTip/Bg/Text", "卡组最多只能有3个色点");
                Assert.Equal("7/8", game.Text("EditCardUI/Root/Deck/Count"));
                game.Click("CardDetailUI/Root/CloseBtn");
                // Green is clicked a second time before Filter chooses red and cost 8, so the grid
                // is no longer held to green.
                game.Click("EditCardUI/Root/Colors/Green");
                Filter(game, "EditCardUI", "Red", 8);
                game.Click(Page);
                game.Until("CardDetailUI/Root/Btns/CardGroupBtn");
                // The cost-8 red card can be added, so its details button offers to put it in the
                // deck.
                Assert.Equal("放入卡组", game.Text("CardDetailUI/Root/Btns/CardGroupBtn/Text"));
                game.Click("CardDetailUI/Root/Btns/CardGroupBtn");
                Assert.Equal("8/8", game.Text("EditCardUI/Root/Deck/Count"));
                // With the card added, the deck is full at 8/8 and the cell shows that its copies
                // are used up.
                Assert.Equal("已用完", game.Text(Page + "/Limit/Text"));
                game.Click("CardDetailUI/Root/CloseBtn");
                game.Click("EditCardUI/Root/Deck/SaveBtn");
                game.UntilText("TooltipUI/Root/SmallTip/Bg/Text", "卡组保存成功");
                // The saved request lists the deck's uuids with the added cost-8 card, uuid 109,
                // last after the seven already in deck 1.
                Assert.Contains("MSG_UPDATE_CARDGROUP_REQ {\"GroupID\":1,\"CardUUID\":[112,101,103,114,107,111,105,109]", game.ServerLog());
                game.Type("EditCardUI/Root/Deck/Name", "烈焰突击");
                game.UntilText("TooltipUI/Root/SmallTip/Bg/Text", "卡组名称修改成功");
                Assert.Contains("MSG_CARDGROUP_NAME_REQ {\"GroupID\":1,\"GroupName\":\"\\u70C8\\u7130\\u7A81\\u51FB\"}", game.ServerLog());
                game.Click("EditCardUI/Root/CloseBtn");
                // Closing the editor returns to the deck list, which shows the new name on deck 1.
                game.UntilText("Deck(Clone)/" + DeckName + "#1", "烈焰突击");
                // Deletes the second deck through the confirmation dialog; the response with
                // managetype 1 and GroupID 2 marks the deletion as done.
                game.Click("DeckUI/Root/Decks/Viewport/Content/Deck(Clone)/DeleteBtn#2");
                game.Until("TooltipUI/Root/OkCancelTip/OkBtn");
                Assert.Equal("确定删除这个卡组吗？", game.Text("OkCancelTip/Bg/Text"));
                game.Click("TooltipUI/Root/OkCancelTip/OkBtn");
                game.UntilLogged("MSG_CARDGROUP_MANAGE_RES {\"errorCode\":0,\"managetype\":1,\"GroupID\":2");
                // After the deletion, the deck list ends with a locked slot.
                game.UntilText("DeckUI/Root/Decks/Viewport/Content/Deck(Clone)/Lock/Text", "1级解锁");   // the open list follows
            });
        }

        /// <summary>
        /// Opens deck 1's editor and waits for its count label, leaving the editor at 7/8 for the
        /// tests that follow.
        /// </summary>
        static void EditFirstDeck(GameSession game)
        {
            OpenCards(game, "EditBtn");
            game.Until("DeckUI/Root/Decks/Viewport/Content/Deck(Clone)#1");
            game.Click("DeckUI/Root/Decks/Viewport/Content/Deck(Clone)#1");
            game.Until("EditCardUI/Root/Deck/Count");
        }

        [Fact]
        public void ACardDraggedIntoAFullDeckOpensTheReplaceScreenAndOneDraggedOutLeavesTheDeck()
        {
            GameSession.Play(game =>
            {
                EditFirstDeck(game);
                // The fourth grid card fills the last free slot, taking the deck to 8/8 without
                // the replace screen.
                game.Drag(Page + "#4", "EditCardUI/Root/Deck");
                game.UntilText("EditCardUI/Root/Deck/Count", "8/8");
                Assert.False(game.Has("CardReplaceUI"));
                // A drag into a deck that is already full opens CardReplaceUI instead of adding
                // the card; the deck keeps its eight cards, with 炎龙 eighth.
                game.Drag(Page + "#1", "EditCardUI/Root/Deck");
                game.UntilText("CardReplaceUI/Root/Title", "卡组已满，选择一张替换");
                Assert.Equal("8/8", game.Text("CardReplaceUI/Root/Info/CardsInfoPanel(Clone)/Count"));
                Assert.Equal("炎龙", game.Text("CardReplaceUI/Root/Cards/CardsViewPanel(Clone)/Cards/Viewport/Content/DeckCardItem(Clone)/CardItem(Clone)/" + Face + "#8"));
                Assert.Equal("8/8", game.Text("EditCardUI/Root/Deck/Count"));
                game.Click("CardReplaceUI/Root/CloseBtn");
                // Dragging the deck's first card back onto the pages removes it; the saved list
                // then lacks 112, the uuid that came first in the earlier save.
                game.Drag("EditCardUI/Root/Deck/Cards/Viewport/Content/DeckCardItem(Clone)#1", "EditCardUI/Root/Pages");
                game.UntilText("EditCardUI/Root/Deck/Count", "7/8");
                game.Click("EditCardUI/Root/Deck/SaveBtn");
                game.UntilLogged("MSG_UPDATE_CARDGROUP_REQ {\"GroupID\":1,\"CardUUID\":[101,103,114,107,111,105,109]");
            });
        }

        [Fact]
        public void ACardPastTheColourPointsShowsTheRuleOnceThenTheShortTip()
        {
            GameSession.Play(game =>
            {
                EditFirstDeck(game);
                game.Click("EditCardUI/Root/Colors/Green");
                // The first drag past three colour points opens the full rule screen.
                game.Drag(Page + "#1", "EditCardUI/Root/Deck");
                game.Until("ColorPointRuleUI/Root/MoreBtn");
                Assert.Equal("一个卡组中所有卡牌的色点合计不能超过3点。", game.Text("ColorPointRuleUI/Root/Text"));
                // More replaces the rule screen with the description screen, so the rule screen is
                // gone once the description opens.
                game.Click("ColorPointRuleUI/Root/MoreBtn");
                game.Until("ColorPointDescUI/Root/CloseBtn");
                Assert.False(game.Has("ColorPointRuleUI"));
                game.Click("ColorPointDescUI/Root/CloseBtn");
                // A repeat of the same drag shows only the short tip, not the rule screen, and
                // leaves the deck at 7/8.
                game.Drag(Page + "#1", "EditCardUI/Root/Deck");
                game.Until("ColorPointTipUI/Root/Text");
                Assert.Equal("色点已满", game.Text("ColorPointTipUI/Root/Text"));
                Assert.False(game.Has("ColorPointRuleUI"));
                Assert.Equal("7/8", game.Text("EditCardUI/Root/Deck/Count"));
                game.UntilGone("ColorPointTipUI/Root/Text");   // it closes itself
            });
        }

        [Fact]
        public void AnUpgradeCostsTheTablesGoldAndShowsTheNewLevelWhileTooLittleGoldIsRefused()
        {
            GameSession.Play(game =>
            {
                OpenCards(game, "LookBtn");
                game.Until("LookCardUI/Root/ScreenBtn");
                // Red and cost 2 pick 火焰剑士, uuid 103, at level 2; the next step's 200 gold is the
                // same figure CardUtil.GetUpgradeGold gives for level 3.
                Filter(game, "LookCardUI", "Red", 2);
                game.Click(Page);
                game.Until("CardDetailUI/Root/Btns/UpgradeBtn");
                game.Click("CardDetailUI/Root/Btns/UpgradeBtn");
                game.Until("CardUpgradeUI/Root/Normal/UpgradeBtn");
                Assert.Equal("2", game.Text("Normal/Now/Lv"));
                Assert.Equal("200", game.Text("Normal/Cost/Gold/Text"));
                game.Click("CardUpgradeUI/Root/Normal/UpgradeBtn");
                // After the upgrade the screen shows level 3 and the next step's cost now includes
                // the red material 赤焰精华.
                game.UntilText("CardUpgradeUI/Root/Normal/Now/Lv", "3");
                Assert.Equal("12145", game.Text("CardUpgradeUI/Root/Money/Gold"));
                Assert.Equal("赤焰精华", game.Text("Normal/Cost/Materials/Item1/Name"));
                Assert.Contains("MSG_UPLEVEL_CARD_REQ {\"uuid\":103}", game.ServerLog());
                game.Click("CardUpgradeUI/Root/CloseBtn");
                game.Click("CardDetailUI/Root/CloseBtn");
                // Resetting the filter and choosing cost 8 opens the level-1 cost-8 card, uuid
                // 109, whose 15000 gold upgrade the tester cannot pay.
                game.Click("LookCardUI/Root/ScreenResetBtn");
                game.Click("LookCardUI/Root/ScreenBtn");
                game.Click("LookCardUI/Root/Screen/Cost/Cost8");
                game.Click("LookCardUI/Root/Screen/FinishBtn");
                game.Click(Page);
                game.Until("CardDetailUI/Root/Btns/UpgradeBtn");
                game.Click("CardDetailUI/Root/Btns/UpgradeBtn");
                game.UntilText("Normal/Cost/Gold/Text", "15000");
                game.Click("CardUpgradeUI/Root/Normal/UpgradeBtn");
                game.UntilText("TooltipUI/Root/SmallTip/Bg/Text", "金币不足");
                // When gold runs short the level stays at 1 and no upgrade request for uuid 109 is
                // sent.
                Assert.Equal("1", game.Text("Normal/Now/Lv"));
                Assert.DoesNotContain("MSG_UPLEVEL_CARD_REQ {\"uuid\":109}", game.ServerLog());
            });
        }

        [Fact]
        public void SurplusRareCopiesBreakForTheGoldAndMaterialsTheGameComputes()
        {
            GameSession.Play(game =>
            {
                OpenCards(game, "LookBtn");
                game.Until("LookCardUI/Root/BreakBtn");
                game.Click("LookCardUI/Root/BreakBtn");
                game.Until("DisassembleUI/Root/Normal/BreakBtn");
                // Only one surplus copy is offered, and it yields 30 gold and 3 白羽精华.
                Assert.Equal("1/1", game.Text("DisassembleUI/Root/Normal/Tip"));
                Assert.Equal("30", game.Text("Normal/Rewards/Template(Clone)/Text#1"));
                Assert.Equal("白羽精华", game.Text("Normal/Rewards/Template(Clone)/Name#2"));
                Assert.Equal("3", game.Text("Normal/Rewards/Template(Clone)/Text#2"));
                game.Click("DisassembleUI/Root/Normal/DetailsBtn");
                game.Until("DisassembleDetailsUI/Root/Count");
                Assert.Equal("圣光骑士", game.Text("DisassembleDetailsUI/Root/Cards/Viewport/Content/Card(Clone)/OneCardItem(Clone)/Name"));
                game.Click("DisassembleDetailsUI/Root/ReturnBtn");
                game.Click("DisassembleUI/Root/Normal/BreakBtn");
                game.Until("TooltipUI/Root/OkCancelTip/OkBtn");
                game.Click("TooltipUI/Root/OkCancelTip/OkBtn");
                game.Until("AwardTipUI/Root/BackGroud/Award/1/Text");
                Assert.Equal("30", game.Text("AwardTipUI/Root/BackGroud/Award/1/Text"));
                // The break request names uuid 119, the surplus 圣光骑士, with break type 1.
                Assert.Contains("MSG_BREAK_CARD_REQ {\"carduuid\":[119],\"breaktyep\":1}", game.ServerLog());
                game.Click("AwardTipUI/Root/BackGroud/CloseBtn");
                // The materials (an item reward) go on to the card deal, which shows the reward's
                // cards: none here; its close ends the chain.
                game.Until("OpenCardAwardUI/Root/CloseBtn");
                // The card-deal screen follows the award screen; with no cards in this reward it
                // shows no card cells.
                Assert.False(game.Has("OpenCardAwardUI/Root/Single/Cards/Card(Clone)"));
                game.Click("OpenCardAwardUI/Root/CloseBtn");
                game.UntilGone("OpenCardAwardUI/Root/CloseBtn");
                // One card of a deck, from its details: level-up gold back at half, then its grade's.
                Filter(game, "LookCardUI", "Red", 2);
                game.Click(Page);
                game.Until("CardDetailUI/Root/Btns/ResolveBtn");
                game.Click("CardDetailUI/Root/Btns/ResolveBtn");
                game.Until("ResolveUI/Root/Rewards/Item1/Text");
                Assert.Equal("60", game.Text("ResolveUI/Root/Rewards/Item1/Text"));
                Assert.Equal("赤焰精华", game.Text("ResolveUI/Root/Rewards/Item2/Name"));
                game.Click("ResolveUI/Root/BreakBtn");
                game.Until("TooltipUI/Root/OkCancelTip/Bg/Text");
                // The confirmation names the deck that holds the card; the test stops there and
                // never confirms the resolve.
                Assert.Equal("这张卡牌在卡组“红白速攻”中，确定分解吗？", game.Text("TooltipUI/Root/OkCancelTip/Bg/Text"));
            });
        }

        [Fact]
        public void ACompleteThemeAndAnEditionStepGiveTheirRewards()
        {
            GameSession.Play(game =>
            {
                OpenCards(game, "TopicBtn");
                game.Until("CardTopicUI/Root/Themes/List/Viewport/Content/Theme(Clone)#2");
                Assert.Equal("烈焰军团", game.Text("Theme(Clone)/Name#1"));
                // The first theme is complete at 4/4 while the second has 3/4, and the progress
                // bar reads 1.
                Assert.Equal("4/4", game.Text("Theme(Clone)/CollectNum#1"));
                Assert.Equal("3/4", game.Text("Theme(Clone)/CollectNum#2"));
                Assert.Equal("1", game.Text("CardTopicUI/Root/Bar/Value"));
                game.Click("Theme(Clone)#2");
                game.Until("CardThemeUI/Root/Name");
                Assert.Equal("森林守望", game.Text("CardThemeUI/Root/Name"));
                Assert.Equal("3/4", game.Text("CardThemeUI/Root/CollectNum"));
                game.Click("CardThemeUI/Root/CloseBtn");
                // Claiming the complete theme sends theme_id 1 and awards 200.
                game.Click("Theme(Clone)/ClaimBtn#1");
                game.Until("AwardTipUI/Root/BackGroud/Award/1/Text");
                Assert.Equal("200", game.Text("AwardTipUI/Root/BackGroud/Award/1/Text"));
                Assert.Contains("MSG_GET_THEME_REWARD_REQ {\"theme_id\":1}", game.ServerLog());
                game.Click("AwardTipUI/Root/BackGroud/CloseBtn");
                game.Click("Box(Clone)/Icon#1");
                // The box's reward shows only after the server's response, so the log is awaited
                // before the 100 award text.
                game.UntilLogged("MSG_GET_VERSION_REWARD_RES");
                game.UntilText("AwardTipUI/Root/BackGroud/Award/1/Text", "100");
                Assert.Contains("MSG_GET_VERSION_REWARD_REQ {\"version_id\":1,\"version_progress\":1}", game.ServerLog());
            });
        }

        [Fact]
        public void ThePictorialShowsEveryCardOwnedOrNotAndCanKeepToTheOwnedOnes()
        {
            GameSession.Play(game =>
            {
                OpenCards(game, "TopicBtn");
                game.Until("CardTopicUI/Root/PictorialBtn");
                game.Click("CardTopicUI/Root/PictorialBtn");
                game.Until("PictorialUI/Root/" + Page + "#10");
                // The count is owned cards over all cards, with eleven owned; the total is not
                // fixed by the test.
                Assert.Matches(@"^11/\d+$", game.Text("PictorialUI/Root/CardNum"));   // owned of all the cards
                Assert.Equal("1/2", game.Text("PictorialUI/Root/ThemeColNum"));
                Assert.Equal("天使长", game.Text("PictorialUI/Root/" + Page + "/" + Face + "#7"));
                // Clicking a card opens its introduction screen even though the card is not owned.
                game.Click("PictorialUI/Root/" + Page + "#7");
                game.Until("TopicUnlockUI/Root/Name");
                Assert.Equal("天使长", game.Text("TopicUnlockUI/Root/Name"));
                Assert.Equal("天界军团的统领。", game.Text("TopicUnlockUI/Root/Introduce"));
                game.Click("TopicUnlockUI/Root/CloseBtn");
                game.Click("PictorialUI/Root/Filter/FilterTog");
                game.Click("PictorialUI/Root/Screen/NotHave");
                // Keeping to the owned cards, eleven at ten a page, gives two pages and a full
                // first page; the seventh cell then holds a different card from 天使长.
                game.UntilText("PictorialUI/Root/Pages/PageText", "1/2");   // the owned cards, ten a page
                Assert.True(game.Has("PictorialUI/Root/" + Page + "#10"));
                Assert.NotEqual("天使长", game.Text("PictorialUI/Root/" + Page + "/" + Face + "#7"));
            });
        }
    }
}
