/*
 * One row of the buff description list, showing the source card's picture and the combined effect
 * text. UpdateUI clears both first. It stops early when the card or buff display config is missing
 * or no effects are given, leaving the row blank or with only the picture.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using MSG;
using NorlaLix;

public class CardBuffDescItem : MonoBehaviour
{
    public Image Image;
    public TextMeshProUGUI Txt;

    public void UpdateUI(int cardId, int buffdisplayId, List<msg_EffectResultData> msg_EffectResultDatas)
    {
        Image.sprite = null;
        Txt.text = string.Empty;

        var card = CardConfig.FindcardById(cardId);
        if (card == null)
        {
            return;
        }

        Image.sprite = UIPathDefines.GetSpriteByPath("Picture/Card/" + card.pic + "_1");
        Image.SetNativeSize();

        var buffdisplay = BuffDisplayConfig.FindbuffdisplayById(buffdisplayId);
        if (buffdisplay == null)
        {
            return;
        }

        if (msg_EffectResultDatas.Count <= 0)
        {
            return;
        }

        Txt.text = BattleRecordUtil.GetEffectTypeRecordDesc(msg_EffectResultDatas);
    }
}
