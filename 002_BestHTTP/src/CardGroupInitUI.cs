/*
 * Pairs each CardGroupInitItem with the id at the same position in CardGroupIds when loaded, so
 * CardGroupIds needs at least as many entries as there are items.
 */
using UnityEngine;

public class CardGroupInitUI : BaseUI
{
    public int[] CardGroupIds;

    public GameObject ItemRoot;

    public CardGroupInitItem[] CardGroupInitItem;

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

    }

    public override void OnLoad()
    {
        base.OnLoad();

        for (int i = 0, j = CardGroupInitItem.Length; i < j; i++)
        {
            CardGroupInitItem[i].SetData(CardGroupIds[i]);
        }
    }
}
