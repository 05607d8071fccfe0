/*
 * Shows a group of shared cards as one clickable tile. InitItem sorts the list by SortStr, tints
 * the figure, sets the colour points and uses the first card's picture as the board art. Click
 * opens the whole list in CardsShowUI.
 */
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;

public class DynamicCardItem : MonoBehaviour
{
	public GameObject FigureObj;
	public Image[] ColorPointImages;
	public Image Board;
	public Text Title;
    
	[TextArea]
	public string SortStr = "grade_rev,cost_rev,upgrade_rev,color,cpoint,type,kind,group,id";
    
	private Image[] _colorImages;
	private CardIcon _cardIcon;
	private List<Card> cards;

	public void InitItem(List<Card> cards,string cardgroup="")
	{
		this.cards = cards;

		CardUtil.CustomSort(cards, SortStr);

		if (cards != null && cards.Count > 0)
		{
			FigureObj.SetActive(true);
			ToolUtils.SetColor(FigureObj, ToolUtils.UIWhiteColor, true, false, 0f, null);
			ToolUtils.SetColorPoints(ColorPointImages, cards);

			Card card0 = cards[0];
			// The board art path adds "_1" to the first card's pic, so pic "abc" loads
			// "Picture/Card/abc_1".
			SetCardSkin(card0.card.pic);

			if (_cardIcon != null)
			{
				_cardIcon.SetMask("MaskUI3");
				ToolUtils.SetRaycastTarget(_cardIcon.gameObject, false);
			}
		}

		if (Title != null)
		{
			// The title is set even when the list is null or empty.
			Title.text = cardgroup;
		}
	}

    public void SetCardSkin(string pic)
    {
		Board.sprite = NorlaLix.UIPathDefines.GetSpriteByPath("Picture/Card/" + pic + "_1");
    }

	public void Click()
	{
		CardsShowUI.Open(cards);
	}

}
