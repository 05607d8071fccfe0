/*
 * One row in a pooled chat list: it fills name, filtered text and head frame from msg_ChatData and
 * computes the row Height. Messages with share_type 1 replace the text with a card group parsed
 * from the content. Pool callbacks show the row on spawn and hide and detach it on unspawn.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MSG;

public class ChatItem : UIItemBase<msg_ChatData>, IPoolObject
{
    public Text Name;
    public Text Content;
    public Transform HeadFrameParent;
    private HeadAndFrameItem _headFrame;

    public Transform ShareParent;
    private DynamicCardItem _cardItem;

    public int Height { get; private set; }
    public   int MinHeight = 145;
    [Header("文本一行高度，大于这个高度")]
    public int ContentDefaultHeight = 22;

    public override void SetData(msg_ChatData data)
    {
        base.SetData(data);
        Name.text = data.player_name;
        Content.text = ToolUtils.FilterWord(data._centent);
        _UpdateHeadFrame();

        // Measured after filtering but before _UpdateCard blanks Content, so card shares are sized
        // from their raw text.
        int extraContentHeight = (int)Content.preferredHeight - ContentDefaultHeight;

        if (_data.share_type == 1)
        {
            _UpdateCard();
        }

        // Example: MinHeight 145, line height 22, preferred 66 gives extra 44 and height 189; text
        // shorter than one line gives negative extra, which Max clamps to 145.
        Height = Mathf.Max(MinHeight + extraContentHeight,MinHeight);
    }

    /// <summary>
    /// 更新头像和头像框
    /// </summary>
    protected void _UpdateHeadFrame()
    {
        // Created once and reused when the pooled row gets new data.
        if (_headFrame == null)
        {
            _headFrame = ToolUtils.CreateItem<HeadAndFrameItem>(HeadFrameParent.gameObject, string.Empty);
        }

        if (_headFrame != null)
        {
            _headFrame.SetData(_data.head_icon, _data.head_frame, _data.player_id.ToString());
        }
    }

    public void Invoke_Head_Click()
    {
        if(_data != null)
        {
            // The second argument says whether the message's type is a public chat.
            FriendInfoUI.Instance.Show(_data.player_id, ProxyChat.Instance.IsPublicChat(_data._type));
        }
    }

    #region 对象池
    public POOLOBJ_TYPE PoolType { get; set; }

    string IPoolObject.name
    {
        // Maps the pool interface's name onto the Unity object's name.
        get { return base.name; }
        set { base.name = value; }
    }

    public void OnSpawn()
    {
        gameObject.SetActive(true);
    }

    public void OnUnSpawn()
    {
        gameObject.SetActive(false);
        // Detached so a pooled row no longer sits under the list it came from.
        transform.SetParent(null);
    }

    public void OnClear()
    {

    }

    public bool OnClick(bool reallyClick = true, uint playerId = 0)
    {
        return true;
    }
    #endregion

    /// <summary>
    /// 第一个字节为 类型
    /// 其余为ID
    /// </summary>
    private void _UpdateCard()
    {
        // 转换数据格式
        List<Card> cardList = new List<Card>();
        List<int> hexCardGroup = new List<int>();
        // Content is split on "~" with empty parts dropped; the first part is decoded into a card
        // group only when there are at least two parts, otherwise an empty group is looked up.
        string[] value = _data._centent.Split(new string[] { "~" }, System.StringSplitOptions.RemoveEmptyEntries);
        int infoLength = value.Length;
        if (infoLength > 1) 
        {
            hexCardGroup = ToolUtils.ToHexCardGroup(value[0]);
        }
        List<int> cardIdInfo = ProxyDynamic.Instance.findCardDateByStrID(hexCardGroup);

        for (int i = 0; i < cardIdInfo.Count; i++)
        {
            // Every shared card is built at level 1.
            Card camp = new Card(cardIdInfo[i], 1);
            cardList.Add(camp);
        }

        if (_cardItem == null)
        {
            _cardItem = ToolUtils.CreateItem<DynamicCardItem>(ShareParent.gameObject, string.Empty);
        }
        string buff = string.Empty;
        // Example: "A~B~C" decodes A as the group and uses C as buff; "A~B" decodes A with no
        // buff.
        if (infoLength >= 3) 
        {
            buff = value[infoLength - 1];
        }
        if (_cardItem != null)
        {
            _cardItem.InitItem(cardList, buff);
        }
        
        // Blanked so only the card item shows in the row.
        Content.text = string.Empty;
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
}
