/*
 * Shows one battle record row with its two players and starts a replay. LiveItem.SetData parses
 * the record's numeric string fields and passes each side's name, id, head, frame, rank, result
 * and card string to a LivePlayerItem. Invoke_ReqRecord plays a file already stored under
 * persistentDataPath/BattleRecord, or downloads it first behind a waiting overlay. Both paths end
 * in a confirm tooltip that starts BattlePlaybackManager. LivePlayerItem creates its head and
 * card-group children on first use and reuses them afterwards.
 */
using System.Collections.Generic;
using System.IO;
using TMPro;
using UnityEngine.UI;

public class LiveItem : UIItemBase<BattleRecord>
{
    public Text BattleTime;

    public Text LikeNum;
    public LivePlayerItem FsPlayerItem;
    public LivePlayerItem EsPlayerItem;

    public override void SetData(BattleRecord data)
    {
        base.SetData(data);
        //��ʼʵ����
        UnityEngine.Debug.LogError(data.record_key);
        // battle_time is read as seconds. For example, "125" gives a 2 min 5 s span to
        // GetRemainTime. int.Parse throws on any non-numeric field here and below.
        BattleTime.text = ToolUtils.GetRemainTime(new System.TimeSpan(0, 0, int.Parse(data.battle_time)));
        LikeNum.text = data.like_num;
        // win_type "1" means the first side won. The other side receives the negation, so exactly
        // one side shows a win.
        bool isWin = int.Parse(data.win_type) == 1;
        FsPlayerItem.SetData(data.fs_name, data.first_side, int.Parse(data.fs_head), int.Parse(data.fs_head_frame), int.Parse(data.fs_rank), isWin, data.fs_cards);
        EsPlayerItem.SetData(data.es_name, data.enmy_side, int.Parse(data.es_head), int.Parse(data.es_head_frame), int.Parse(data.es_rank), !isWin, data.es_cards);
    }


    /// <summary>
    /// �����ط�
    /// </summary>
    public void Invoke_ReqRecord()
    {
        if (Data == null)
        {
            return;
        }
        // record_key serves as the file name, and whether that file exists decides between
        // download and direct playback.
        if (!File.Exists(UnityEngine.Application.persistentDataPath + "/BattleRecord/" + Data.record_key))//���������
        {
            Singleton<ProxyBattleRecord>.Instance.GetBattleDataList(Data.record_key, DownloadRecordCallback);
            // The overlay stays up while the download runs; DownloadRecordCallback closes it on
            // success.
            WaitingUI.Instance.OpenWaitingUI(null, 5.0f, 93, 1);
        }
        else//����һ��
        {
            RENMERIODebuger.LogError("已经下载好 则需要直接进入战斗");
            StartBattlePlayback(Data.record_key);
        }
    }

    private void DownloadRecordCallback(bool success)
    {
        // On failure only an error is logged and the method returns before the overlay-closing
        // call.
        if (!success)
        {
            RENMERIODebuger.LogError("获取战斗记录失败");
            return;
        }
        WaitingUI.Instance.CloseWaitingUI(1);//��ʾ����ս��¼�ɹ�

        // Uses the record key of the item's Data as it stands when the callback runs.
        StartBattlePlayback(Data.record_key);
    }

    /// <summary>
    /// ��ʼս���ط�
    /// </summary>
    private void StartBattlePlayback(string record_key)
    {
        // Playback starts only if the player confirms, with LiveUI passed to the manager as the UI
        // type.
        TooltipUI.Instance.OpenOKCancelTooltip(TextUtil.PalyBattleRecordTip, TextUtil.OK, TextUtil.Cancel, delegate
        {
            Singleton<BattlePlaybackManager>.Instance.StartBattlePlayback(record_key, UIType.LiveUI);
        });
    }

    /// <summary>
    /// չʾ���ѿ���
    /// </summary>
    public void Invoke_Show_Friend_Card()
    {
        if (Data != null)
        {
            // The boolean picks the side of the record: true here, false in Invoke_Show_Enmy_Card.
            CardsShowUI.Open(Singleton<ProxyBattleRecord>.Instance.GetBattleCards(Data.record_key, true));
        }
    }

    /// <summary>
    /// չʾ���ѿ���
    /// </summary>
    public void Invoke_Show_Enmy_Card()
    {
        if (Data != null)
        {
            CardsShowUI.Open(Singleton<ProxyBattleRecord>.Instance.GetBattleCards(Data.record_key,false));
        }
    }
}


public class LivePlayerItem : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject HeadRoot;

    /// <summary>
    /// Created under HeadRoot on the first SetData, then reused.
    /// </summary>
    private HeadAndFrameItem headFrameItem;

    public UnityEngine.GameObject GroupParent;

    private CardGroupBaseItem cardGroupBaseItem;

    public Text Name;
    /// <summary>
    /// ͼ��
    /// </summary>
    public Image Rank;

    public Text RankName;

    public Text Win;
    /// <summary>
    /// ������
    /// </summary>
    /// <param name="playerName"></param>
    /// <param name="head"></param>
    /// <param name="headFrame"></param>
    /// <param name="rank"></param>
    /// <param name="win"></param>
    /// <param name="cardstr"></param>
    public void SetData(string playerName, string playerId, int head, int headFrame, int rank, bool win, string cardstr)
    {
        Name.text = playerName;
        if (headFrameItem == null)
        {
            headFrameItem = ToolUtils.CreateItem<HeadAndFrameItem>(HeadRoot, string.Empty);
        }

        headFrameItem.SetData(head, headFrame,playerId);
        UpdateRankIcon(rank);//��ʾ�ȼ�

        Win.text = win ? TextUtil.Win : TextUtil.Lose;
        // The card group is hidden first and shown again only when the string decodes to at least
        // one card. An empty string therefore leaves it hidden.
        GroupParent.SetActive(false);
        if (!string.IsNullOrEmpty(cardstr))
        {
            List<Card> cardList = new List<Card>();
            // ToHexCardGroupAndLV decodes the string into id/level pairs. Each id is mapped to a
            // card config id, and a Card is built with that level and 0.
            List<Define.CardGroupIDAndLv> cardGroupByHex = ToolUtils.ToHexCardGroupAndLV(cardstr);
            foreach (var one in cardGroupByHex)
            {
                //ֱ��ת����static"
                int cardConfigId = CardUtil.GetCardConfigId(one.id);
                //����id�������λ��
                cardList.Add(new Card(cardConfigId, one.lv, 0));
            }

            if (cardList != null && cardList.Count > 0)
            {
                //������Ҫ�����ż�
                GroupParent.SetActive(true);
                if (cardGroupBaseItem == null)
                {
                    cardGroupBaseItem = ToolUtils.CreateItem<CardGroupBaseItem>(GroupParent, string.Empty);
                }

                if (cardGroupBaseItem != null)
                {
                    cardGroupBaseItem.SetData(cardList);
                }
            }
        }
    }

    private void UpdateRankIcon(int rank)
    {
        // The rank is looked up in TournamentConfig. An unknown rank leaves the previous sprite
        // and name in place.
        var config = TournamentConfig.FindtournamentById(rank, true);
        if (config != null)
        {
            Rank.sprite = NorlaLix.UIPathDefines.GetSpriteByPath("Picture/BattleRecord/" + config.rankType);
            RankName.text = LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.TournamentConfig, config.id));
        }
    }
}
