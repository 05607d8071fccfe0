/*
 * Shows a shop entry's availability state: before listing, listed, after delisting, or a discount
 * phase. SetData parses the optional listing and sale date strings into fields and reads the
 * server time. It then resets the visible parts and calls StateDisplay. JudeShopState turns those
 * dates into one ShopState, and StateDisplay toggles the buy button, presale date, remaining-days
 * text and discount block to match. Every date is tested for an empty string before use, so a date
 * field left over from earlier data is never read for an entry that lacks it.
 */
using System;
using NorlaLix;
using UnityEngine;
using UnityEngine.UI;

public partial class ShopGroundingItem:UIItemBase<ShopConfig.shop>{
    public Text Contenttheme;
    public Text Content;
    public Button Buybtn;
    public Text Presaletime;
    public Transform OwnTrans;
    public Transform GroundingTrans;
    /// <summary>
    /// The date fields below are overwritten only when the matching config string is non-empty. Any
    /// date not overwritten keeps its earlier value but is never read, because JudeShopState checks
    /// the string first.
    /// </summary>
    private DateTime putTime;
    private DateTime outTime;
    /// <summary>
    /// Server time, not device time, used only for the remaining-days counts.
    /// </summary>
    private DateTime currentTime;
    private DateTime SaleStartTime;
    private DateTime SaleEndTime;
    private Image _titleImg;
    public Transform DiscountTrans;
    public Text DiscountTxt;
    public Text DiamondTxt;

    public override void SetData(ShopConfig.shop data)
    {
        base.SetData(data);
        if (data == null)
        {
            return;
        }
        if (_titleImg == null)
        {
            _titleImg = GroundingTrans.GetComponent<Image>();
        }
        // The discount block and text are reset before StateDisplay runs. Without this, a reused
        // cell would keep visibility from its previous entry's state.
        DiscountTrans.gameObject.SetActive(false);
        Contenttheme.gameObject.SetActive(true);
        Content.gameObject.SetActive(true);
        if (data.put_time != string.Empty)
        { 
            putTime = Convert.ToDateTime(data.put_time);
        }
        if (data.out_time != string.Empty)
        {
            outTime = Convert.ToDateTime(data.out_time);
        }
        currentTime =Singleton<ProxyLogin>.Instance.GetServerTime();
        if (data.sale_start_time!=string.Empty)
        {
            SaleStartTime = Convert.ToDateTime(data.sale_start_time);
        }

        if (data.sale_end_time != string.Empty)
        {
            SaleEndTime= Convert.ToDateTime(data.sale_end_time);
        }
        ShowText(true);
        DiscountTrans.gameObject.SetActive(false);
        if (!string.IsNullOrEmpty(_data.sale_pic))
        {
            _titleImg.enabled = true;
            // Language 0 loads the sale picture from one atlas; every other language value uses
            // the second atlas.
            if (Singleton<ProxyUser>.Instance.QualitySettingData.Language == 0)
            {
                _titleImg.sprite = NorlaLix.UIPathDefines.GetSpriteByPath("InstaWord-zh-cn_1",_data.sale_pic);
            }
            else 
            {
                _titleImg.sprite = NorlaLix.UIPathDefines.GetSpriteByPath("InstaWord-zh-tw_1",_data.sale_pic);
            }
        }
        StateDisplay();
    }
    protected override void OnLoad()
    {
        base.OnLoad();
        _titleImg = GroundingTrans.GetComponent<Image>();
    }
}
//判断状态
public partial  class ShopGroundingItem
{
    /// <summary>
    /// First decides a listing state from put_time and out_time, then lets the sale dates override
    /// it. Returns early with GroundingBefore when Beoverdue reports true for the put time, so sale
    /// dates never apply before listing. Discounting always replaces the listing state.
    /// DiscountBefore and DiscountAfter replace it only when it is not Grounding. With no dates at
    /// all the result is None.
    /// </summary>
    public ShopState JudeShopState()
    {
        ShopState ALLshopState = ShopState.None;
        if (_data.put_time != string.Empty)
        {
            if (_data.out_time != string.Empty)
            {
                if (ToolUtils.Beoverdue(ToolUtils.GetTimeStamp(putTime)))
                {
                    ALLshopState = ShopState.GroundingBefore;
                    return ShopState.GroundingBefore;
                }
                else
                {
                    if (!ToolUtils.Beoverdue(ToolUtils.GetTimeStamp(outTime)))
                    {
                        ALLshopState = ShopState.GroudingAfter;
                    }
                    else
                    {
                        ALLshopState = ShopState.Grounding;
                    }
                }
               
            }
            else
            {
                if (ToolUtils.Beoverdue(ToolUtils.GetTimeStamp(putTime)))
                {
                    ALLshopState = ShopState.GroundingBefore;
                    return ShopState.GroundingBefore;
                }
                else
                {
                    ALLshopState = ShopState.Grounding;
                }
               
            }
           
        }
        else if (_data.out_time != string.Empty)
        {
            // With only an out time, Beoverdue true gives Grounding and false gives GroudingAfter.
            // This is the same test as the nested out time check above.
            if (ToolUtils.Beoverdue(ToolUtils.GetTimeStamp(outTime)))
            {
                ALLshopState = ShopState.Grounding;
            }
            else
            {
                ALLshopState = ShopState.GroudingAfter;
            }
        }
        else
        {
            ALLshopState = ShopState.None;
        }
        // Sale phase is layered on the listing state. Example: listed (Grounding) with a sale
        // start for which Beoverdue is true keeps Grounding rather than becoming DiscountBefore.
        if (_data.sale_start_time!=string.Empty)
        {
            if (_data.sale_end_time != string.Empty)
            {
                if (ToolUtils.Beoverdue(ToolUtils.GetTimeStamp(SaleStartTime)))
                {
                    if (ALLshopState!=ShopState.Grounding)
                    {
                        ALLshopState = ShopState.DiscountBefore;
                    }
                }
                else
                {
                    if (!ToolUtils.Beoverdue(ToolUtils.GetTimeStamp(SaleEndTime)))
                    {
                        if (ALLshopState != ShopState.Grounding)
                        {
                            ALLshopState = ShopState.DiscountAfter;
                        }
                    }
                    else
                    {
                        ALLshopState = ShopState.Discounting;
                    }
                }
               
            }
            else
            {
                if (ToolUtils.Beoverdue(ToolUtils.GetTimeStamp(SaleStartTime)))
                {
                    if (ALLshopState != ShopState.Grounding)
                    {
                        ALLshopState = ShopState.DiscountBefore;
                    }
                }
                else
                {
                    ALLshopState = ShopState.Discounting;
                }
               
            }
        }
        else if (_data.sale_end_time!=string.Empty)
        {
            if (ToolUtils.Beoverdue(ToolUtils.GetTimeStamp(SaleEndTime)))
            {
                ALLshopState = ShopState.Discounting;
            }
            else if(ALLshopState != ShopState.Grounding)
            {
                ALLshopState = ShopState.DiscountAfter;
            }
        }
        else if (ALLshopState != ShopState.Grounding)
        {
            ALLshopState = ShopState.None;
        }
        return ALLshopState;
    }

