/*
 * Opens an overlay that labels the parts of a card. SetData clears earlier callouts, hides the
 * template, builds a fresh list of CardExplainItem entries and clones the template once per entry
 * under Parent. Four entries are added for every card, and hero cards get three more, one of them
 * picture-only with empty text. The Vec fields are inspector-set local positions that the grid
 * items copy as their own.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
public class CardExplainUI : BaseUI
{
    public GameObject CardExplainGridItemObj;
    public Transform Parent;

    private Card _card;
    private List<CardExplainItem> _curItems = new List<CardExplainItem>();

    [Header("费点位置")]
    public Vector3 Vec1 = new Vector3(-299,217,0);
    [Header("攻击力位置")]
    public Vector3 Vec2 = new Vector3(-299,-103,0);
    [Header("色点位置")]
    public Vector3 Vec3 = new Vector3(-160,-151,0);
    [Header("生命位置")]
    public Vector3 Vec4 = new Vector3(283,-105,0);
    [Header("等级位置")]
    public Vector3 Vec5 = new Vector3(283, 186,0);
    [Header("职业位置")]
    public Vector3 Vec6 = new Vector3(195, 6, 0);
    [Header("卡牌名称")]
    public Vector3 Vec7 = new Vector3(283, 186,0);

    public static void Open(Card card)
    {
        CardExplainUI cardExplain = Singleton<UIManager>.Instance.OpenUI(UIType.CardExplainUI) as CardExplainUI;
        if (cardExplain != null)
        {
            cardExplain.SetData(card);
        }
    }

    public void SetData(Card card)
    {
        // Children of Parent are destroyed and the list is cleared before InitData refills it, so
        // opening the overlay again for another card does not stack callouts.
        ToolUtils.DestroyChildren(Parent);
        this._card = card;
        // The template stays inactive, so only the clones, activated in UpdateCardExplainUI, are
        // visible.
        this.CardExplainGridItemObj.SetActive(false);
        _curItems.Clear();
        this.InitData();
        this.UpdateCardExplainUI();
    }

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
    }

    public override void OnLoad()
    {
        base.OnLoad();
    }

    public override void UpdateUI()
    {
        base.UpdateUI();
    }

    private void InitData()
    {
        // Each entry pairs a position field with a direction that CardExpainGridItem uses to
        // orient the background and offset the text, plus an explanation string from
        // TextUtil.GetCardExplain by index.
        CardExplainItem feeExplainItem = new CardExplainItem(this.Vec1, CardExplainPosType.Left, TextUtil.GetCardExplain(1));
        _curItems.Add(feeExplainItem);

        CardExplainItem colorExplainItem = new CardExplainItem(this.Vec3, CardExplainPosType.Down, TextUtil.GetCardExplain(3));
        _curItems.Add(colorExplainItem);

        CardExplainItem levelExplainItem = new CardExplainItem(this.Vec5, CardExplainPosType.Right, TextUtil.GetCardExplain(5));
        _curItems.Add(levelExplainItem);

        CardExplainItem cardNameExplainItem = new CardExplainItem(this.Vec7, CardExplainPosType.Up, TextUtil.GetCardExplain(6));
        _curItems.Add(cardNameExplainItem);

        if (this._card.card.type == (int)Define.CardType.hero)
        {
            CardExplainItem attackExplainItem = new CardExplainItem(this.Vec2, CardExplainPosType.Left, TextUtil.GetCardExplain(2));
            _curItems.Add(attackExplainItem);

            CardExplainItem lifeExplainItem = new CardExplainItem(this.Vec4, CardExplainPosType.Right, TextUtil.GetCardExplain(4));
            _curItems.Add(lifeExplainItem);

            CardExplainItem profExplainItem = new CardExplainItem(this.Vec6, CardExplainPosType.Left, string.Empty,ExplainShowType.PicType);
            _curItems.Add(profExplainItem);
        }
    }

    public void UpdateCardExplainUI()
    {
        for (int i = 0,length = _curItems.Count ; i < length; i++)
        {
            // Each clone is reparented with ToolUtils.SetParentAndReset before SetData runs, and
            // SetData then sets its local position to the entry's Vec.
            GameObject cardExplainGridItemObj = GameObject.Instantiate(this.CardExplainGridItemObj);
            cardExplainGridItemObj.SetActive(true);
            ToolUtils.SetParentAndReset(cardExplainGridItemObj.transform, this.Parent);
            cardExplainGridItemObj.GetComponent<CardExpainGridItem>().SetData(_curItems[i]);
        }
    }
}
