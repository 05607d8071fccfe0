/*
 * Shows one player's deck as a fanned row of face-down card backs, with at most MaxShowCardCount
 * visible at once. Init destroys every card and the container, so SetData then builds everything
 * again. SetData loads a container prefab chosen by the player's summoner skin, picks the
 * card-back art from the other side's card_back id, fills a hidden pool and adds as many cards as
 * the remaining count allows. Add and Remove move cards between the pool and the shown list, then
 * re-tween every shown card into the layout BattleUtil gives for the new count. On a draw for this
 * player, the top card goes, the row may be refilled, and the top slot's pose is stored in
 * ProxyBattle's CardInHerpInfoWhenDraw.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BattleVirtualCardHerpPanel : UISinglePanel
{

    /// <summary>
    /// Container instantiated by SetData; its CardRoot is the parent of every card back. It stays
    /// null when the prefab fails to load, and then no cards are created.
    /// </summary>
    private CardHerpItem _item;

    private CardBackConfig.cardback _cardBackData;      //卡背数据

    /// <summary>
    /// Cards currently shown, in layout order: Remove takes the last element, and newly taken cards
    /// are appended at the end.
    /// </summary>
    public List<CardBackItem> _cardBackItems = new List<CardBackItem>();

    /// <summary>
    /// Inactive cards kept for reuse; GetCardFromPool always takes index 0.
    /// </summary>
    public List<CardBackItem> _cardBackItemsPool = new List<CardBackItem>();

    /// <summary>
    /// Positions and rotations from the last layout pass; they stay null until a layout runs with
    /// at least one shown card.
    /// </summary>
    private List<float> _poss;

    private List<float> _rots;

    private float _width;

    private uint _playerId;

    /// <summary>
    /// Total spread shared by the shown cards: with 3 shown, each slot is 240 / 3 = 80 wide.
    /// </summary>
    public int AllWidth = 240;

    public int MaxShowCardCount = 3;

    private SummonerFigureConfig.summonerfigure _summonerFigure;

    public List<float> Poss
    {
        get
        {
            return _poss;
        }
    }

    public List<float> Rots
    {
        get
        {
            return _rots;
        }
    }

    /// <summary>
    /// Destroys pooled cards, shown cards and the container, so a later SetData starts from empty
    /// lists.
    /// </summary>
    public override void Init()
    {
        base.Init();

        for (int i = 0; i < _cardBackItemsPool.Count; i++)
        {
            Destroy(_cardBackItemsPool[i].gameObject);
        }
        _cardBackItemsPool.Clear();

        for (int i = 0; i < _cardBackItems.Count; i++)
        {
            Destroy(_cardBackItems[i].gameObject);
        }
        _cardBackItems.Clear();

        if (_item != null)
        {
            Destroy(_item.gameObject);
            _item = null;
        }
    }

    public override void AddListener()
    {
        base.AddListener();

        Messenger.AddListener<uint>(MSG_UI.NOTIFY_CARD_HERP_DRAW_CARD.ToString(), NotifyCardHerpDrawCard);
    }

    public override void ReleaseListener()
    {
        base.ReleaseListener();

        Messenger.RemoveListener<uint>(MSG_UI.NOTIFY_CARD_HERP_DRAW_CARD.ToString(), NotifyCardHerpDrawCard);
    }

    public void SetData(uint playerId)
    {
        _playerId = playerId;

        // Finds the side whose player_id matches to read its skin; if no side matches,
        // _summonerFigure keeps its previous value.
        for (int i = 0; i < Singleton<ProxyRoom>.Instance.NotifyStartBattleMsg.sides.Count; i++)
        {
            if (Singleton<ProxyRoom>.Instance.NotifyStartBattleMsg.sides[i].player_id == _playerId)
            {
                int skin = (int)Singleton<ProxyRoom>.Instance.NotifyStartBattleMsg.sides[i].player_skin;
                _summonerFigure = SummonerFigureConfig.FindsummonerfigureById(skin);
                break;
            }
        }

        GameObject itemObj = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject(_summonerFigure.card_herp);

        if (itemObj != null)
        {
            itemObj = Object.Instantiate<GameObject>(itemObj);
            itemObj.transform.parent = transform;
            itemObj.transform.localPosition = Vector3.zero;
            itemObj.transform.localScale = Vector3.one;
            itemObj.transform.localEulerAngles = Vector3.zero;
            ToolUtils.SetRaycastTarget(itemObj, false);
            _item = itemObj.GetComponent<CardHerpItem>();
        }

        if (_item != null)
        {
            _item.Init(_playerId);
        }

        // Takes the first side whose player id differs from _playerId; that side's card_back
        // selects the back art.
        MSG.PlayerVSData opponentData = null;
        foreach (MSG.PlayerVSData data in Singleton<ProxyRoom>.Instance.NotifyStartBattleMsg.sides)
        {
            if (Singleton<ProxyRoom>.Instance.GetPlayerData(data.player_id).player_id != _playerId)
            {
                opponentData = data;
                break;
            }
        }
        int cardback = (int)opponentData.card_back;
        _cardBackData = CardBackConfig.FindcardbackById(cardback, true);
        // An unknown card_back id falls back to the first key the config dictionary enumerates.
        if (_cardBackData == null)
        {
            foreach (var item in CardBackConfig.GetDict())
            {
                cardback = item.Key;
                break;
            }
            _cardBackData = CardBackConfig.FindcardbackById(cardback, true);
        }

        // Pre-creates MaxShowCardCount hidden cards so the first Adds reuse them.
        for (int i = 0; i < MaxShowCardCount; i++)
        {
            CardBackItem item = _createCard();
            item.gameObject.SetActive(false);
            _cardBackItemsPool.Add(item);
        }

        // Shows one card per remaining card, capped at MaxShowCardCount: 5 remaining with a cap of
        // 3 gives 3 Adds, and 1 remaining gives 1.
        for (int i = 0; i < Singleton<ProxyBattle>.Instance.BattleUIDatas[_playerId].RemindCardCount; i++)
        {
            if (i < MaxShowCardCount)
            {
                Add();
            }
        }
    }

    public void UpdateCardHerpDisplay(int count)
    {
    }

    /// <summary>
    /// GetCardFromPool has already appended the card, so GetLastPos and GetLastRot see the new
    /// count; the card snaps to the last slot's pose, then the layout tweens every card. Example:
    /// going from 2 to 3 cards uses width 240 / 3 = 80 and GetPos(80, 3)[2].
    /// </summary>
    public void Add()
    {
        CardBackItem item = GetCardFromPool();
        item.transform.localPosition = new Vector3(GetLastPos(), 0, 0);
        // Kills earlier tweens so they can't move the card away from the pose set here.
        item.transform.DOKill();
        item.transform.localEulerAngles = new Vector3(0, 0, GetLastRot());
        UpdateCardHerpsPosAndRot();
    }

    /// <summary>
    /// Hides the most recently added card; does nothing on an empty row.
    /// </summary>
    public void Remove()
    {
        if (_cardBackItems.Count == 0)
        {
            return;
        }

        RecycleCardByPool(_cardBackItems[_cardBackItems.Count - 1]);
        UpdateCardHerpsPosAndRot();
    }

    /// <summary>
    /// Width is AllWidth divided by the count, and rotations are assigned in reverse, so card i
    /// gets rots[count - 1 - i]. Every card is re-tweened over 0.2 s after its running tweens are
    /// killed. On an empty row nothing changes and Poss and Rots keep their old lists.
    /// </summary>
    private void UpdateCardHerpsPosAndRot()
    {
        if (_cardBackItems.Count == 0)
        {
            return;
        }
        _width = (float)AllWidth / (float)_cardBackItems.Count;
        _poss = BattleUtil.GetPos(_width, _cardBackItems.Count);
        _rots = BattleUtil.GetRot(15, _cardBackItems.Count);

        for (int i = 0; i < _cardBackItems.Count; i++)
        {
            _cardBackItems[i].transform.DOKill();
            _cardBackItems[i].transform.DOLocalMove(new Vector3(_poss[i], 0, 0), 0.2f);
            _cardBackItems[i].transform.DOLocalRotate(new Vector3(0, 0, _rots[_rots.Count - 1 - i]), 0.2f);
        }
    }

    /// <summary>
    /// Position of the last slot for the current count, or 0 when empty.
    /// </summary>
    public float GetLastPos()
    {
        if (_cardBackItems.Count == 0)
        {
            return 0;
        }

        _width = (float)AllWidth / (float)_cardBackItems.Count;
        return BattleUtil.GetPos(_width, _cardBackItems.Count)[_cardBackItems.Count - 1];
    }

    public Transform GetCardParent()
    {
        if (_item != null)
        {
            return _item.CardRoot.transform;
        }

        return null;
    }


    /// <summary>
    /// Index 0 of the rotation list is what the reversed assignment in UpdateCardHerpsPosAndRot
    /// gives the last card (rots[count - 1 - (count - 1)]), so this matches the top card's
    /// rotation.
    /// </summary>
    public float GetLastRot()
    {
        if (_cardBackItems.Count == 0)
        {
            return 0;
        }

        return BattleUtil.GetRot(15, _cardBackItems.Count)[0];
    }

    /// <summary>
    /// Loads the back prefab named by the card-back config's draw field under Prefabs/UI/Item/ and
    /// parents it to CardRoot at unit scale; returns null when there is no container.
    /// </summary>
    private CardBackItem _createCard()
    {

        if (_item == null)
        {
            return null;
        }

        CardBackItem item = null;

        GameObject itemObj = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/UI/Item/" + _cardBackData.draw);

        item = Instantiate<GameObject>(itemObj).GetComponent<CardBackItem>();
        item.transform.SetAsLastSibling();
        item.transform.parent = _item.CardRoot.transform;
        item.transform.localScale = Vector3.one;

        return item;
    }


    /// <summary>
    /// Activates the pool's first card, moves it under CardRoot as the last sibling so it draws on
    /// top, and moves it from the pool to the shown list. With an empty pool it creates a card into
    /// the pool and calls itself once to take it.
    /// </summary>
    private CardBackItem GetCardFromPool()
    {
        if (_item == null)
        {
            return null;
        }

        CardBackItem item = null;
        if (_cardBackItemsPool.Count > 0)
        {
            item = _cardBackItemsPool[0];
            item.gameObject.SetActive(true);
            item.transform.SetParent(_item.CardRoot.transform);
            item.transform.SetAsLastSibling();
            item.transform.localScale = Vector3.one;
            _cardBackItemsPool.RemoveAt(0);
        }

        if (item == null)
        {
            _cardBackItemsPool.Add(_createCard());
            item = GetCardFromPool();
            return item;
        }

        _cardBackItems.Add(item);
        return item;
    }

    /// <summary>
    /// Moves a shown card back into the pool and deactivates it; its transform is reset when it is
    /// taken again.
    /// </summary>
    private void RecycleCardByPool(CardBackItem item)
    {
        _cardBackItems.Remove(item);
        _cardBackItemsPool.Add(item);
        item.gameObject.SetActive(false);
    }

    /// <summary>
    /// Ignores draws for other players.
    /// </summary>
    private void NotifyCardHerpDrawCard(uint playerId)
    {
        if (playerId != _playerId)
        {
            return;
        }

        Remove();
        // Example with a cap of 3: after Remove, 2 cards are shown; a remaining count of 3 gives
        // index 1 and one Add, while a remaining count of 2 adds nothing and leaves 2 shown.
        if (Singleton<ProxyBattle>.Instance.BattleUIDatas[_playerId].RemindCardCount - MaxShowCardCount >= 0)       //如果剩余卡背数大于等于 MaxShowCardCount  那么需要SHOW出来
        {
            int index = MaxShowCardCount - _cardBackItems.Count;
            for (int i = 0; i < index; i++)
            {
                Add();
            }
        }

        // Creates this player's entry the first time a draw happens.
        if (!Singleton<ProxyBattle>.Instance.CardInHerpInfoWhenDraw.ContainsKey(_playerId))
        {
            Singleton<ProxyBattle>.Instance.CardInHerpInfoWhenDraw.Add(_playerId,new CardInHerpInfo());
        }
        // Stores the top slot's pose after any refill, for code that places the drawn card; Parent
        // is only updated while the container exists, otherwise it keeps its earlier value.
        Singleton<ProxyBattle>.Instance.CardInHerpInfoWhenDraw[_playerId].LocalPos = new Vector3(GetLastPos(), 0, 0);
        Singleton<ProxyBattle>.Instance.CardInHerpInfoWhenDraw[_playerId].LocalRot = new Vector3(0, 0, GetLastRot());
        Singleton<ProxyBattle>.Instance.CardInHerpInfoWhenDraw[_playerId].LocalScale = Vector3.one;
        if (_item != null)
            Singleton<ProxyBattle>.Instance.CardInHerpInfoWhenDraw[_playerId].Parent = _item.CardRoot.transform;

    }
}

/// <summary>
/// Plain holder for the local pose and parent that the deck panel writes on each draw.
/// </summary>
public class CardInHerpInfo
{
    public Vector3 LocalPos;
    public Vector3 LocalRot;
    public Vector3 LocalScale;
    public Transform Parent;
}