    public void StateDisplay()
    {
        switch (JudeShopState())
        {
            case ShopState.None:
                     ZujianShow(true);
                     HideJieMian();
                     // Shown only when the entry has a sale picture, so the title image is not
                     // displayed empty.
                     GroundingTrans.gameObject.SetActive(!string.IsNullOrEmpty(_data.sale_pic));
                break;
            case ShopState.DiscountBefore:
                ZujianShow(true);
                HideJieMian();
                break;
            // Before listing, the buy button and title are hidden and the presale text shows the
            // listing month and day via ShopDateFormart.
            case ShopState.GroundingBefore:
                OwnTrans.gameObject.SetActive(false);
                ZujianShow(false);
                Presaletime.text = string.Format(TextUtil.ShopDateFormart, putTime.Month.ToString(), putTime.Day.ToString());
                break;
            case ShopState.Grounding:
                ZujianShow(true);
                OwnTrans.gameObject.SetActive(false);
               // A listed item with an out time shows the remaining days. Without one, the
               // countdown labels are hidden.
               if (_data.out_time!=string.Empty)
                {
                    Content.text = getDays(outTime, currentTime) + TextUtil.Days;
                }
               else
                {
                    ShowText(false);
                    GroundingTrans.gameObject.SetActive(!string.IsNullOrEmpty(_data.sale_pic));
                }
              
                break;
            case ShopState.DiscountAfter:
                ZujianShow(true);
                HideJieMian();
                break;
            case ShopState.Discounting:
                ZujianShow(true);
                DiscountTrans.gameObject.SetActive(true);
                // The struck original price uses the first positive of gold, diamond, then coupon
                // price. Example: gold 0 and diamond 300 gives ￥300.
                if (_data.gold_price>0)
                {
                    DiscountTxt.text = '￥' + _data.gold_price.ToString();
                }
                else if (_data.diamond_price>0)
                {
                    DiscountTxt.text = '￥' + _data.diamond_price.ToString();
                }
                else
                {
                    DiscountTxt.text = '￥' + _data.coupon_price.ToString();
                }
                // A non-positive sale price shows "0" instead of a negative or zero value from
                // config.
                DiamondTxt.text = _data.sale_diamond_price <= 0 ? "0" : _data.sale_diamond_price + string.Empty;
                if (_data.sale_end_time!=string.Empty)
                {
                    Content.text = getDays(SaleEndTime, currentTime) + TextUtil.Days;
                }
                else
                {
                    Content.text = string.Empty;
                }
                break;
            case ShopState.GroudingAfter:
                ZujianShow(true);
                HideJieMian();
                break;
        }
    }
    /// <summary>
    /// The buy button and title go together, and the presale date shows exactly when they are
    /// hidden.
    /// </summary>
    void ZujianShow(bool isAtive)
    {
        Buybtn.gameObject.SetActive(isAtive);
        GroundingTrans.gameObject.SetActive(isAtive);
        Presaletime.gameObject.SetActive(!isAtive);
    }
    void ShowText(bool isAtive)
    {
        Contenttheme.gameObject.SetActive(isAtive);
        Content.gameObject.SetActive(isAtive);
    }
    /// <summary>
    /// Used by the states without special content: buy button visible, title and presale date
    /// hidden.
    /// </summary>
    void HideJieMian()
    {
        GroundingTrans.gameObject.SetActive(false);
        Buybtn.gameObject.SetActive(true);
        Presaletime.gameObject.SetActive(false);
    }

    /// <summary>
    /// Counts a partial day as a whole one when t1 is later. Example: t1 10 Jan 12:00 minus t2 8
    /// Jan 18:00 is 1 day 18 h, so the result is 2. When t1 is not later, TimeSpan.Days truncates
    /// toward zero, so 12 hours in the past gives 0.
    /// </summary>
    private int getDays(DateTime t1, DateTime t2)
    {
        int calendarDay;
        TimeSpan ts = t1 - t2;
        if (DateTime.Compare(t1, t2) > 0)
        {
             calendarDay = ts.Days + 1; //当前套餐剩余天数
        }
        else
        {
            calendarDay = ts.Days;
        }
        return calendarDay;
    }
}
