/*
 * Stateless helpers, mostly extension methods, over shop table rows. They resolve a row's
 * displayed item from subtype_id and list its prices as type/amount pairs. They order rows by
 * ownership and show_order, find rows by item, and gather rows grouped under a leader. They also
 * choose the diamond price by checking a sale window against server time, and parse an item's
 * limit list. Lookups go through the static config tables, plus the ProxyUser singleton for
 * ownership and the ProxyLogin singleton for time.
 */
using System.Collections.Generic;
using MSG;
using System;

/// <summary>
/// 商店辅助方法
/// </summary>
public static class ShopHelper
{
    /// <summary>
    /// 获取商品包配置概率详情
    /// </summary>
    /// <param name="config"></param>
    /// <returns></returns>
    public static string GetProbabilityDetail(this ShopConfig.shop config)
    {
        string content = string.Empty;
        // Resolves the row's item and then its package through ItemHelper. It returns an empty
        // string when no package is found, and the localised package description otherwise.
        PackageConfig.package package = ItemHelper.GetPackage(config.GetItem());
        if (package != null)
        {
            content = LanguageConfig.Get(TextUtil.GetDescByItemId(TableType.PackageConfig, package.id, true));
        }
        return content;
    }

    /// <summary>
    /// 获取商品的购买方式集合
    /// </summary>
    /// <param name="config"></param>
    /// <returns></returns>
    public static List<ItemModel> GetBuyInfos(this ShopConfig.shop config)
    {
        // Returns null for a null row. Otherwise it adds one ItemModel per positive price: gold
        // with type 1, diamond with 3, coupon with 5, in that order. A row with no positive price
        // gives an empty list.
        List<ItemModel> list = null;
        if (config != null)
        {
            list = new List<ItemModel>();
            if (config.gold_price > 0)
            {
                list.Add(new ItemModel(1, config.gold_price));
            }
            if (config.diamond_price > 0)
            {
                list.Add(new ItemModel(3, config.diamond_price));
            }
            if (config.coupon_price > 0)
            {
                list.Add(new ItemModel(5, config.coupon_price));
            }
        }
        return list;
    }

    /// <summary>
    /// 获取每一列显示的Item的ID
    /// </summary>
    /// <param name="config"></param>
    /// <returns></returns>
    public static int GetItemId(this ShopConfig.shop config)
    {
        // Gives -1 for a null row; otherwise subtype_id is converted by ToolUtils.ConvertToInt.
        int id = -1;
        if (config != null)
        {
            id = ToolUtils.ConvertToInt(config.subtype_id);
        }
        return id;
    }

    /// <summary>
    /// 获取每一列显示的Item
    /// </summary>
    /// <param name="config"></param>
    /// <returns></returns>
    public static ItemConfig.item GetItem(this ShopConfig.shop config)
    {
        // A null row gives id -1 from GetItemId, and that -1 is passed on to FinditemById.
        ItemConfig.item item = ItemConfig.FinditemById(config.GetItemId());
        return item;
    }
	
    /// <summary>
    /// 获取每一列显示的Item的类型
    /// </summary>
    /// <param name="config"></param>
    /// <returns></returns>
    public static int GetItemType(this ShopConfig.shop config)
    {
        ItemConfig.item item = config.GetItem();
        // Returns -1 when no item is found.
        return item != null ? item.type : -1;
    }
    
    /// <summary>
    /// 获取每一列商品的数据类型
    /// </summary>
    /// <param name="config"></param>
    /// <returns></returns>
    public static ItemModel GetItemModel(this ShopConfig.shop config)
    {
        // Parses subtype_id into ints and uses the first two as item type and item id. For
        // example, values parsed as [2, 3001] give ItemModel(2, 3001). A null row, or fewer than
        // two values, gives ItemModel.Empty.
        ItemModel itemModel = ItemModel.Empty;
        if (config != null)
        {
            List<int> list = ToolUtils.GetFirstSplitStringToInt(config.subtype_id);
            if (list.Count > 1)
            {
                int itemType = list[0];
                int itemId = list[1];
                itemModel = new ItemModel(itemType, itemId);
            }
        }
        return itemModel;
    }

    /// <summary>
    /// 拥有状态比较
    /// </summary>
    /// <param name="config1"></param>
    /// <param name="config2"></param>
    /// <returns></returns>
    public static int HasCompareTo(ShopConfig.shop config1, ShopConfig.shop config2)
    {
        // Ownership is compared first. bool.CompareTo puts false before true, so in ascending
        // order the rows whose item is not owned come first. Equal ownership falls back to
        // show_order.
        var isHave1 = Singleton<ProxyUser>.Instance.IsHaveItem(config1.GetItemId());
        var isHave2 = Singleton<ProxyUser>.Instance.IsHaveItem(config2.GetItemId());
        var result = isHave1.CompareTo(isHave2);
        return result == 0 ? CompareTo(config1, config2) : result;
    }

    /// <summary>
    /// 自身比较
    /// </summary>
    /// <param name="config1"></param>
    /// <param name="config2"></param>
    /// <returns></returns>
    public static int CompareTo(ShopConfig.shop config1, ShopConfig.shop config2)
    {
        // Ascending by show_order.
        return config1.show_order.CompareTo(config2.show_order);
    }

