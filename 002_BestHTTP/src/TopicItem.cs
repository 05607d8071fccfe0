/*
 * Fills one theme row with its icon, name, owned/total card count and reward badge. A pointer
 * click opens the theme display. Invoke_Click requests the theme reward when it is claimable,
 * otherwise shows the award item.
 */
using System.Collections.Generic;
using UnityEngine;
using NorlaLix;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class TopicItem : UIItemBase<Theme>, IPointerClickHandler
{
    public Image Ico;
    public Text Name;
    public Text CollectNum;
    public Image ColectProgress;
    public Image HaveNotState;
    public Image AwardIco;

    public Sprite NoneState;
    public Sprite HavnotState;
    public Sprite AlreadyState;

    public override void SetData(Theme data)
    {
        base.SetData(data);
        Name.text = data.ThemeName;

        Ico.sprite = UIPathDefines.GetSpriteByPath("Picture/CardTopic/" + data.ThemeIco);
        // GetOwnCards fills in every card for a claimable theme, and for a claimed one whose count
        // is short, so such rows show a full count.
        if (data.GetOwnCards() == null)
        {
            CollectNum.text = " 0/" + data.GetAllCards().Count;
            ColectProgress.fillAmount = 0f / data.GetAllCards().Count;
        }
        else
        {
            CollectNum.text = data.GetOwnCards().Count + "/" + data.GetAllCards().Count;
            ColectProgress.fillAmount = data.GetOwnCards().Count * 1f / data.GetAllCards().Count;
        }

        // A Havnot status matches no branch, so the badge sprite and HaveNotState keep what they
        // had before.
        if (data.Staus == ThemeType.None)
        {
            AwardIco.sprite = NoneState;
            HaveNotState.gameObject.SetActive(false);
        }

        else if (data.Staus == ThemeType.Already)
        {
            AwardIco.sprite = AlreadyState;
            HaveNotState.gameObject.SetActive(false);
        }

        else if (data.Staus == ThemeType.Can)
        {
            // Claimable themes show the HavnotState sprite plus the HaveNotState marker.
            AwardIco.sprite = HavnotState;
            HaveNotState.gameObject.SetActive(true);
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        CardThemeUI.Instance.ShowDisplay(Data);
    }

    public void Invoke_Click()
    {
        if (Data.Staus == ThemeType.Can)
        {
            Singleton<ProxyCollect>.Instance.MSG_GET_THEME_REWARD_REQ(Data.ThemeId);
        }
        else
        {
            RewardDetailUI.Create(new List<ItemModel> { Data.GetAwardItems() }, string.Empty, string.Empty);
        }
    }
}
