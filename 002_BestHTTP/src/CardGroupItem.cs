/*
 * Displays one deck slot in the deck list. An empty slot shows a new-deck prompt. A filled slot
 * fetches its cards from ProxyCard and shows a warning marker with a count-over-maximum label, and
 * it builds a CardGroupBaseItem the first time the deck has cards. CardGroupModel simply pairs a
 * slot index with the group data.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardGroupModel
{
    public int Index;
    public MSG.CardGroupData CardGroupData;

    public CardGroupModel(int index, MSG.CardGroupData data)
    {
        Index = index;
        CardGroupData = data;
    }
}


//卡组
public class CardGroupItem : UIItemBase<MSG.CardGroupData>
{
    public GameObject GroupParent;
    private CardGroupBaseItem cardGroupBaseItem;

    public GameObject NewCardGroupObj;
    
    public GameObject WarningObj;
    public Text WarningCount;
    public Image WeeklyImg;

    public override void SetData(MSG.CardGroupData data)
    {
        base.SetData(data);

        ResetUI();

        if (CardUtil.IsNullOrEmpty(data))
        {
            NewCardGroupObj.SetActive(true);
        }
        else
        {
            var curGroupCards = Singleton<ProxyCard>.Instance.GetGroupCards((int)data.GroupID);
            // Group IDs above 10000 are treated as weekly decks and get the WeeklyImg marker.
            bool isWeeklyCards = (int) data.GroupID > 10000;
            WeeklyImg.gameObject.SetActive(isWeeklyCards);
            int count = curGroupCards?.Count ?? 0;
            // Warns when the deck has fewer cards than the current level allows or breaks the
            // color limit, e.g. 25 cards against a maximum of 30 shows "25/30".
            var warningFlag = (count < CardUtil.GetMaxCardCountByCurLv()) || CardUtil.IsColorLimit(curGroupCards);
            WarningObj.SetActive(warningFlag);
            if (warningFlag)
            {
                WarningCount.text = TextUtil.NumFormat2(count, CardUtil.GetMaxCardCountByCurLv());
            }

            // A deck with zero cards keeps GroupParent hidden, leaving only the warning visible.
            if (count > 0)
            {
                GroupParent.SetActive(true);
                if (cardGroupBaseItem == null)
                {
                    // Created once and reused on later SetData calls.
                    cardGroupBaseItem = ToolUtils.CreateItem<CardGroupBaseItem>(GroupParent, string.Empty);
                }

                if (cardGroupBaseItem != null)
                {
                    cardGroupBaseItem.SetData(curGroupCards, CardUtil.GetCardGroupName(data));
                    // Warning decks get a darkened illustration.
                    cardGroupBaseItem.SetFigureGray(warningFlag);
                }
            }
        }
    }

    private void ResetUI()
    {
        GroupParent.SetActive(false);
        NewCardGroupObj.SetActive(false);
        WarningObj.SetActive(false);
    }
}
