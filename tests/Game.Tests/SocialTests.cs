/*
 * Drives a running game session through the social features reachable from the main screen and
 * checks what the UI shows and what the server log records. Those features are the rolling notice,
 * server-pushed GM broadcasts, world, GM and private chat, deck sharing, word masking, search and
 * follow, unfollow, blocking and the profile's social counts. Each test runs its steps inside a
 * GameSession.Play callback, and most start from the shared OpenChat helper. Every click that
 * changes the screen is followed by Until or UntilText before anything is read, because the UI
 * updates asynchronously. All expected texts and counts come from the fixed scenario data.
 */
using Xunit;

namespace Game.Tests
{
    /// <summary>Friends, chat and the notices (jobs 42, 43, 47; the word filter, L7, masks chat) from the main
    /// screen, with the shipped scenario's friends, chat history and echoes.</summary>
    public class SocialTests
    {
        /// <summary>
        /// Enters the main screen first because the chat button sits on its bottom panel. Waiting
        /// for the world channel tab means callers can click tabs or read the world channel's
        /// history as soon as it returns.
        /// </summary>
        static void OpenChat(GameSession game)
        {
            game.EnterMainScreen();
            game.Click("MainBottomPanel/Chat/ChatBtn");
            game.Until("ChatUI/Root/Channel/World");
        }

        [Fact]
        public void TheScrollingNoticeAndTheGmBroadcastShowTheirText()
        {
            GameSession.Play(game =>
            {
                game.EnterMainScreen();
                // The notice text comes from the scenario, so it is only read once the rolling
                // content exists.
                game.Until("NoticePanel/Bg/RollContent");
                Assert.Equal("Server maintenance tonight at 23:00", game.Text("NoticePanel/Bg/RollContent"));
                // Pushes a GM notify message from the server side, and its string body is expected
                // to appear word for word in an OK tooltip.
                game.Server("push {\"type\": \"MSG_GM_SEND_NOTIFY\", \"class\": \"msg_StringValue\", \"body\": {\"_value\": \"Welcome to the test server, Aria!\"}}");
                game.Until("TooltipUI/Root/OkTip");
                Assert.Equal("Welcome to the test server, Aria!", game.Text("OkTip/Bg/Text"));
            });
        }

        [Fact]
        public void AWorldLineGoesOutAndTheServersEchoShowsInTheWorldChannel()
        {
            GameSession.Play(game =>
            {
                OpenChat(game);
                // Read straight after OpenChat, which shows that the world channel and its history
                // are what opens first.
                Assert.Equal("Anyone up for a match?", game.Text("ChatOtherItem/Content"));
                game.Type("Chat/Input", "Hello everyone");
                game.Click("Chat/SendBtn");
                // Waits for one's own line, which the test expects to come from the server's echo.
                // The same text is also mirrored into the main screen's bottom chat preview.
                game.Until("ChatMyselfItem/Content");
                Assert.Equal("Hello everyone", game.Text("ChatMyselfItem/Content"));
                Assert.Equal("Hello everyone", game.Text("MainBottomPanel/Chat/ChatContent"));
            });
        }

        [Fact]
        public void ADeckSharedInChatGoesOutAsItsDeckCodeAndTheLineOpensItsCards()
        {
            GameSession.Play(game =>
            {
                OpenChat(game);
                game.Click("Chat/ShareBtn");
                // Share opens the deck list, and UntilText waits until the first item carries the
                // scenario deck's name before it is clicked.
                game.UntilText("CardGroupModule/Root/List/Viewport/Content/GroupItem(Clone)#1/Name", "红白速攻");
                game.Click("CardGroupModule/Root/List/Viewport/Content/GroupItem(Clone)#1");
                game.UntilText("ChatMyCardItem/Share/DynamicCardItem(Clone)/Title", "红白速攻");
                // Only a prefix of the logged request is matched: sender id and name, type 1 and
                // the start of the deck code. The rest of the content may differ.
                Assert.Contains("MSG_CHAT_REQ {\"player_id\":1001,\"player_name\":\"Aria\",\"_type\":1,\"_centent\":\"AhEAEQAhADEAUQBhAHEA~1~1~2~", game.ServerLog());
                game.Click("ChatMyCardItem/Share/DynamicCardItem(Clone)");
                game.Until("CardsShowUI/Root/Info/StageCardsInfoPanel(Clone)/Count");
                // The shared line opens the card view, and its count text is compared exactly.
                Assert.Equal("7/8", game.Text("CardsShowUI/Root/Info/StageCardsInfoPanel(Clone)/Count"));
                // Texts collects every matching card name, so the card only has to be somewhere in
                // the shown deck.
                Assert.Contains("圣光骑士", game.Texts("CardsShowUI/Root/Cards/CardsViewPanel(Clone)/Cards/Viewport/Content/DeckCardItem(Clone)/CardItem(Clone)/Item/OneCardItem(Clone)/Name"));
            });
        }

