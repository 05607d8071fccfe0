using Xunit;

namespace Game.Tests
{
    /// <summary>The battle modes besides the stage (jobs 21, 22, 25-29): each mode's screens and
    /// messages up to the scripted stage battle, and back.</summary>
    public class ModesTests
    {
        /// <summary>The tournament screen with the full starter deck in use (the tester's own ranked
        /// deck holds 7 of the 8 cards a match needs).</summary>
        static void OpenTournamentWithTheStarterDeck(GameSession game)
        {
            game.EnterMainScreen();
            ChooseTheStarterDeckAndOpenTheTournament(game);
        }

        /// <summary>From the main screen: the tournament's first tap, the starter deck, the second
        /// tap that opens the tournament.</summary>
        internal static void ChooseTheStarterDeckAndOpenTheTournament(GameSession game)
        {
            game.Click("Entries/Tournament");
            game.Until("Deck1/ChoiceBtn");
            game.Click("Deck1/ChoiceBtn");
            game.Until("CardGroupGetUI/Root/CloseBtn");
            game.Click("CardGroupGetUI/Root/CloseBtn");
            game.Click("Entries/Tournament");
            game.Until("TournamentUI/Root/MatchingPanel/MatchBtn");
        }

        static void UseTheStarterDeck(GameSession game, string panel)
        {
            game.Click(panel + "/Deck/CardGroupEquipItem(Clone)");
            game.Until("Decks/Viewport/Content/Deck(Clone)#3");
            game.Click("Decks/Viewport/Content/Deck(Clone)#3");
            game.UntilText(panel + "/Deck/CardGroupEquipItem(Clone)/Item/CardGroupItem(Clone)/Group/CardGroupBaseItem(Clone)/Name", "烈焰之心");
        }

        /// <summary>From the VS screen through the scripted battle to its won result screen: the
        /// mulligan kept, a summon, the end of the turn, the attack that wins.</summary>
        internal static void WinTheScriptedBattle(GameSession game)
        {
            game.Until("Change/First", 30);
            game.Click("Change/Confirm");
            game.Until("RoundOperate/EndTurn/Btn", 30);
            game.Drag("Hand/BattleCardItem#1", "Grid:(1, 1)");
            game.Until("hero_archer/CharacterUICtrl(Clone)/Property/Health", 30);
            game.Click("RoundOperate/EndTurn/Btn");
            game.Until("hero_guard/CharacterUICtrl(Clone)/Property/Health", 30);
            game.Until("RoundOperate/EndTurn/Btn", 30);
            game.Drag("hero_archer", "ancient_oppo");
            game.Until("BattleResultUI/Root/Win", 30);
            game.Wait(0.1f);
            Assert.Equal("胜利", game.Text("BattleResultUI/Root/Win"));
            game.Click("BattleResultUI/Root/ContinueBtn");
        }

