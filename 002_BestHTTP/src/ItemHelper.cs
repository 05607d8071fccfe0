/*
 * Turns reward data into item models and looks up how items are shown. ItemModel pairs an item id
 * with an amount, resolves its config, and derives a sort rank from the item's type, so lists sort
 * into a fixed display order. ItemHelper builds item lists from text, server item data or
 * dictionaries, merging repeated ids. It also maps an item config to its linked figure, pedestal,
 * card back, package, skin, shop entry, sprite and atlas.
 */
using System;
using System.Collections.Generic;
using MSG;

public class ItemModel : IComparable<ItemModel>
{
    /// <summary>
    /// Declaration order is the display order: lower values sort first, so card backs lead and
    /// player experience comes last before None.
    /// </summary>
    public enum TypeSort
    {
        CardBg,             //卡牌背景
        PicFrame,           //妖精头像
        FixPackage,         //固定礼包
        RandomPackage,      //概率礼包
        CardPackage,        //卡包
        Card,               //卡牌
        NormalMaterial,     //普通材料
        CommonMaterial,     //碎片材料
        Prop,               //道具
        Activity,           //活动活动
        Voucher,            //礼包券
        Money,              //钱类（除货币）
        Dnf,                //黑钻
        Diamond,            //钻石
        Gold,               //金币
        CardExp,            //卡牌经验
        PlayerExp,          //玩家经验

        None,               //非法类型，请放在最后
    }

    /// <summary>
    /// Shared sentinel for no item. IsNullOrEmpty compares against this exact instance, so a new
    /// ItemModel(0, 0) does not count as empty.
    /// </summary>
    public static ItemModel Empty = new ItemModel(0, 0);

    public int Type { get; private set; }

    public int Num { get; private set; }

    public ItemConfig.item Config { get; private set; }

    /// <summary>
    /// Rank taken from TypeSort; an item with no config or an unlisted type gets None and sorts
    /// last.
    /// </summary>
    public int SortVal { get; private set; }

    public ItemModel(int type, int num)
    {
        Type = type;
        Num = num;
        // The config may be null, and the rank then stays None.
        Config = ItemConfig.FinditemById(Type);
        SortVal = (int)TypeSort.None;

        if (Config != null)
        {
            switch ((Define.ItemType)Config.type)
            {
                case Define.ItemType.CardBack:
                    SortVal = (int)TypeSort.CardBg;
                    break;
                case Define.ItemType.HeadFrame:
                    SortVal = (int)TypeSort.PicFrame;
                    break;
                case Define.ItemType.FixPackage:
                    SortVal = (int)TypeSort.FixPackage;
                    break;
                case Define.ItemType.RandomPackage:
                    SortVal = (int)TypeSort.RandomPackage;
                    break;
                case Define.ItemType.CardPackage:
                    SortVal = (int)TypeSort.CardPackage;
                    break;
                case Define.ItemType.Card:
                    SortVal = (int)TypeSort.Card;
                    break;
                case Define.ItemType.Voucher:
                    SortVal = (int)TypeSort.Voucher;
                    break;
                case Define.ItemType.Prop:
                {
                    // Props are split by config id. Ids 1 to 6 map to Gold, PlayerExp, Diamond,
                    // CardExp, Dnf and Activity, ids 1001 to 1005 map to NormalMaterial, and 1000
                    // maps to CommonMaterial. Any other id is plain Prop. Example: id 1003 ranks
                    // as NormalMaterial, value 6.
                    if (Config.id == 1)
                    {
                        SortVal = (int)TypeSort.Gold;
                    }
                    else if (Config.id == 2)
                    {
                        SortVal = (int)TypeSort.PlayerExp;
                    }
                    else if (Config.id == 3)
                    {
                        SortVal = (int)TypeSort.Diamond;
                    }
                    else if (Config.id == 4)
                    {
                        SortVal = (int)TypeSort.CardExp;
                    }
                    else if (Config.id == 5)
                    {
                        SortVal = (int)TypeSort.Dnf;
                    }
                    else if (Config.id == 6)
                    {
                        SortVal = (int)TypeSort.Activity;
                    }
                    else if (Config.id >= 1001 && Config.id <= 1005)
                    {
                        SortVal = (int)TypeSort.NormalMaterial;
                    }
                    else if (Config.id == 1000)
                    {
                        SortVal = (int)TypeSort.CommonMaterial;
                    }
                    else
                    {
                        SortVal = (int)TypeSort.Prop;
                    }

                    break;
                }
                case Define.ItemType.Money:
                    SortVal = (int)TypeSort.Money;
                    break;
            }
        }
    }

