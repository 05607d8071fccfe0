/*
 * Drives the running game through the mail screen against the scripted server: the main screen's
 * unread dot, reading and deleting a plain mail, claiming one system mail's attachment, then
 * claiming all and deleting all until the list is empty. Each step waits for the UI path it
 * expects, and the list's order decides which title the first row shows after each change.
 */
using Xunit;

namespace Game.Tests
{
    public class MailTests
    {
        // A full path names the first of the list's rows (the mails sort unread first, newest first).
        const string First = "Canvas/OpenedRoot/EmailUI/Root/MailList/Viewport/Content/MailGridItem(Clone)/MailItem";

        [Fact]
        public void MailIsReadDeletedClaimedOneByOneAndAllAtOnceAndTheMainScreenDotFollows()
        {
            GameSession.Play(game =>
            {
                game.EnterMainScreen();
                // The dot's label shows '!' while unread mail exists.
                game.UntilText("Email/EmailTip/Label", "!");
                game.Click("MainUpPanel/Email");
                game.Until("EmailUI/Root/MailContent/NoReward");
                Assert.Equal("欢迎", game.Text(First + "/Title"));

                game.Click(First);
                game.Until("MailContent/Bg/Right/Content");
                Assert.Equal("欢迎来到黎明服务器！", game.Text("MailContent/Bg/Right/Content"));
                game.Click("MailContent/Bg/DeleteBtn");
                game.Until("TooltipUI/Root/SmallTip");
                // After the delete, the next mail moves up into the first row.
                Assert.Equal("删除成功", game.Text("SmallTip/Bg/Text"));

                // The system mail takes its title and text from SystemMailConfig's language keys.
                Assert.Equal("维护补偿", game.Text(First + "/Title"));
                game.Click(First);
                game.Until("MailContent/Bg/Awards/3");
                Assert.Equal("服务器维护已完成，请收下补偿。", game.Text("MailContent/Bg/Right/Content"));
                game.Click("MailContent/Bg/RecieveBtn");
                game.Until("AwardTipUI/Root/BackGroud/Award/3");
                Assert.Equal("50", game.Text("AwardTipUI/Root/BackGroud/Award/3/Text"));
                // Claiming the attachment closes the mail's content panel, and the list reorders.
                game.UntilGone("EmailUI/Root/MailContent/Bg/Title");
                Assert.Equal("登录礼物", game.Text(First + "/Title"));
                game.Click("AwardTipUI/Root/BackGroud/CloseBtn");

                game.Click("EmailUI/Root/AllRecieve");
                game.Until("AwardTipUI/Root/BackGroud/Award/1");
                Assert.Equal("200", game.Text("AwardTipUI/Root/BackGroud/Award/1/Text"));
                // After claiming all, the main screen's unread dot disappears.
                game.UntilGone("Email/EmailTip");
                Assert.Equal("公告", game.Text(First + "/Title"));
                game.Click("AwardTipUI/Root/BackGroud/CloseBtn");

                game.Click("EmailUI/Root/AllDelete");
                game.Until("OkCancelTip/OkBtn");
                game.Click("OkCancelTip/OkBtn");
                // Deleting all goes through a confirm prompt, and afterwards no row is left.
                game.UntilGone(First);
                Assert.Equal("暂无邮件", game.Text("MailContent/NoReward"));
            });
        }
    }
}