    /// <summary>
    /// 获取商店元素
    /// </summary>
    /// <param name="type"></param>
    /// <param name="id"></param>
    /// <returns></returns>
    public static ShopConfig.shop GetShopConfig(Define.ItemType type, int id)
    {
        // Scans every row and returns the last match in enumeration order, not the first. For item
        // type 1 it matches the item's own id; for other types it matches the item's parameter
        // converted to int. Returns null when nothing matches.
        ShopConfig.shop _config = null;
        foreach (ShopConfig.shop config in ShopConfig.GetDict().Values)
        {
            ItemConfig.item item = config.GetItem();
            if (item != null && item.type == (int)type)
            {
                //区分货币和非货币类(货币道具的id不存在shop表格中)
                if ((item.type == 1 && item.id == id)
                    || (item.type != 1 && ToolUtils.ConvertToInt(item.parameter) == id))
                {
                    _config = config;
                }
            }
        }
        return _config;
    }
    
    /// <summary>
    /// 获取商店元素
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public static ShopConfig.shop GetShopConfig(int id)
    {
        // Returns the first row, in dictionary enumeration order, whose displayed item has this
        // item id, or null when none does.
        ShopConfig.shop _config = null;
        foreach (ShopConfig.shop config in ShopConfig.GetDict().Values)
        {
            ItemConfig.item item = config.GetItem();
            if (item != null && item.id == id)
            {
                _config = config;
                return _config;
            }
        }

        return null;
    }

    /// <summary>
    /// 获取多排列商品分组组表
    /// </summary>
    /// <param name="config"></param>
    /// <returns></returns>
    public static List<ShopConfig.shop> GetGroupShopConfigs(this ShopConfig.shop config)
    {
        // Starts with the row itself, then adds every row whose shop_group equals this row's id.
        // The Contains check keeps the starting row from being added a second time.
        List<ShopConfig.shop> _result = new List<ShopConfig.shop>();
        _result.Add(config);
        foreach (ShopConfig.shop _shop in ShopConfig.GetDict().Values)
        {
            if (!_result.Contains(_shop) && config.id == _shop.shop_group)
            {
                _result.Add(_shop);
            }
        }
        return _result;
    }

    /// <summary>
    /// 根据时间判断价格
    /// </summary>
    /// <param name="config"></param>
    /// <returns></returns>
    public static int GetDiamond(ShopConfig.shop config)
    {
        // Returns sale_diamond_price when server time falls inside the sale window and
        // diamond_price otherwise. Both bounds are inclusive. A blank start leaves the window open
        // at the bottom and a blank end leaves it open at the top; with both blank there is no
        // sale. For example, with a start set, a blank end and a server time after the start, the
        // sale price is returned.
        DateTime serverTime = Singleton<ProxyLogin>.Instance.GetServerTime();
        DateTime startTime = new DateTime();
        DateTime endTime = new DateTime();
        if (config.sale_start_time != string.Empty)
        {
            // Convert.ToDateTime parses using the current culture and throws a FormatException on
            // text it cannot parse.
            startTime = Convert.ToDateTime(config.sale_start_time.ToString());
        }

        if (config.sale_end_time != string.Empty)
        {
            endTime = Convert.ToDateTime(config.sale_end_time.ToString());
        }

        if (config.sale_start_time != string.Empty)
        {
            if (config.sale_end_time != string.Empty)
            {
                if (DateTime.Compare(serverTime, startTime) >= 0 &&
                    DateTime.Compare(serverTime, endTime) <= 0)
                {
                    return config.sale_diamond_price;
                }

                return config.diamond_price;
            }
            if (DateTime.Compare(serverTime, startTime) >= 0)
            {
                return config.sale_diamond_price;
            }

            return config.diamond_price;
        }
        if (config.sale_end_time != string.Empty)
        {
            if (DateTime.Compare(serverTime, endTime) <= 0)
            {
                return config.sale_diamond_price;
            }

            return config.diamond_price;
        }
        return config.diamond_price;
    }

    /// <summary>
    /// 得到所有有购买限制的物品
    /// </summary>
    /// <returns></returns>
    public static List<ItemModel> GetRestrictionItems(this ShopConfig.shop shop)
    {
        // For item type 3 the limit list comes from parameter, and for type 4 from show_item. Any
        // other type gives an empty list. The first two strings of each parsed entry are read as
        // item type and item id; int.Parse throws on non-numeric text, and an entry with fewer
        // than two strings throws on indexing.
        List<ItemModel> _result = new List<ItemModel>();
        ItemConfig.item item = shop.GetItem();
        if (item != null)
        {
            List<List<string>> limit = new List<List<string>>();
            if (item.type == 3)
            {
                limit = ToolUtils.GetSplitStringToString(item.parameter);
            }
            else if(item.type == 4)
            {
                limit = ToolUtils.GetSplitStringToString(item.show_item);
            }
            for (int i = 0, j = limit.Count; i < j; i++)
            {
                ItemModel itemModel = new ItemModel(int.Parse(limit[i][0]), int.Parse(limit[i][1]));
                _result.Add(itemModel);
            }
        }
        return _result;
    }
}
