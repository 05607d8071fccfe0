/*
 * Panel listing the buffs on a card. SetData hooks the buff control's add and remove actions and
 * rebuilds the list. Each rebuild hides every row into a reuse list, groups the buffs by card,
 * buff type and effect type, and shows one row per group with all of that group's effects. Rows
 * are reused before new ones are cloned from the hidden template.
 */
using MSG;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CardBuffDescPanel : UISinglePanel
{
    public CardBuffDescItem ItemPref;
    public GridLayoutGroup Grid;

    private BuffControl _buffCtrl;
    /// <summary>
    /// Rows currently shown; _pools holds hidden rows waiting for reuse.
    /// </summary>
    public List<CardBuffDescItem> _items = new List<CardBuffDescItem>();
    private List<CardBuffDescItem> _pools = new List<CardBuffDescItem>();

    public override void Init()
    {
        base.Init();
        ItemPref.gameObject.SetActive(false);
    }

    public void SetData(BuffControl buffCtrl)
    {
        _buffCtrl = buffCtrl;

        // Assignment replaces any handlers set earlier on this buff control, so the panel
        // refreshes whenever a buff is added or removed.
        _buffCtrl.OnAddBuffAction = OnAddItem;
        _buffCtrl.OnRemoveBuffAction = OnRemoveItem;
        this.gameObject.SetActive(true);
        Refresh();
    }

    /// <summary>
    /// Moves every shown row to the reuse list, hidden, and then rebuilds from the current buffs.
    /// </summary>
    void Refresh()
    {
        for (int i = 0; i < this._items.Count; i++)
        {
            this._items[i].gameObject.SetActive(false);
            this._pools.Add(this._items[i]);
        }
        this._items.Clear();

        UpdateUI();
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    public override void UpdateUI()
    {
        base.UpdateUI();

        if(buffShowInfos == null)
        {
            buffShowInfos = new Dictionary<string, BuffShowInfo>();
        }
        else
        {
            buffShowInfos.Clear();
        }

        foreach (var buff in _buffCtrl.Buffs.Values)
        {
            // Group key of card id, buff type and effect type. For example, two buffs from card
            // 101 with type 3 and effect 2 both give "101,3,2" and share one row holding two
            // effects.
            string buff_key = string.Format("{0},{1},{2}", buff.CardId, (int)buff.BuffType, buff.Msg.e_type);
            RENMERIODebuger.LogALNOZO("buff_key == " + buff_key);
            if (buffShowInfos.ContainsKey(buff_key))
            {
                buffShowInfos[buff_key].AddEffect(buff.Msg);
            }
            else
            {
                buffShowInfos.Add(buff_key, new BuffShowInfo(buff));
            }
        }

        // One row per group, in the dictionary's enumeration order.
        foreach (var item in buffShowInfos.Values)
        {
            this.AddItem(item);
        }
    }

    public void AddItem(BuffShowInfo buffShowInfo)
    {
        CardBuffDescItem item = null;
        // Takes the first hidden row before cloning a new one.
        if (_pools.Count > 0)
        {
            item = _pools[0];
            _pools.RemoveAt(0);
        }
        else
        {
            item = CreateItem();
        }

        if (item != null)
        {
            item.gameObject.SetActive(true);
            item.UpdateUI(buffShowInfo.CardId, buffShowInfo.BuffDisplayId, buffShowInfo.msg_EffectResultDatas);
            _items.Add(item);
        }
    }

    private void OnAddItem(BuffBase buff)
    {
        // A hidden panel skips the rebuild; the next SetData rebuilds it anyway.
        if (this.gameObject.activeInHierarchy == true)
        {
            Refresh();
        }
    }

    private void OnRemoveItem(BuffBase buff)
    {
        if (this.gameObject.activeInHierarchy == true)
        {
            Refresh();
        }
    }

    public CardBuffDescItem CreateItem()
    {
        var card = GameObject.Instantiate(this.ItemPref.gameObject).GetComponent<CardBuffDescItem>();
        card.transform.SetParent(this.Grid.transform);
        card.transform.localScale = Vector3.one;
        return card;
    }

    private Dictionary<string, CardBuffDescPanel.BuffShowInfo> buffShowInfos;
    public class BuffShowInfo
    {
        public int CardId;
        public int BuffDisplayId;
        public int EffectType;
        public List<msg_EffectResultData> msg_EffectResultDatas;

        public BuffShowInfo(BuffBase buff)
        {
            this.CardId = buff.CardId;
            // The buff type doubles as the display config id that the row looks up.
            this.BuffDisplayId = (int)buff.BuffType;
            this.EffectType = (int)buff.Msg.e_type;
            this.msg_EffectResultDatas = new List<msg_EffectResultData>();
            this.AddEffect(buff.Msg);
        }

        public void AddEffect(msg_EffectResultData data)
        {
            // Only effects of the group's type are kept; a mismatch is logged and dropped, which
            // UpdateUI avoids because the key already includes the effect type.
            if(this.EffectType == (int)data.e_type)
            {
                this.msg_EffectResultDatas.Add(data);
            }
            else
            {
                RENMERIODebuger.LogError(this.GetType() + string.Format("/AddEffect()/ 特性不同 type1 == {0}, type2 == {1}", this.EffectType, data.e_type));
            }
        }
    }
}
