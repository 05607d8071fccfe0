/*
 * Lazily builds a static, id-keyed cache of ShopConfig.xml rows. Each shop entry has page and
 * ordering numbers, gold, diamond, coupon and sale prices, purchase limits and several string
 * columns. The first FindshopById or GetDict call runs ReadXml, and later calls read the same
 * dictionary. Only type conversion happens here: string columns such as the time and gift fields
 * are stored exactly as GetString returns them, with no splitting or date parsing.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Xml;
using Random = UnityEngine.Random;

public class ShopConfig
{
   /// <summary>
   /// Once ReadXml starts, this is non-null, so the file is read at most once per run.
   /// </summary>
   private static Dictionary<int, shop> dict = null;

	/// <summary>
	/// Plain data row. Int columns go through GetInt and the rest through GetString, matching the
	/// property types.
	/// </summary>
	public class shop
	{
		public int id {get;set;}
		public string remark {get;set;}
		public int page {get;set;}
		public int show_order {get;set;}
		public string subtype_id {get;set;}
		public string gift_money {get;set;}
		public string gift_item {get;set;}
		public int gold_price {get;set;}
		public int diamond_price {get;set;}
		public int coupon_price {get;set;}
		public string item_exchange {get;set;}
		public string topup_id {get;set;}
		public string put_time {get;set;}
		public string out_time {get;set;}
		public int sale_diamond_price {get;set;}
		public string sale_start_time {get;set;}
		public string sale_end_time {get;set;}
		public string sale_pic {get;set;}
		public int first_free {get;set;}
		public int daily_buy_limit {get;set;}
		public int week_buy_limit {get;set;}
		public int month_buy_limit {get;set;}
		public int buy_limit {get;set;}
		public int shop_group {get;set;}
		public string cardbag_pic {get;set;}
	}

    /// <summary>
    /// Example: with ids 101 and 102 loaded, FindshopById(101) returns that row and
    /// FindshopById(500) returns null. FindshopById(500, true) returns whichever of the two the
    /// dictionary enumerates first.
    /// </summary>
    public static shop FindshopById(int id,bool invailNull = false)
    {
        
		if(dict == null){
			ReadXml();
		}
		if(dict.ContainsKey(id))
		{
			return dict[id];
		}else{
			//如果没有找到 直接给他返回第一条数据
			if(invailNull){
				foreach(var item in dict)
				{
					return item.Value;
				}
			}
		}
		return null;
    }

	/// <summary>
	/// Returns the shared instance itself, not a copy.
	/// </summary>
	public static Dictionary<int, shop> GetDict(){
		if(dict == null){
			ReadXml();
		}
		return dict;
	}
    static void ReadXml()
    {
		dict = new Dictionary<int, shop> ();
		// If this throws, dict is already an empty dictionary. Later lookups then return null or
		// an empty table instead of retrying.
		XmlNodeList nodeList = GameDataManager.Instance.ReadXmlOld("ShopConfig.xml");
		foreach(XmlElement xl1 in nodeList){
			shop info = new shop ();
			info.id = GameDataManager.Instance.GetInt(xl1.GetAttribute("id"));
            info.remark = GameDataManager.Instance.GetString(xl1.GetAttribute("remark"));
            info.page = GameDataManager.Instance.GetInt(xl1.GetAttribute("page"));
            info.show_order = GameDataManager.Instance.GetInt(xl1.GetAttribute("show_order"));
            info.subtype_id = GameDataManager.Instance.GetString(xl1.GetAttribute("subtype_id"));
            info.gift_money = GameDataManager.Instance.GetString(xl1.GetAttribute("gift_money"));
            info.gift_item = GameDataManager.Instance.GetString(xl1.GetAttribute("gift_item"));
            info.gold_price = GameDataManager.Instance.GetInt(xl1.GetAttribute("gold_price"));
            info.diamond_price = GameDataManager.Instance.GetInt(xl1.GetAttribute("diamond_price"));
            info.coupon_price = GameDataManager.Instance.GetInt(xl1.GetAttribute("coupon_price"));
            info.item_exchange = GameDataManager.Instance.GetString(xl1.GetAttribute("item_exchange"));
            info.topup_id = GameDataManager.Instance.GetString(xl1.GetAttribute("topup_id"));
            // put_time and out_time, like the sale_* times below, are kept as raw strings; this
            // class does not interpret them.
            info.put_time = GameDataManager.Instance.GetString(xl1.GetAttribute("put_time"));
            info.out_time = GameDataManager.Instance.GetString(xl1.GetAttribute("out_time"));
            info.sale_diamond_price = GameDataManager.Instance.GetInt(xl1.GetAttribute("sale_diamond_price"));
            info.sale_start_time = GameDataManager.Instance.GetString(xl1.GetAttribute("sale_start_time"));
            info.sale_end_time = GameDataManager.Instance.GetString(xl1.GetAttribute("sale_end_time"));
            info.sale_pic = GameDataManager.Instance.GetString(xl1.GetAttribute("sale_pic"));
            info.first_free = GameDataManager.Instance.GetInt(xl1.GetAttribute("first_free"));
            info.daily_buy_limit = GameDataManager.Instance.GetInt(xl1.GetAttribute("daily_buy_limit"));
            info.week_buy_limit = GameDataManager.Instance.GetInt(xl1.GetAttribute("week_buy_limit"));
            info.month_buy_limit = GameDataManager.Instance.GetInt(xl1.GetAttribute("month_buy_limit"));
            info.buy_limit = GameDataManager.Instance.GetInt(xl1.GetAttribute("buy_limit"));
            info.shop_group = GameDataManager.Instance.GetInt(xl1.GetAttribute("shop_group"));
            info.cardbag_pic = GameDataManager.Instance.GetString(xl1.GetAttribute("cardbag_pic"));

			// Add rejects a repeated id with ArgumentException, which ends the load with only the
			// rows read so far.
			dict.Add(info.id,info);
		}
    }
}
