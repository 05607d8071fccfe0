/*
 * Each test drives the game through its UI with a GameSession, starting from the main screen. It
 * clicks named UI paths, waits for nodes or texts to appear, then checks on-screen text and the
 * requests recorded in the server log. OpenShop and TapFirstCouponOffer are shared opening
 * sequences, and each test runs inside its own GameSession.Play against the scenario. Refusal
 * cases check two things: the tip text, and that no matching request reached the server log.
 */
using System;
using Xunit;

namespace Game.Tests
{
    // Jobs 30-33, 38 and the system stall of 34: the shop, card packs, the backpack, top-up, the
    // system stall and the lucky draw, played from the main screen against the shipped scenario.
    public class ShopTests
    {
        /// <summary>
        /// Leaves the shop's common page open. Its final wait is on the first item's Buy button, so
        /// callers can read item texts and click Buy#1 or Buy#2 straight away.
        /// </summary>
        static void OpenShop(GameSession game)
        {
            game.EnterMainScreen();
            game.Click("MainBottomPanel/Shop");
            // The shop entry panel must exist before it can be clicked, so each click into a new
            // panel is preceded by an Until on that panel.
            game.Until("ShopInUI/Root/Shop");
            game.Click("ShopInUI/Root/Shop");
            game.Until("ShopUI/Root/CommonPanel(Clone)/List/Viewport/Content/Item(Clone)/Buy#1");
        }

        [Fact]
        public void BuyingAPotionForGoldSendsTheBuyAndShowsTheRewardAndAChestBuyCountsToItsDailyLimit()
        {
            GameSession.Play(game =>
            {
                OpenShop(game);
                // The #1 and #2 suffixes pick between same-named list items; the first item here
                // is the potion, priced at 100 gold.
                Assert.Equal("经验药水", game.Text("Content/Item(Clone)/Icon/ShopIconItem(Clone)/Name#1"));
                Assert.Equal("100", game.Text("Content/Item(Clone)/Buy/Cost/Text#1"));
                game.Click("Content/Item(Clone)/Buy#1");
                game.Until("ChoicesNumberUI/Root/Buttons/Buy1");
                Assert.Equal("经验药水", game.Text("ChoicesNumberUI/Root/Name"));
                // Buy1 buys a single unit, which is why the logged request carries buy_num 1.
                game.Click("ChoicesNumberUI/Root/Buttons/Buy1");
                game.Until("AwardTipUI/Root/BackGroud/Award/1701");
                Assert.Equal("经验药水", game.Text("Award/1701/Name"));
                Assert.Equal("1", game.Text("Award/1701/Text"));
                // The scenario's player starts with 12345 gold, as StartTests shows, so one potion
                // at 100 leaves 12345 - 100 = 12245.
                Assert.Equal("12245", game.Text("ShopUI/Root/Header/Current/Gold"));
                // Assert.Contains matches this prefix only, so any request fields after
                // buy_moneytype are left unchecked.
                Assert.Contains("MSG_MARKET_BUY_REQ {\"buy_id\":1701,\"buy_num\":1,\"buy_moneytype\":1", game.ServerLog());

                game.Click("AwardTipUI/Root/BackGroud/CloseBtn");
                // The second item is the chest, which has a daily limit and reads 0/3 before any
                // purchase.
                Assert.Equal("每日限购0/3", game.Text("ShopIconItem(Clone)/BuyLimit"));
                game.Click("Content/Item(Clone)/Buy#2");
                // A limited item opens LimitedNumberUI rather than ChoicesNumberUI.
                game.Until("LimitedNumberUI/Root/Buttons/Buy1");
                game.Click("LimitedNumberUI/Root/Buttons/Buy1");
                // The test waits for the counter instead of reading it at once, giving it time to
                // move from 0/3 to 1/3 after the buy.
                game.UntilText("ShopIconItem(Clone)/BuyLimit", "每日限购1/3");
            });
        }

