/*
 * Each test starts a fresh session through GameSession.Play, reaches a screen by clicks and waits
 * on UI paths, then checks the on-screen text and the requests recorded in the server log.
 * OpenMarket is the shared entry for the first four tests; the last two start from the main
 * screen's shop and backpack. Prices, ids and names come from the scenario's data, so the expected
 * values hold only together with it.
 */
using System;
using Xunit;

namespace Game.Tests
{
    // Job 34, the card market, played from the main screen against the shipped scenario: the
    // player's own stall (opened with a trade voucher bought on the way, a card listed, repriced,
    // featured and taken down), another player's stall and its card bought, the system stall's
    // card bought; and the two ways into a pack's cards and an item's details that need more than
    // a tap: the tap on the 3D pack and the long press.
    public class MarketTests
    {
        /// <summary>
        /// Waits until the first stall's name is shown, so callers can read or click it at once.
        /// </summary>
        static void OpenMarket(GameSession game)
        {
            game.EnterMainScreen();
            game.Click("Entries/PersonalStore");
            game.Until("Chamber/List/Viewport/Content/Cell(Clone)/ShopName");
        }

        [Fact]
        public void AStallIsOpenedWithABoughtVoucherAndACardListedRepricedFeaturedAndTakenDown()
        {
            GameSession.Play(game =>
            {
                OpenMarket(game);
                // The second tab is the player's own stall, which has none yet.
                game.Click("Tabs/TabTemplate(Clone)#2");
                game.Until("MyStore/Rest/CreateBtn");
                Assert.Equal("你还没有卡店，开店需要1张交易凭证", game.Text("MyStore/Rest/Tip"));
                game.Click("MyStore/Rest/CreateBtn");
                game.Until("CreatePersonShopUI/Root/CreateBtn");
                game.Type("CreatePersonShopUI/Root/Name", "Aria的卡店");
                game.Click("CreatePersonShopUI/Root/CreateBtn");
                game.Until("OkCancelTip/OkBtn");
                // With no voucher in stock, creating asks to buy one first; accepting opens the
                // buy dialog priced at 100.
                Assert.Equal("开店需要1个交易凭证，是否购买？", game.Text("OkCancelTip/Bg/Text"));
                game.Click("OkCancelTip/OkBtn");
                game.Until("BuyGoodUI/Root/BuyBtn");
                Assert.Equal("100", game.Text("BuyGoodUI/Root/Cost/Text"));
                game.Click("BuyGoodUI/Root/BuyBtn");
                game.UntilText("MyStore/Business/Info/Name", "Aria的卡店");
                Assert.Contains("MSG_MARKET_BUY_REQ {\"buy_id\":40001,\"buy_num\":1,\"buy_moneytype\":3", game.ServerLog());
                Assert.Contains("MSG_CREATE_CARD_SHOP_REQ {\"s_name\":\"Aria\\u7684\\u5361\\u5E97\",\"shop_type\":1}", game.ServerLog());

                game.Click("StoreCardGridItem(Clone)/ShelfTip");
                game.Until("CardGroundingUI/Root/Show/ShelfBtn");
                // Filters the player's cards by the fourth colour; the card then shown is the one
                // listed.
                game.Click("CardGroundingUI/Root/Colours/Colour4");
                Assert.Equal("星辉术士", game.Text("CardGroundingUI/Root/Show/OneCardItem(Clone)/Name"));
                game.Click("CardGroundingUI/Root/Show/ShelfBtn");
                game.Until("CardPriceUI/Root/SaveBtn");
                // The lowest allowed price is 300, so 100 is refused on the client with a tip, and
                // the log must show no parse error.
                Assert.Equal("300", game.Text("CardPriceUI/Root/Min/Value"));
                game.Type("CardPriceUI/Root/Price", "100");   // under the lowest price: the prompt, the field cleared
                game.Click("CardPriceUI/Root/SaveBtn");
                Assert.Equal("价格不能低于最低价格", game.Text("TooltipUI/Root/SmallTip/Bg/Text"));
                Assert.DoesNotContain("FormatException", game.ServerLog());
                game.Type("CardPriceUI/Root/Price", "400");
                game.Click("CardPriceUI/Root/SaveBtn");
                game.UntilText("StoreCardGridItem(Clone)/Price/Text", "400");
                // The sale request carries the stall slot 1, the card's item id and the price.
                Assert.Contains("MSG_SALE_CARD_REQ {\"player_id\":1001,\"sell_idx\":1,\"item_id\":17006,\"item_price\":400", game.ServerLog());

                // Tapping the listed card's price opens its display with the reprice, feature and
                // take-down buttons.
                game.Click("StoreCardGridItem(Clone)/Price/Text");
                game.Until("CardModelDisplayUI/Root/Buttons/PriceBtn");
                game.Click("CardModelDisplayUI/Root/Buttons/PriceBtn");
                game.Until("CardPriceUI/Root/SaveBtn");
                game.Type("CardPriceUI/Root/Price", "450");
                game.Click("CardPriceUI/Root/SaveBtn");
                game.UntilText("CardModelDisplayUI/Root/Card/Price/Text", "450");
                game.Click("CardModelDisplayUI/Root/Buttons/PublicBtn");
                game.Until("CardModelDisplayUI/Root/Card/Featured/Text");
                // Once the card is featured, the feature button is gone.
                Assert.False(game.Has("CardModelDisplayUI/Root/Buttons/PublicBtn"));
                game.Click("CardModelDisplayUI/Root/Buttons/DownBtn");
                game.UntilText("TooltipUI/Root/SmallTip/Bg/Text", "下架成功");
                // Taking the card down closes the display and empties the slot.
                Assert.False(game.Has("CardModelDisplayUI"));
                Assert.False(game.Has("StoreCardGridItem(Clone)/Price/Text"));
                // Each of the three actions sent its own request for slot 1.
                Assert.Contains("MSG_CHANGE_CARD_PRICE_REQ {\"player_id\":1001,\"sell_idx\":1,\"new_price\":450}", game.ServerLog());
                Assert.Contains("MSG_SPECIAL_CARD_REQ {\"player_id\":1001,\"sell_idx\":1}", game.ServerLog());
                Assert.Contains("MSG_REMOVE_CARD_REQ {\"player_id\":1001,\"sell_idx\":1}", game.ServerLog());
            });
        }

