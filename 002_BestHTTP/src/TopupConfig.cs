/*
 * Holds the top-up product table, read once from topupConfig.xml into a static dictionary keyed by
 * id. ReadXml maps each element's attributes onto a topup object; topup_price is the one column
 * parsed with GetFloat, the others use GetInt or GetString. The first call to FindtopupById or
 * GetDict does the load, and the two methods then share the same dict.
 */
using System.Collections.Generic;
using System.Xml;

public class TopupConfig
{
    public class topup
    {
        /// 充值编号
        public int id { get; set; }
        /// 备注
        public string remark { get; set; }
        /// 充值商品ID
        public string product_id { get; set; }
        /// 充值名称
        public string name { get; set; }
        /// <summary>
        /// Read from the "pic" attribute with GetString.
        /// </summary>
        public string pic { get; set; }
        /// 渠道
        public string channel { get; set; }
        /// 充值金额（实际充值金额）
        public float topup_price { get; set; }
        /// 充值分类 0月卡 1赛季通行证 2其他
        public int topup_type { get; set; }
        /// 地区 0国内 1国外
        public int district { get; set; }
        /// 赠送钻石（暂时为0）
        public int give_coupon { get; set; }
        /// 货币符号（根据服务器配置）
        public string symbol { get; set; }
        /// 货币符号图片
        public string symbol_icon { get; set; }
    }
    /// <summary>
    /// Null until the first public call loads it; shared by both lookup methods.
    /// </summary>
    private static Dictionary<int, topup> dict = null;

    /// <summary>
    /// 读一行数据
    /// </summary>
    private static void ReadXml()
    {
        // Assigned before reading, so if a row throws, the rows read so far stay cached and are
        // never reloaded.
        dict = new Dictionary<int, TopupConfig.topup>();
        // The file name starts with a lower-case "t", unlike the class name, so it only matches
        // the XML where the loader's lookup accepts that spelling.
        XmlNodeList nodeList = Singleton<GameDataManager>.Instance.ReadXmlOld("topupConfig.xml");
        // The typed foreach casts every node and throws on any that is not an XmlElement.
        foreach (XmlElement xe in nodeList)
        {
            TopupConfig.topup info = new TopupConfig.topup();
            info.id = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("id"));
            info.remark = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("remark"));
            info.product_id = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("product_id"));
            info.name = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("name"));
            info.pic = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("pic"));
            info.channel = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("channel"));
            info.topup_price = Singleton<GameDataManager>.Instance.GetFloat(xe.GetAttribute("topup_price"));
            info.topup_type = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("topup_type"));
            info.district = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("district"));
            info.give_coupon = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("give_coupon"));
            info.symbol = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("symbol"));
            info.symbol_icon = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("symbol_icon"));
            // A duplicate id stops the load with ArgumentException from Add.
            dict.Add(info.id, info);
        }
    }

    /// <summary>
    /// Returns the row for id. A missing id gives null, or with invailNull true the first row the
    /// dictionary enumerates, which is still null if no rows were read.
    /// </summary>
    public static TopupConfig.topup FindtopupById(int id, bool invailNull = false)
    {
        if (dict == null)
        {
            ReadXml();
        }
        if (dict.ContainsKey(id))
        {
            return dict[id];
        }
        if (invailNull)
        {
            foreach (var v in dict)
            {
                return v.Value;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the cached dictionary by reference, so edits through it reach FindtopupById too.
    /// </summary>
    public static Dictionary<int, TopupConfig.topup> GetDict()
    {
        if (dict == null)
        {
            ReadXml();
        }
        return dict;
    }


   
}
