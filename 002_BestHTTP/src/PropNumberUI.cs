/*
 * Quantity dialog for using or selling one inventory item. SaleDisplay or UseDisplay fills in the
 * name, icon, owned count and title for the chosen item and points SureButton at the sell or use
 * handler. The add and reduce buttons then keep _number between 1 and the owned count and refresh
 * the sale total. The confirm handlers send ProxyItem's use-item request with the chosen count and
 * an ITEM_USE or ITEM_SELL action, then close the dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using MSG;

public class PropNumberUI : BaseUI
{
    public Text Title;
    public Text Value;

    public Text ItemName;
    public Text Number;

    public GameObject SaleObj;
    public Text SaleText;

    public Button SureButton;
    public Transform AddButton;
    public Transform ReduceButton;
    public KnapsackItem KnapsackItem;

    private ItemData _itemSelect;
    private ItemConfig.item itemData;
    /// <summary>
    /// Chosen quantity; starts at 1 and is reset to 1 by Init and after a sale.
    /// </summary>
    private int _number = 1;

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

        // Reset here because SaleDisplay and UseDisplay show _number without resetting it.
        _number = 1;
        SaleObj.SetActive(false);
    }

    public override void OnLoad()
    {
        base.OnLoad();
    }

    public override void UpdateUI()
    {
        base.UpdateUI();
    }

    /// <summary>
    /// 显示贩卖物品的信息
    /// </summary>
    /// <param name="item"></param>
    public void SaleDisplay(ItemData item)
    {
        _itemSelect = item;

        itemData = ItemConfig.FinditemById((int)item.itemid);
        SaleObj.SetActive(true);
        // When the config lookup fails, the name, icon and sale text keep their earlier values,
        // while the count and title are still updated.
        if (itemData != null)
        {
            SaleText.text = LanguageConfig.Get("A1240") + itemData.sell_price;
            ItemName.text = LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.ItemConfig, itemData.id));
            RENMERIODebuger.LogError(itemData.ico);
            var model = new ItemModel((int)item.itemid, (int)item.num);
            KnapsackItem.SetData(model);
        }
        Number.text = item.num.ToString();
        Title.text = LanguageConfig.Get("A1242");
        Value.text = _number + "";

        // Listeners are cleared first because the same button serves both modes; without this,
        // reopening the dialog would stack handlers and send extra requests.
        SureButton.onClick.RemoveAllListeners();
        SureButton.onClick.AddListener(Invoke_SalePropReq);
    }

    /// <summary>
    /// 显示使用物品的信息
    /// </summary>
    /// <param name="item"></param>
    public void UseDisplay(ItemData item)
    {
        _itemSelect = item;

        SaleObj.SetActive(false);

        itemData = ItemConfig.FinditemById((int)item.itemid);
        if (itemData != null)
        {
            ItemName.text = LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.ItemConfig, itemData.id));
            var model = new ItemModel((int)item.itemid, (int)item.num);
            KnapsackItem.SetData(model);
        }
        Number.text = item.num.ToString();
        Title.text = LanguageConfig.Get("A1241");
        Value.text = _number + "";

        SureButton.onClick.RemoveAllListeners();
        SureButton.onClick.AddListener(Invoke_UserPropReq);
    }

    public void Invoke_Add()
    {
        _number++;

        // Clamp to the owned count: with 5 owned, pressing add at 5 leaves the quantity at 5.
        if (_number > (int)_itemSelect.num)
        {
            _number = (int)_itemSelect.num;
        }

        Value.text = _number + "";
        if (itemData != null)
        {
            // The sale total is price times quantity, so a sell_price of 20 at quantity 3 shows
            // 60. It is also updated in use mode, where the sale object is hidden.
            SaleText.text = LanguageConfig.Get("A1240") + itemData.sell_price * _number;
        }
    }

    public void Invoke_Reduce()
    {
        _number--;

        // The lower bound is 1.
        if (_number < 1)
        {
            _number = 1;
        }

        Value.text = _number + "";

        if (itemData != null)
        {
            SaleText.text = LanguageConfig.Get("A1240") + itemData.sell_price * _number;
        }
    }

    public void Invoke_UserPropReq()
    {
        ProxyItem.Instance.MSG_USE_ITEM_REQ(UseItemReqMsg.Use.ITEM_USE, (int)_itemSelect.itemid, _number);

        Invoke_Close();
    }

    public void Invoke_SalePropReq()
    {
        ItemConfig.item TemplateItem = ItemConfig.FinditemById((int)_itemSelect.itemid);
        // Grade 3 items ask for confirmation first. OK goes on to the sale, and Cancel closes the
        // dialog without sending a request.
        if (TemplateItem.grade == 3)
        {
            //橙色物品出售提示
            TooltipUI.Instance.OpenOKCancelTooltip(string.Format(LanguageConfig.Get("A1243"), TemplateItem.name), TextUtil.OK, TextUtil.Cancel,
            Invoke_SureSalePropReq, Invoke_Close);
        }
        else
        {
            Invoke_SureSalePropReq();
        }
    }
    //点击出售确定按钮
    public void Invoke_SureSalePropReq()
    {
        ProxyItem.Instance.MSG_USE_ITEM_REQ(UseItemReqMsg.Use.ITEM_SELL, (int)_itemSelect.itemid, _number);
        Invoke_Close();
        // _number is reset after closing so the next sale starts from 1.
        _number = 1;
    }
}
