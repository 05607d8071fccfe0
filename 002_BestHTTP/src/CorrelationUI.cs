/*
 * Shows one card at several levels. Open reuses the CorrelationUI already shown or opens one.
 * SetData builds one Card per KeyLevels entry, and UpdateUI fills the CorrelationItem rows placed
 * in the scene with them.
 */
using System.Collections.Generic;
using MSG;
using UnityEngine;

public class CorrelationUI : BaseUI
{
    [Header("展示卡牌等级")]
    public int[] KeyLevels;

    public GameObject ItemParent;

    private CorrelationItem[] correlationItems;
    private List<Card> _cards = new List<Card>();

    public static void Open(int cardId)
    {
        CorrelationUI correlationUI = Singleton<UIManager>.Instance.GetCurUI(UIType.CorrelationUI) as CorrelationUI;
        if(correlationUI == null)
        {
            correlationUI = Singleton<UIManager>.Instance.OpenUI(UIType.CorrelationUI) as CorrelationUI;
        }
        if (correlationUI != null)
        {
            correlationUI.SetData(cardId);
        }
        else
        {
            RENMERIODebuger.LogError("CorrelationUI is null");
        }
    }

    #region 继承

    public override void Init()
    {
        base.Init();
        // Before SetData the card list is empty, so this first draw hides every row.
        UpdateUI();
    }

    public override void OnLoad()
    {
        base.OnLoad();
        // Passing true includes inactive rows, which UpdateUI needs because it hides unused rows
        // and must find them again.
        correlationItems = ItemParent.GetComponentsInChildren<CorrelationItem>(true);
    }

    public override void UpdateUI()
    {
        base.UpdateUI();
        for (int i = 0, length = correlationItems.Length; i < length; i++)
        {
            // Example: KeyLevels {1, 5, 10} with 4 rows fills rows 0 to 2 with levels 1, 5 and 10
            // and hides row 3; levels beyond the row count are not shown.
            bool isActive = i < _cards.Count;
            correlationItems[i].gameObject.SetActive(isActive);
            if (correlationItems[i].gameObject.activeInHierarchy)
            {
                correlationItems[i].SetData(_cards[i]);
            }
        }
    }

    #endregion

    public void SetData(int cardId)
    {
        _cards.Clear();
        for (int i = 0, length = KeyLevels.Length; i < length; i++)
        {
            // Only the card id and level vary here; the other constructor arguments are the same
            // for every card.
            _cards.Add(new Card(cardId, KeyLevels[i], 0u, false, false));
        }
        UpdateUI();
    }
}