        [Fact]
        public void TooFewDiamondsAreRefusedWithoutARequestAndLeadToTheCouponPage()
        {
            GameSession.Play(game =>
            {
                OpenShop(game);
                // Tab #2 is the card pack page.
                game.Click("Tabs/TabTemplate(Clone)#2");
                game.Until("CardBagPanel(Clone)/List/Viewport/Content/Item(Clone)/Buy");
                game.Click("CardBagPanel(Clone)/List/Viewport/Content/Item(Clone)/Buy");
                game.Until("ChoicesNumberUI/Root/Buttons/Buy2");
                Assert.Equal("购买5个", game.Text("ChoicesNumberUI/Root/Buttons/Buy2/Normal/BuyText"));
                // The next test buys one pack with the same diamonds, so one is affordable but
                // five are not.
                game.Click("ChoicesNumberUI/Root/Buttons/Buy2");
                game.UntilText("TooltipUI/Root/SmallTip/Bg/Text", "钻石不足");
                // A refused buy moves the shop to the coupon page, whose first offer title is the
                // node awaited here.
                game.Until("CouponPanel(Clone)/List/Viewport/Content/Item(Clone)/Title#1");
                // The quantity dialog is gone and no MSG_MARKET_BUY_REQ was logged, which shows
                // the refusal happened before any request was sent.
                Assert.False(game.Has("ChoicesNumberUI"));
                Assert.DoesNotContain("MSG_MARKET_BUY_REQ", game.ServerLog());
            });
        }

        [Fact]
        public void ABoughtPackShowsItsCardsAndClosingBreaksTheSurplusCommonCopy()
        {
            GameSession.Play(game =>
            {
                OpenShop(game);
                game.Click("Tabs/TabTemplate(Clone)#2");
                game.Until("CardBagPanel(Clone)/List/Viewport/Content/Item(Clone)/Buy");
                game.Click("CardBagPanel(Clone)/List/Viewport/Content/Item(Clone)/Buy");
                game.Until("ChoicesNumberUI/Root/Buttons/Buy1");
                game.Click("ChoicesNumberUI/Root/Buttons/Buy1");
                // The pack opening screen counts the bought packs, here X1 for a single Buy1.
                game.Until("OpenCardBagUI/Root/Bag/Count");
                Assert.Equal("X1", game.Text("OpenCardBagUI/Root/Bag/Count"));
                game.Click("OpenCardBagUI/Root/CloseBtn");
                // The wait is on the second card's name, so both result entries exist before
                // either is read.
                game.Until("CardPackResultUI/Root/List/Viewport/Content/Item(Clone)/CardItem(Clone)/Item/OneCardItem(Clone)/Name#2");
                Assert.Equal("林地斥候", game.Text("CardItem(Clone)/Item/OneCardItem(Clone)/Name#1"));
                Assert.Equal("4", game.Text("CardItem(Clone)/Count/Text#1"));
                Assert.Equal("河岸卫士", game.Text("CardItem(Clone)/Item/OneCardItem(Clone)/Name#2"));
                // No break request is sent while the results are still open; the break only
                // happens when they are closed.
                Assert.DoesNotContain("MSG_BREAK_CARD_REQ", game.ServerLog());
                game.Click("CardPackResultUI/Root/CloseBtn");
                game.Until("AwardTipUI/Root/BackGroud/Award/1");
                Assert.Equal("5", game.Text("Award/1/Text"));
                // Closing the results sends one break for card uuid 17004, and the reward tip
                // shows 5 at Award/1.
                Assert.Contains("MSG_BREAK_CARD_REQ {\"carduuid\":[17004],\"breaktyep\":1}", game.ServerLog());
            });
        }

        [Fact]
        public void TheExchangePageTradesTwoPotionsForAnEssence()
        {
            GameSession.Play(game =>
            {
                OpenShop(game);
                // Tab #3 is the exchange page.
                game.Click("Tabs/TabTemplate(Clone)#3");
                game.Until("ExChangePanel(Clone)/List/Viewport/Content/Item(Clone)/Buy");
                game.Click("ExChangePanel(Clone)/List/Viewport/Content/Item(Clone)/Buy");
                game.Until("ExChangeNumberUI/Root/Buy");
                Assert.Equal("赤焰精华", game.Text("ExChangeNumberUI/Root/Name"));
                // The cost shown is 2, paid in potions rather than money; this matches
                // buy_moneytype 0 in the logged request.
                Assert.Equal("2", game.Text("ExChangeNumberUI/Root/Buy/Normal/Cost/Text"));
                game.Click("ExChangeNumberUI/Root/Buy");
                // The reward node is keyed 1301, while the request's buy_id is 1705.
                game.Until("AwardTipUI/Root/BackGroud/Award/1301");
                Assert.Equal("赤焰精华", game.Text("Award/1301/Name"));
                // After the exchange, the Trial counter in the header reads 1.
                Assert.Equal("1", game.Text("ShopUI/Root/Header/Prop/Trial/Text"));
                Assert.Contains("MSG_MARKET_BUY_REQ {\"buy_id\":1705,\"buy_num\":1,\"buy_moneytype\":0", game.ServerLog());
            });
        }