        // Job 21: a ranked match from the tournament screen: matching, cancelled and started again,
        // the opponent found (the server's push), the VS screen, the battle won, the rank's points
        // going from 40 to 90 with the win streak's bonus, the rewards, and back to the tournament.
        [Fact]
        public void ARankedMatchIsFoundFoughtAndRaisesTheRanksPoints()
        {
            GameSession.Play(game =>
            {
                OpenTournamentWithTheStarterDeck(game);
                game.Click("MatchingPanel/MatchBtn");
                game.UntilText("SmallTip/Bg/Text", "卡组需要8张卡牌才能开始");
                UseTheStarterDeck(game, "MatchingPanel");
                game.Click("MatchingPanel/MatchBtn");
                game.UntilText("MatchUI/Root/MatchBtn", "取消匹配");
                game.UntilText("MatchUI/Root/Matching", "匹配中");
                game.Click("MatchUI/Root/MatchBtn");
                game.UntilGone("MatchUI/Root/MatchBtn");
                Assert.Contains("MSG_CANCEL_MATCH_REQ", game.ServerLog());

                game.Click("MatchingPanel/MatchBtn");
                game.UntilText("MatchUI/Root/MatchBtn", "取消匹配");
                Assert.Contains("MSG_START_MATCH_REQ {\"groupid\":3,\"battle_type\":1", game.ServerLog());
                game.Server("push match_found");
                game.UntilText("VSUI/Root/Rival/Name", "Cora");
                Assert.Equal("黄金", game.Text("VSUI/Root/Rival/Rank"));
                WinTheScriptedBattle(game);

                game.UntilText("ResultUI/Root/Value", "90/150", 30);
                Assert.Equal("白银", game.Text("ResultUI/Root/LevelName"));
                Assert.Equal("2连胜+10", game.Text("ResultUI/Root/Streak"));
                game.Until("ResultUI/Root/Btn/Hint", 30);
                game.Click("ResultUI/Root/Btn");
                game.Until("AwardUI/Root/Next");
                Assert.Equal("经验+25", game.Text("AwardUI/Root/Player/Exp"));
                game.Click("AwardUI/Root/Next");
                Assert.Equal("金币+60", game.Text("AwardUI/Root/Gold/Text"));
                game.Click("AwardUI/Root/Next");
                game.Click("AwardUI/Root/Next");
                game.Click("Buttons/BackBtn");
                game.UntilText("MatchingPanel/SeasonWin", "13", 30);
                Assert.Equal("90/150", game.Text("MatchingPanel/ValueText"));
            });
        }

        // Job 22: a practice battle against the training opponent starts at once and returns to
        // the tournament screen.
        [Fact]
        public void APracticeBattleStartsAtOnceAndReturnsToTheTournament()
        {
            GameSession.Play(game =>
            {
                OpenTournamentWithTheStarterDeck(game);
                game.Click("TournamentUI/Root/ExerciseTab");
                UseTheStarterDeck(game, "ExercisePanel");
                game.Click("ExercisePanel/ExerciseBtn");
                game.UntilText("VSUI/Root/Rival/Name", "训练师");
                Assert.Contains("MSG_START_MATCH_REQ {\"groupid\":3,\"battle_type\":2", game.ServerLog());
                WinTheScriptedBattle(game);
                game.Until("TournamentUI/Root/MatchingPanel/MatchBtn", 30);
                Assert.False(game.Has("ResultUI"));
            });
        }

        // Job 29 (and L9): a featured match's replay from the main screen's Live: the list (the rank
        // tab asks for the player's own rank's matches), the record's file fetched by the address
        // the server names into BattleRecord/, played through the battle code from the file alone
        // (nothing goes to a battle server) to its win, and back to the list.
        [Fact]
        public void AFeaturedMatchsReplayIsDownloadedPlayedFromItsFileAndReturnsToTheList()
        {
            GameSession.Play(game =>
            {
                game.EnterMainScreen();
                game.Click("Entries/Live");
                game.UntilText("Record(Clone)/Enemy/Name", "Cora");
                Assert.Equal("Aria", game.Text("Record(Clone)/First/Name"));
                Assert.Equal("胜", game.Text("Record(Clone)/First/Win"));
                game.Click("LiveUI/Root/Tabs/Rank");
                game.UntilGone("Record(Clone)/Enemy/Name");
                Assert.Contains("battle_record.php uid=10001&player_id=1001&number=0&battle_type=1&is_choiceness=1&season_dan=2", game.ServerLog());
                game.Click("LiveUI/Root/Tabs/All");
                game.Until("Record(Clone)/PlayBtn");
                game.Click("Record(Clone)/PlayBtn");
                game.UntilText("OkCancelTip/Bg/Text", "是否观看该录像？");
                Assert.Contains("GET BattleRecord/r1601", game.ServerLog());
                game.Click("OkCancelTip/OkBtn");
                game.UntilText("BattleVsNamePanel/RightNameTxt", "Cora", 30);
                Assert.True(game.Has("LeftUp/PlaySpeed"));
                game.Until("hero_guard/CharacterUICtrl(Clone)/Property/Health", 30);
                game.Until("BattleResultUI/Root/Win", 30);
                game.Click("BattleResultUI/Root/ContinueBtn");
                game.Until("LiveUI/Root/Records/Viewport/Content/Record(Clone)/PlayBtn", 30);
                Assert.DoesNotContain("MSG_CONNET_BATTLE_REQ", game.ServerLog());
            });
        }

