using Xunit;

namespace Game.Tests
{
    // Job 46: the tutorial on the main screen (GuideLstConfig 2001, GuideConfig 200101..200103,
    // the story PoltConfig_cn 2001..2019), for the scenario's rookie, whose SyncGuideMsg lists no
    // guide.
    public class GuideTests
    {
        [Fact]
        public void ANewPlayersFirstGuidePlaysTheStoryShowsTheHintWaitsForTheStageButtonAndSavesIt()
        {
            GameSession.Play(game =>
            {
                game.EnterMainScreen("rookie", "123456");
                Assert.Equal("Rookie", game.Text("MainUpPanel/Player/RoleName"));
                // The guide waits for the main screen to be on top: the announcement closes first.
                Assert.False(game.Has("PoltUI"));
                game.Click("AnnouncementUI/Root/Panel/CloseBtn");

                // Step 1, the story: narration, a pause that a tap ends, two talk lines.
                game.UntilText("PoltTextPanel/Item", "黎明之城，一位新的召唤师来到了这里。");
                game.Click("PoltUI/Root/Continue");
                game.UntilText("PoltTalkPanel/Content", "欢迎你，召唤师！我是你的向导。");
                Assert.Equal("向导", game.Text("PoltTalkPanel/Right/Title"));
                Assert.False(game.Has("PoltTextPanel/Item"));
                game.Click("PoltTalkPanel/NextBtn");
                game.UntilText("PoltTalkPanel/Content", "欢迎你，召唤师！我是你的向导。先去闯关，熟悉一下战斗吧。");
                Assert.True(game.Has("PoltCharacterPanel/Models/hero_archer"));   // Character: the archer's model
                game.Click("PoltTalkPanel/NextBtn");
                game.UntilGone("PoltCharacterPanel/Models/hero_archer");          // CharacterOff, while the story goes on
                Assert.True(game.Has("PoltUI/Root"));

                // Step 2, the hint: a tap on it goes on.
                game.UntilText("GuideDescPanel/Root/Bg/Txt", "冒险从这里开始，点击「闯关」挑战第一章。");
                Assert.False(game.Has("PoltUI"));
                game.Click("GuideDescPanel/ClickTrans");

                // Step 3: the stage button is lifted above the mask until it is clicked.
                game.Until("GuideUI/Root/StageBtn");
                Assert.False(game.Has("MainUI/Root/Entries/Stage/StageBtn"));
                game.Click("GuideUI/Root/StageBtn");
                game.Until("MainUI/Root/Entries/Stage/StageBtn");
                Assert.False(game.Has("GuideUI"));
                game.UntilLogged("TCP <- MSG_UPDATE_GUIDE_REQ {\"guide_id\":2001,");
            });
        }

        // The tutorial inside the scripted battle (GuideLstConfig 2002 on stage 1000101, GuideConfig
        // 200201..200205), for the scenario's novice, whose battle list has not passed that stage:
        // the login goes straight into the battle, a hint on the hand card, the summon, the move, a
        // hint on the unit, the attack; each step lets only its own action through.
        [Fact]
        public void ANewPlayersFirstBattleIsATutorialWhoseStepsWaitForTheirActions()
        {
            GameSession.Play(game =>
            {
                game.LogIn("novice", "123456");
                game.Until("LoginnedBtns/StartBtn");
                game.Click("LoginnedBtns/StartBtn");
                game.UntilText("GuideDescPanel/Root/Bg/Txt", "把「林地弓手」拖到发光的格子上，召唤你的第一个单位。", 30);
                Assert.Contains("TCP <- MSG_CHALLENGE_BATTLE_REQ {\"stage_id\":1000101,", game.ServerLog());
                Assert.False(game.Has("MainUI"));
                game.Until("WinConditionsUI/Root/CloseBtn");
                game.Click("WinConditionsUI/Root/CloseBtn");
                game.Click("GuideDescPanel/ClickTrans");

                // The hand pointer shows on the card once the hand has settled.
                game.Until("Hand/BattleCardItem/fx_UI_icon_hand_onoff", 30);
                game.Wait(1);
                game.Drag("Hand/BattleCardItem#1", "Grid:(1, 1)");
                game.Until("hero_archer/CharacterUICtrl(Clone)/Property/Health");
                game.Wait(1);
                game.Drag("hero_archer", "Grid:(1, 0)");     // a move the step does not ask for
                game.Wait(1);
                Assert.DoesNotContain("MSG_ACTION_MOVE_REQ", game.ServerLog());
                game.Drag("hero_archer", "Grid:(2, 1)");
                game.UntilText("GuideDescPanel/Root/Bg/Txt", "弓手能攻击两格之内的敌人，去击毁敌方神像吧！");
                game.Click("GuideDescPanel/ClickTrans");
                game.Wait(1);
                game.Drag("hero_archer", "ancient_oppo");
                game.UntilLogged("TCP <- MSG_UPDATE_GUIDE_REQ {\"guide_id\":2002,");
                game.UntilText("BattleResultUI/Root/Win", "胜利", 30);
            });
        }

        [Fact]
        public void TheSkipButtonSavesTheGuideAndEndsItsStepsAndALockedEntryShowsItsPrompt()
        {
            GameSession.Play(game =>
            {
                game.EnterMainScreen("rookie", "123456");
                game.Click("AnnouncementUI/Root/Panel/CloseBtn");
                game.Until("PoltUI/Root/SkipBtn");
                game.Click("PoltUI/Root/SkipBtn");
                game.Until("GuideDescPanel/Root/Bg/Txt");
                game.UntilText("GuideUI/Root/JumpBtn/Text", "跳过");   // shown 3.5 s into the step
                game.Click("GuideUI/Root/JumpBtn");
                game.UntilLogged("TCP <- MSG_UPDATE_GUIDE_REQ {\"guide_id\":2001,");
                game.Wait(1);
                Assert.False(game.Has("GuideUI"));
                Assert.True(game.Has("MainUI/Root/Entries/Stage/StageBtn"));

                // Job 20: ranked matches (SystemConfig 51) open at level 5; the level-1 rookie's tap
                // on their entry shows the prompt and opens nothing.
                game.Click("Entries/Tournament");
                game.UntilText("SmallTip/Bg/Text", "5级解锁");
                game.Wait(0.5f);
                Assert.False(game.Has("CardGroupInitUI"));
                Assert.False(game.Has("TournamentUI"));
            });
        }

        [Fact]
        public void AGuideTheServerListsAsDoneDoesNotStart()
        {
            GameSession.Play(game =>
            {
                game.EnterMainScreen();
                game.Click("AnnouncementUI/Root/Panel/CloseBtn");
                game.Wait(2);
                Assert.False(game.Has("PoltUI"));
                Assert.False(game.Has("GuideUI"));
                Assert.True(game.Has("MainUI/Root/Entries/Stage/StageBtn"));
            });
        }
    }
}
