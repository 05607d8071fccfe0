/*
 * Shows one row of the colour-point editor. SetData writes the group's card count and colour text
 * and sets the colour-point images. The delete button broadcasts the group's cards under
 * MSG_CARD_EDIT_DEL_COLOR and closes ColorPointEditUI.
 */
using MSG;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ColorPointEditItem : UIItemBase<ColorPointEditModel>
{
    public Transform ColorTrans;
    public Text Text;
    public Button DelBtn;
    private Image[] _colorImages;

    protected override void OnLoad()
    {
        base.OnLoad();
        // Images are gathered once at load; inactive children are not included.
        _colorImages = ColorTrans.GetComponentsInChildren<Image>();
        DelBtn.onClick.AddListener(Invoke_Del);

    }

    public override void SetData(ColorPointEditModel data)
    {
        base.SetData(data);
        Text.text = TextUtil.CardGroupDesc(data.GetCards().Count, data.Color, data.ColorNum);
        ToolUtils.SetColorPoints(_colorImages, data.Color, data.ColorNum);
    }

    public void Invoke_Del()
    {
        // No message is sent before SetData has supplied a group.
        if (_data != null)
        {
            Messenger.Broadcast<List<Card>>(MSG_CARD.MSG_CARD_EDIT_DEL_COLOR.ToString(), _data.GetCards());
            Singleton<UIManager>.Instance.CloseUI(UIType.ColorPointEditUI);
        }
    }

}