        // Job 29: one's own records from the tournament: a report (FeedbackUI) refused while empty
        // and sent with the record's key and sides; the row's first tap downloads the replay, the
        // second plays it, and the replay ends back at the tournament screen.
        [Fact]
        public void OnesOwnRecordIsReportedDownloadedAndPlayedBackToTheTournament()
        {
            GameSession.Play(game =>
            {
                OpenTournamentWithTheStarterDeck(game);
                game.Click("TournamentUI/Root/RecordBtn");
                game.UntilText("Record(Clone)/State", "未下载");
                Assert.Equal("Cora", game.Text("Record(Clone)/Rival/Name"));
                Assert.Equal("11-14 21:40", game.Text("Record(Clone)/Time"));
                game.Click("Record(Clone)/FeedbackBtn");
                game.Until("FeedbackUI/Root/SendBtn");
                Assert.DoesNotContain("FeedbackUI.prefab", game.ServerLog());
                game.Click("FeedbackUI/Root/SendBtn");
                game.UntilText("SmallTip/Bg/Text", "请输入反馈内容");
                game.Type("FeedbackUI/Root/Input", "Cora cheated");
                game.Click("FeedbackUI/Root/SendBtn");
                game.UntilText("OkTip/Bg/Text", "反馈已发送");
                game.Click("OkTip/OkBtn");

                game.Click("RankRecordUI/Root/Records/Viewport/Content/Record(Clone)");
                game.UntilText("Record(Clone)/State", "已下载");
                game.Click("RankRecordUI/Root/Records/Viewport/Content/Record(Clone)");
                game.Until("BattleResultUI/Root/Win", 40);
                game.Click("BattleResultUI/Root/ContinueBtn");
                game.Until("TournamentUI/Root/MatchingPanel/MatchBtn", 30);
                Assert.False(game.Has("ResultUI"));
            });
        }

