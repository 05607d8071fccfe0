/*
 * Renders one card group in the share list: its name, color points and a figure taken from its
 * first card after sorting. Invoke_Select broadcasts the group on MSG_CARD_GROUP_SHARE, which
 * CardGroupModule handles by closing itself.
 */
using MSG;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

class CardGroupModuleItem : UIItemBase<CardGroupModel>
{
    public Text GroupName;

    public Image[] ColorPointImages;

    public Image FigureImage;

    [TextArea]
    public string SortStr = "grade_rev,cost_rev,upgrade_rev,color,cpoint,type,kind,group,id";

    public override void SetData(CardGroupModel data)
    {
        base.SetData(data);

        List<Card> cards = Singleton<ProxyCard>.Instance.GetGroupCards((int)data.CardGroupData.GroupID);
        // Sorting comes first, so both the color points and the figure use the order given by
        // SortStr.
        CardUtil.CustomSort(cards, SortStr);

        ToolUtils.SetColorPoints(ColorPointImages, cards);
        if (GroupName != null)
        {
            GroupName.text = CardUtil.GetCardGroupName(data.CardGroupData);

        }

        if(FigureImage != null)
        {
            // Assumes the group has at least one card; CardGroupModule only passes groups with
            // card UUIDs.
            var card = cards[0];
            SetCardSkin(card.card.pic);
        }
    }

    public void SetCardSkin(string pic)
    {
        // Loads the picture at Picture/Card/{pic}_1 as the figure sprite.
        this.FigureImage.sprite = NorlaLix.UIPathDefines.GetSpriteByPath("Picture/Card/"+pic+"_1");
    }

    public void Invoke_Select()
    {
        if (!CardUtil.IsNullOrEmpty(_data.CardGroupData))
        {
            Messenger.Broadcast<CardGroupData>(MSG_CARD.MSG_CARD_GROUP_SHARE.ToString(), _data.CardGroupData);
        }
    }
}
