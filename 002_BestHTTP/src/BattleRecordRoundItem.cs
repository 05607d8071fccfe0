/*
 * Pooled UI block for one round of the battle record: a title for the own round, the opponent's
 * round or pre-battle, followed by a vertical list of event rows. Init resets the title and
 * returns the old event rows to the block's own private ItemPool. Each AddData call spawns a
 * BattleRecordEventItem, gives it the protobuf data and stacks it beneath the rows already added.
 * Height sums the event rows, the gaps and a fixed header, for whatever lays out the rounds.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ProtoBuf;
using NorlaLix;
using MSG;
using static Define;

public class BattleRecordRoundItem : MonoBehaviour ,IPoolObject
{
    public Transform TransRoot;
    public GameObject Title_Self;
    public GameObject Title_Oppo;
    public GameObject PreBattleTitleObj;
    private uint _playerId;
    private List<BattleRecordEventItem> _items = new List<BattleRecordEventItem>();
    /// <summary>
    /// Private pool owned by this block. Event rows spawned from it are returned to it only, in
    /// Init and OnUnSpawn.
    /// </summary>
    private ItemPool _eventPool = new ItemPool();
    public float JuLi = 10;
    public float _height;
    /// <summary>
    /// Two events of heights 54 and 108 give 54+108, plus one gap of 10, plus a 45 header, for 217.
    /// With no events the height is just 45.
    /// </summary>
    public float Height
    {
        get
        {
            _height = 0;
            for (int i = 0; i < _items.Count; i++)
            {
                _height += _items[i].Height;
            }
            if (_items.Count > 0)
            {
                _height += (_items.Count - 1) * JuLi;
            }
            _height += 45f;
            return _height;
        }
    }
    private BattleRecordPanel _managerPanel;
    /// <summary>
    /// Exactly one of the three titles is shown, and preBattle takes priority over selfRound.
    /// </summary>
    public void Init(BattleRecordPanel managerPanel, bool selfRound, bool preBattle = false)
    {
        _managerPanel = managerPanel;
        for (int i = 0; i < _items.Count; i++)
        {
            _eventPool.UnSpawn(_items[i]);
        }
        _items.Clear();
        if(!preBattle)
        {
            Title_Self.gameObject.SetActive(selfRound);
            Title_Oppo.gameObject.SetActive(!selfRound);
            PreBattleTitleObj.gameObject.SetActive(false);
        }
        else
        {
            Title_Self.gameObject.SetActive(false);
            Title_Oppo.gameObject.SetActive(false);
            PreBattleTitleObj.gameObject.SetActive(true);
        }
    }
    public void AddData(IExtensible data)
    {
        _createItem(data);
    }
    private BattleRecordEventItem _createItem(IExtensible data)
    {
        BattleRecordEventItem eventItem = _eventPool.Spawn("BattleRecordEventItem") as BattleRecordEventItem;
        eventItem.Init(_managerPanel);
        eventItem.SetData(data);
        eventItem.transform.SetParent(TransRoot);
        eventItem.transform.localScale = Vector3.one;
        // The offset is the sum of the existing row heights plus one gap per existing row, so the
        // new row starts right after the last one. Rows of 54 and 108 give -(162+20) = -182.
        float childHeight = 0;
        if(_items.Count > 0)
        {
            for (int i = 0; i < _items.Count; i++)
            {
                childHeight += _items[i].Height;
            }
            childHeight += _items.Count * JuLi;
        }
        childHeight = -Mathf.Abs(childHeight);
        (eventItem.transform as RectTransform).anchoredPosition3D = new Vector3(0, childHeight, 0);
        _items.Add(eventItem);
        return eventItem;
    }
    public POOLOBJ_TYPE PoolType { get; set; }
    /// <summary>
    /// This public field hides the inherited name; the pool-facing name below reads base.name
    /// instead.
    /// </summary>
    public string name = "BattleRecordRoundItem";
    // 在被取出
    public void OnSpawn()
    {
        //设置窗口能够显示
        gameObject.SetActive(true);
    }

    // 在被弹回
    public void OnUnSpawn()
    {
        //设置窗口不能够显示
        gameObject.SetActive(false);
        for(int i = 0; i < _items.Count; i++)
        {
            _eventPool.UnSpawn(_items[i]);
        }
        _items.Clear(); 
    }

    // 在销毁节点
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

    public void OnClick(uint playerId)
    {

    }
    public void OnHold(uint playerId)
    {

    }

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
}