        [Fact]
        public void AnotherPlayersStallIsBrowsedAndItsCardBoughtForGold()
        {
            GameSession.Play(game =>
            {
                OpenMarket(game);
                // The scenario's first stall belongs to another player.
                Assert.Equal("Bram的卡铺", game.Text("Chamber/List/Viewport/Content/Cell(Clone)/ShopName"));
                game.Click("Chamber/List/Viewport/Content/Cell(Clone)/ShopName");
                game.Until("OtherStoresUI/Root/Pages/Page(Clone)/StoreOtherCardItem(Clone)/Sale/Price");
                Assert.Equal("Bram", game.Text("OtherStoresUI/Root/Info/Owner"));
                Assert.Equal("350", game.Text("StoreOtherCardItem(Clone)/Sale/Price"));
                game.Click("StoreOtherCardItem(Clone)/Sale/Price");
                game.Until("CardModelDisplayUI/Root/BuyBtn");
                Assert.Equal("星辉术士", game.Text("CardModelDisplayUI/Root/Right/Name"));
                game.Click("CardModelDisplayUI/Root/BuyBtn");
                game.Until("OkCancelTip/OkBtn");
                game.Click("OkCancelTip/OkBtn");
                game.UntilText("TooltipUI/Root/SmallTip/Bg/Text", "购买成功");
                Assert.False(game.Has("CardModelDisplayUI"));
                // The top bar's gold is updated after the 350-gold purchase.
                Assert.Equal("11995", game.Text("MainUpPanel/Currency/Gold"));
                // player_id here is the seller's, 1701, not the buyer's 1001.
                Assert.Contains("MSG_BUY_CARD_REQ {\"player_id\":1701,\"sell_idx\":1", game.ServerLog());
            });
        }

        [Fact]
        public void ASearchByAnUnknownPlayerIdFindsNoStall()
        {
            GameSession.Play(game =>
            {
                OpenMarket(game);
                game.Click("PersonalStoreUI/Root/Search");
                game.Until("RechristenUI/Root/Search/SearchBtn");
                // An id with no stall gives the tip, closes the search dialog, and the request
                // still went out with that id.
                game.Type("RechristenUI/Root/Search/Input", "4242");
                game.Click("RechristenUI/Root/Search/SearchBtn");
                game.UntilText("TooltipUI/Root/SmallTip/Bg/Text", "未找到该卡店");
                Assert.False(game.Has("RechristenUI"));
                Assert.Contains("MSG_OPEN_CARD_SHOP_REQ {\"player_id\":4242}", game.ServerLog());
            });
        }

