/*
 * A statistics panel for a card list. It shows the card count against the current level's limit,
 * counts by job and strategy, a cost histogram, colour points, combat power, and a figure taken
 * from the first card. SetData stores the list and opens the panel. Opening runs Init, which loads
 * child references on first use and then recomputes everything from the stored list. Closing
 * clears the list, so data must be set again before the next open.
 */
using System.Collections.Generic;
using NorlaLix;
using UnityEngine;
using UnityEngine.UI;

public class StageCardsInfoPanel : UISinglePanel
{
    #region 费用统计
    public Transform CostItemTrans;
    #endregion
    #region 数目统计
    public Text CardNum;
    #endregion

    #region 兵种统计
    [Header("步兵")]
    public Text Job1Num;
    [Header("骑")]
    public Text Job2Num;
    [Header("弓")]
    public Text Job3Num;
    [Header("策略")]
    public Text StrategyNum;
    #endregion

    #region 颜色统计
    public Transform ColorTrans;
    public GameObject Bg;
    #endregion

    public Image Careers;
    public GameObject CardNumObj;

    [Header("卡组对象")]
    public GameObject CardGroupObj;
    public Text CardGroupName;
    [Header("卡组形象")]
    public Image Figure;

    //战力
    [Header("卡牌战力")]
    public Text CardFight;
    /// <summary>
    /// One item per cost bucket, in child order; item i shows the count for cost i+1.
    /// </summary>
    private CardsCostItem[] _costItems;

    private Image[] _colorImages;
    private bool isLoad = false;
    private List<Card> _cards;

    public static StageCardsInfoPanel Create(GameObject parent)
    {
        var obj = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/UI/Item/StageCardsInfoPanel");
        var panel = ToolUtils.AddChild<StageCardsInfoPanel>(parent, obj);
        return panel;
    }

    public override void OnLoad()
    {
        base.OnLoad();
        _costItems = CostItemTrans.GetComponentsInChildren<CardsCostItem>();
        _colorImages = ColorTrans.GetComponentsInChildren<Image>();
    }

    public override void Init()
    {
        // OnLoad runs here on first use, so the child lookups exist even when Init is reached
        // through SetData right after Create.
        if (!isLoad)
        {
            this.OnLoad();
            this.isLoad = true;
        }

        base.Init();

        _UpdateCount();
        ToolUtils.SetColorPoints(_colorImages, _cards);
        CardFight.text = string.Format(TextUtil.Card_Fight_Label, Singleton<ProxyExpedition>.Instance.getCardsFight(_cards).ToString());
    }

    //显示面板
    public override void OpenPanel(bool forceInit = true)
    {
        base.OpenPanel(forceInit);
        this.Init();
    }

    //隐藏面板
    public override void ClosePanel(bool forceInit = true)
    {
        base.ClosePanel(forceInit);
        _cards = null;
    }

    //显示切换卡组版
    public void SetData(int groupId)
    {
        this.SetData(Singleton<ProxyCard>.Instance.GetGroupCards(groupId));
        // The group name is set after the panel has already refreshed from the group's cards.
        CardGroupName.text = Singleton<ProxyCard>.Instance.GetGroupData(groupId).GroupName;
    }

    public void SetData(List<Card> cards)
    {
        _cards = cards;
        this.OpenPanel();
    }

    private void _UpdateCount()
    {
        //设置卡牌数目
        int cardsNum = _cards != null ? _cards.Count : 0;
        // The loop only recounts the list, so the result equals Count, and an empty or null list
        // shows zero.
        if (cardsNum > 0)
        {
            cardsNum = 0;
            foreach (var c in _cards)
            {
                cardsNum++;
            }
        }
        CardNum.text = TextUtil.NumFormat1(cardsNum, CardUtil.GetMaxCardCountByCurLv());

        int job1Count = 0;
        int job2Count = 0;
        int job3Count = 0;
        int strategyCount = 0;

        Dictionary<int, int> costDict = new Dictionary<int, int>();
        if (_cards != null && _cards.Count > 0)
        {
            Debug.LogError("卡牌数目： " + _cards.Count + "  strategyCount: " + strategyCount);
            foreach (var card in _cards)
            {
                // Strategy cards count only as strategy. Hero cards are split by kind, and cards
                // of any other type or kind add to no job total. Every card still feeds the cost
                // histogram.
                if (card.card.type == (int)Define.CardType.strategy)
                {
                    strategyCount++;
                }
                else if (card.card.type == (int)Define.CardType.hero)
                {
                    if (card.card.kind == (int)Define.CardJobType.Job1)
                    {
                        job1Count++;
                    }
                    else if (card.card.kind == (int)Define.CardJobType.Job2)
                    {
                        job2Count++;
                    }
                    else if (card.card.kind == (int)Define.CardJobType.Job3)
                    {
                        job3Count++;
                    }
                }

                //统计数目
                int cardCost = card.card.cost;
                // Costs outside 1 to 8 fall into the edge buckets, so cost 0 counts as 1 and cost
                // 10 counts as 8.
                cardCost = Mathf.Clamp(cardCost, 1, 8);
                if (costDict.ContainsKey(cardCost))
                {
                    costDict[cardCost]++;
                }
                else
                {
                    costDict.Add(cardCost, 1);
                }
            }
            Card c1 = _cards[0];

            // The figure comes from the first card's picture. With an empty list the previous
            // figure stays.
            Figure.sprite = UIPathDefines.GetSpriteByPath("Picture/Card/" + string.Format("{0}_1", c1.card.pic));
        }

        

        Job1Num.text = job1Count.ToString();
        Job2Num.text = job2Count.ToString();
        Job3Num.text = job3Count.ToString();
        StrategyNum.text = strategyCount.ToString();

        for (int i = 0, max = _costItems.Length; i < max; i++)
        {
            int index = i + 1;
            // Buckets with no cards show 0. Any items beyond the eighth always show 0.
            int costNum = costDict.ContainsKey(index) ? costDict[index] : 0;
            _costItems[i].SetData(costNum);
        }
    }
}