        // Job 21's side screens: the season's reward and the career reward claimed (each reply's
        // reward shown, the career reward moving on to the next rank), the rank preview paged,
        // the rules; the master's badge and points once the tester reaches it (the server's push); a new
        // season (the server's push) carries the rank over (GradeInheritanceUI),
        // whose button leads to the mail, and titles the tournament with its name.
        [Fact]
        public void TheTournamentsRewardsPreviewRulesAndANewSeason()
        {
            GameSession.Play(game =>
            {
                OpenTournamentWithTheStarterDeck(game);
                game.Click("TournamentUI/Root/SeasonReward");
                game.UntilText("AwardTipUI/Root/BackGroud/Award/1/Text", "500");
                Assert.Contains("MSG_GET_RANK_REWARD_REQ {\"_value\":2}", game.ServerLog());
                game.Click("AwardTipUI/Root/BackGroud/CloseBtn");
                Assert.Equal("段位奖励：青铜", game.Text("CareerReward/Text"));
                game.Click("TournamentUI/Root/CareerReward");
                game.UntilText("AwardTipUI/Root/BackGroud/Award/1/Text", "100");
                game.UntilText("CareerReward/Text", "段位奖励：白银");
                game.Click("AwardTipUI/Root/BackGroud/CloseBtn");

                game.Click("TournamentUI/Root/PreviewBtn");
                game.Until("Page(Clone)/PreviewRankGridItem(Clone)/Current");
                Assert.Equal(new[] { "青铜", "白银", "黄金" }, game.Texts("Page(Clone)/PreviewRankGridItem(Clone)/Name"));
                game.Click("RankPreviewUI/Root/Right");
                game.Wait(1);
                Assert.Equal(new[] { "大师" }, game.Texts("Page(Clone)/PreviewRankGridItem(Clone)/Name"));
                game.Click("RankPreviewUI/Root/CloseBtn");
                game.Click("TournamentUI/Root/RuleBtn");
                game.Until("Template(Clone)/Title#5");
                Assert.Equal("连胜时额外获得积分。", game.Text("Template(Clone)/Content#4"));
                game.Click("RankRulesUI/Root/CloseBtn");
                game.Click("TournamentUI/Root/CloseBtn");

                game.Server("push master_rank");
                game.Wait(0.5f);
                game.Click("Entries/Tournament");
                game.UntilText("MatchingPanel/Grade/Icon_Lv6/RankName", "大师");   // the master's badge: a star count
                Assert.Equal("1", game.Text("MatchingPanel/Grade/Icon_Lv6/Lv/Text"));
                Assert.Equal("0/250", game.Text("MatchingPanel/ValueText"));   // the master row's points to the next star and its protect points
                Assert.Equal("满250分可升星", game.Text("MatchingPanel/IntegralText"));
                Assert.Equal("40", game.Text("MatchingPanel/IconMaskText"));
                game.Click("TournamentUI/Root/CloseBtn");

                game.Server("push new_season");
                game.Wait(0.5f);
                game.Click("Entries/Tournament");
                game.UntilText("GradeInheritanceUI/Root/Tip", "第一赛季已经结束，您在第一赛季的最高段位为白银，请领取您的奖励");
                Assert.Equal("第二赛季", game.Text("GradeInheritanceUI/Root/Right/Name"));
                Assert.Equal("第二赛季", game.Text("MatchingPanel/SeasonTitle"));
                game.Click("GradeInheritanceUI/Root/RewardBtn");
                game.Until("EmailUI/Root/AllRecieve");
            });
        }

        // Job 28: sparring with a friend: the invitation sent from the friend's card with a chosen
        // deck, waited on and cancelled; a friend's invitation (the server's push) refused, and the
        // next one accepted with a deck, which starts the sparring battle; after its result the
        // main screen again.
        [Fact]
        public void ASparringInvitationIsSentAndCancelledAndAFriendsIsRefusedOrAcceptedIntoABattle()
        {
            GameSession.Play(game =>
            {
                game.EnterMainScreen();
                game.Click("MainBottomPanel/Chat/ChatBtn");
                game.Until("ChatOtherItem/Head");
                game.Click("ChatOtherItem/Head");
                game.Until("FriendInfoUI/Root/Btns/CompareBtn");
                game.Click("FriendInfoUI/Root/Btns/CompareBtn");
                game.Until("Decks/Viewport/Content/Deck(Clone)#1");
                game.Click("Decks/Viewport/Content/Deck(Clone)#1");
                game.UntilText("OkCancelTip/Bg/Text", "是否使用卡组【红白速攻】切磋？");
                game.Click("OkCancelTip/OkBtn");
                game.UntilText("CompareNotesUI/Root/Content", "已发出切磋邀请，等待对方回应");
                Assert.Contains("MSG_APPLY_STUDY_REQ {\"study_id\":1901,\"group_id\":1}", game.ServerLog());
                game.Click("CompareNotesUI/Root/CancelBtn");
                game.UntilGone("CompareNotesUI/Root/Content");
                Assert.Contains("MSG_CANCEL_STUDY_REQ", game.ServerLog());
                game.Click("FriendInfoUI/Root/CloseBtn");
                game.Click("ChatUI/Root/CloseBtn");

                game.Server("push study_invite");
                game.UntilText("CompareTipUI/Root/Content", "Bryn邀请你切磋");
                game.Click("CompareTipUI/Root/RejectBtn");
                game.UntilGone("CompareTipUI/Root/Content");
                Assert.Contains("MSG_REJECT_STUDY_REQ", game.ServerLog());
                game.Server("push study_invite");
                game.Until("CompareTipUI/Root/AgreeBtn");
                game.Click("CompareTipUI/Root/AgreeBtn");
                game.Until("Decks/Viewport/Content/Deck(Clone)#1");
                game.Click("Decks/Viewport/Content/Deck(Clone)#1");
                game.Until("OkCancelTip/OkBtn");
                game.Click("OkCancelTip/OkBtn");
                game.UntilText("BattleVsNamePanel/RightNameTxt", "Bryn", 30);
                Assert.Contains("MSG_CONNET_BATTLE_REQ {\"player_id\":1001,\"room_id\":1604", game.ServerLog());
                WinTheScriptedBattle(game);
                game.Until("CounterpartResultUI/Root/ReturnBtn", 30);
                game.Click("CounterpartResultUI/Root/ReturnBtn");
                game.Until("MainUI/Root/Entries/Arena", 30);
                Assert.False(game.Has("BattleUI/Root/LeftUp/Set"));
            });
        }