        [Fact]
        public void ASystemStallCardIsRefusedForTooFewCouponsAndACheaperOneIsBought()
        {
            GameSession.Play(game =>
            {
                OpenMarket(game);
                game.Click("PersonalStoreUI/Root/SystemStore");
                game.Until("SystemCardGridItem(Clone)/Price#3");
                // The first system card costs more coupons than the player has; the refusal
                // happens on the client, so no buy request is sent.
                game.Click("SystemCardGridItem(Clone)/Price#1");
                game.Until("SystemCardModelUI/Root/BuyBtn");
                game.Click("SystemCardModelUI/Root/BuyBtn");
                game.UntilText("TooltipUI/Root/SmallTip/Bg/Text", "点券不足");
                Assert.DoesNotContain("MSG_SYSTEM_SHOP_BUY_REQ", game.ServerLog());
                game.Click("SystemCardModelUI/Root/CloseBtn");
                game.Click("SystemCardGridItem(Clone)/Price#3");
                game.Until("SystemCardModelUI/Root/BuyBtn");
                // The third card costs 15 coupons and is bought; the request sends only the goods
                // id 1703, and the award shows the card under 1704.
                Assert.Equal("15", game.Text("SystemCardModelUI/Root/Price/Value"));
                game.Click("SystemCardModelUI/Root/BuyBtn");
                game.Until("AwardTipUI/Root/BackGroud/Award/1704/Name");
                Assert.Equal("星辉术士", game.Text("Award/1704/Name"));
                Assert.Contains("MSG_SYSTEM_SHOP_BUY_REQ {\"_value\":1703}", game.ServerLog());
            });
        }

        [Fact]
        public void ATapOnThePackDealsItsCardsAndTurningThemAllEndsInTheBreakOfTheSurplusCopy()
        {
            GameSession.Play(game =>
            {
                game.EnterMainScreen();
                game.Click("MainBottomPanel/Shop");
                game.Until("ShopInUI/Root/Shop");
                game.Click("ShopInUI/Root/Shop");
                game.Until("Tabs/TabTemplate(Clone)#2");
                game.Click("Tabs/TabTemplate(Clone)#2");
                game.Until("CardBagPanel(Clone)/List/Viewport/Content/Item(Clone)/Buy");
                game.Click("CardBagPanel(Clone)/List/Viewport/Content/Item(Clone)/Buy");
                game.Until("ChoicesNumberUI/Root/Buttons/Buy1");
                game.Click("ChoicesNumberUI/Root/Buttons/Buy1");
                game.Until("OpenCardBagUI/Root/Bag/Model");
                game.Click("OpenCardBagUI/Root/Bag/Model");
                // Tapping the 3D pack model deals five card backs, and the pack count falls to 0.
                game.Until("Cards/CardBackItem(Clone)#5");
                Assert.Equal("X0", game.Text("OpenCardBagUI/Root/Bag/Count"));
                game.Wait(1);
                // All five backs must be turned before the next button appears.
                for (int i = 1; i <= 5; i++) game.Click("Cards/CardBackItem(Clone)#" + i);
                game.Until("OpenCardBagUI/Root/NextBtn");
                game.Wait(1);
                Assert.Equal("完成", game.Text("OpenCardBagUI/Root/NextBtn/Text"));
                game.Click("OpenCardBagUI/Root/NextBtn");
                // The finish click removes the button at once.
                Assert.False(game.Has("OpenCardBagUI/Root/NextBtn"));
                game.Until("AwardTipUI/Root/BackGroud/Award/1/Text");
                Assert.Equal("5", game.Text("Award/1/Text"));
                // The surplus copy is broken without asking: card 17004 with break type 1, for an
                // award of 5.
                Assert.Contains("MSG_BREAK_CARD_REQ {\"carduuid\":[17004],\"breaktyep\":1}", game.ServerLog());
            });
        }

        [Fact]
        public void ALongPressOnABackpackItemShowsItsDetailsUntilReleased()
        {
            GameSession.Play(game =>
            {
                game.EnterMainScreen();
                game.Click("MainBottomPanel/Prop");
                game.Until("PropUI/Root/Detail/Item/Text");
                // Holds for one second, long enough to count as a long press that opens the item's
                // info panel.
                game.Press("PropUI/Root/Detail/Item", 1);
                game.Until("ItemInfoUI/Root/Title");
                Assert.Equal("金币宝箱", game.Text("ItemInfoUI/Root/Title"));
                Assert.Equal("开启后获得500金币。", game.Text("ItemInfoUI/Root/Content"));
                game.Wait(1);
                // After the press is released, the info panel is gone.
                Assert.False(game.Has("ItemInfoUI/Root/Title"));
            });
        }
    }
}