        [Fact]
        public void TheBackpackUsesTheChestAndSellsAPotion()
        {
            GameSession.Play(game =>
            {
                game.EnterMainScreen();
                game.Click("MainBottomPanel/Prop");
                // The backpack opens with its first item already selected, so the detail panel
                // shows the chest without a click.
                game.Until("PropUI/Root/Detail/UseBtn");
                Assert.Equal("金币宝箱", game.Text("PropUI/Root/Detail/Name"));
                game.Click("PropUI/Root/Detail/UseBtn");
                game.Until("PropNumberUI/Root/SureBtn");
                Assert.Equal("使用", game.Text("PropNumberUI/Root/Title"));
                game.Click("PropNumberUI/Root/SureBtn");
                game.Until("AwardTipUI/Root/BackGroud/Award/1");
                Assert.Equal("500", game.Text("Award/1/Text"));
                // Using an item logs type 1 with the item id 1703. Selling further down logs type
                // 0 through the same message.
                Assert.Contains("MSG_USE_ITEM_REQ {\"type\":1,\"items\":1703,\"num\":1}", game.ServerLog());
                game.Click("AwardTipUI/Root/BackGroud/CloseBtn");

                // The test waits for the second cell's text after the reward tip closes, so the
                // list is in place before cell #2 is clicked.
                game.Until("Content/Cell(Clone)/KnapItem(Clone)/Text#2");
                game.Click("Content/Cell(Clone)#2");
                Assert.Equal("经验药水", game.Text("PropUI/Root/Detail/Name"));
                // The potion has no Use button, only Sell.
                Assert.False(game.Has("PropUI/Root/Detail/UseBtn"));
                game.Click("PropUI/Root/Detail/SellBtn");
                game.Until("PropNumberUI/Root/Sale/Text");
                // The sale price in the dialog is 50, and the reward tip after the sale shows the
                // same 50.
                Assert.Equal("出售价格：50", game.Text("PropNumberUI/Root/Sale/Text"));
                game.Click("PropNumberUI/Root/SureBtn");
                game.Until("AwardTipUI/Root/BackGroud/Award/1");
                Assert.Equal("50", game.Text("Award/1/Text"));
                Assert.Contains("MSG_USE_ITEM_REQ {\"type\":0,\"items\":1701,\"num\":1}", game.ServerLog());
            });
        }

        /// <summary>
        /// Opens the coupon page from the plus button beside the coupon currency and taps the first
        /// offer, the one titled 60点券. Whether the store then pays is left to the caller.
        /// </summary>
        static void TapFirstCouponOffer(GameSession game)
        {
            game.EnterMainScreen();
            game.Click("MainUpPanel/Currency/StampsAdd");
            game.Until("CouponPanel(Clone)/List/Viewport/Content/Item(Clone)/Title#1");
            Assert.Equal("60点券", game.Text("CouponPanel(Clone)/List/Viewport/Content/Item(Clone)/Title#1"));
            game.Click("CouponPanel(Clone)/List/Viewport/Content/Item(Clone)#1");
        }

        [Fact]
        public void ACouponOfferIsOrderedAndTheStoreAnswersUnpaid()
        {
            GameSession.Play(game =>
            {
                // Nothing marks this purchase as paid, so the store answers it unpaid.
                TapFirstCouponOffer(game);
                game.UntilText("TooltipUI/Root/SmallTip/Bg/Text", "充值失败");
                // An order id is still requested for product 1701, but recharge.php is never
                // called. The coupon balance stays at 20.
                Assert.Contains("game_order_id.php player_id=1001&product_id=1701", game.ServerLog());
                Assert.DoesNotContain("recharge.php", game.ServerLog());
                Assert.Equal("20", game.Text("MainUpPanel/Currency/Stamps"));
            });
        }

        [Fact]
        public void APurchaseThatATestPaysIsSentForRecharge()
        {
            GameSession.Play(game =>
            {
                // PayNextPurchase is set before the tap, so the purchase that follows is answered
                // as paid.
                game.Run(() => Prime31.GoogleIAB.PayNextPurchase());
                TapFirstCouponOffer(game);
                game.UntilText("TooltipUI/Root/SmallTip/Bg/Text", "充值成功");
                // A paid purchase is sent to game_google_recharge.php for player 1001.
                Assert.Contains("game_google_recharge.php player_id=1001", game.ServerLog());
            });
        }

