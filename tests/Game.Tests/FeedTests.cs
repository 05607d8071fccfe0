/*
 * Drives the chat window's feed tab through GameSession by object paths: reading the scenario's
 * posts, liking and commenting, deleting and writing an own post, and sharing a deck and a stall
 * as posts. Each test calls GameSession.Play, which starts a new session from the scenario file,
 * so a post deleted or added in one test is back to the scenario's state in the next. OpenFeed and
 * OpenOwnPosts hold the shared navigation. Checks read screen texts and, for the shares, the
 * publish request in the server log.
 */
using Xunit;

namespace Game.Tests
{
    /// <summary>The social feed (job 44): ChatUI's feed tab through ProxyDynamic and the server
    /// stand-in's dynamic endpoints, with the shipped scenario's posts and comments.</summary>
    public class FeedTests
    {
        /// <summary>
        /// Logs in and opens the feed tab, returning only once the first post's text is on screen,
        /// so callers can read the rows at once.
        /// </summary>
        static void OpenFeed(GameSession game)
        {
            game.EnterMainScreen();
            game.Click("MainBottomPanel/Chat/ChatBtn");
            // Each Until comes before its Click because Click fails at once on an object that is
            // not there yet.
            game.Until("ChatUI/Root/Tabs/DongTai");
            game.Click("ChatUI/Root/Tabs/DongTai");
            game.Until("DynamicItem1/Msg/Info");
        }

        [Fact]
        public void TheFeedListsPostsALikeAndACommentShowTheNewCountsAndReadCommentsDropTheTip()
        {
            GameSession.Play(game =>
            {
                OpenFeed(game);
                Assert.Equal("Just reached Silver with my new deck!", game.Text("DynamicItem1/Msg/Info"));
                Assert.Equal("Fenn's Stall", game.Text("DynamicItem2/Msg/Title"));
                // The red tip counts one new comment; reading that comment at the end of the test
                // makes the tip go.
                Assert.Equal("你有1条新评论", game.Text("Dynamic/Child/RedTips/Text"));
                game.Click("DynamicItem1/Love");
                // The count is polled, since it can change some frames after the click rather than
                // at once.
                game.UntilText("DynamicItem1/Love/likenum", "4");

                game.Click("DynamicItem1/Comment");
                game.Until("CommentUI/Root/List/Viewport/Content/Discuss/Comment");
                Assert.Equal("Congrats!", game.Text("Discuss/Comment"));
                game.Type("CommentUI/Root/Review/Input", "Nice climb");
                game.Click("CommentUI/Root/Review/SendBtn");
                game.UntilText("Discuss/Comment#1", "Nice climb");
                // Texts lists every comment row: the new comment comes first, above the older one.
                Assert.Equal(new[] { "Nice climb", "Congrats!" }, game.Texts("Discuss/Comment"));
                Assert.Equal("评论成功", game.Text("SmallTip/Bg/Text"));
                // the feed's row and the comment window's post
                Assert.Equal(new[] { "2", "2" }, game.Texts("DynamicItem1/Comment/Num"));

                game.Click("CommentUI/Root/CloseBtn");
                game.Click("Dynamic/Tabs/Myself");
                game.UntilText("DynamicItem1/Msg/Info", "Looking for a team");
                game.Click("DynamicItem1/Comment");
                game.UntilText("Discuss/Comment", "Join us!");
                // Opening the own post's comments reads the new one, so the red tip is gone.
                Assert.False(game.Has("Dynamic/Child/RedTips"));
            });
        }