        [Fact]
        public void ABannedWordIsMaskedInAShownChatLineAndInGmFeedbackBeforeItIsSent()
        {
            GameSession.Play(game =>
            {
                OpenChat(game);
                game.Type("Chat/Input", "You damn cheat");
                game.Click("Chat/SendBtn");
                game.Until("ChatMyselfItem/Content");
                // Here the four letters of the banned word become four asterisks and the rest of
                // the line is kept.
                Assert.Equal("You **** cheat", game.Text("ChatMyselfItem/Content"));

                // The GM channel has its own scenario history, separate from the world channel.
                game.Click("Channel/GM");
                game.Until("ChatOtherItem/Name");
                Assert.Equal("GM Iris", game.Text("ChatOtherItem/Name"));
                Assert.Equal("Thanks, it is fixed now.", game.Text("ChatOtherItem/Content"));
                game.Type("Chat/Input", "The queue is damn long");
                // GMBtn sends the line as feedback instead of using SendBtn. The confirmation tip
                // is read only after the echo arrives.
                game.Click("Chat/GMBtn");
                // The server echoes the text it was sent: masked.
                game.UntilText("ChatMyselfItem/Content", "The queue is **** long");
                Assert.Equal("反馈已发送", game.Text("OkTip/Bg/Text"));
            });
        }

        [Fact]
        public void APrivateLineToTheSelectedFriendShowsWithTheirHistory()
        {
            GameSession.Play(game =>
            {
                OpenChat(game);
                // The GuanZhu tab selects the first followed player and shows that thread's
                // history.
                game.Click("ChatUI/Root/Tabs/GuanZhu");
                game.Until("Chat/FriendInfo/Name");
                Assert.Equal("Bryn", game.Text("Chat/FriendInfo/Name"));
                Assert.Equal("Nice deck yesterday!", game.Text("ChatOtherItem/Content"));
                game.Type("Chat/Input", "Good game");
                game.Click("Chat/SendBtn");
                game.Until("ChatMyselfItem/Content");
                Assert.Equal("Good game", game.Text("ChatMyselfItem/Content"));
            });
        }

        [Fact]
        public void SearchingANameAndFollowingThePlayerAddsThemToTheFollowedList()
        {
            GameSession.Play(game =>
            {
                OpenChat(game);
                game.Click("ChatUI/Root/Tabs/GuanZhu");
                game.Click("Attention/SearchBtn");
                // Opening search already lists a result before anything is typed.
                game.Until("SearchItem(Clone)/Name");
                Assert.Equal("Dara", game.Text("SearchItem(Clone)/Name"));
                game.Type("SearchFriendUI/Root/Input", "Eli");
                game.Click("SearchFriendUI/Root/SearchBtn");
                // UntilText waits for the result to change to the searched name, because a Until
                // on the item alone would pass on the earlier result.
                game.UntilText("SearchItem(Clone)/Name", "Eli");
                game.Click("SearchItem(Clone)/Relation/CanAdd");
                game.Until("TooltipUI/Root/SmallTip");
                Assert.Equal("关注成功", game.Text("SmallTip/Bg/Text"));
                // The followed player leaves the results.
                game.Until("SearchFriendUI/Root/Empty");
            });
        }

        [Fact]
        public void AnEmptySearchShowsTheGamesPrompt()
        {
            GameSession.Play(game =>
            {
                OpenChat(game);
                game.Click("ChatUI/Root/Tabs/GuanZhu");
                game.Click("Attention/SearchBtn");
                // Clicking search with the input left empty shows the prompt tip instead of any
                // results.
                game.Until("SearchFriendUI/Root/SearchBtn");
                game.Click("SearchFriendUI/Root/SearchBtn");
                game.Until("TooltipUI/Root/SmallTip");
                Assert.Equal("请输入玩家名字", game.Text("SmallTip/Bg/Text"));
            });
        }

