/*
 * Drives one figure card in a selection list. Set fills the portrait, name and badges from a
 * Figure and the player's current skin, and two Messenger broadcasts keep the card in step
 * afterwards. A select broadcast carrying a figure id toggles the selection frame, and a
 * change-success broadcast toggles the in-use marker; each compares the id with the bound figure.
 * Listeners are added in OnEnable and removed in OnDisable, so only active cards react, and a card
 * ignores both broadcasts until Set has bound a non-empty figure.
 */
using System;
using DG.Tweening;
using NorlaLix;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 卡牌背景框
/// </summary>
public class FigureItem : MonoBehaviour
{
    /// <summary>
    /// 人物形象
    /// </summary>
    public Image _figure;
    /// <summary>
    /// 名字
    /// </summary>
    public Text _figureName;
    /// <summary>
    /// 使用中
    /// </summary>
    public Transform _using;
    /// <summary>
    /// 选中框
    /// </summary>
    public Image _seleteFrame;
    /// <summary>
    /// 新产品
    /// </summary>
    public Image _newproduct;
    /// <summary>
    /// 外框
    /// </summary>
    public Image _bg;
    /// <summary>
    /// 名字框
    /// </summary>
    public Image _figurNameFrame;
    /// <summary>
    /// 遮罩
    /// </summary>
    public Image _mask;
    /// <summary>
    /// 数据模型
    /// </summary>
    private Figure figuremodel;
    /// <summary>
    /// 选中后响应
    /// </summary>
    Action selectAction;
    /// <summary>
    /// 失去选中后响应
    /// </summary>
    Action noselectAction;

    /// <summary>
    /// Paired with the removals in OnDisable, so a card that is enabled again resumes listening
    /// without a new Set.
    /// </summary>
    private void OnEnable()
    {
        Messenger.AddListener<int>(Define.Figure_Select_Notify.ToString(), FigureSelectNotify);
        Messenger.AddListener<int>(Define.SUCCESS_CHANGE_FIGURE_Notify.ToString(), ChangeFigureNotify);
    }

    /// <summary>
    /// selectid is the figure to frame, and a negative value falls back to the player's current
    /// skin.
    /// </summary>
    public void Set(Figure figure, int selectid)
    {
        // Badges are cleared first so a reused card never keeps markers from the figure it showed
        // before.
        _using.gameObject.SetActive(false);
        _seleteFrame.gameObject.SetActive(false);
        _newproduct.gameObject.SetActive(false);
        // An empty entry hides the card and returns before figuremodel is assigned.
        if (figure == Figure.Empty)
        {
            gameObject.SetActive(false);
            return;
        }

        gameObject.SetActive(true);
        // This check uses the caller's selectid before the negative fallback further down is
        // applied.
        if (figure.FigureId == selectid)
        {
            figure.OnSelect();
        }

        figuremodel = figure;
        _figure.sprite = UIPathDefines.GetSpriteByPath("Picture/Figure/" + figure.Ico);
        _figureName.text = figure.Name;

        if (figure.FigureId == Singleton<ProxyUser>.Instance.SyncCharMsg.skin)
        {
            figure.OnUsing();
        }
        // Figures in the Havenot status are tinted gray, and the else branch restores white so a
        // reused card loses an earlier tint.
        if (figure.Status == FigureStatus.Havenot)
        {
            ToolUtils.SetColor(_figure.gameObject, ToolUtils.UIGrayColor);
        }
        else
        {
            ToolUtils.SetColor(_figure.gameObject, ToolUtils.UIWhiteColor);
        }
       
        // Example: with selectid -1 and current skin 3, only the card whose FigureId is 3 shows
        // the selection frame, and that card also shows the in-use marker.
        if (selectid < 0)
            selectid = Singleton<ProxyUser>.Instance.SyncCharMsg.skin;

        _using.gameObject.SetActive(figure.FigureId == Singleton<ProxyUser>.Instance.SyncCharMsg.skin);

        _seleteFrame.gameObject.SetActive(figure.FigureId == selectid);
    }

    /// <summary>
    /// 选中时消息通知
    /// </summary>
    /// <param name="select"></param>
    void FigureSelectNotify(int select)
    {
        // figuremodel stays null until Set binds a non-empty figure, so unbound cards ignore the
        // broadcast.
        if (figuremodel != null)
        {
            if (select == figuremodel.FigureId)
            {
                SetSelectFrame();
            }
            else
            {
                HideSelectFrame();
            }
        }
    }
    /// <summary>
    /// 设置选中状态
    /// </summary>
    public void SetSelectFrame()
    {
        _seleteFrame.gameObject.SetActive(true);
    }
    /// <summary>
    /// 隐藏选中状态
    /// </summary>
    public void HideSelectFrame()
    {
        _seleteFrame.gameObject.SetActive(false);
    }
    /// <summary>
    /// 设置使用状态
    /// </summary>
    public void SetUsing()
    {
        _using.gameObject.SetActive(true);
    }
    /// <summary>
    /// 隐藏使用状态
    /// </summary>
    public void HideUsing()
    {
        _using.gameObject.SetActive(false);
    }
    /// <summary>
    /// 设置新品标签显示
    /// </summary>
    public void NewProduct()
    {
        _newproduct.gameObject.SetActive(true);
    }
    /// <summary>
    /// 隐藏新品标签显示
    /// </summary>
    public void HideNewProduct()
    {
        _newproduct.gameObject.SetActive(false);
    }
    /// <summary>
    /// 设置灰色
    /// </summary>
    public void SetColorGray()
    {
        ToolUtils.SetColor(_figure.gameObject, ToolUtils.UIGrayColor);
    }
    /// <summary>
    /// 取消灰色
    /// </summary>
    public void CancelColorGray()
    {
        ToolUtils.SetColor(_figure.gameObject, ToolUtils.UIWhiteColor);
    }
    /// <summary>
    /// 切换形象通知
    /// </summary>
    /// <param name="select"></param>
    void ChangeFigureNotify(int select)
    {
        // Same comparison as FigureSelectNotify but for the in-use marker: among active bound
        // cards, the one whose id matches the broadcast shows it and the rest hide it.
        if (figuremodel != null)
        {
            if (select == figuremodel.FigureId)
            {
                SetUsing();
            }
            else
            {
                HideUsing();
            }
        }
    }
    private void OnDisable()
    {
        Messenger.RemoveListener<int>(Define.Figure_Select_Notify.ToString(), FigureSelectNotify);
        Messenger.RemoveListener<int>(Define.SUCCESS_CHANGE_FIGURE_Notify.ToString(), ChangeFigureNotify);
    }
}
