/*
 * Top-level shop tab that puts the same page icon and localized name into both its normal and
 * selected visuals.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ShopToggleItem : UIItemBase<ShopPageConfig.shoppage>
{
    public Toggle Toggle;
    public Image NormalIcon;
    public TextMeshProUGUI NormalText;
    public Image SelectIcon;
    public TextMeshProUGUI SelectText;
    public override void SetData(ShopPageConfig.shoppage data)
    {
        base.SetData(data);
        // The sprite path is built from the config pic value under Picture/Shop/.
        var icon = NorlaLix.UIPathDefines.GetSpriteByPath("Picture/Shop/" + data.pic);
        SelectIcon.sprite = icon;
        NormalIcon.sprite = icon;
        var name = LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.ShopPageConfig, data.id));
        SelectText.text = name;
        NormalText.text = name;
    }
}