        // ReconnectBattleUI: the server's notice that one's battle still runs (after a drop, the
        // client out of it) opens it, and it rejoins the battle at once: the battle server's state
        // (the archer already on the field, one's own round) and the win from there.
        [Fact]
        public void ABattleStillRunningIsRejoinedFromTheMainScreen()
        {
            GameSession.Play(game =>
            {
                game.EnterMainScreen();
                game.Server("push reconnect_battle");
                game.Until("hero_archer/CharacterUICtrl(Clone)/Property/Health", 30);
                Assert.Contains("MSG_CONNET_BATTLE_REQ {\"player_id\":1001,\"room_id\":1605", game.ServerLog());
                Assert.False(game.Has("ReconnectBattleUI/Root/Content"));
                game.Until("RoundOperate/EndTurn/Btn", 30);
                game.Drag("hero_archer", "ancient_oppo");
                game.Until("BattleResultUI/Root/Win", 30);
                game.Click("BattleResultUI/Root/ContinueBtn");
                game.Until("TournamentUI/Root/MatchingPanel/MatchBtn", 30);
            });
        }

        // Job 27: the arena, locked below the master rank (the game's prompt) and open once the
        // tester reaches it (the server's push): the free first entry, the draft of two picks
        // (left, then left again), the match and its battle won, a card swapped after the win
        // (CardChoiceUI), the run given up and its reward claimed by wins; the rules and the
        // rewards by wins (ArenaAwardUI).
        [Fact]
        public void TheArenaOpensAtTheMasterRankAndRunsFromEntryAndDraftToTheRewardByWins()
        {
            GameSession.Play(game =>
            {
                game.EnterMainScreen();
                game.Wait(0.5f);
                game.Click("Entries/Arena");
                game.UntilText("SmallTip/Bg/Text", "达到大师段位解锁");
                Assert.False(game.Has("ArenaUI"));
                game.Server("push master_rank");
                game.Wait(0.5f);
                game.Click("Entries/Arena");
                game.Until("Out/EntryBtn");
                Assert.Equal("1小时后结束", game.Text("Out/Time"));
                game.Click("Out/EntryBtn");
                game.Until("Wait/ChoiceCardsBtn");
                game.Click("Wait/ChoiceCardsBtn");
                game.UntilText("ArenaChoiceCardsUI/Root/CountText", "请选择一组卡牌（决定卡组颜色）");
                Assert.Equal("火焰剑士", game.Text("ArenaChoiceCardsUI/Root/Left/Card1/Name"));
                Assert.Equal("火球术", game.Text("ArenaChoiceCardsUI/Root/Left/Card3/Name"));   // a spell, no hp or attack
                game.Click("ArenaChoiceCardsUI/Root/LeftBtn");
                game.UntilText("ArenaChoiceCardsUI/Root/Count", "2/2");
                Assert.Equal("藤蔓缠绕", game.Text("ArenaChoiceCardsUI/Root/Left/Card1/Name"));
                game.Click("ArenaChoiceCardsUI/Root/LeftBtn");
                game.Until("Wait/MatchBtn");
                game.Click("Wait/MatchBtn");
                game.UntilText("BattleVsNamePanel/RightNameTxt", "Dax", 30);
                WinTheScriptedBattle(game);
                game.UntilText("CounterpartResultUI/Root/ReturnBtn/Text", "返回竞技场", 30);
                game.Click("CounterpartResultUI/Root/ReturnBtn");

                game.UntilText("Change/Tos/To1/OneCardItem(Clone)/Name", "藤蔓缠绕", 30);
                game.Click("Change/Sources/Source1");
                game.Until("CardChoiceUI/Root/Cards/CardItem(Clone)#1");
                game.Click("CardChoiceUI/Root/Cards/CardItem(Clone)#1");
                game.Click("Change/ReplaceBtn");
                game.UntilText("SmallTip/Bg/Text", "替换成功");
                Assert.Contains("MSG_ARENA_CHANGE_CARD_REQ {\"src_list\":[0],\"change_one_card\":1309}", game.ServerLog());
                game.UntilText("Wait/Award/Text", "1胜奖励");
                game.Click("Wait/GiveUpBtn");
                game.Until("OkCancelTip/OkBtn");
                game.Click("OkCancelTip/OkBtn");
                game.Until("Wait/RewardBtn");
                game.Click("Wait/RewardBtn");
                game.UntilText("AwardTipUI/Root/BackGroud/Award/1/Text", "150");
                game.Click("AwardTipUI/Root/BackGroud/CloseBtn");
                game.Until("Out/EntryBtn");

                // A swap of two offered cards hides the third slot: a card chosen against it sends
                // no id of the last swap's third card (1307).
                game.Click("ArenaUI/Root/CloseBtn");
                game.Server("push {\"type\": \"MSG_SYNC_ARENA_DATA\", \"class\": \"SyncArenaMsg\", \"body\": {\"cur_state\": 5, \"cur_cards\": [1301, 1302, 1303, 1304, 1309, 1310, 1305, 1306], \"alternative_cards\": [1309, 1310]}}");
                game.Wait(0.5f);
                game.Click("Entries/Arena");
                game.Until("Change/Sources/Source3");
                game.Click("Change/Sources/Source3");
                game.Until("CardChoiceUI/Root/Cards/CardItem(Clone)#1");
                game.Click("CardChoiceUI/Root/Cards/CardItem(Clone)#1");
                game.Click("Change/ReplaceBtn");
                game.Wait(1);
                Assert.DoesNotContain("\"change_one_card\":1307", game.ServerLog());

                game.Click("ArenaUI/Root/DescBtn");
                game.Until("AwardTemplate(Clone)/Desc#2");
                Assert.Equal(new[] { "0胜奖励", "1胜奖励", "2胜奖励", "3胜奖励" }, game.Texts("AwardTemplate(Clone)/Desc"));
                Assert.Equal("入场", game.Text("RuleTemplate(Clone)/Title#1"));
            });
        }

