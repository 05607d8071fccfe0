/*
 * Shows a titled reward list in one of two layouts: up to ContainCount rewards go into a fixed row
 * of KnapsackItem slots, and more go into a scrolling list. OnLoad finds or creates the slots
 * once, and Create opens the panel through the UI manager before calling SetData.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class RewardDetailUI : BaseUI
{
    [Header("奖励<=几个居中")]
    public int ContainCount;
    public Text Title;
    public Text Content;
    public DynamicInfinityScrollView InfinityScrollView;
    public GameObject ItemParent;

    private KnapsackItem[] _knapItems;
    public static void Create(List<ItemModel> datas,string title = "",string content="")
    {
        BaseUI ui = Singleton<UIManager>.Instance.OpenUI(UIType.RewardDetailUI);
        (ui as RewardDetailUI).SetData(datas,title,content);
    }
    public override void OnLoad()
    {
        base.OnLoad();
        _knapItems = ItemParent.GetComponentsInChildren<KnapsackItem>();
        // If the parent holds no slots, ContainCount slots are created and then looked up again.
        if (_knapItems == null || _knapItems.Length<=0 )
        {
            for (int i = 0; i < ContainCount; i++)
            {
                ToolUtils.CreateItem<KnapsackItem>(ItemParent, "KnapItem");
            }
            _knapItems = ItemParent.GetComponentsInChildren<KnapsackItem>();
        }
    }
    public void SetData(List<ItemModel> itemModels,string title,string content)
    {
        if (string.IsNullOrEmpty(title))
        {
            Title.text = TextUtil.RewardDetail;
        }
        else
        {
            Title.text = title;
        }
        Content.text = content;

        // Both layouts are hidden first so only the one chosen below is shown. Example: with
        // ContainCount 4, three rewards fill slots 0 to 2 and hide slot 3, while five rewards use
        // the scroll view instead.
        InfinityScrollView.ScrollRect.gameObject.SetActive(false);
        ItemParent.SetActive(false);
        if (itemModels.Count <= ContainCount)
        {
            ItemParent.SetActive(true);
            for (int i = 0,count = _knapItems.Length; i <count ; i++)
            {
                bool isShow = i < itemModels.Count;
                _knapItems[i].gameObject.SetActive(isShow);
                if (isShow)
                {
                    _knapItems[i].SetData(itemModels[i]);
                }
            }
        }
        else
        {
            InfinityScrollView.ScrollRect.gameObject.SetActive(true);
            InfinityScrollView.SetDataProvider(itemModels);
            InfinityScrollView.ResetUI();
        }
    }

}
