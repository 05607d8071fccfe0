/*
 * Renders a single shop listing: a freshly instantiated card item, the recommended badge, the
 * price and a publicity countdown. OnLoad loads the card item prefab that SetData instantiates, so
 * OnLoad has to run first. TimeShow sets isShowTime, and Update keeps refreshing the countdown
 * each frame while the flag stays true.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardModelMessagePanel : UIItemBase<PersonCard>
{
    public Transform _oneCardParent;
    public OneCardItem _oneCardItem;
    public Image _shopinviting;
    public Text _price;
    public Transform publicTime;
    public Text publicTimeText;

    private bool isShowTime = false;
    /// <summary>
    /// Prefab template loaded in OnLoad. SetData only clones it.
    /// </summary>
    private GameObject _item;

    void Update()
    {
        if (isShowTime)
        {
            TimeShow();
        }
    }

    protected override void OnLoad()
    {
        base.OnLoad();
        _item = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/UI/Item/OneCardItem");
    }

    /// <summary>
    /// The card item is destroyed and re-instantiated on every call, so the parent only ever holds
    /// one; with null data it stays hidden and the timer stops polling.
    /// </summary>
    public override void SetData(PersonCard data)
    {
        _data = data;
        ToolUtils.DestroyChildren(_oneCardParent);
        GameObject item = GameObject.Instantiate(_item);
        ToolUtils.SetParentAndReset(item.transform, _oneCardParent);
        item.transform.localScale = Vector3.one;
        item.transform.localPosition = Vector3.zero;
        _oneCardItem = item.GetComponent<OneCardItem>();
        //经理推荐
        _shopinviting.gameObject.SetActive(false);

        if (data == null)
        {
            _oneCardItem.gameObject.SetActive(false);
            isShowTime = false;
            return;
        }
        _oneCardItem.gameObject.SetActive(true);
        // The card is built at the listing's CardLevel, so the item shows that level.
        Card card = new Card(data.ItemID, data.CardLevel);
        _oneCardItem.SetData(card);
        _shopinviting.gameObject.SetActive(data.ShopInviting);
        _price.text = data.ItemPrice + string.Empty;
        TimeShow();
    }
    private void TimeShow()
    {
        // While Beoverdue(PublicityTime) is true, the countdown shows getSecond's text and polling
        // continues. When it is false, the block is hidden and Update stops calling this method.
        if (ToolUtils.Beoverdue(_data.PublicityTime))
        {
            isShowTime = true;
            publicTime.gameObject.SetActive(true);
            publicTimeText.text = ToolUtils.getSecond(_data.PublicityTime);
        }else
        {
            isShowTime = false;
            publicTime.gameObject.SetActive(false);
        }
    }
}