        // Job 26: the expedition from the stage screen: a deck the server refuses (its error's
        // prompt), the start with the default deck, the opponent changed, the challenge without
        // filling the deck, the battle won, the stage's reward claimed (a card among it), that card
        // added to the deck (ReplaceCardUI), and the run given up.
        [Fact]
        public void AnExpeditionStartsChangesItsOpponentWinsClaimsAddsACardAndIsGivenUp()
        {
            GameSession.Play(game =>
            {
                game.EnterMainScreen();
                game.Click("Entries/Stage/StageBtn");
                game.Click("StageUI/Root/JieMi");
                game.UntilText("ExpeditionUI/Root/LeftCount", "剩余次数：3");
                game.Click("ExpeditionUI/Root/CardBtn");
                game.Until("Decks/Viewport/Content/Deck(Clone)#2");
                game.Click("Decks/Viewport/Content/Deck(Clone)#2");
                game.Click("ExpeditionUI/Root/ChallengeBtn");
                game.UntilText("OkCancelTip/Bg/Text", "是否使用卡组2开始远征？");
                game.Click("OkCancelTip/OkBtn");
                game.UntilText("SmallTip/Bg/Text", "卡牌等级不足，无法开始远征");
                game.Click("ExpeditionUI/Root/CardBtn");
                game.Until("Decks/Viewport/Content/Deck(Clone)#1");
                game.Click("Decks/Viewport/Content/Deck(Clone)#1");
                game.Click("ExpeditionUI/Root/ChallengeBtn");
                game.Until("OkCancelTip/OkBtn");
                game.Click("OkCancelTip/OkBtn");
                game.UntilText("ExpeditionUI/Root/Oppo/Name", "岩石守卫");
                game.Click("ExpeditionUI/Root/ChangeBtn");
                game.UntilText("OkCancelTip/Bg/Text", "还可免费更换3次，是否更换对手？");
                game.Click("OkCancelTip/OkBtn");
                game.UntilText("ExpeditionUI/Root/Oppo/Name", "林间游侠");
                game.Click("ExpeditionUI/Root/ChallengeBtn");
                game.UntilText("OkCancelTip/Bg/Text", "卡组不足8张，是否补充卡牌？");
                game.Click("OkCancelTip/CancelBtn");
                game.UntilText("BattleVsNamePanel/RightNameTxt", "林间游侠", 30);
                WinTheScriptedBattle(game);

                game.UntilText("Stages/Stage1/Passed", "已通过", 30);
                game.Click("ExpeditionUI/Root/AwardBtn");
                game.UntilText("AwardTipUI/Root/BackGroud/Award/1/Text", "100");
                game.Click("AwardTipUI/Root/BackGroud/CloseBtn");
                game.UntilText("ExpeditionUI/Root/Oppo/Name", "山岭巨人");
                game.Click("ExpeditionUI/Root/CardBtn");
                game.Until("ReplaceCardUI/Root/Cards/Card1/OneCardItem(Clone)/Name");
                Assert.Equal("烈焰法师", game.Text("ReplaceCardUI/Root/Cards/Card1/OneCardItem(Clone)/Name"));
                game.Click("ReplaceCardUI/Root/Cards/Card1");
                game.UntilText("ExpeditionUI/Root/Mine/CardNum", "8/8");
                Assert.Contains("MSG_EXPEDITION_SELECT_CARD_REQ {\"_value\":16001}", game.ServerLog());
                game.Click("ExpeditionUI/Root/GiveUpBtn");
                game.Until("OkCancelTip/OkBtn");
                game.Click("OkCancelTip/OkBtn");
                game.UntilText("ExpeditionUI/Root/ChallengeBtn/Text", "开始远征");
            });
        }