    /// <summary>
    /// Non-positive amounts are ignored, so a merge never lowers a count.
    /// </summary>
    public void Add(int num)
    {
        if (num > 0)
        {
            SetNum(Num + num);
        }
    }

    public void SetNum(int num)
    {
        // Zero or negative values leave Num unchanged.
        if (num > 0)
        {
            Num = num;
        }
    }

    public int CompareTo(ItemModel other)
    {
        // Compares by rank first, then by item id. Example: a Card (rank 5) sorts before Gold
        // (rank 14), and two cards sort by their ids.
        int value = SortVal.CompareTo(other.SortVal);
        if (value == 0)
        {
            value = Type.CompareTo(other.Type);
        }

        return value;
    }
}

public static class ItemHelper
{
    /// <summary>
    /// 字符串转换为道具
    /// </summary>
    public static ItemModel ConvertToItemModel(string content)
    {
        // The first two numbers are taken as id and amount; fewer than two yields Empty.
        var data = ToolUtils.ConvertStrToInt(content);
        if (data != null && data.Count > 1)
        {
            // The constructor resolves the config and rank for this id.
            return new ItemModel(data[0], data[1]);
        }

        return ItemModel.Empty;
    }

    /// <summary>
    /// 字符串转换为道具
    /// </summary>
    public static List<ItemModel> ConvertToItemModels(string content)
    {
        List<ItemModel> rewards = new List<ItemModel>();
        // Each inner list is one entry; entries with fewer than two numbers are skipped.
        var prepere = ToolUtils.GetSplitStringToInt(content);
        for (int i = 0, len = prepere.Count; i < len; i++)
        {
            if (prepere[i].Count > 1)
            {
                int rewardType = prepere[i][0];
                int num = prepere[i][1];
                // Repeated ids merge into the first model. Example: id 1 with 100 and id 1 with 50
                // give one model with 150. The search is linear, so merge cost grows with the
                // square of the entry count.
                ItemModel reward = rewards.Find(
                                        (ItemModel reward1) =>
                                        {
                                            return (reward1.Type == rewardType);
                                        });
                if (reward == null)
                {
                    rewards.Add(new ItemModel(rewardType, num));
                }
                else
                {
                    reward.Add(num);
                }
            }
        }

        // Sorted through ItemModel.CompareTo, by rank and then id.
        rewards.Sort();

        return rewards;
    }

    /// <summary>
    /// 字符串转换为未排序道具
    /// </summary>
    public static List<ItemModel> ConvertToItemModelsNoSort(string content)
    {
        // Merges the same way as ConvertToItemModels, but the models stay in first-appearance
        // order.
        List<ItemModel> rewards = new List<ItemModel>();
        var prepere = ToolUtils.GetSplitStringToInt(content);
        for (int i = 0, len = prepere.Count; i < len; i++)
        {
            if (prepere[i].Count > 1)
            {
                int rewardType = prepere[i][0];
                int num = prepere[i][1];
                ItemModel reward = rewards.Find(
                                        (ItemModel reward1) =>
                                        {
                                            return (reward1.Type == rewardType);
                                        });
                if (reward == null)
                {
                    rewards.Add(new ItemModel(rewardType, num));
                }
                else
                {
                    reward.Add(num);
                }
            }
        }

        return rewards;
    }

    /// <summary>
    /// 通过财富结构转换为道具
    /// </summary>
    public static List<ItemModel> ConvertToItemModels(List<ItemData> list)
    {
        List<ItemModel> rewards = new List<ItemModel>();
        // A null list yields an empty list. Duplicates merge as in the string version, and the
        // result is not sorted.
        if (list != null)
        {
            for (int i = 0, len = list.Count; i < len; i++)
            {
                // itemid and num are cast to int before use.
                int rewardType = (int)list[i].itemid;
                int num = (int)list[i].num;
                ItemModel reward = rewards.Find(
                                        (ItemModel reward1) =>
                                        {
                                            return (reward1.Type == rewardType);
                                        });
                if (reward == null)
                {
                    rewards.Add(new ItemModel(rewardType, num));
                }
                else
                {
                    reward.Add(num);
                }
            }
        }

        return rewards;
    }

