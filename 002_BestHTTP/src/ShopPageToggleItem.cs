/*
 * Tab for a child shop page. It shows the page's localized name in every label and, when switched
 * on, refreshes the enclosing ShopChildPagePanel.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopPageToggleItem : UIItemBase<ShopPageConfig.shoppage>
{
    public Toggle Toggle;
    public Text[] Names;
    public override void SetData(ShopPageConfig.shoppage data)
    {
        base.SetData(data);
        for (int i = 0; i < Names.Length; i++)
        {
            // Every label gets the same localized page name, for example one per toggle visual
            // state.
            Names[i].text = LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.ShopPageConfig, data.id));
        }
    }

    ShopChildPagePanel commomPanel;
    public void Invoke_Toggle(bool isOn)
    {
        if (isOn)
        {
            if (commomPanel == null)
            {
                // The parent panel is found on first use and cached, and the lookup is retried
                // while none is found.
                commomPanel = GetComponentInParent<ShopChildPagePanel>();
            }
            if (commomPanel != null)
            {
                commomPanel.UpdateUI();
            }
        }
    }
}
