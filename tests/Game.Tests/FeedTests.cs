using Xunit;

namespace Game.Tests
{
    /// <summary>The social feed (job 44): ChatUI's feed tab through ProxyDynamic and the server
    /// stand-in's dynamic endpoints, with the shipped scenario's posts and comments.</summary>
    public class FeedTests
    {
        static void OpenFeed(GameSession game)
        {
            game.EnterMainScreen();
            game.Click("MainBottomPanel/Chat/ChatBtn");
            game.Until("ChatUI/Root/Tabs/DongTai");
            game.Click("ChatUI/Root/Tabs/DongTai");
            game.Until("DynamicItem1/Msg/Info");
        }

        [Fact]
        public void TheFeedListsPostsAndALikeAndACommentShowTheNewCounts()
        {
            GameSession.Play(game =>
            {
                OpenFeed(game);
                Assert.Equal("Just reached Silver with my new deck!", game.Text("DynamicItem1/Msg/Info"));
                Assert.Equal("Fenn's Stall", game.Text("DynamicItem2/Msg/Title"));
                Assert.Equal("你有1条新评论", game.Text("Dynamic/Child/RedTips/Text"));
                game.Click("DynamicItem1/Love");
                game.UntilText("DynamicItem1/Love/likenum", "4");

                game.Click("DynamicItem1/Comment");
                game.Until("CommentUI/Root/List/Viewport/Content/Discuss/Comment");
                Assert.Equal("Congrats!", game.Text("Discuss/Comment"));
                game.Type("CommentUI/Root/Review/Input", "Well played");
                game.Click("CommentUI/Root/Review/SendBtn");
                game.UntilText("CommentUI/Root/List/Viewport/Content/DynamicItem1/Comment/Num", "2");
                Assert.Equal(new[] { "Well played", "Congrats!" }, game.Texts("Discuss/Comment"));
                Assert.Equal("评论成功", game.Text("SmallTip/Bg/Text"));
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
                game.Click("DynamicItem1/Time/delete");
                game.Until("TooltipUI/Root/OkCancelTip");
                Assert.Equal("确定删除这条动态吗？", game.Text("OkCancelTip/Bg/Text"));
                game.Click("OkCancelTip/OkBtn");
                game.UntilText("SmallTip/Bg/Text", "删除成功");
                Assert.False(game.Has("DynamicItem1"));

                game.Click("Dynamic/SendBtn");
                game.Until("ShareCardsUI/Root/Input");
                game.Click("ShareCardsUI/Root/SendBtn");
                Assert.Equal("请输入动态内容", game.Text("SmallTip/Bg/Text"));
                game.Type("ShareCardsUI/Root/Input", "My first post");
                Assert.Equal("13/80", game.Text("ShareCardsUI/Root/Limit"));
                game.Click("ShareCardsUI/Root/SendBtn");
                game.UntilText("DynamicItem1/Msg/Info", "My first post");
                Assert.Equal(new[] { "My first post" }, game.Texts("DynamicItem1/Msg/Info"));
            });
        }
    }
}
