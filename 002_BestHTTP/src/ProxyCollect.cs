/*
 * Holds the card-collection state pushed by the game server and answers the collection UI's
 * queries. Socket handlers fill three stores: the owned card ids, the theme records and the
 * version records. The owned card ids are set by the collection response and then extended by card
 * syncs. Theme and version records are replaced on full syncs and merged on updates, and updates
 * and card syncs broadcast change events. Reward requests go out over the socket, and their
 * replies are passed to AwardManager. Query methods combine the stored records with the
 * CardCollectConfig and CardCollectEditionConfig tables to build display lists, collection ratios
 * and a reward-available flag.
 */
using System.Collections.Generic;
using UnityEngine;
using MSG;
using System.Linq;
using System;

/// <summary>
/// 
/// 卡片收集代理类
/// 
/// </summary>
/// 
public class ProxyCollect : Singleton<ProxyCollect>, IProxy
{
    /// <summary>
    /// 卡片主题数据
    /// </summary>
    public List<CardThemeContent> cardThemeDatas;
    /// <summary>
    /// 卡片版本列表
    /// </summary>
    public List<CardVersionContent> cardVersionContents;
    /// <summary>
    /// 卡牌数据字典
    /// </summary>
    public msg_IntValues CardList;

    public ProxyCollect()
    {

    }
    /// <summary>
    /// Base setup runs first, then the eight socket handlers are subscribed; Remove releases them
    /// after base teardown.
    /// </summary>
    public override void Init()
    {
        base.Init();
        this.AddListener();
    }

    public override void Remove()
    {
        base.Remove();
        this.ReleaseListener();
    }

    /// <summary>
    /// 初始化Message
    /// </summary>
    public void AddListener()
    {
        SingletonMonoBehaviour<MessageCenter>.Instance().addObsever(MSG_TYPE.MSG_SYNC_CARD, new Callback_NetMessage_Handle(MSG_SYNC_CARD));
        SingletonMonoBehaviour<MessageCenter>.Instance().addObsever(MSG_TYPE.MSG_SYNC_CARD_THEME, new Callback_NetMessage_Handle(MSG_SYNC_CARD_THEME));
        SingletonMonoBehaviour<MessageCenter>.Instance().addObsever(MSG_TYPE.MSG_SYNC_CARD_VERSION, new Callback_NetMessage_Handle(MSG_SYNC_CARD_VERSION));
        SingletonMonoBehaviour<MessageCenter>.Instance().addObsever(MSG_TYPE.MSG_SYNC_CARD_COLLECTION_RES, new Callback_NetMessage_Handle(MSG_SYNC_CARD_COLLECTION_RES));
        SingletonMonoBehaviour<MessageCenter>.Instance().addObsever(MSG_TYPE.MSG_GET_VERSION_REWARD_RES, new Callback_NetMessage_Handle(MSG_GET_VERSION_REWARD_RES));
        SingletonMonoBehaviour<MessageCenter>.Instance().addObsever(MSG_TYPE.MSG_GET_THEME_REWARD_RES, new Callback_NetMessage_Handle(MSG_GET_THEME_REWARD_RES));
        SingletonMonoBehaviour<MessageCenter>.Instance().addObsever(MSG_TYPE.MSG_UPDATE_CARD_THEME, new Callback_NetMessage_Handle(MSG_UPDATE_CARD_THEME));
        SingletonMonoBehaviour<MessageCenter>.Instance().addObsever(MSG_TYPE.MSG_UPDATE_CARD_VERSION, new Callback_NetMessage_Handle(MSG_UPDATE_CARD_VERSION));
    }


