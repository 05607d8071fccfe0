/*
 * Builds colour-point groups from the cards of the open EditCardUI and hands them to the scroll
 * view. The panel closes itself when that editor is not open or returns no cards.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;
using MSG;

/// <summary>
/// 编辑卡组色点界面
/// </summary>
public class ColorPointEditUI : BaseUI
{
    public DynamicInfinityScrollView InfinityScrollView;

    #region 继承函数
    public override void AddListener()
    {
        base.AddListener();
    }

    public override void ReleaseListner()
    {
        base.ReleaseListner();
    }

    public override void Init()
    {
        base.Init();
        // Rebuilding in Init means every opening reflects the deck as it is now.
        UpdateUI();
    }

    public override void UpdateUI()
    {
        base.UpdateUI();
        List<Card> cards = null;
        ICardEditor editor = Singleton<UIManager>.Instance.GetCurUI(UIType.EditCardUI) as ICardEditor;
        if (editor != null)
        {
            cards = editor.GetCards();
        }
        if (cards == null)
        {
            //关闭界面
            Invoke_Close();
        }
        else
        {
            //从卡组中获取色点
            List<ColorPointEditModel> lstModels = new List<ColorPointEditModel>();
            // Groups keep the order in which each pair first appears. Example: cards with (colour
            // 1, number 2), (colour 3, number 1), (colour 1, number 2) give two groups, the first
            // holding two cards.
            foreach (Card card in cards)
            {
                // A linear search over the existing groups, so the cost grows with cards times
                // groups.
                ColorPointEditModel colorPointModel = lstModels.Find(model =>
                {
                    return model.Color == card.colour && model.ColorNum == card.colourNumber;
                });
                if (colorPointModel == null)
                {
                    colorPointModel = new ColorPointEditModel(card.colour, card.colourNumber);
                    colorPointModel.AddCard(card);
                    lstModels.Add(colorPointModel);
                }
                else
                {
                    colorPointModel.AddCard(card);
                }

            }
            InfinityScrollView.SetDataProvider(lstModels);
        }
    }
    #endregion
}