        [Fact]
        public void APostIsListedUnderTheOwnPostsAndADeletedOneLeaves()
        {
            GameSession.Play(game =>
            {
                OpenFeed(game);
                game.Wait(0.3f);   // the tabs are locked for 0.2 s after each switch
                game.Click("Dynamic/Tabs/Myself");
                game.UntilText("DynamicItem1/Msg/Info", "Looking for a team");
                // Deleting asks first; only the OK of the confirmation sends the delete.
                game.Click("DynamicItem1/Time/delete");
                game.Until("TooltipUI/Root/OkCancelTip");
                Assert.Equal("确定删除这条动态吗？", game.Text("OkCancelTip/Bg/Text"));
                game.Click("OkCancelTip/OkBtn");
                game.UntilText("SmallTip/Bg/Text", "删除成功");
                // No row is left, so this was the only post in the own list.
                Assert.False(game.Has("DynamicItem1"));

                game.Click("Dynamic/SendBtn");
                game.Until("ShareCardsUI/Root/Input");
                // Sending with an empty input is refused with a tip, and the window stays open.
                game.Click("ShareCardsUI/Root/SendBtn");
                Assert.Equal("请输入动态内容", game.Text("SmallTip/Bg/Text"));
                game.Type("ShareCardsUI/Root/Input", "My first post");
                // The limit reads typed characters over the maximum: "My first post" is 13 of 80.
                Assert.Equal("13/80", game.Text("ShareCardsUI/Root/Limit"));
                game.Click("ShareCardsUI/Root/SendBtn");
                game.UntilText("DynamicItem1/Msg/Info", "My first post");
                // Exactly one row matches, so the new post is the only own post after the delete.
                Assert.Equal(new[] { "My first post" }, game.Texts("DynamicItem1/Msg/Info"));
            });
        }

        // The own posts of the feed, reached from the main screen's chat over whatever is open.
        static void OpenOwnPosts(GameSession game)
        {
            // Unlike OpenFeed, it does not log in; the chat button must be reachable from the
            // current screen.
            game.Click("MainBottomPanel/Chat/ChatBtn");
            game.Until("ChatUI/Root/Tabs/DongTai");
            game.Click("ChatUI/Root/Tabs/DongTai");
            game.Wait(0.3f);   // the tabs are locked for 0.2 s after each switch
            game.Click("Dynamic/Tabs/Myself");
        }

        [Fact]
        public void AFullDeckIsPostedFromItsEditorAndItsPostOpensTheCards()
        {
            GameSession.Play(game =>
            {
                game.EnterMainScreen();
                // The tester's own decks are short of 20 cards: the game's prompt.
                game.Click("MainBottomPanel/Decks");
                game.Until("CardEntranceUI/Root/EditBtn");
                game.Click("CardEntranceUI/Root/EditBtn");
                game.Until("DeckUI/Root/Decks/Viewport/Content/Deck(Clone)#1");
                game.Click("DeckUI/Root/Decks/Viewport/Content/Deck(Clone)#1");
                game.Until("EditCardUI/Root/Deck/ShareBtn");
                game.Click("EditCardUI/Root/Deck/ShareBtn");
                game.UntilText("SmallTip/Bg/Text", "卡组满20张才能分享");
                Assert.False(game.Has("ShareCardsUI"));
                game.Click("EditCardUI/Root/CloseBtn");
                // Two closes leave the editor and the panel under it before the tournament is
                // opened.
                game.Click("SecondUIPanel(Clone)/Root/CloseBtn");
                // The weekly free deck holds 20: from the tournament's deck choice into its editor.
                ModesTests.ChooseTheStarterDeckAndOpenTheTournament(game);
                game.Until("MatchingPanel/Deck/CardGroupEquipItem(Clone)");
                game.Click("MatchingPanel/Deck/CardGroupEquipItem(Clone)");
                game.Until("CardGroupSelectUI/Root/Tabs/Weekly");
                game.Click("CardGroupSelectUI/Root/Tabs/Weekly");
                game.Click("CardGroupSelectUI/Root/Decks/Viewport/Content/Deck(Clone)#1");
                // Waiting on the count makes sure the weekly deck has loaded before its share
                // button is pressed.
                game.UntilText("EditCardUI/Root/Deck/Count", "20/8");
                game.Click("EditCardUI/Root/Deck/ShareBtn");
                game.UntilText("ShareCardsUI/Root/Title", "分享卡组");
                game.Type("ShareCardsUI/Root/Input", "My weekly deck");
                game.Click("ShareCardsUI/Root/SendBtn");
                game.UntilGone("ShareCardsUI/Root/Title");
                // The publish request carries d_type 1 for a deck and the deck's link, its fields
                // joined by ~.
                Assert.Contains("publish_dynamic.php player_id=1001&d_content=My weekly deck&d_type=1&link=新卡组18001~AmEAYQBhAJEAkQCRAHEAcQBxAIEAgQCBAFEAUQBRALEAsQDBAMEAwQA=~2~2~3~", game.ServerLog());
                OpenOwnPosts(game);
                // The shared deck is expected as the second row of the own posts.
                game.UntilText("DynamicItem2/Msg/Frame", "My weekly deck");
                game.Click("DynamicItem2/Msg/Cards/DynamicCardItem(Clone)");
                // Tapping the post's card strip opens the deck's cards with the same count the
                // editor showed.
                game.UntilText("CardsShowUI/Root/Info/StageCardsInfoPanel(Clone)/Count", "20/8");
            });
        }

