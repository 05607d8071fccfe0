using Xunit;

namespace Game.Tests
{
    public class BattleTests
    {
        /// <summary>From the main screen to one's first round of the scripted stage battle: the stage
        /// screens, the story before the battle read through, the mulligan kept as dealt, the win
        /// conditions closed.</summary>
        internal static void IntoTheFirstRound(GameSession game)
        {
            game.EnterMainScreen();
            game.Click("Entries/Stage/StageBtn");
            game.Click("StageUI/Root/FuBen");
            game.Until("Stage(Clone)/Select");
            game.Click("Stage(Clone)/Select");
            Assert.Equal("1-2 溪边营地", game.Text("StageChapterUI2/Root/Name"));
            game.Click("StageChapterUI2/Root/BattleBtn");
            game.Until("PoltTalkPanel/NextBtn", 30);
            Assert.Equal("站住！这片营地归我们了。", game.Text("PoltTalkPanel/Content"));
            game.Click("PoltTalkPanel/NextBtn");
            game.Click("PoltTalkPanel/NextBtn");
            game.Until("Change/First", 30);
            game.Click("Change/Confirm");
            game.Until("WinConditionsUI/Root/CloseBtn", 30);
            game.Wait(0.1f);
            Assert.Equal("击毁敌方神像", game.Text("WinConditionsUI/Root/Content"));
            game.Click("WinConditionsUI/Root/CloseBtn");
            game.Until("RoundOperate/EndTurn/Btn", 30);
        }

        /// <summary>On from the first round to one's second: the archer summoned from the hand onto the
        /// grid, the turn ended, the other side's round (its guard, its emote).</summary>
        internal static void IntoTheSecondRound(GameSession game)
        {
            IntoTheFirstRound(game);
            OnToTheSecondRound(game);
            Assert.Equal("打得好！", game.Text("BattleFaceDisplayPanel_Oppo/OneFaceItemParent/BattleFaceItem(Clone)/Text"));
        }

        static void OnToTheSecondRound(GameSession game)
        {
            Assert.Equal("3/3", game.Text("MyInfo/Cost"));
            Assert.Equal("林地弓手", game.Text("Hand/BattleCardItem/Root/OneCardItem(Clone)/Name#1"));

            game.Drag("Hand/BattleCardItem#1", "Grid:(1, 1)");
            game.Until("hero_archer/CharacterUICtrl(Clone)/Property/Health");
            Assert.Equal("3", game.Text("hero_archer/CharacterUICtrl(Clone)/Property/Health"));
            Assert.Equal("2/3", game.Text("MyInfo/Cost"));

            game.Click("RoundOperate/EndTurn/Btn");
            game.Until("hero_guard/CharacterUICtrl(Clone)/Property/Health", 30);
            game.Until("RoundOperate/EndTurn/Btn", 30);
        }

