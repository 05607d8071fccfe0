/*
 * Displays a single card in a battle-field slot. On its first call, Show creates the card view and
 * a blue frame effect beneath it, then fills in the card data and shows or hides the skill
 * description board. SetFxUIDepth fixes the effect's render order right after the effect is
 * created. Hide and OnDestroy stop the timer whose id is held in _index, and Hide also deactivates
 * the slot.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleCardInFiledItem : MonoBehaviour
{
    public OneCardItem OneCardItem;
    private int _index;
    private UIDepth _fxUIDepth;
    private FxBase _canUseCardFx;

    /// <summary>
    /// 展示卡牌
    /// </summary>
    public void Show(Card cardData, float scale = 0.8f, bool showDescBoard = false,bool setDescBoardRight=true,BuffControl buffCtrl=null)
    {
        // The card view is built once and then reused, so the scale argument only takes effect on
        // the first call; later calls with another scale leave the size unchanged.
        if (OneCardItem == null)
        {
            var op = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject(
                            "Prefabs/UI/Item/OneCardItem", true, false);
            OneCardItem = GameObject.Instantiate(op).GetComponent<OneCardItem>();
            OneCardItem.transform.SetParent(transform);
            OneCardItem.transform.localScale = new Vector3(scale, scale, scale);
            OneCardItem.transform.localPosition = Vector3.zero;
        }

        if (_canUseCardFx == null)
        {
            FxUtilData _canUseData = new FxUtilData();
            _canUseData.FxType = FxType.Normal;
            _canUseData.ParentTrans = OneCardItem.transform;
            _canUseData.space = Space.Self;    
            _canUseCardFx = Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(FxUtil.FxCardKuang,_canUseData) as FxBase;
            // Making the frame the first sibling draws it behind the card's other children.
            _canUseCardFx.transform.SetAsFirstSibling();
            _canUseCardFx.transform.localEulerAngles = Vector3.zero;
            _canUseCardFx.transform.localScale = Vector3.one;
            var pss = _canUseCardFx.GetComponent<ChangeColorForPsScript>();
            pss.ChangeColor(BattleCardColorState.Blue);
            SetFxUIDepth();
        }
        // The view and frame are already built by this point, so a null card leaves them in place
        // without setting data or activating the slot.
        if (cardData == null || cardData.card == null)
        {
            return;
        }

        OneCardItem.SetData(cardData);

        OneCardItem.ShowSkillsDesc(false);
        gameObject.SetActive(true);
        if (showDescBoard)
        {
            OneCardItem.ShowSkillsDesc(true, setDescBoardRight, buffCtrl);
        }
        else
        {
            OneCardItem.ShowSkillsDesc(false);
        }
    }
    
    
    /// <summary>
    /// 隐藏卡牌
    /// </summary>
    public void Hide()
    {
        TimerManager.Instance.Stop(_index);
        if (this.gameObject.activeSelf)
        {
            this.gameObject.SetActive(false);
        }
    }


    void OnDestroy()
    {
        TimerManager.Instance.Stop(_index);
    }
    private void SetFxUIDepth()
    {
        if (_canUseCardFx == null)
        {
            return;
        }
        
        // An existing UIDepth on the effect is reused; only when none is found is one added,
        // marked as non-UI.
        if (_fxUIDepth == null)
        {
            _fxUIDepth = _canUseCardFx.GetComponent<UIDepth>();
        }
        if (_fxUIDepth == null)
        {
            _fxUIDepth = _canUseCardFx.gameObject.AddComponent<UIDepth>();
            _fxUIDepth.isUI = false;
        }
        // The order must be set before Do applies it.
        _fxUIDepth.order = 14;
        _fxUIDepth.Do();
    }
}
