/*
 * Lazily builds and caches two lookups keyed by product id, one to the topup name and one to the
 * full topup record. Both are read from the channel's topup configs for the current district. Each
 * cache fills on first use and is then returned as is for the rest of the process.
 */
using System.Collections.Generic;
using BestHTTP;
using Debuger = RENMERIODebuger;
using System.Security.Cryptography;
using LitJson;
using UnityEngine;

public class IAPUtil
{
    public IAPUtil()
    {
    }

    static Dictionary<string, string> _productNams = new Dictionary<string, string>();
    public static Dictionary<string, TopupConfig.topup> _products = new Dictionary<string, TopupConfig.topup>();

    public static Dictionary<string, string> GetProductNames()
    {
        // An empty config list leaves the cache empty, so it is rebuilt on every call. Product ids
        // must be unique, because Dictionary.Add throws on a repeated key.
        if (_productNams.Count > 0)
            return _productNams;

        var topupConfigs = ChannelUtil.GetTopupConfigs(GameConfigInfo.Instance.ChannelData.DistrictType);

        for (int i = 0; i < topupConfigs.Count; ++i)
        {
           _productNams.Add(topupConfigs[i].product_id, topupConfigs[i].name);
        }

        return _productNams;
    }
    public static Dictionary<string, TopupConfig.topup> GetProducts()
    {
        if (_products.Count > 0)
            return _products;

        var topupConfigs = ChannelUtil.GetTopupConfigs(GameConfigInfo.Instance.ChannelData.DistrictType);

        for (int i = 0; i < topupConfigs.Count; ++i)
        {
            _products.Add(topupConfigs[i].product_id, topupConfigs[i]);
        }

        return _products;
    }

    public static TopupConfig.topup GetConfigByProductId(string product_id)
    {
        // This local hides the static field but holds the same cached dictionary. Unknown ids give
        // null.
        Dictionary<string, TopupConfig.topup>  _products = GetProducts();
        if(_products.ContainsKey(product_id))
            return _products[product_id];

        return null;
    }
}
