/*
 * An entry in a vertical list kept by a BattleDescSidePanel. Show fills it with a player, a type
 * and optional card and skill config, drops it into place and reports it to the manager. Update
 * counts its lifetime and asks the manager to remove its index when time is up, and Hide fades it
 * out and reports that too. CalPos and OnInsertItem place it below the entries that follow it in
 * the manager's list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

public class BattleDescItem : MonoBehaviour, IPoolObject
{
    public int Height; //物体高度
    public GameObject Background_Self; //区分我自己和对方的背景
    public GameObject Background_Oppo; //区分我自己和对方的背景
    public CanvasGroup CanvasGroup;
    public TextMeshProUGUI TitleTxt;
    public GameObject Root;

    protected uint _playerId;
    protected BattleDescType _battleDescType;
    protected BattleDescLevelType _battleDescLevelType;
    protected SkillConfig.skill _skillData;
    protected CardConfig.card _cardData;
    protected int _cardLv;
    protected BattleDescSidePanel _manager;
    public float Timing; //计时
    public int Index; //数组下标
    public bool Moving; //正在移动
    public bool Using; //正在被使用
    public float LiveTime = 2; //存在时间. -1 为一直存在
    protected bool _hiding; //隐藏过程

    #region IPoolObject
    public string name
    {
        get;
        set;
    }
    public POOLOBJ_TYPE PoolType
    {
        get;
        set;
    }
    #endregion

    #region public
    public BattleDescType BattleDescType
    {
        get { return _battleDescType; }
    }

    public BattleDescLevelType BattleDescLevelType
    {
        get
        {
            return _battleDescLevelType;
        }
    }

    public virtual void Init(BattleDescSidePanel manager)
    {
        _manager = manager;
        Timing = 0;
    }

    /// <summary>
    /// A zero cardId or skillId leaves the previously loaded config in place, which matters for
    /// pooled items that are shown again.
    /// </summary>
    public virtual void Show(uint playerId,int index,BattleDescType battleDescType,int cardId = 0, int cardLv = 0,int skillId = 0, float liveTime = 2)
    {
        _playerId = playerId;
        LiveTime = liveTime;
        Index = index;
        Timing = 0;
        this.gameObject.SetActive(true);
        _battleDescType = battleDescType;
        if(cardId != 0)
        {
            _cardData = CardConfig.FindcardById(cardId, false);
        }
        _cardLv = cardLv;
        if(skillId != 0)
        {
            _skillData = SkillConfig.FindskillById(skillId, false);
        }
        _hiding = false;
        Appear();
        _manager.OnShow(this);
    }

    /// <summary>
    /// Drops the root from 100 units above into place over 0.15 s, at full size and full opacity.
    /// </summary>
    public virtual void Appear()
    {
        Moving = true;
        Using = true;
        Root.transform.DOKill();
        Root.transform.localScale = Vector3.one;
        CanvasGroup.alpha = 1;
        Root.transform.localPosition = new Vector3(0, 100, 0);
        Root.transform.DOLocalMove(Vector3.zero, 0.15f);
    }

    /// <summary>
    /// Runs the fade-out once: a second call during the fade, or a call on an item not in use, does
    /// nothing.
    /// </summary>
    public virtual void Hide()
    {
        if (_hiding)
            return;
        if (!Using)
            return;
        Disappear();
        _hiding = true;
    }

    /// <summary>
    /// Using goes false at once, so Update stops asking for removal; the object is deactivated only
    /// when the 0.15 s fade ends.
    /// </summary>
    public virtual void Disappear()
    {
        Moving = true;
        _manager.OnHide(this);
        Root.transform.DOKill();
        Using = false;
        CanvasGroup.DOFade(0, 0.15f).OnComplete(() =>
        {
            this.gameObject.SetActive(false);
            Moving = false;
            _hiding = false;
        });
    }

    /// <summary>
    /// Duration is distance divided by the manager's MoveSpeed, so items glide at one speed: moving
    /// 120 units at speed 600 takes 0.2 s.
    /// </summary>
    public virtual void OnInsertItem(float posY)
    {
        transform.DOKill();
        transform.DOLocalMoveY(posY, Mathf.Abs(transform.localPosition.y - posY) / _manager.MoveSpeed).SetEase(Ease.Linear);
    }

    public void UpdateUI()
    {
        UpdateBackground();
    }

    /// <summary>
    /// A LiveTime of -1 keeps the item until it is hidden; otherwise removal is requested on every
    /// frame past LiveTime while the item is still in use.
    /// </summary>
    public void Update()
    {
        Timing += Time.deltaTime;
        if (Using && Timing >= LiveTime && LiveTime != -1)
        {
            _manager.Remove(Index);
        }
    }

    public virtual void UpdateBackground()
    {
        Background_Self.SetActive(_playerId == Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id);
        Background_Oppo.SetActive(_playerId != Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id);
    }

    /// <summary>
    /// Adds the height plus EdigHeight of each item after this one in the manager's list, then half
    /// this item's height when any exist, and negates the total. Two later items of height 80 with
    /// EdigHeight 10, and an own height of 80, give -(90+90+40) = -220. The last item, or one not
    /// in the list, gets 0.
    /// </summary>
    public virtual float CalPos()
    {
        float y = 0;
        bool find = false;
        List<BattleDescItem> others = new List<BattleDescItem>();
        for (int i = 0; i < _manager._items.Count; i++)
        {
            if (_manager._items[i] == this)
            {
                find = true;
            }
            else if (find)
            {
                others.Add(_manager._items[i]);
            }
        }

        for (int i = 0; i < others.Count; i++)
        {
            y += others[i].Height + _manager.EdigHeight;
        }
        if (others.Count > 0)
        {
            y += Height / 2f;
        }
        return -y;
    }
    #endregion

    #region IPoolObject

    /// <summary>
    /// 对象池来创建克隆对象时候的回调
    /// </summary>
    public void OnSpawn()
    {

    }

    /// <summary>
    /// 有克隆对象回到对象池中的时候的回调
    /// </summary>
    public void OnUnSpawn()
    {

    }

    /// <summary>
    /// 清理缓存,GameObject.SetActive(false)后脚本的缓存请自行清理
    /// </summary>
    public void OnClear()
    {

    }

    public bool OnClick(bool reallyClick = true, uint playerId = 0)
    {
        return false;
    }

    public void OnTouch(uint playerId)
    {

    }

    public void OnClick(uint playerId)
    {

    }

    public void OnHold(uint playerId)
    {

    }
    #endregion
}