        [Fact]
        public void AStallWithACardIsPostedFromTheOwnStall()
        {
            GameSession.Play(game =>
            {
                game.EnterMainScreen();
                // Opens the stall screen's second tab and creates a stall with the typed name,
                // through a confirmation and a buy window.
                game.Click("Entries/PersonalStore");
                game.Until("Tabs/TabTemplate(Clone)#2");
                game.Click("Tabs/TabTemplate(Clone)#2");
                game.Until("MyStore/Rest/CreateBtn");
                game.Click("MyStore/Rest/CreateBtn");
                game.Until("CreatePersonShopUI/Root/CreateBtn");
                game.Type("CreatePersonShopUI/Root/Name", "Aria的卡店");
                game.Click("CreatePersonShopUI/Root/CreateBtn");
                game.Until("OkCancelTip/OkBtn");
                game.Click("OkCancelTip/OkBtn");
                game.Until("BuyGoodUI/Root/BuyBtn");
                game.Click("BuyGoodUI/Root/BuyBtn");
                game.UntilText("MyStore/Business/Info/Name", "Aria的卡店");
                game.Click("MyStore/Business/ShareBtn");
                // A stall with no card is refused for sharing with a tip.
                game.UntilText("SmallTip/Bg/Text", "卡店里还没有卡牌");
                // A card is shelved: its colour tab, the shelf button, then a price of 400 that
                // the stall's grid shows once saved.
                game.Click("StoreCardGridItem(Clone)/ShelfTip");
                game.Until("CardGroundingUI/Root/Show/ShelfBtn");
                game.Click("CardGroundingUI/Root/Colours/Colour4");
                game.Click("CardGroundingUI/Root/Show/ShelfBtn");
                game.Until("CardPriceUI/Root/SaveBtn");
                game.Type("CardPriceUI/Root/Price", "400");
                game.Click("CardPriceUI/Root/SaveBtn");
                game.UntilText("StoreCardGridItem(Clone)/Price/Text", "400");
                game.Click("MyStore/Business/ShareBtn");
                game.UntilText("ShareCardsUI/Root/Title", "分享卡店");
                Assert.Equal("Aria的卡店", game.Text("ShareCardsUI/Root/Shared/StoreGroupItem/Name"));
                game.Type("ShareCardsUI/Root/Input", "Cards for sale");
                game.Click("ShareCardsUI/Root/SendBtn");
                game.UntilGone("ShareCardsUI/Root/Title");
                // d_type 2 marks a stall post; its link starts with the stall's name.
                Assert.Contains("publish_dynamic.php player_id=1001&d_content=Cards for sale&d_type=2&link=Aria的卡店~AnFq", game.ServerLog());
                OpenOwnPosts(game);
                game.UntilText("DynamicItem2/Msg/Title", "Aria的卡店");
                // The row's title is the stall name and its frame the typed text.
                Assert.Equal("Cards for sale", game.Text("DynamicItem2/Msg/Frame"));
            });
        }
    }
}
