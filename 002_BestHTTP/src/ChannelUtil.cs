/*
 * Picks top-up config rows whose channel field matches the running channel type and whose district
 * matches the given type. When nothing matches, it falls back to rows whose channel matches the
 * platform type. Both matches compare the enum name as a string.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChannelUtil
{
    public static List<TopupConfig.topup> GetTopupConfigs(DistrictType type)
    {
        List<TopupConfig.topup> configs = new List<TopupConfig.topup>();
        if(configs.Count <= 0)
        {
            foreach (var config in TopupConfig.GetDict().Values)
            {
                if (UnitySingleton<LanteBex_Bootstrap>.Instance.ChannelType.ToString() == config.channel
                && (int)type == config.district)
                {
                    configs.Add(config);
                }
            }
        }

        if(configs.Count <= 0)
        {
            foreach (var config in TopupConfig.GetDict().Values)
            {
                // The fallback ignores the district.
                if (LanteBex_Bootstrap.PlatformType.ToString() == config.channel)
                {
                    configs.Add(config);
                }
            }
        }

        return configs;
    }

}
