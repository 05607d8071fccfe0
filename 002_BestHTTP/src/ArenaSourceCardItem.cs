/*
 * A deck slot on the card-change panel: when empty it shows a placeholder, and when filled it
 * shows the card with a delete button. Clicking the slot broadcasts the slot itself so the panel
 * can record which slot to fill, and delete simply empties it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArenaSourceCardItem : UIItemBase<Card>
{
    public Button Btn;
    public GameObject ItemParent;
    public GameObject EmptyObj;
    public Button DelBtn;

    private OneCardItem _oneCardItem;

    protected override void OnLoad()
    {
        base.OnLoad();
        _oneCardItem = ItemParent.GetComponentInChildren<OneCardItem>();
        // A card view is created from the shared prefab only when the layout does not already
        // contain one.
        if (_oneCardItem == null)
        {
            GameObject oneCardItemPrefab = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/UI/Item/OneCardItem");
            _oneCardItem = ToolUtils.AddChild<OneCardItem>(ItemParent, oneCardItemPrefab);
        }
        Btn.onClick.AddListener(Invoke_Click);
        DelBtn.onClick.AddListener(Invoke_Delete);
    }

    public override void SetData(Card data)
    {
        base.SetData(data);
        bool bNull = data == null;
        EmptyObj.SetActive(bNull);
        DelBtn.gameObject.SetActive(!bNull);
        _oneCardItem.gameObject.SetActive(!bNull);
        if (!bNull)
        {
            _oneCardItem.SetData(data);
        }
    }

    public void Invoke_Click()
    {
        Messenger.Broadcast<ArenaSourceCardItem>(MSG_ARENA.MSG_ARENA_CARD_CHOICE.ToString(), this);
    }

    public void Invoke_Delete()
    {
        SetData(null);
    }
}
