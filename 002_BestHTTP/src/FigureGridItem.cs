/*
 * Cell renderer for the figure grid, reused as the scroll view recycles cells. OnLoad loads the
 * item prefab, and SetData instantiates it into the cell on the first real data, hides it for
 * Figure.Empty padding, dims figures not owned, and sets the in-use and selected marks. Clicking
 * broadcasts Figure_Select_Notify with the figure id, which FigureChangPanel and every cell
 * receive. SUCCESS_CHANGE_FIGURE_Notify moves the in-use mark.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class FigureGridItem : UIItemBase<Figure>, IPointerClickHandler
{

    public Transform _using;

    public Image _selectFrame;

    public Image _newproduct;

    public Transform parent;

    SummonerFigureItem _summonerfigureItem;

    private GameObject obj;

    private int _selectid = -1;

    protected override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener<int>(Define.Figure_Select_Notify.ToString(), FigureSelectNotify);
        Messenger.AddListener<int>(Define.SUCCESS_CHANGE_FIGURE_Notify.ToString(), ChangeFigureNotify);
    }

    protected override void ReleaseListener()
    {
        base.ReleaseListener();
        Messenger.RemoveListener<int>(Define.Figure_Select_Notify.ToString(), FigureSelectNotify);
        Messenger.RemoveListener<int>(Define.SUCCESS_CHANGE_FIGURE_Notify.ToString(), ChangeFigureNotify);
    }

    protected override void OnLoad()
    {
        base.OnLoad();
        obj = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/UI/Item/SummonerFigureItem", true, false);
    }
    public override void SetData(Figure data)
    {
        base.SetData(data);
        // Marks are cleared first so a recycled cell carries nothing over from its previous
        // figure.
        SetUsing(false);
        SetSelectFrame(false);
        SetNewProduct(false);
        _selectid = Singleton<ProxyUser>.Instance.GetChoiceIdByLookDataType(ProxyUser.LookDataType.figure);
        if (_summonerfigureItem != null)
        {
            // Padding cells are recognized by reference to the shared Figure.Empty instance; their
            // visual is hidden and setup stops there.
            _summonerfigureItem.gameObject.SetActive(data != Figure.Empty);
        }
        if (data == Figure.Empty)
        {
            return;
        }

        // Created once per cell and placed first among the parent's children, so later siblings
        // draw over it.
        if (_summonerfigureItem == null)
        {
            _summonerfigureItem = GameObject.Instantiate(obj).GetComponent<SummonerFigureItem>();
            ToolUtils.SetParentAndReset(_summonerfigureItem.transform, parent);
            _summonerfigureItem.transform.transform.SetAsFirstSibling();
        }

        SummonerFigureConfig.summonerfigure conf = SummonerFigureConfig.FindsummonerfigureById(data.FigureId, true);
        if (_summonerfigureItem != null)
        {
            _summonerfigureItem.Set(conf);
        }
        if (_selectid == -1)
        {
            _selectid = Singleton<ProxyUser>.Instance.GetChoiceIdByLookDataType(ProxyUser.LookDataType.figure);
        }
       
        // Havenot figures are tinted with the dark UI color, and all others with white.
        if (data.Status == FigureStatus.Havenot)
        {
            ToolUtils.SetColor(_summonerfigureItem.gameObject, ToolUtils.UIDarkColor, true, false, 0f, null);
        }
        else
        {
            ToolUtils.SetColor(_summonerfigureItem.gameObject, ToolUtils.UIWhiteColor, true, false, 0f, null);
        }
        SetUsing(data.FigureId == Singleton<ProxyUser>.Instance.SyncCharMsg.skin);
        SetSelectFrame(data.FigureId == _selectid);
        SetNewProduct(false);
        // Reset so that the next SetData reads the current choice again.
        _selectid = -1;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Empty padding cells ignore clicks.
        if (_data != Figure.Empty)
        {
            Messenger.Broadcast<int>(Define.Figure_Select_Notify.ToString(), _data.FigureId);
            Singleton<AudioManager>.Instance.PlaySound(AudioManager.MixerGroupType.UI, "UISfx_xuanzhong");
        }
    }
    #region Action
    public void SetUsing(bool isUsing)
    {
        _using.gameObject.SetActive(isUsing);
    }

    public void SetSelectFrame(bool isSelect)
    {
        _selectFrame.gameObject.SetActive(isSelect);
    }

    public void SetNewProduct(bool isNew)
    {
        _newproduct.gameObject.SetActive(isNew);
    }
    #endregion


    /// <summary>
    /// Every cell receives the broadcast, so the frame moves to the clicked figure and leaves all
    /// other cells.
    /// </summary>
    private void FigureSelectNotify(int select)
    {
        if (_data != null)
        {
            SetSelectFrame(_data.FigureId == select);
        }
    }

    /// <summary>
    /// The in-use mark follows the id carried by a successful look change.
    /// </summary>
    private void ChangeFigureNotify(int select)
    {
        if (_data != null)
        {
            SetUsing(_data.FigureId == select);
        }
    }
}