        [Fact]
        public void UnfollowingAfterTheConfirmationDropsThePlayerFromTheList()
        {
            GameSession.Play(game =>
            {
                OpenChat(game);
                game.Click("ChatUI/Root/Tabs/GuanZhu");
                // EachAdded shows the selected player is followed both ways. Sending a line first
                // leaves one's own history, which is checked as gone at the end.
                game.Until("Chat/FriendInfo/Relation/EachAdded");
                game.Type("Chat/Input", "Good game");
                game.Click("Chat/SendBtn");
                game.Until("ChatMyselfItem/Content");
                game.Click("Chat/FriendInfo/Relation/EachAdded");
                game.Until("TooltipUI/Root/OkCancelTip");
                Assert.Equal("确定取消关注Bryn吗？", game.Text("OkCancelTip/Bg/Text"));
                game.Click("OkCancelTip/OkBtn");
                // After the unfollow, the selection moves to the next followed player, so the name
                // change signals completion.
                game.UntilText("Chat/FriendInfo/Name", "Fenn");
                // Bryn's thread, opened again from his world line, has lost one's own lines to him too.
                game.Click("ChatUI/Root/Tabs/PinDao");
                // Clicking a world line's head opens the player card, and InfoBtn reopens that
                // player's private thread.
                game.Click("ChatOtherItem/Head");
                game.Until("FriendInfoUI/Root/Btns/InfoBtn");
                game.Click("FriendInfoUI/Root/Btns/InfoBtn");
                game.UntilText("Chat/FriendInfo/Name", "Bryn");
                Assert.Empty(game.Texts("ChatMyselfItem/Content"));
            });
        }

        [Fact]
        public void APlayersCardShowsTheirCountsAndBlockingHidesTheirWorldLines()
        {
            GameSession.Play(game =>
            {
                OpenChat(game);
                // The head of the world line opens that player's card with their fan and follow
                // counts.
                game.Click("ChatOtherItem/Head");
                game.Until("FriendInfoUI/Root/PlayerName");
                Assert.Equal("Bryn", game.Text("FriendInfoUI/Root/PlayerName"));
                Assert.Equal("5", game.Text("FriendInfoUI/Root/Fans"));
                Assert.Equal("3", game.Text("FriendInfoUI/Root/Follow"));
                // ReportBtn asks for confirmation and then reports success with the block tip.
                game.Click("FriendInfoUI/Root/Btns/ReportBtn");
                game.Until("TooltipUI/Root/OkCancelTip");
                game.Click("OkCancelTip/OkBtn");
                game.UntilText("SmallTip/Bg/Text", "屏蔽成功");
                game.Click("FriendInfoUI/Root/CloseBtn");
                // Switching to the GM channel and back shows the world channel again, and no other
                // player's line may remain in it.
                game.Click("Channel/GM");
                game.Click("Channel/World");
                Assert.False(game.Has("ChatOtherItem"));
            });
        }

        [Fact]
        public void TheProfilesSocialCountsOpenTheFanAndFollowedLists()
        {
            GameSession.Play(game =>
            {
                game.EnterMainScreen();
                game.Click("MainUpPanel/Player/HeadBtn");
                game.Until("PersonDataPanel/Social/Fans");
                // Both counts are 1 in the scenario, one fan and one followed player.
                Assert.Equal("1", game.Text("PersonDataPanel/Social/Fans"));
                Assert.Equal("1", game.Text("PersonDataPanel/Social/Attention"));
                game.Click("Social/FansBtn");
                game.Until("FriendsListUI/Root/List/Viewport/Content/FriendItem(Clone)/Name");
                Assert.Equal("Cato", game.Text("FriendItem(Clone)/Name"));
                Assert.Equal("青铜", game.Text("FriendItem(Clone)/RankName"));
                game.Click("FriendsListUI/Root/CloseBtn");
                game.Click("Social/AttentionBtn");
                // The fan and followed lists reuse the same item path, so the test waits for the
                // followed player's name to replace the fan's.
                game.UntilText("FriendItem(Clone)/Name", "Fenn");
                game.Click("FriendItem(Clone)/CancelBtn");
                game.Click("OkCancelTip/OkBtn");
                // Unfollowing the only followed player from this list lowers the profile count
                // from 1 to 0.
                game.UntilText("PersonDataPanel/Social/Attention", "0");
            });
        }
    }
}
