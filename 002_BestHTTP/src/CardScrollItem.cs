/*
 * Shows one card page in the detail window's scroll flow. OnLoad finds a CardItem under ItemParent
 * or spawns one from a prefab. SetData resets the effect, fills the CardItem, grays it when the
 * card is not owned, and marks it when the open CardDetailUI reports it in the edited deck. PlayFx
 * enables the animator and shows the hero or the skill effect by card type. Update switches the
 * animator off and sets alpha to 0 once the current state has played through.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardScrollItem : UIItemBase<Card> {

    /// 装备父对象
    public GameObject ItemParent;
    public Animator FxAnimator;
    public CanvasGroup FxCanvasGroup;
    public GameObject FxHeroObj;
    public GameObject FxSkillObj;

    private CardItem cardItem;

    protected override void OnLoad()
    {
        base.OnLoad();
        cardItem = ItemParent.GetComponentInChildren<CardItem>();
        if (cardItem == null)
        {
            GameObject go = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/UI/Item/CardItem", true, false);
            cardItem = ToolUtils.AddChild<CardItem>(ItemParent, go);
        }
    }

    public override void SetData(Card data)
    {
        base.SetData(data);

        // StopFx restores alpha 1 and hides both effect objects, so a reused item does not keep a
        // previous card's effect.
        StopFx();

        cardItem.SetData(data);
        cardItem.SetCountTextActive(false);

        // 特殊需求
        bool isRealCard = Singleton<ProxyCard>.Instance.IsRealCard(data.Uid);
        cardItem.SetItemGray(!isRealCard);
        bool beInCardGroup = false;
        CardDetailUI cardDetailUI = Singleton<UIManager>.Instance.GetCurUI(UIType.CardDetailUI) as CardDetailUI;
        if (cardDetailUI != null)
        {
            beInCardGroup = cardDetailUI.IsJoinGroup(data);
        }
        cardItem.SetJoinCardGroupActive(beInCardGroup);

    }

    public void PlayFx()
    {
        this.FxAnimator.enabled = true;

        if (Data != null)
        {
            bool isHero = Data.card.type == (int)Define.CardType.hero;
            this.FxHeroObj.SetActive(isHero);
            this.FxSkillObj.gameObject.SetActive(!isHero);
        }
    }

    private void Update()
    {
        if (this.FxAnimator.enabled)
        {
            // normalizedTime reaches 1 when the current state of layer 0 completes one pass.
            if (this.FxAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
            {
                this.FxAnimator.enabled = false;
                FxCanvasGroup.alpha = 0;
            }

        }
    }

    public void StopFx()
    {

        this.FxAnimator.enabled = false;
        this.FxHeroObj.gameObject.SetActive(false);
        this.FxSkillObj.gameObject.SetActive(false);
        FxCanvasGroup.alpha = 1;

    }
   
}
