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

        // The stage screen to the scripted stage battle and back: the mulligan, a summon dragged
        // from the hand onto the grid, the end of the turn (the other side's round), an attack that
        // wins, the story after the win, the result screens and the stage screen with the progress
        // the server sent: the new chapter's stage with its name, description and recommended power.
        [Fact]
        public void AStageBattleFromTheStageScreenToItsResult()
        {
            GameSession.Play(game =>
            {
                IntoTheFirstRound(game);
                Assert.Equal("3/3", game.Text("MyInfo/Cost"));
                Assert.Equal("林地弓手", game.Text("Hand/BattleCardItem/Root/OneCardItem(Clone)/Name#1"));

                game.Drag("Hand/BattleCardItem#1", "Grid:(1, 1)");
                game.Until("hero_archer/CharacterUICtrl(Clone)/Property/Health");
                Assert.Equal("3", game.Text("hero_archer/CharacterUICtrl(Clone)/Property/Health"));
                Assert.Equal("2/3", game.Text("MyInfo/Cost"));

                game.Click("RoundOperate/EndTurn/Btn");
                game.Until("hero_guard/CharacterUICtrl(Clone)/Property/Health", 30);
                game.Until("RoundOperate/EndTurn/Btn", 30);
                Assert.Equal("打得好！", game.Text("BattleFaceDisplayPanel_Oppo/OneFaceItemParent/BattleFaceItem(Clone)/Text"));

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
                game.Click("CounterpartResultUI/Root/ReturnBtn");
                game.Until("StageUnlockUI/Root/Name");
                Assert.Equal("第2章 第二章", game.Text("StageUnlockUI/Root/Name"));
                game.Click("StageUnlockUI/Root/CloseBtn");
                game.Click("Stage(Clone)/Select");
                Assert.Equal("2-1 荒原哨站", game.Text("StageChapterUI2/Root/Name"));
                Assert.Equal("走出森林便是荒原，夺下山贼设在荒原上的哨站。", game.Text("StageChapterUI2/Root/StageDesc"));
                Assert.Equal("推荐战斗力：2000", game.Text("StageChapterUI2/Root/FightVal"));
                game.Click("StageChapterUI2/Root/CloseBtn");
                game.Click("StageUI2/Root/Left");
                game.Wait(1);
                Assert.Equal("1-2", game.Text("Stages/Stage(Clone)/Normal/Open/Name#2"));
                Assert.Equal("挑战", game.Text("Stages/Stage(Clone)/Select"));
            });
        }

        // A mulligan confirmed as soon as its button shows (the riddle battle, no story first):
        // the round begins with the hand played from, its cards showing their properties.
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
            });
        }
    }
}
