/*
 * Pooled UI row for one battle-record entry, which can hold a vertical stack of child rows. Init
 * binds the owning panel and player, and returns any previous children to the panel's
 * TargetItemPool. SetData then spawns one child per child record through
 * BattleRecordUtil.CreateItem and places each child below the previous one. UpdateUI shows the own
 * or opponent background by comparing the row's player with the local player, shows the death
 * image and hides the health-change text. Subclasses override SetData and UpdateUI to fill the
 * title, description and image, and Height gives the stacked size to the enclosing layout.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using NorlaLix;
using static Define;
using MSG;

public class BattleRecordItem : MonoBehaviour, IPoolObject
{
    /// <summary>
    /// 标题
    /// </summary>
    public TextMeshProUGUI TitleTxt;
    /// <summary>
    /// 描述文字
    /// </summary>
    public TextMeshProUGUI DescTxt;
    /// <summary>
    /// 卡牌头像
    /// </summary>
    public Image Img;
    /// <summary>
    /// 我方背景图
    /// </summary>
    public Image Background_Self;
    /// <summary>
    /// 对方背景图
    /// </summary>
    public Image Background_Other;
    /// <summary>
    /// 死亡图片
    /// </summary>
    public Image DieImg;
    /// <summary>
    /// 生命值变化文字
    /// </summary>
    public TextMeshProUGUI ChangeHealthTxt;

    /// <summary>
    /// Parent transform that CreateItem attaches each child row to.
    /// </summary>
    public Transform ChildItemParent;
    public List<BattleRecordItem> ChildItems = new List<BattleRecordItem>();
    /// <summary>
    /// Every child row is assumed to be this tall, both by Height and by the placement in SetData.
    /// </summary>
    public float ChildItemHeight = 52f;

    /// <summary>
    /// Gap between stacked child rows, used by both Height and SetData placement.
    /// </summary>
    public float JuLi = 2;

    public float _height;
    public uint _playerId;
    /// <summary>
    /// Recomputed on each read. With n children it is n*ChildItemHeight + JuLi*(n-1), so 3 children
    /// give 3*52 + 2*2 = 160. With no children it falls back to one ChildItemHeight of 52.
    /// </summary>
    public float Height
    {
        get
        {
            _height = 0;
            if(ChildItems.Count > 0)
            {
                _height = ChildItems.Count * ChildItemHeight + JuLi * (ChildItems.Count - 1);
            }
            else
            {
                _height = ChildItemHeight;
            }
            return _height;
        }
    }
    protected BattleRecordInfo _info;
    protected List<BattleRecordInfo> _childBattleRecordInfos;
    private BattleRecordPanel _managerPanel;
    /// <summary>
    /// Must run before SetData, because SetData and OnUnSpawn reach TargetItemPool through
    /// _managerPanel. Clearing the old children here means a reused pooled row starts empty.
    /// </summary>
    public virtual void Init(uint playerId, BattleRecordPanel managerPanel)
    {
        _managerPanel = managerPanel;
        _playerId = playerId;
        for (int i = 0; i < ChildItems.Count; i++)
        {
            _managerPanel.TargetItemPool.UnSpawn(ChildItems[i]);
        }
        ChildItems.Clear();
    }
    public virtual void SetData(BattleRecordInfo battleRecordInfo, List<BattleRecordInfo> childBattleRecordInfos)
    {
        _info = battleRecordInfo;
        _childBattleRecordInfos = childBattleRecordInfos;
        if (childBattleRecordInfos != null)
        {
            for (int i = 0; i < childBattleRecordInfos.Count; i++)
            {
                // Children are created with a null child list, so they get no children of their
                // own and nesting stops at one level.
                BattleRecordItem battleRecordItem = BattleRecordUtil.CreateItem(_managerPanel, _managerPanel.TargetItemPool, childBattleRecordInfos[i], null, ChildItemParent);                
                // With k existing children the offset adds up to ChildItemHeight/2 +
                // (k-1)*ChildItemHeight + k*JuLi + ChildItemHeight/2 = k*(ChildItemHeight+JuLi).
                // For k=2 that is 26+52+4+26 = 108, so children sit 54 units apart starting from
                // 0.
                float childHeight = 0;
                if (ChildItems.Count > 0)
                {
                    for(int j = 0; j < ChildItems.Count; j++)
                    {
                        if(j == 0)
                        {
                            childHeight += ChildItemHeight / 2f;
                        }
                        else
                        {
                            childHeight += ChildItemHeight;
                        }                        
                    }
                    childHeight += ChildItems.Count * JuLi + ChildItemHeight / 2f;
                }
                // Negated so that each child is placed downward from the parent's anchor.
                childHeight = -Mathf.Abs(childHeight);
                (battleRecordItem.transform as RectTransform).anchoredPosition3D = new Vector3(0,childHeight,0);
                ChildItems.Add(battleRecordItem);
            }
        }
    }
    /// <summary>
    /// Reads Die from _info, so SetData must already have stored the record. Subclasses call this
    /// at the end of their SetData.
    /// </summary>
    public virtual void UpdateUI()
    {
        //我方背景图处理
        if (_playerId == Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id)
        {
            Background_Self.gameObject.SetActive(true);
            Background_Other.gameObject.SetActive(false);
        }
        else
        {
            Background_Self.gameObject.SetActive(false);
            Background_Other.gameObject.SetActive(true);
        }

        //死亡
        DieImg.gameObject.SetActive(_info.Die);

        //生命值变化
        ChangeHealthTxt.gameObject.SetActive(false);
    }

    #region IPoolObject

    /// <summary>
    /// 池类型
    /// </summary>
    public POOLOBJ_TYPE PoolType { get; set; }

    /// <summary>
    /// 当被从池中取出时被调用
    /// </summary>
    public void OnSpawn()
    {
        //设置窗口能够显示
        gameObject.SetActive(true);
    }

    /// <summary>
    /// 当放回池中时被调用
    /// </summary>
    public void OnUnSpawn()
    {
        //设置窗口不能够显示
        gameObject.SetActive(false);
        // Children go back to the same pool they came from, so the list is empty when the row is
        // next taken out.
        for (int i = 0; i < ChildItems.Count; i++)
        {
            _managerPanel.TargetItemPool.UnSpawn(ChildItems[i]);
        }
        ChildItems.Clear();
    }

    /// <summary>
    /// 当被销毁时调用
    /// </summary>
    public void OnClear()
    {

    }

    #region IPoolObject Support
    // 在被点击
    public bool OnClick(bool reallyClick = true, uint playerId = 0)
    {
        return false;
    }

    // 在被按下
    public void OnTouch(uint playerId)
    {
    }

    #endregion Support
    /// <summary>
    /// 点击了
    /// </summary>
    /// <param name="playerId"></param>
    public void OnClick(uint playerId)
    {

    }

    /// <summary>
    /// 长按
    /// </summary>
    /// <returns></returns>
    public void OnHold(uint playerId)
    {

    }

    /// <summary>
    /// Explicit interface property that maps the pool's name onto the Unity object name.
    /// </summary>
    string IPoolObject.name
    {
        get
        {
            return base.name;
        }
        set
        {
            base.name = value;
        }
    }
    #endregion
}
