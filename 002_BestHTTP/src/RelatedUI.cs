/*
 * Shows the cards related to a given card. OpenUI opens the window and passes the card id and
 * level to SetData, which looks up the card config and rebuilds the list. UpdateUI spawns one
 * RelatedCardItem per id parsed from the config's related string.
 */
using System.Collections.Generic;
using UnityEngine;
public class RelatedUI : BaseUI
{
    public GameObject Parent;

    public GameObject prefab;

    private CardConfig.card _cardConfg;

    private int _cardLv;

    //相关卡显示
    public static void OpenUI(int cardId,int cardLv)
    {
        RelatedUI ui = Singleton<UIManager>.Instance.OpenUI(global::UIType.RelatedUI) as RelatedUI;
        if (ui != null)
        {
            ui.SetData(cardId, cardLv);
        }
    }

    public void SetData(int cardId,int cardLv)
    {
        _cardConfg = CardConfig.FindcardById(cardId);
        _cardLv = cardLv;
        UpdateUI();
    }

    public override void OnLoad()
    {
        base.OnLoad();
        if(prefab == null)
            prefab = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/UI/Item/OneCardItem", true);
    }

    public override void UpdateUI()
    {
        base.UpdateUI();
        // Clears the previous tiles first, so repeated SetData calls do not stack items.
        ToolUtils.DestroyChildren(Parent.transform);
        // A missing config or an empty related string leaves Parent empty.
        if (_cardConfg != null && !string.IsNullOrEmpty(_cardConfg.related))
        {
            List<int> cardIDs = ToolUtils.ConvertStrToInt(_cardConfg.related);
            for (int i = 0; i < cardIDs.Count; i++)
            {
                RelatedCardItem item = ToolUtils.AddChild<RelatedCardItem>(Parent, prefab);
                // Every related card is built at the source card's level, _cardLv.
                item.SetData(new Card(cardIDs[i], _cardLv));
            }
        }
    }
}