        // The stage screen to the scripted stage battle and back: the mulligan, a summon dragged
        // from the hand onto the grid, the end of the turn (the other side's round), an attack that
        // wins, the story after the win, the result screens and the stage screen with the progress
        // the server sent: the new chapter's stage with its name, description and recommended power.
        [Fact]
        public void AStageBattleFromTheStageScreenToItsResult()
        {
            GameSession.Play(game =>
            {
                IntoTheSecondRound(game);
                game.Drag("hero_archer", "ancient_oppo");
                game.Until("PoltTalkPanel/NextBtn", 30);
                Assert.Equal("可恶……我们还会回来的！", game.Text("PoltTalkPanel/Content"));
                game.Click("PoltTalkPanel/NextBtn");
                game.Until("BattleResultUI/Root/Win", 30);
                game.Wait(0.1f);
                Assert.Equal("胜利", game.Text("BattleResultUI/Root/Win"));
                game.Click("BattleResultUI/Root/ContinueBtn");
                game.Until("Awards/AwardItem(Clone)/Name#2");
                Assert.Equal("100", game.Text("Awards/AwardItem(Clone)/Text#1"));
                Assert.Equal("金币", game.Text("Awards/AwardItem(Clone)/Name#1"));
                Assert.Equal("+50", game.Text("SummerExpUpgradeUI/Root/Exp/AddExp"));
                game.Click("CounterpartResultUI/Root/ReturnBtn");
                game.Until("StageUnlockUI/Root/Name");
                Assert.Equal("第2章 荒原", game.Text("StageUnlockUI/Root/Name"));   // the chapter's number, then its own title
                game.Click("StageUnlockUI/Root/CloseBtn");
                Assert.Contains("古树森林", game.Texts("Chapter(Clone)/StageName"));   // StageUI2's chapter pages
                Assert.Contains("荒原", game.Texts("Chapter(Clone)/StageName"));
                game.Click("Stage(Clone)/Select");
                Assert.Equal("2-1 荒原哨站", game.Text("StageChapterUI2/Root/Name"));
                Assert.Equal("走出森林便是荒原，夺下山贼设在荒原上的哨站。", game.Text("StageChapterUI2/Root/StageDesc"));
                Assert.Equal("推荐战斗力：2000", game.Text("StageChapterUI2/Root/FightVal"));
                game.Click("StageChapterUI2/Root/CloseBtn");
                game.Click("StageUI2/Root/Left");
                game.Wait(1);
                Assert.Equal("1-2", game.Text("Stages/Mask/Content/Stage(Clone)/Normal/Open/Name#2"));
                Assert.Equal("挑战", game.Text("Stages/Mask/Content/Stage(Clone)/Select"));

                // Stage 2-1 and the riddle end with their own progress, not 1-2's: after its win 2-1
                // reads passed (its name and three stars, no 挑战), and the riddle's level 1 passed
                // opens its level 2. 2-1 is fought with one's own deck, below its recommended power.
                game.Click("StageUI2/Root/Right");
                game.Wait(1);
                game.Click("Stage(Clone)/Select");
                game.Click("StageChapterUI2/Root/BattleBtn");
                Assert.Equal("卡组战斗力低于推荐战斗力，是否继续挑战？", game.Text("OkCancelTip/Bg/Text"));
                IntoTheFirstRoundFrom(game, "OkCancelTip/OkBtn");
                WinFromTheFirstRound(game);
                game.Until("StageUI2/Root/CloseBtn");
                game.Wait(1);
                Assert.Equal(new[] { "2-1" }, game.Texts("Stages/Mask/Content/Stage(Clone)/Normal/Open/Name"));
                Assert.False(game.Has("Stages/Mask/Content/Stage(Clone)/Select"));
                Assert.Equal("★", game.Text("Stages/Mask/Content/Stage(Clone)/Stars/Star3"));

                game.Click("StageUI2/Root/CloseBtn");
                game.Click("Entries/Stage/StageBtn");
                game.Click("StageUI/Root/Riddle");
                IntoTheFirstRoundFrom(game, "RiddleUI/Root/BattleBtn");
                WinFromTheFirstRound(game);
                game.Until("Levels1/LevelTemplate(Clone)/Pass");
                Assert.Equal("已通关", game.Text("Levels1/LevelTemplate(Clone)/Pass"));
                Assert.Equal("2", game.Text("Levels1/LevelTemplate(Clone)#2/Normal/Lv"));
                Assert.False(game.Has("Levels1/LevelTemplate(Clone)#2/Lock"));
            });
        }

        // The battle log after the summon and the fireball: the record button opens it with the
        // cards' names and the effect texts BattleRecordUtil makes for them; its close button takes
        // it off the screen again.
        [Fact]
        public void TheBattleLogListsTheSummonAndTheFireball()
        {
            GameSession.Play(game =>
            {
                IntoTheSecondRound(game);
                game.Drag("Hand/BattleCardItem#2", "hero_guard");
                game.Wait(1);
                game.Drag("hero_guard");
                game.UntilText("hero_guard/CharacterUICtrl(Clone)/Property/Health", "2");
                Assert.False(game.Shows("BattleRecordTargetItem/Desc"));

                game.Click("LeftUp/Record");
                Assert.True(game.Shows("BattleRecordTargetItem/Desc"));
                Assert.Contains("林地弓手", game.Texts("Entries/BattleRecordTriggerItem/Title"));
                Assert.Contains("召唤到(1, 1)", game.Texts("Entries/BattleRecordTriggerItem/Desc"));
                Assert.Contains("火球术", game.Texts("Entries/BattleRecordTriggerItem/Title"));
                Assert.Equal("山岭卫士", game.Text("BattleRecordTargetItem/Title"));
                Assert.Equal("<color=#ff0000>-3</color>", game.Text("BattleRecordTargetItem/Desc"));

                game.Click("Record/Panel/CloseBtn");
                Assert.False(game.Shows("BattleRecordTargetItem/Desc"));
            });
        }