    /// <summary>
    /// 释放Message
    /// </summary>
    public void ReleaseListener()
    {
        SingletonMonoBehaviour<MessageCenter>.Instance().removeObserver(MSG_TYPE.MSG_SYNC_CARD, new Callback_NetMessage_Handle(MSG_SYNC_CARD));
        SingletonMonoBehaviour<MessageCenter>.Instance().removeObserver(MSG_TYPE.MSG_SYNC_CARD_THEME, new Callback_NetMessage_Handle(MSG_SYNC_CARD_THEME));
        SingletonMonoBehaviour<MessageCenter>.Instance().removeObserver(MSG_TYPE.MSG_SYNC_CARD_VERSION, new Callback_NetMessage_Handle(MSG_SYNC_CARD_VERSION));
        SingletonMonoBehaviour<MessageCenter>.Instance().removeObserver(MSG_TYPE.MSG_SYNC_CARD_COLLECTION_RES, new Callback_NetMessage_Handle(MSG_SYNC_CARD_COLLECTION_RES));
        SingletonMonoBehaviour<MessageCenter>.Instance().removeObserver(MSG_TYPE.MSG_GET_VERSION_REWARD_RES, new Callback_NetMessage_Handle(MSG_GET_VERSION_REWARD_RES));
        SingletonMonoBehaviour<MessageCenter>.Instance().removeObserver(MSG_TYPE.MSG_GET_THEME_REWARD_RES, new Callback_NetMessage_Handle(MSG_GET_THEME_REWARD_RES));
        SingletonMonoBehaviour<MessageCenter>.Instance().removeObserver(MSG_TYPE.MSG_UPDATE_CARD_THEME, new Callback_NetMessage_Handle(MSG_UPDATE_CARD_THEME));
        SingletonMonoBehaviour<MessageCenter>.Instance().removeObserver(MSG_TYPE.MSG_UPDATE_CARD_VERSION, new Callback_NetMessage_Handle(MSG_UPDATE_CARD_VERSION));
    }


    /// <summary>
    /// 卡片数据
    /// </summary>
    /// <param name="_msgData"></param>
    private void MSG_SYNC_CARD(byte[] _msgData)
    {
        SyncCardMsg msg = GameSocketManager.ProtoBuf_Deserialize<SyncCardMsg>(_msgData);
        for (int i = 0; i < msg.cards.Count; i++)
        {
            // Card ids are added only once CardList exists, so MSG_SYNC_CARD_COLLECTION_RES must
            // have arrived first; ids of 0 and ids already present are skipped.
            if (CardList != null && !CardList._value.Contains((int)msg.cards[i].id) && msg.cards[i].id>0)
                CardList._value.Add((int)msg.cards[i].id);

        }

        // The change event is broadcast even when no id was added.
        Messenger.Broadcast(Define.Collect_Card_Change_Notify.ToString());
    }


    /// <summary>
    /// 卡片主题
    /// </summary>
    /// <param name="_msgData"></param>
    private void MSG_SYNC_CARD_THEME(byte[] _msgData)
    {
        // A full sync replaces the theme list outright with the message's list and broadcasts
        // nothing.
        SyncCardThemeMsg msg = GameSocketManager.ProtoBuf_Deserialize<SyncCardThemeMsg>(_msgData);
        if (msg != null)
            cardThemeDatas = msg.themes;
    }

    /// <summary>
    /// 卡片主题更新
    /// </summary>
    /// <param name="msg"></param>
    private void MSG_UPDATE_CARD_THEME(byte[] _msgData)
    {
        SyncCardThemeMsg msg = GameSocketManager.ProtoBuf_Deserialize<SyncCardThemeMsg>(_msgData);
        if (msg != null)
        {
            // With no prior list, the update is adopted as the whole list and the method returns
            // before the change broadcast.
            if (cardThemeDatas == null)
            {
                cardThemeDatas = msg.themes;
                return;
            }

            // Merges by theme_id. A known id overwrites every stored entry with that id in place,
            // keeping its position; an unknown id is queued and appended after the loop. Example:
            // stored [1, 2] updated with [2, 5] gives [1, 2(new), 5].
            List<uint> allThemeidList = new List<uint>();
            List<CardThemeContent> changelist = new List<CardThemeContent>();
            for (int i = 0; i < cardThemeDatas.Count; i++)
            {
                allThemeidList.Add(cardThemeDatas[i].theme_id);
            }
            for (int i = 0; i < msg.themes.Count; i++)
            {
                if (allThemeidList.Contains(msg.themes[i].theme_id))
                {
                    for (int j = 0; j < cardThemeDatas.Count; j++)
                    {
                        if(cardThemeDatas[j].theme_id == msg.themes[i].theme_id)
                        {
                            cardThemeDatas[j] = msg.themes[i];
                        }
                    }
                }
                else
                {
                    changelist.Add(msg.themes[i]);
                }
            }
            if (changelist.Count != 0)
            {
                cardThemeDatas.AddRange(changelist);
            }

            // Sent after any merge, including one that only overwrote existing entries.
            Messenger.Broadcast(Define.Collect_Theme_Change_Notify.ToString());
        }
    }