        [Fact]
        public void AnUnfinishedPurchaseKeptByProductUtilIsResumed()
        {
            GameSession.Play(game =>
            {
                game.EnterMainScreen();
                game.Run(() =>
                {
                    // A Product is saved in the ReqingRecharge state with its order id. Start
                    // followed by CheckProduct picks it up and calls game_recharge.php with that
                    // order id.
                    ProductUtil.Save(new Product { productState = (int)ProductState.ReqingRecharge, playerId = "1001", topupId = 1701, productIdentifier = "coupon_1", orderId = "o-1001-1701" });
                    IAPManager.Instance.Start();
                    IAPManager.Instance.CheckProduct();
                });
                game.UntilLogged("game_recharge.php player_id=1001&order_id=o-1001-1701");
                // A one-second wait lets the recharge reply arrive before the check. The check
                // then throws inside Run if ProductUtil still holds the purchase.
                game.Wait(1);
                game.Run(() => { if (ProductUtil.Get() != null) throw new InvalidOperationException("the purchase is still kept"); });
            });
        }

        [Fact]
        public void TheSystemStallShowsItsCardsAndARefreshPaidInCouponsBringsNewOnes()
        {
            GameSession.Play(game =>
            {
                game.EnterMainScreen();
                game.Click("MainBottomPanel/Shop");
                game.Until("ShopInUI/Root/SystemStore");
                game.Click("ShopInUI/Root/SystemStore");
                // The wait is on the second price, so at least two stall cards exist before the
                // first is read.
                game.Until("SystemCardGridItem(Clone)/Price#2");
                Assert.Equal("林地斥候", game.Text("SystemCardGridItem(Clone)/Card/OneCardItem(Clone)/Name#1"));
                Assert.Equal("30", game.Text("SystemCardGridItem(Clone)/Price#1"));
                // At least one stall card is marked sold out.
                Assert.True(game.Has("SystemCardGridItem(Clone)/SellOut"));
                game.Click("SystemStorePanel/Refresh");
                game.Until("TooltipUI/Root/OkCancelTip/OkBtn");
                // The refresh dialog states a cost of 10 coupons and a refresh count of 0.
                Assert.Equal("刷新需要10点券（今日已刷新0次），是否刷新？", game.Text("OkCancelTip/Bg/Text"));
                game.Click("OkCancelTip/OkBtn");
                // Confirming the refresh sends MSG_FLUSH_SYSTEM_SHOP_REQ, and the first card's
                // price changes from 30 to 110.
                game.UntilText("SystemCardGridItem(Clone)/Price#1", "110");
                Assert.Contains("MSG_FLUSH_SYSTEM_SHOP_REQ", game.ServerLog());
            });
        }

        [Fact]
        public void TheLuckyDrawDrawsAndShowsThePrizeButFiveDrawsWantMoreDiamonds()
        {
            GameSession.Play(game =>
            {
                game.EnterMainScreen();
                game.Until("MainUpPanel/LuckDraw");
                game.Click("MainUpPanel/LuckDraw");
                game.Until("LuckDrawUI/Root/Buttons/Draw1");
                Assert.Equal("金币", game.Text("LuckDrawUI/Root/Items/Item1/Name"));
                Assert.Equal("新手卡包", game.Text("LuckDrawUI/Root/Items/Item4/Name"));
                // Draw5 is refused locally: the tip appears and no MSG_LUCK_LOTTERY_REQ is logged.
                game.Click("LuckDrawUI/Root/Buttons/Draw5");
                game.UntilText("TooltipUI/Root/SmallTip/Bg/Text", "钻石不足");
                Assert.DoesNotContain("MSG_LUCK_LOTTERY_REQ", game.ServerLog());

                game.Click("LuckDrawUI/Root/Buttons/Draw1");
                // This single draw is waited for with 30 as Until's second argument, unlike the
                // shop's waits.
                game.Until("AwardTipUI/Root/BackGroud/Award/1", 30);
                Assert.Equal("500", game.Text("Award/1/Text"));
                // After one draw the luck value reads 10, and the logged request carries _value
                // [1050,1].
                Assert.Equal("10", game.Text("LuckDrawUI/Root/Luck/Value"));
                Assert.Contains("MSG_LUCK_LOTTERY_REQ {\"_value\":[1050,1]}", game.ServerLog());
            });
        }
    }
}