        /// <summary>From one's first round of the scripted battle to the win's result screens left:
        /// the archer summoned, the other side's round, the attack that wins.</summary>
        static void WinFromTheFirstRound(GameSession game)
        {
            OnToTheSecondRound(game);
            game.Drag("hero_archer", "ancient_oppo");
            game.Until("BattleResultUI/Root/ContinueBtn", 30);
            game.Click("BattleResultUI/Root/ContinueBtn");
            game.Until("CounterpartResultUI/Root/ReturnBtn");
            game.Click("CounterpartResultUI/Root/ReturnBtn");
        }

        /// <summary>A stage battle with no story first, from its start button to one's first round.</summary>
        static void IntoTheFirstRoundFrom(GameSession game, string startButton)
        {
            game.Click(startButton);
            game.Until("Change/Confirm", 30);
            game.Click("Change/Confirm");
            game.Until("WinConditionsUI/Root/CloseBtn", 30);
            game.Click("WinConditionsUI/Root/CloseBtn");
            game.Until("RoundOperate/EndTurn/Btn", 30);
        }

        [Fact]
        public void AMulliganConfirmedAtOnceLeavesAPlayableHand()
        {
            GameSession.Play(game =>
            {
                game.EnterMainScreen();
                game.Click("Entries/Stage/StageBtn");
                game.Click("StageUI/Root/Riddle");
                game.Until("RiddleUI/Root/BattleBtn");
                game.Click("RiddleUI/Root/BattleBtn");
                game.Until("Change/Confirm", 30);
                game.Click("Change/Confirm");
                game.Until("RoundOperate/EndTurn/Btn", 30);
                game.Wait(1f);
                Assert.Equal("3", game.Text("Hand/BattleCardItem/Root/OneCardItem(Clone)/Property/HpRoot/Hp#1"));
            });
        }

        // The stage hub's other screens: a chapter's star chest claimed (the reward pop-up) and one
        // not yet earned (its rewards shown); the riddles with their open and locked levels.
        [Fact]
        public void StageChestsAndRiddles()
        {
            GameSession.Play(game =>
            {
                game.EnterMainScreen();
                game.Click("Entries/Stage/StageBtn");
                game.Click("StageUI/Root/FuBen");
                game.Until("Chests/Chest1");
                Assert.Equal("可领取", game.Text("Chests/Chest1/Light"));
                game.Click("Chests/Chest1");
                game.Until("AwardTipUI/Root/BackGroud/Award/1/Name");
                Assert.Equal("200", game.Text("AwardTipUI/Root/BackGroud/Award/1/Text"));
                Assert.Equal("金币", game.Text("AwardTipUI/Root/BackGroud/Award/1/Name"));
                game.Click("AwardTipUI/Root/BackGroud/CloseBtn");
                game.Click("Chests/Chest2");
                game.Until("RewardDetailUI/Root/Content");
                Assert.Equal("集齐6星可领取", game.Text("RewardDetailUI/Root/Content"));
                Assert.Equal("300", game.Text("RewardDetailUI/Root/Items/KnapItem(Clone)/Text"));
                game.Click("RewardDetailUI/Root/CloseBtn");
                game.Click("StageUI2/Root/CloseBtn");

                game.Click("StageUI/Root/Riddle");
                game.Until("RiddleUI/Root/Name");
                Assert.Equal("一击制胜", game.Text("RiddleUI/Root/Name"));
                Assert.Equal("用手中的牌击毁敌方神像", game.Text("RiddleUI/Root/Desc"));
                Assert.Equal("未开启", game.Text("Levels1/LevelTemplate(Clone)/Lock"));
                // The first level chosen, the locked one shows its lock state alone.
                Assert.False(game.Has("Levels1/LevelTemplate(Clone)#2/Normal"));
            });
        }
    }
}
