/*
 * Fills the description area for a card back. Owned items hide the explanation and the price,
 * obtain-only items show a localized text, and buyable items show only the currencies whose price
 * is above zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardBackDescPanel : UISinglePanel
{
    public Image IntroduceImg;
    public Text IntroduceTxt;
    public Transform PriceTrans;
    public Transform GoldTrans;
    public Text GoldTxt;
    public Transform DiamondTrans;
    public Text DiamondTxt;
    public Transform TicketTrans;
    public Text TicketTxt;

    /// <summary>
    /// 设置道具状态
    /// </summary>
    public void SetData(FigureStatus _status, GetLookType _getLookType, float _gold = 0, float _diamond = 0, float _ticket = 0)
    {
        // ShowDisplay(true) hides the image, the price and the text, so an owned item shows
        // nothing of them.
        ShowDisplay(_status == FigureStatus.Already);
        if (_status == FigureStatus.Already)
        {
            return;
        }

        bool isbuy = _getLookType == GetLookType.Buy;

        // Buyable items show prices instead of the explanation text; other get types show the text
        // and hide the prices.
        IntroduceTxt.gameObject.SetActive(!isbuy);
        PriceTrans.gameObject.SetActive(isbuy);

        // Get types other than the three handled here leave IntroduceTxt with whatever text it
        // already had.
        switch (_getLookType)
        {
            case GetLookType.InitGet:
                IntroduceTxt.text = LanguageConfig.Get("A1239");
                break;
            case GetLookType.Achievement:
                IntroduceTxt.text = LanguageConfig.Get("B1511");
                break;
            case GetLookType.Buy:
                // Each currency row appears only for a positive price, but its label is written
                // anyway. For example, a gold price of 0 leaves "0" in a hidden row.
                GoldTrans.gameObject.SetActive(_gold > 0);
                GoldTxt.text = _gold + "";
                DiamondTrans.gameObject.SetActive(_diamond > 0);
                DiamondTxt.text = _diamond + "";
                TicketTrans.gameObject.SetActive(_ticket > 0);
                TicketTxt.text = _ticket + "";
                break;
        }
    }

    void ShowDisplay(bool isShow)
    {
        IntroduceImg.gameObject.SetActive(!isShow);
        PriceTrans.gameObject.SetActive(!isShow);
        IntroduceTxt.gameObject.SetActive(!isShow);
    }
}
