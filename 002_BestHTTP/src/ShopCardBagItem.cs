/*
 * Renders one card-bag shop entry: background and title sprites from cardbag_pic, a row of preview
 * cards taken from the package's show_card list, the bag icon and the cost items from
 * ShopHelper.GetBuyInfos. OnLoad collects the cost slots once. SetData fills both rows by index
 * and hides slots past the end of the data. The buttons open the quantity chooser or the
 * drop-probability text, and the guide marker is tagged with the entry id.
 */
using System.Collections.Generic;
using NorlaLix;
using UnityEngine;
using UnityEngine.UI;

public class ShopCardBagItem : UIItemBase<ShopConfig.shop>
{
    public Image CardBg;
    public Image CardName;
    //卡片列表
    public Transform showCardTrans;

    public Image cardbagImg;
    //购买里列表
    public Transform buyShowTrans;

    /// <summary>
    /// Preview card slots, created on the first SetData that finds a package, one for each child of
    /// showCardTrans.
    /// </summary>
    private OneCardItem[] _cardItems;
    /// <summary>
    /// Cost slots, collected once in OnLoad with inactive children included.
    /// </summary>
    private KnapsackItem[] _knapItems;

    private GuideFlag _guideFlag;

    protected override void OnLoad()
    {
        base.OnLoad();
        _knapItems = buyShowTrans.GetComponentsInChildren<KnapsackItem>(true);
    }

    public override void SetData(ShopConfig.shop data)
    {
        base.SetData(data);
        CardBg.sprite = UIPathDefines.GetSpriteByPath("Picture/BG/" + data.cardbag_pic);
        CardName.sprite = ToolUtils.SpriteByLanguage(data.cardbag_pic, 1);
        PackageConfig.package package = ItemHelper.GetPackage(ShopHelper.GetItem(data));
        if (package != null)
        {
            List<int> cards = ToolUtils.GetFirstSplitStringToInt(package.show_card);
            // Each child of showCardTrans gets a OneCardItem created under it, then the array is
            // gathered from the children and reused by later calls.
            if (_cardItems == null || _cardItems.Length <= 0)
            {
                for (int i = 0, max = showCardTrans.childCount; i < max; i++)
                {
                    ToolUtils.CreateItem<OneCardItem>(showCardTrans.GetChild(i).gameObject, string.Empty);
                }
                _cardItems = showCardTrans.GetComponentsInChildren<OneCardItem>();
            }

            if (_cardItems != null)
            {
                for (int i = 0, max = _cardItems.Length; i < max; i++)
                {
                    // Example: 3 cards and 5 slots show slots 0 to 2 with level-1 cards and hide
                    // slots 3 and 4.
                    var active = i < cards.Count;
                    _cardItems[i].gameObject.SetActive(active);
                    if (active)
                    {
                        _cardItems[i].SetData(new Card(cards[i], 1));
                    }
                }
            }


            // 购买箱子
            cardbagImg.sprite = ItemHelper.GetItemSprite(ShopHelper.GetItem(data));
            // 掉落物品
            if (_knapItems != null)
            {
                List<ItemModel> buyinfos = ShopHelper.GetBuyInfos(_data);
                for (int i = 0, max = _knapItems.Length; i < max; i++)
                {
                    // A null buy-info list hides every cost slot.
                    var active = buyinfos != null && i < buyinfos.Count;
                    _knapItems[i].gameObject.SetActive(active);
                    if (active)
                    {
                        _knapItems[i].Set(buyinfos[i]);
                    }
                }
            }
        }
        // Runs whether or not a package was found.
        GuideScript(data);
    }

    // 选择购买的物品
    public void Invoke_ChoiceNum()
    {
        if (_data != null)
        {
            ChoicesNumberUI.Create(_data);
        }
    }
    //显示掉落详细
    public void Invoke_TextDetail()
    {
        if (_data != null)
        {
            TextDetailUI.Open(TextUtil.ProbabilityDetail, ShopHelper.GetProbabilityDetail(_data));
        }

    }

    /// <summary>
    /// The GuideFlag is looked up once, inactive children included, and cached; its GuideExternId
    /// then receives the shop entry id.
    /// </summary>
    public void GuideScript(ShopConfig.shop data)
    {
        if (_guideFlag == null)
        {
            _guideFlag = GetComponentInChildren<GuideFlag>(true);
        }
        if (_guideFlag != null)
        {
            _guideFlag.GuideExternId = data.id;
        }
    }

}