    /// <summary>
    /// 通过字典转换为道具
    /// </summary>
    public static List<ItemModel> ConvertToItemModels(this Dictionary<int, int> dic)
    {
        List<ItemModel> rewards = new List<ItemModel>();
        // Keys are unique, so nothing merges; the order follows dictionary enumeration and is not
        // sorted.
        foreach (var element in dic)
        {
            rewards.Add(new ItemModel(element.Key, element.Value));
        }

        return rewards;
    }

    public static bool IsNullOrEmpty(this ItemModel itemModel)
    {
        return itemModel == null || itemModel == ItemModel.Empty;
    }

    /// <summary>
    /// 获取召唤师形象配置
    /// </summary>
    public static SummonerFigureConfig.summonerfigure GetSummonerfigure(this ItemConfig.item item)
    {
        SummonerFigureConfig.summonerfigure figure = null;

        // Each of these lookups needs a matching item type and a parameter that converts to a
        // positive id; otherwise it returns null.
        if (item != null && item.type == (int)Define.ItemType.SummonerFigure)
        {
            int summonerfigureId = ToolUtils.ConvertToInt(item.parameter);
            if (summonerfigureId > 0)
            {
                figure = SummonerFigureConfig.FindsummonerfigureById(summonerfigureId);
            }
        }

        return figure;
    }

    /// <summary>
    /// 获取基座
    /// </summary>
    public static PedestalConfig.pedestal GetPedestal(this ItemConfig.item item)
    {
        PedestalConfig.pedestal pedestal = null;

        if (item != null && item.type == (int)Define.ItemType.Pedestal)
        {
            int pedestalId = ToolUtils.ConvertToInt(item.parameter);
            if (pedestalId > 0)
            {
                pedestal = PedestalConfig.FindpedestalById(pedestalId);
            }
        }

        return pedestal;
    }

    /// <summary>
    /// 获取卡背
    /// </summary>
    public static CardBackConfig.cardback GetCardBack(this ItemConfig.item item)
    {
        CardBackConfig.cardback cardBack = null;

        if (item != null && item.type == (int)Define.ItemType.CardBack)
        {
            int id = ToolUtils.ConvertToInt(item.parameter);
            if (id > 0)
            {
                cardBack = CardBackConfig.FindcardbackById(id);
            }
        }

        return cardBack;
    }

    /// <summary>
    /// 获取卡包
    /// </summary>
    public static PackageConfig.package GetPackage(this ItemConfig.item item)
    {
        PackageConfig.package package = null;

        if (item != null && item.type == (int)Define.ItemType.CardPackage)
        {
            int id = ToolUtils.ConvertToInt(item.parameter);
            if (id > 0)
            {
                package = PackageConfig.FindpackageById(id);
            }
        }

        return package;
    }

    /// <summary>
    /// 获取卡牌皮肤
    /// </summary>
    public static CardSkinConfig.cardskin GetCardSkin(this ItemConfig.item item)
    {
        CardSkinConfig.cardskin cardskin = null;

        if (item != null && item.type == (int)Define.ItemType.CardSkin)
        {
            int id = ToolUtils.ConvertToInt(item.parameter);
            if (id > 0)
            {
                cardskin = CardSkinConfig.FindcardskinById(id);
            }
        }

        return cardskin;
    }

    public static ShopConfig.shop GetShop(this ItemConfig.item item)
    {
        ShopConfig.shop shop = null;

        if (item != null)
        {
            // Any item type is passed on, and ShopHelper decides what matches.
            shop = ShopHelper.GetShopConfig((Define.ItemType)item.type, item.id);
        }

        return shop;
    }

