using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The deck statistics panel (StageCardsInfoPanel) with a deck size limit: given a limit above 0
/// the card count reads "count/limit".
/// </summary>
public class CardsInfoPanel : StageCardsInfoPanel
{
    private int _count;
    private int _maxCount;

    public static new CardsInfoPanel Create(GameObject parent)
    {
        var obj = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/UI/Item/CardsInfoPanel");
        return ToolUtils.AddChild<CardsInfoPanel>(parent, obj);
    }

    public new void SetData(List<Card> cards)
    {
        SetData(cards, 0);
    }

    public void SetData(List<Card> cards, int maxCount)
    {
        _count = cards != null ? cards.Count : 0;
        _maxCount = maxCount;
        base.SetData(cards);
    }

    public override void Init()
    {
        base.Init();
        if (_maxCount > 0)
        {
            CardNum.text = TextUtil.NumFormat1(_count, _maxCount);
        }
    }
}