    /// <summary>
    /// 卡片版本
    /// </summary>
    /// <param name="_msgData"></param>
    private void MSG_SYNC_CARD_VERSION(byte[] _msgData)
    {
        // Replaces the version list outright and broadcasts nothing.
        SyncCardVersionMsg msg = GameSocketManager.ProtoBuf_Deserialize<SyncCardVersionMsg>(_msgData);
        if (msg != null)
            cardVersionContents = msg.versions;
    }

    /// <summary>
    /// 卡片版本更新
    /// </summary>
    /// <param name="_msgData"></param>
    private void MSG_UPDATE_CARD_VERSION(byte[] _msgData)
    {
        SyncCardVersionMsg msg = GameSocketManager.ProtoBuf_Deserialize<SyncCardVersionMsg>(_msgData);

        if (msg != null)
        {
            if (cardVersionContents == null)
            {
                cardVersionContents = msg.versions;
            }
            else
            {
                List<CardVersionContent> changelist = new List<CardVersionContent>();
                // Maps each version_id to the progress values stored for it, so a version record
                // is identified by its (version_id, version_progress) pair rather than by its id
                // alone.
                Dictionary<uint, List<uint>> temp = new Dictionary<uint, List<uint>>();
                for (int i = 0; i < cardVersionContents.Count; i++)
                {
                    if (!temp.ContainsKey(cardVersionContents[i].version_id))
                    {
                        temp.Add(cardVersionContents[i].version_id, new List<uint>());
                    }
                    temp[cardVersionContents[i].version_id].Add(cardVersionContents[i].version_progress);

                }
                for (int i = 0; i < msg.versions.Count; i++)
                {
                    // A matching pair overwrites the stored record in place. Any other pair,
                    // including a known id with a new progress value, is appended. Example: stored
                    // (3,1) updated with (3,1) and (3,2) replaces (3,1) and adds (3,2).
                    if (temp.ContainsKey(msg.versions[i].version_id) && temp[msg.versions[i].version_id].Contains(msg.versions[i].version_progress))
                    {
                        for (int j = 0; j < cardVersionContents.Count; j++)
                        {
                            if (cardVersionContents[j].version_id == msg.versions[i].version_id && cardVersionContents[j].version_progress == msg.versions[i].version_progress)
                            {
                                cardVersionContents[j] = msg.versions[i];
                            }
                        }
                    }
                    else
                    {
                        changelist.Add(msg.versions[i]);
                    }
                }
                if (changelist != null && changelist.Count != 0)
                {
                    cardVersionContents.AddRange(changelist);
                }

            }
            // Broadcast in both branches, including when the update became the whole list.
            Messenger.Broadcast(Define.Collect_Version_Change_Notify.ToString());
        }

    }

