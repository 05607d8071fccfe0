/*
 * Runs settings flows, some across several GameSession.Play calls that share one device folder, so
 * what one session saves is read by the next. Device gives each test a fresh temporary path and
 * removes it afterwards. OpenSettings reaches the settings screen either through the first-start
 * entry or, on a later start, through the remembered account's login and start buttons. The tests
 * cover saving system settings on close and dropping them on cancel, a language switch that asks
 * to restart and sets QuitRequested, and gift code redemption.
 */
using System;
using System.IO;
using Xunit;

namespace Game.Tests
{
    /// <summary>The settings screen: system settings kept across starts, the language change, and
    /// the gift code of the account panel.</summary>
    public class SettingsTests
    {
        static void Device(Action<string> body)
        {
            // The Guid in its N form makes the folder name differ on each call, so no two calls
            // share saved settings.
            var device = Path.Combine(Path.GetTempPath(), "GameTests-" + Guid.NewGuid().ToString("N"));
            // The finally block deletes the folder recursively even when body throws. The Exists
            // check handles the case where no session ever created it.
            try { body(device); }
            finally { if (Directory.Exists(device)) Directory.Delete(device, true); }
        }

        /// <summary>Enters the main screen (a later start logs the remembered account in at the
        /// first click) and opens the settings.</summary>
        static void OpenSettings(GameSession game, bool laterStart = false)
        {
            // A later start skips EnterMainScreen: it logs in the remembered account and presses
            // start, then waits for the role name on the main screen.
            if (laterStart)
            {
                game.Until("LoginBtns/Official");
                game.Click("LoginBtns/Official");
                game.Until("LoginnedBtns/StartBtn");
                game.Click("LoginnedBtns/StartBtn");
                game.Until("MainUI/Root/MainUpPanel/Player/RoleName");
            }
            else game.EnterMainScreen();
            game.Click("Entries/Set");
            // The wait is on a system panel control, so the settings screen is open and its
            // toggles can be read when this returns.
            game.Until("SetUI/Root/SystemSetPanel/Quality/Low");
        }

        [Fact]
        public void ChangedSettingsAreSavedOnCloseAndALaterStartShowsThem()
        {
            Device(device =>
            {
                GameSession.Play(game =>
                {
                    OpenSettings(game);
                    // Low quality is on before any change is made.
                    Assert.Equal("on", game.ToggleState("Quality/Low"));
                    game.Click("Quality/High");
                    game.Click("Music/Half");
                    game.Click("FPS/Fps60");
                    // Closing with unsaved changes asks whether to save, and OK saves and closes
                    // the screen.
                    game.Click("SetUI/Root/CloseBtn");
                    Assert.Equal("设置已修改，是否保存？", game.Text("OkCancelTip/Bg/Text"));
                    game.Click("OkCancelTip/OkBtn");
                    Assert.False(game.Has("SetUI"));
                }, device);
                GameSession.Play(game =>
                {
                    // The second session on the same device finds the three saved toggles on, Low
                    // off, and Sound still at Full.
                    OpenSettings(game, true);
                    Assert.Equal("on", game.ToggleState("Quality/High"));
                    Assert.Equal("off", game.ToggleState("Quality/Low"));
                    Assert.Equal("on", game.ToggleState("Music/Half"));
                    Assert.Equal("on", game.ToggleState("FPS/Fps60"));
                    Assert.Equal("on", game.ToggleState("Sound/Full"));
                    // cancel drops an edit
                    game.Click("Sound/Off");
                    game.Click("SystemSetPanel/CancelBtn");
                    // Reopening the screen after the cancel shows Sound still at Full.
                    game.Click("Entries/Set");
                    game.Until("SetUI/Root/SystemSetPanel/Sound/Full");
                    Assert.Equal("on", game.ToggleState("Sound/Full"));
                }, device);
            });
        }

        [Fact]
        public void ALanguageChangeSavesAndQuitsAndTheNextStartUsesTheLanguage()
        {
            Device(device =>
            {
                GameSession.Play(game =>
                {
                    OpenSettings(game);
                    game.Click("Language/TradChinese");
                    game.Click("SystemSetPanel/OkBtn");
                    // The OK button asks about a restart, and QuitRequested stays false until the
                    // restart is confirmed.
                    Assert.Equal("切换语言需要重启游戏，是否继续？", game.Text("OkCancelTip/Bg/Text"));
                    Assert.False(game.QuitRequested);
                    game.Click("OkCancelTip/OkBtn");
                    Assert.True(game.QuitRequested);
                }, device);
                GameSession.Play(game =>
                {
                    // The next start shows the login texts in the chosen language before any
                    // login.
                    game.Until("LoginBtns/Official");
                    game.UntilText("LoginBtns/Official/Text", "登入");
                    Assert.Equal("修復用戶端", game.Text("LoginUI/Root/RepairBtn/Text"));
                    OpenSettings(game, true);
                    Assert.Equal("可領取", game.Text("MainUpPanel/TimeBox/TimeBoxTxt"));
                    Assert.Equal("推薦", game.Text("SetUI/Root/Tabs/Recommend/Label"));
                    // The stories follow the language too: stage 1-2's and the rookie guide's first lines.
                    Assert.Equal("站住！這片營地歸我們了。 黎明之城，一位新的召喚師來到了這裡。", game.Run(() => PoltConfig.FindpoltById(1501)?.text + " " + PoltConfig.FindpoltById(2005)?.text));
                    // The second session switches to English, and the third session then shows
                    // English labels and story lines.
                    game.Click("Language/English");
                    game.Click("SystemSetPanel/OkBtn");
                    game.Click("OkCancelTip/OkBtn");
                }, device);
                GameSession.Play(game =>
                {
                    OpenSettings(game, true);
                    Assert.Equal(new[] { "Claim", "Referral" }, new[] { game.Text("MainUpPanel/TimeBox/TimeBoxTxt"), game.Text("Tabs/Recommend/Label") });
                    Assert.Equal("Halt! This camp belongs to us now. A new summoner has come to the City of Dawn.", game.Run(() => PoltConfig.FindpoltById(1501)?.text + " " + PoltConfig.FindpoltById(2005)?.text));
                }, device);
            });
        }

        [Fact]
        public void AGiftCodeShowsItsRewardAndABadCodeShowsThePrompt()
        {
            GameSession.Play(game =>
            {
                OpenSettings(game);
                game.Click("SetUI/Root/Tabs/Account");
                // An unknown code brings the error prompt and opens no award tip.
                game.Type("AccoutSetPanel/Code", "NOSUCHCODE");
                game.Click("AccoutSetPanel/CashPrizeBtn");
                game.UntilText("SmallTip/Bg/Text", "兑换码错误");
                Assert.False(game.Has("AwardTipUI"));

                // A valid code pays 500 gold in slot 1 and 50 diamonds in slot 3, so gold goes
                // from 12345 to 12845.
                game.Type("AccoutSetPanel/Code", "WELCOME2024");
                game.Click("AccoutSetPanel/CashPrizeBtn");
                game.Until("AwardTipUI/Root/BackGroud/CloseBtn");
                Assert.Equal("金币", game.Text("Award/1/Name"));
                Assert.Equal("500", game.Text("Award/1/Text"));
                Assert.Equal("钻石", game.Text("Award/3/Name"));
                Assert.Equal("50", game.Text("Award/3/Text"));
                Assert.Equal("12845", game.Text("MainUpPanel/Currency/Gold"));
                game.Click("AwardTipUI/Root/BackGroud/CloseBtn");
                Assert.False(game.Has("AwardTipUI/Root/BackGroud/CloseBtn"));
            });
        }
    }
}
