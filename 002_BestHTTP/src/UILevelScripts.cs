/*
 * Static lookup tables keyed by UIType. One gives a display name per panel. The other gives a
 * fixed canvas sorting order to panels that must always draw above the UI stack.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public static class UILevelScripts
{
    //UIType 对应中文名称
    public static Dictionary<UIType, string> UILevelTypesChineseName = new Dictionary<UIType, string>()
    {
    { UIType.ShopInUI, TextUtil.ShopInUI },
    { UIType.EmailUI, TextUtil.EmailUI },
    { UIType.StageUI2, TextUtil.StageUI2 },
    { UIType.FigureChangUI, TextUtil.FigureChangUI },
    { UIType.PropUI, TextUtil.PropUI },
    { UIType.TaskUI, TextUtil.TaskUI },
    { UIType.CouponUI, TextUtil.CouponUI },
    { UIType.PersonalStoreUI, TextUtil.PersonalStoreUI },
    { UIType.HistorySeasonUI, TextUtil.HistorySeansonUI },
    { UIType.AchievementUI, TextUtil.AchievementUI },
    { UIType.StageUI, TextUtil.StageUI },
    { UIType.TeamUI, TextUtil.TeamUI },
    { UIType.OfficialShopUI, TextUtil.OfficialShopUI },
    { UIType.LiveUI, TextUtil.LiveUI },
    { UIType.RiddleUI, TextUtil.RiddleUI },
    { UIType.OtherStoresUI, TextUtil.OtherStoresUI },
    { UIType.CardEntranceUI, TextUtil.CardEntranceUI },
    { UIType.DeckUI, "牌组" },
    };

    /// <summary>
    /// Panels listed here bypass stack ordering in BaseUI.SetCanvasDepth. Stacked panels use index
    /// * 50, so the lowest entry here (1000) stays above them up to index 19; index 20 would tie
    /// it. Among these panels, a higher value draws on top, for example StartUI over LoadingUI.
    /// </summary>
    public static Dictionary<UIType, int> UITopDepth = new Dictionary<UIType, int>
    {
        {UIType.ItemInfoUI,1000 },
        {UIType.PictureUI,1100 },
        {UIType.TooltipUI,1200 },
        {UIType.GuideUI,1300 },
        {UIType.LoadingUI,1500 },
        {UIType.WaitingUI,1600 },
        {UIType.StartUI,1700 }
    };
}