    /// <summary>
    /// 获取道具显示精灵
    /// </summary>
    public static UnityEngine.Sprite GetItemSprite(this ItemConfig.item item)
    {
        string spritePath = string.Empty;
        if (item != null)
        {
            // A positive parameter selects a linked config by item type; otherwise the item's own
            // icon is taken from its atlas.
            int parameter = ToolUtils.ConvertToInt(item.parameter);
            if (parameter > 0)
            {
                if (item.type == (int)Define.ItemType.CardDeck)
                {
                    var carddeck = CardDeckConfig.FindcarddeckById(parameter);
                    if (carddeck != null)
                    {
                        // Card decks and card packages return at once, from the item's atlas,
                        // using the linked config's pic.
                        return NorlaLix.UIPathDefines.GetSpriteByPath(GetAltasName(item), carddeck.pic);
                    }
                    else
                    {
                        RENMERIODebuger.LogError(string.Format("查找不到CardDeckConfig,id:{0}", parameter));
                    }
                }
                else if (item.type == (int)Define.ItemType.CardPackage)
                {
                    var package = PackageConfig.FindpackageById(parameter);
                    if (package != null)
                    {
                        return NorlaLix.UIPathDefines.GetSpriteByPath(GetAltasName(item), package.pic);
                    }
                    else
                    {
                        RENMERIODebuger.LogError(string.Format("查找不到PackageConfig,id:{0}", parameter));
                    }
                }
                else if (item.type == (int)Define.ItemType.CardSkin)
                {
                    var skinCard = CardSkinConfig.FindcardskinById(parameter);
                    if (skinCard != null)
                    {
                        // Skin, figure, pedestal and magic container types build a loose sprite
                        // path and fall through to the last line. Example: a figure ico of X
                        // becomes Picture/Figure/X_1.
                        spritePath = "Picture/Card/" + skinCard.skin_card_pic;
                    }
                    else
                    {
                        // When the linked config is missing, the error is logged and the empty
                        // path is still loaded at the end.
                        RENMERIODebuger.LogError(string.Format("查找不到CardSkinConfig,id:{0}", parameter));
                    }
                }
                else if (item.type == (int)Define.ItemType.SummonerFigure)
                {
                    var figure = SummonerFigureConfig.FindsummonerfigureById(parameter);
                    if (figure != null)
                    {
                        spritePath = "Picture/Figure/" + figure.ico + "_1";
                    }
                    else
                    {
                        RENMERIODebuger.LogError(string.Format("查找不到SummonerFigureConfig,id:{0}", parameter));
                    }
                }
                else if (item.type == (int)Define.ItemType.Pedestal)
                {
                    var pedestal = PedestalConfig.FindpedestalById(parameter);
                    if (pedestal != null)
                    {
                        spritePath = "Picture/Pedestal/" + pedestal.draw;
                    }
                    else
                    {
                        RENMERIODebuger.LogError(string.Format("查找不到PedestalConfig,id:{0}", parameter));
                    }
                }
                else if (item.type == (int)Define.ItemType.MagicContainer)
                {
                    var magicContainer = MagicContainerConfig.FindmagiccontainerById(parameter);
                    if (magicContainer != null)
                    {
                        spritePath = "Picture/MagicConainer/" + magicContainer.draw;
                    }
                    else
                    {
                        RENMERIODebuger.LogError(string.Format("查找不到PedestalConfig,id:{0}", parameter));
                    }
                }
                else
                {
                    // Types without a linked config use their own icon, from the atlas
                    // GetAltasName picks.
                    return NorlaLix.UIPathDefines.GetSpriteByPath(GetAltasName(item), item.ico);
                }
            }
            else
            {
                return NorlaLix.UIPathDefines.GetSpriteByPath(GetAltasName(item), item.ico);
            }
        }

        // Also reached for a null item, with an empty path.
        return NorlaLix.UIPathDefines.GetSpriteByPath(spritePath);
    }

    private static string GetAltasName(ItemConfig.item item)
    {
        string altasName = string.Empty;
        if (item != null)
        {
            // Cards, card backs and the figure-like types each have their own atlas; every other
            // type uses Atlas_Prop.
            if (item.type == (int)Define.ItemType.Card)
            {
                altasName = "Atlas_Prop_Card";
            }
            else if (item.type == (int)Define.ItemType.CardBack)
            {
                altasName = "Atlas_Prop_CardBack";
            }
            else if (item.type == (int)Define.ItemType.HeadFrame || item.type == (int)Define.ItemType.SummonerFigure || item.type == (int)Define.ItemType.Pedestal || item.type == (int)Define.ItemType.MagicContainer)
            {
                altasName = "Atlas_Prop_Figure";
            }
            else
            {
                altasName = "Atlas_Prop";
            }
        }
        else
        {
            // A null item still gets the default atlas, and an error is logged.
            altasName = "Atlas_Prop";
            RENMERIODebuger.LogError("item 为空！");
        }

        return altasName;
    }

    public static ItemConfig.item GetItem(int cardId)
    {
        Dictionary<int, ItemConfig.item> items = ItemConfig.GetDict();
        // Returns the first config, in dictionary order, whose parameter's first '~' field equals
        // cardId, or null if none does. int.Parse throws if that field is not a number.
        foreach (var temp in items.Values)
        {
            if (!string.IsNullOrEmpty(temp.parameter))
            {
                string[] p = temp.parameter.Split(new char[] { '~' });
                if (p != null && p.Length > 0 && int.Parse(p[0]) == cardId)
                {
                    return temp;
                }
            }
        }

        return null;
    }
}
