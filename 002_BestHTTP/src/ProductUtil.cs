/*
 * Creates new purchase records and persists the one pending purchase as JSON under a single
 * PlayerPrefs key, so at most one unfinished order survives a restart. Save(null) deletes the key,
 * which is how finished or failed purchases are cleared.
 */
using LitJson;
using System.Text;
using UnityEngine;

public class ProductUtil
{
    public static string Key = "PayProduct";

    public ProductUtil()
    {
    }

    /// <summary>
    /// 创建新的产品
    /// </summary>
    public static Product NewProduct(int topupId)
    {
        // Requires a logged-in player, because player_id is read without a null check.
        DBPlayerData player = Singleton<ProxyLogin>.Instance.GetDbPlayerData();
        Product product = new Product();
        product.productState = (int)ProductState.GettingOrderId;
        product.playerId = player.player_id;

        TopupConfig.topup config = TopupConfig.FindtopupById(topupId);
        // An unknown topup id still returns a product, but with topupId left at 0 and a null
        // productIdentifier.
        if (config != null)
        {
            product.topupId = topupId;
            product.productIdentifier = config.product_id;
        }

        return product;
    }

    public static Product NewGoogleProduct(int topupId)
    {
        DBPlayerData player = Singleton<ProxyLogin>.Instance.GetDbPlayerData();
        GoogleProduct product = new GoogleProduct();
        product.productState = (int) ProductState.GettingOrderId;
        product.playerId = player.player_id;

        TopupConfig.topup config = TopupConfig.FindtopupById(topupId);
        if (config != null)
        {
            product.topupId = topupId; 
            product.productIdentifier = config.product_id;
        }

        return product;
    }

    /// <summary>
    /// 获取上一次未完成的产品
    /// </summary>
    public static Product Get()
    {
        Product data = null;

        
        string jsonStr = PlayerPrefs.GetString(Key);
        if (!string.IsNullOrEmpty(jsonStr))
        {
            // Always read back as a plain Product, so a saved GoogleProduct returns as the base
            // type.
            data = JsonMapper.ToObject<Product>(jsonStr);
        }


        return data;
    }

    /// <summary>
    /// 保存当前
    /// </summary>
    public static void Save(Product datas)
    {
        if (datas == null)
        {
            PlayerPrefs.DeleteKey(Key);
            return;
        }
        
        PlayerPrefs.SetString(Key, JsonMapper.ToJson(datas));
    }
}