        // Job 25: the trial from the stage screen: today's boss with its ranking (trial_rank.php)
        // and reward chests (one claimed, one not yet earned shows its rewards), the book of
        // bosses and a boss's rewards (TrialBookUI, TrialAwardUI), the boss fought with a deck
        // and the trial's result (TrialResultUI) back to the trial, whose next chest is now open.
        [Fact]
        public void TheTrialsBossIsRankedRewardedFoughtAndItsResultShown()
        {
            GameSession.Play(game =>
            {
                game.EnterMainScreen();
                game.Click("Entries/Stage/StageBtn");
                game.Click("StageUI/Root/XinShou");
                game.UntilText("Boss(Clone)/Ranking/TrialRankItem(Clone)/Have/Name#1", "Cora");
                Assert.Equal("山岭卫士首领", game.Text("TrialUI/Root/Pages/Boss(Clone)/Title"));
                Assert.Equal("最高伤害：1", game.Text("Boss(Clone)/Result"));
                Assert.Equal("可领取", game.Text("Chest(Clone)/Light"));
                game.Click("Chest(Clone)/Icon#1");
                game.UntilText("AwardTipUI/Root/BackGroud/Award/1/Text", "100");
                Assert.Contains("MSG_TRIAL_REWAED_REQ {\"_value\":[160001,1]}", game.ServerLog());
                game.Click("AwardTipUI/Root/BackGroud/CloseBtn");
                Assert.Equal("已领取", game.Text("Chest(Clone)/Finish"));
                game.Click("Chest(Clone)/Icon#1");
                game.UntilText("RewardDetailUI/Root/Content", "造成2点伤害的奖励");
                game.Click("RewardDetailUI/Root/CloseBtn");
                game.Click("TrialUI/Root/BookBtn");
                game.Until("TrialBookUI/Root/Pages/Boss(Clone)/Chest");
                game.Click("TrialBookUI/Root/Pages/Boss(Clone)/Chest");
                game.Until("Reward(Clone)/Value#4");
                Assert.Equal("造成10点伤害", game.Text("Reward(Clone)/Value#4"));
                game.Click("TrialAwardUI/Root/CloseBtn");
                game.Click("TrialBookUI/Root/CloseBtn");

                game.Click("TrialUI/Root/Pages/Boss(Clone)/BattleBtn");
                game.Until("Decks/Viewport/Content/Deck(Clone)#1");
                game.Click("Decks/Viewport/Content/Deck(Clone)#1");
                game.UntilText("BattleVsNamePanel/RightNameTxt", "山岭卫士首领", 30);
                WinTheScriptedBattle(game);
                game.UntilText("TrialResultUI/Root/Current/Value", "2", 30);
                Assert.Equal("2", game.Text("TrialResultUI/Root/Max/Value"));
                game.Click("TrialResultUI/Root/ReturnBtn");
                game.UntilText("Boss(Clone)/Result", "最高伤害：2", 30);
                Assert.Equal(new[] { "已领取" }, game.Texts("Chest(Clone)/Finish"));
                Assert.Equal(new[] { "可领取" }, game.Texts("Chest(Clone)/Light"));
            });
        }