    /// <summary>
    /// 请求获取某个集合的奖励
    /// </summary>
    /// <param name="themeid"></param>
    public void MSG_GET_THEME_REWARD_REQ(int themeid)
    {
        // Sends the theme id as a uint; the result arrives in MSG_GET_THEME_REWARD_RES.
        GetThemeRewardReqMsg Msg = new GetThemeRewardReqMsg();
        Msg.theme_id = (uint)themeid;
        Singleton<GameSocketManager>.Instance.SendMsg(MSG_TYPE.MSG_GET_THEME_REWARD_REQ, Msg, GameSocketType.GameServer);
    }
    /// <summary>
    /// 请求获取某个集合的奖励回执
    /// </summary>
    /// <param name="_msgData"></param>
    public void MSG_GET_THEME_REWARD_RES(byte[] _msgData)
    {
        // Error code 0 hands the whole reply to AwardManager and refreshes the theme UI. Any other
        // code shows a generic failure tip and changes no stored data.
        UseItemResMsg Msg = GameSocketManager.ProtoBuf_Deserialize<UseItemResMsg>(_msgData);
        if (Msg.errorCode == 0)
        {
            Singleton<AwardManager>.Instance.Reward(Msg);
            Messenger.Broadcast(Define.Collect_Theme_Change_Notify.ToString());
        }
        else
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.FailLingqu);
        }
    }

    /// <summary>
    /// 请求获取某个版本的奖励
    /// </summary>
    /// <param name="versionid"></param>
    public void MSG_GET_VERSION_REWARD_REQ(int versionid, int versionprogress)
    {
        // A version reward is addressed by id and progress together, matching how version records
        // are keyed in MSG_UPDATE_CARD_VERSION.
        GetVersionRewardReqMsg Msg = new GetVersionRewardReqMsg();
        Msg.version_id = (uint)versionid;
        Msg.version_progress = (uint)versionprogress;
        Singleton<GameSocketManager>.Instance.SendMsg(MSG_TYPE.MSG_GET_VERSION_REWARD_REQ, Msg, GameSocketType.GameServer);
    }
    /// <summary>
    /// 请求获取某个版本的奖励回执
    /// </summary>
    /// <param name="_msgData"></param>
    private void MSG_GET_VERSION_REWARD_RES(byte[] _msgData)
    {
        // Handled the same way as the theme reward reply, but the version UI is refreshed instead.
        UseItemResMsg Msg = GameSocketManager.ProtoBuf_Deserialize<UseItemResMsg>(_msgData);
        List<RewardConTent> list = new List<RewardConTent>();
        if (Msg.errorCode == 0)
        {
            Singleton<AwardManager>.Instance.Reward(Msg);
            Messenger.Broadcast(Define.Collect_Version_Change_Notify.ToString());
        }
        else
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.FailLingqu);
        }
    }

    private void MSG_SYNC_CARD_COLLECTION_RES(byte[] _msgData)
    {

        // Replaces the owned-card list wholesale; MSG_SYNC_CARD only extends it after this handler
        // has set it.
        CardList = GameSocketManager.ProtoBuf_Deserialize<msg_IntValues>(_msgData);

    }


    public List<Theme> GetThemeDatas()
    {
        // Themes are built from every CardCollectConfig entry as fresh records with flag and time
        // 0, not from the server's cardThemeDatas.
        List<CardThemeContent> alllist = new List<CardThemeContent>();
        alllist = ConvertToCardThemeContent();
        List<Theme> Themedatalist = new List<Theme>();
        foreach (CardThemeContent item in alllist)
        {
            Theme theme = new Theme(item);
            Themedatalist.Add(theme);
        }
        return Themedatalist;
    }
    public List<CollectVersion> GetVersionDatas()
    {
        // Creates one CollectVersion per CardCollectEditionConfig entry, passing only the
        // configured id.
        List<CollectVersion> versionlist = new List<CollectVersion>();
        Dictionary<int, CardCollectEditionConfig.cardcollectedition> versiondict = CardCollectEditionConfig.GetDict();
        foreach (CardCollectEditionConfig.cardcollectedition item in versiondict.Values)
        {
            CollectVersion version = new CollectVersion(item.id);
            versionlist.Add(version);
        }
        return versionlist;
    }

    public static List<CardThemeContent> ConvertToCardThemeContent()
    {
        // Produces one placeholder record per configured theme: the configured id, with
        // receive_flag and time set to 0.
        Dictionary<int, CardCollectConfig.cardcollect> dict = CardCollectConfig.GetDict();
        List<CardThemeContent> list = new List<CardThemeContent>();
        foreach (System.Collections.Generic.KeyValuePair<int, CardCollectConfig.cardcollect> item in dict)
        {
            CardThemeContent temp = new CardThemeContent();
            temp.theme_id = (uint)item.Value.id;
            temp.receive_flag = 0;
            temp.time = 0;
            list.Add(temp);
        }
        return list;
    }

    public bool IsRewardTip()
    {
        bool tip = false;
        // With no version records there is nothing to claim, so the result is false.
        if (cardVersionContents == null || cardVersionContents.Count == 0)
            return tip;
        CardCollectEditionConfig.cardcollectedition Config;
        foreach (CardVersionContent item in cardVersionContents)
        {
            Config = CardCollectEditionConfig.FindcardcollecteditionById((int)item.version_id);

            List<int> globallist = OwnVersionTheme(Config);

            // Each version's receive flag becomes a five-character bit string. Every '0' position
            // is checked against the award threshold for that position, from index 0 for
            // award_need_5 down to index 4 for award_need_1, using the count of themes held in
            // that version. Example: flag 5 gives "00101", so indexes 0, 1 and 3 are tested
            // against award_need_5, award_need_4 and award_need_2.
            char[] tempstr = TransformationToStr(item).ToCharArray();
            for (int i = 0; i < tempstr.Length; i++)
            {
                if (tempstr[i] == '0')
                {
                    if (i == 0)
                    {
                        tip = globallist.Count >= Config.award_need_5 ? true : false;
                    }
                    else if (i == 1)
                    {
                        tip = globallist.Count >= Config.award_need_4 ? true : false;
                    }
                    else if (i == 2)
                    {

                        tip = globallist.Count >= Config.award_need_3 ? true : false;
                    }
                    else if (i == 3)
                    {

                        tip = globallist.Count >= Config.award_need_2 ? true : false;
                    }
                    else if (i == 4)
                    {

                        tip = globallist.Count >= Config.award_need_1 ? true : false;
                    }
                }
                // The first threshold that is met ends both loops with true. A '0' whose threshold
                // is not met leaves tip false, and scanning continues.
                if (tip)
                {
                    break;
                }
            }
            if (tip)
            {
                break;
            }
        }
        return tip;
    }

    /// <summary>
    /// 将某个集合的领取状态转换为只有0或1构成的整型
    /// 
    /// 1为已经领取，0为没有领取
    /// 
    /// 返回值代表领取的奖励，即未领取的奖励按照字符串的顺序对应各自的领取情况
    /// </summary>
    /// <param name="cardVersionContent"></param>
    /// <returns></returns>
    public string TransformationToStr(CardVersionContent cardVersionContent)
    {
        // Binary form of receive_flag, left-padded with zeros to five digits, so the lowest bit
        // lands at index 4. Example: 5 gives "101", padded to "00101"; a value needing more than
        // five digits is returned unpadded.
        string tempstr = Convert.ToString(cardVersionContent.receive_flag, 2);
        int num = tempstr.Length;
        for (int i = 0; i < 5 - num; ++i)
        {
            tempstr = tempstr.Insert(0, "0");
        }
        return tempstr;
    }


    /// <summary>
    /// 获取该版本下拥有的主题
    /// </summary>
    /// <param name="Config"></param>
    /// <returns></returns>
    public List<int> OwnVersionTheme(CardCollectEditionConfig.cardcollectedition Config)
    {
        // ToolUtils.ConvertStrToInt parses Config.include into the version's theme ids. Only ids
        // present in the server's cardThemeDatas are counted, and a null or empty theme list
        // yields an empty result.
        List<int> templist = ToolUtils.ConvertStrToInt(Config.include);
        List<int> OwnThemeList = new List<int>();
        if (cardThemeDatas != null && cardThemeDatas.Count != 0)
        {
            foreach (CardThemeContent item in cardThemeDatas)
            {
                if (templist.Contains((int)item.theme_id))
                {
                    OwnThemeList.Add((int)item.theme_id);
                }
            }
        }

        return OwnThemeList;
    }

    /// <summary>
    /// 获取当前版本下的所有主题
    /// </summary>
    /// <param name="version"></param>
    /// <returns></returns>
    public List<Theme> GetThemesByVersionID(int version)
    {
        // Filters the config-built themes from GetThemeDatas by their Edition value.
        List<Theme> themelist = new List<Theme>();
        List<Theme> allthemelist = GetThemeDatas();
        foreach (Theme item in allthemelist)
        {
            if (item.Edition == version)
            {
                themelist.Add(item);
            }
        }
        return themelist;
    }

    /// <summary>
    /// 集齐比例
    /// </summary>
    /// <returns>The ownpro.</returns>
    public string GetCollectionFormart()
    {
        // Sums over every configured version the owned themes from OwnVersionTheme and the themes
        // listed in include, then formats the totals as "owned/total". Example: two versions with
        // 2 of 4 and 1 of 3 give "3/7".
        string tempPro = string.Empty;
        int count = 0, count2 = 0;
        Dictionary<int, CardCollectEditionConfig.cardcollectedition> verdic = CardCollectEditionConfig.GetDict();

        foreach (CardCollectEditionConfig.cardcollectedition item in verdic.Values)
        {
            count = count + OwnVersionTheme(item).Count;
            count2 = count2 + ToolUtils.ConvertStrToInt(item.include).Count;
        }
        tempPro = string.Format("{0}/{1}", count, count2);
        return tempPro;
    }
    public void ClearAllDatas()
    {
        // Resets the theme data and the owned-card list; cardVersionContents is left in place.
        cardThemeDatas = null;
        CardList = null;
    }

}
