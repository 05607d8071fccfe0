/*
 * Shows the player's normal card groups in pages on a scroll view. RefreshData reads the groups
 * from ProxyCard, pads them with empty placeholder groups and splits them into pages. UpdateUI
 * clamps the current page, sets the arrows and page text, and hands that page to the scroll view.
 * Card and group messages, the arrow buttons and Init all go through UpdateUI, so the data is
 * rebuilt on every redraw. Clicking a group opens the card editor for its id.
 */
using System;
using System.Collections.Generic;
using static Define;
using MSG;
using NorlaLix;
using UnityEngine;
using UnityEngine.UI;

public class DeckUI : BaseUI, ICardGroupHandle, IClick<uint>
{

    public DynamicInfinityScrollView InfinityScrollView;                //滚动层游戏物体
    public GameObject LeftBtnGo;                                        //左按钮游戏物体
    public GameObject RightBtnGo;                                       //右按钮游戏物体
    public Text PageText;                                               //页数文本

    /// <summary>
    /// One inner list per page, as produced by ToolUtils.Split.
    /// </summary>
    private List<List<CardGroupModel>> _cardModels;                     //卡牌组模型
    private int _curPage = 0;                                           //当前页数

    /// <summary>
    /// 预览空格子个数
    /// </summary>
    [Header("预览空格子个数")]
    public int EmptyGridCount = 1;

    /// <summary>
    /// 一页显示卡组数
    /// </summary>
    [Header("一页显示卡组数")]
    public int CardGroupCountByPage = 9;


    public override void AddListener()
    {
        base.AddListener();
        // All three messages rebuild from scratch through the same handler, and ReleaseListner
        // removes these exact pairs.
        Messenger.AddListener(MSG_CARD.MSG_CARD_UPDATE.ToString(), UpdateUI);
        Messenger.AddListener(MSG_CARD.MSG_CARD_GROUP_UPDATE.ToString(), UpdateUI);
        Messenger.AddListener(MSG_CARD.MSG_CARD_GROUP_NAME_UPDATE.ToString(), UpdateUI);
    }

    public override void ReleaseListner()
    {
        base.ReleaseListner();
        Messenger.RemoveListener(MSG_CARD.MSG_CARD_UPDATE.ToString(), UpdateUI);
        Messenger.RemoveListener(MSG_CARD.MSG_CARD_GROUP_UPDATE.ToString(), UpdateUI);
        Messenger.RemoveListener(MSG_CARD.MSG_CARD_GROUP_NAME_UPDATE.ToString(), UpdateUI);
    }

    public override void Init()
    {
        base.Init();
        UpdateUI();
    }

    public override void OnLoad()
    {
        base.OnLoad();
    }

    public override void UpdateUI()
    {
        base.UpdateUI();
        RefreshData();
        // When the page count shrinks, the page is pulled back to the last one, or to 0 when there
        // are no pages.
        if (_curPage > _cardModels.Count - 1)
        {
            _curPage = Mathf.Max(_cardModels.Count - 1, 0);
        }
        bool _isShowLeft = _curPage > 0;
        LeftBtnGo.SetActive(_isShowLeft);
        bool _isShowRight = _curPage < _cardModels.Count - 1;
        RightBtnGo.SetActive(_isShowRight);
        // Page numbers are shown one-based: page index 1 of 3 pages is passed as 2 and 3.
        PageText.text = TextUtil.NumFormat1(_curPage + 1, _cardModels.Count);

        // If there are no pages, this guard leaves the previous list in place instead of indexing
        // out of range.
        if (_curPage < _cardModels.Count && _curPage > -1)
        {
            List<CardGroupModel> datas = _cardModels[_curPage];
            InfinityScrollView.ResetUI();
            InfinityScrollView.SetDataProvider(datas);
        }
    }

    private void RefreshData()
    {
        List<CardGroupData> groupDatas = Singleton<ProxyCard>.Instance.GetNormalCardGroup();
        List<CardGroupModel> models = new List<CardGroupModel>();
        for (int i = 0, max = groupDatas.Count; i < max; i++)
        {
            models.Add(new CardGroupModel(i, groupDatas[i]));
        }

        // Placeholders are added only while under the maximum and never past it. With 10 groups, a
        // maximum of 12 and EmptyGridCount 3, only 2 are added, with indexes 10 and 11.
        if (models.Count < CardUtil.MaxCardGroupCount)
        {
            int emptyCount = Mathf.Min(CardUtil.MaxCardGroupCount - models.Count, EmptyGridCount);
            for (int j = 0; j < emptyCount; j++)
            {
                models.Add(new CardGroupModel(groupDatas.Count + j, CardUtil.CardGroupDataEmpty));
            }
        }

        // With CardGroupCountByPage 9, 11 models become pages of 9 and 2.
        _cardModels = ToolUtils.Split(models, CardGroupCountByPage);
    }

    public void Invoke_Left()
    {
        if (_curPage > 0)
        {
            _curPage--;
            UpdateUI();
        }
    }

    public void Invoke_Right()
    {
        if (_curPage < _cardModels.Count - 1)
        {
            _curPage++;
            UpdateUI();
        }
    }

    public void OnClick(uint cardGroupId)
    {
        // The uint id is cast to int for the lookup, and an unknown id only logs an error and
        // opens nothing.
        if (Singleton<ProxyCard>.Instance.ContainsCardGroup((int)cardGroupId))
        {
            Singleton<UIManager>.Instance.OpenUI(UIType.EditCardUI);
            Messenger.Broadcast<uint>(MSG_CARD.MSG_CARD_GROUP_LOOK.ToString(), cardGroupId);
        }
        else
        {
            RENMERIODebuger.LogError("未查找到卡组ID，cardGroupId ==  " + cardGroupId);
        }
    }

}
