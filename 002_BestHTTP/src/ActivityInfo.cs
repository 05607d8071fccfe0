/*
 * Keeps the set of activity ids the player has clicked and stores it as JSON in PlayerPrefs. Add
 * creates the list on first use, skips ids already present, saves under the key ProxyActivity
 * supplies, then has ProxyActivity recompute its activity, task and JinCai red points. check
 * returns false while the list is still null.
 */
using System.Text;
using System.Collections.Generic;
using BestHTTP;
using System;
using UnityEngine;
using LitJson;
using System.Linq;

public class ActivityInfo
{
    public List<uint> hasClickActivitys;
    public ActivityInfo()
    {
    }

    public bool check(uint activityId)
    {
        if (null != hasClickActivitys)
        {
            for (int i = 0; i < hasClickActivitys.Count; i++)
            {
                if (activityId == hasClickActivitys[i])
                {
                    return true;
                }
            }
        }
        return false;
    }

    public void Add(uint id)
    {
        if (null == hasClickActivitys)
        {
            hasClickActivitys = new List<uint>();
        }
        // A duplicate id is not added again, but Save and the red-point refresh still run.
        if (!hasClickActivitys.Contains(id))
        {
            hasClickActivitys.Add(id);
        }
        Save();
        Singleton<ProxyActivity>.Instance.HandleRedPointByActivity();
        Singleton<ProxyActivity>.Instance.HandleRedPointByTask();
        Singleton<ProxyActivity>.Instance.HandleRedPointByJinCai();
    }

    public void Save(string key)
    {
        PlayerPrefs.SetString(key, this.ToString());
    }
    public void Save()
    {
        PlayerPrefs.SetString(Singleton<ProxyActivity>.Instance.GetActivityKey, this.ToString());
    }

    public List<ItemModel> GetItemModels(string itemvalue)
    {
        List<ItemModel> items = new List<ItemModel>();

        StringBuilder awardStr = new StringBuilder();
        // The raw award value goes through ToolUtils.AppendAwardString first, and only the built
        // string is converted into item models.
        ToolUtils.AppendAwardString(awardStr, itemvalue);
        items = ItemHelper.ConvertToItemModels(awardStr.ToString());
        return items;
    }

    public override string ToString()
    {
        // LitJson writes the public fields, so the saved text is hasClickActivitys as JSON.
        return JsonMapper.ToJson(this);
    }

}