        // L9: a replay is watched from the viewer's own side when the viewer fought in it, else
        // from its first player's; a record already downloaded is played without asking the
        // server for it again.
        [Fact]
        public void AReplayIsWatchedFromTheViewersSideAndADownloadedRecordIsNotFetchedAgain()
        {
            GameSession.Play(game =>
            {
                game.EnterMainScreen();
                var sides = game.Run(() =>
                {
                    System.Func<uint[], uint> home = ids => Singleton<BattlePlaybackManager>.Instance.GetDefaultHomePlayerId(
                        new System.Collections.Generic.List<MSG.PlayerBattleData>(System.Array.ConvertAll(ids, id => new MSG.PlayerBattleData { player_id = id })));
                    return home(new uint[] { 1502, 1001 }) + "," + home(new uint[] { 1502, 1003 });
                });
                Assert.Equal("1001,1502", sides);

                game.Click("Entries/Live");
                game.Until("Record(Clone)/PlayBtn");
                game.Click("Record(Clone)/PlayBtn");
                game.Until("OkCancelTip/CancelBtn");
                game.Click("OkCancelTip/CancelBtn");
                game.Click("Record(Clone)/PlayBtn");
                game.UntilText("OkCancelTip/Bg/Text", "是否观看该录像？");
                Assert.Single(System.Text.RegularExpressions.Regex.Matches(game.ServerLog(), "battle_msg_address.php"));
            });
        }
    }
}
