/*
 * Fills one row of the popularity leaderboard from a PlayerInfo: name, rank badge or number, head
 * and frame, server name, level and praise count. Rank comes from the fixed board key 100 with no
 * glory type. The row does not listen for sync broadcasts, so it refreshes only when SetData is
 * called.
 */
using NorlaLix;
using UnityEngine;
using UnityEngine.UI;

public class PopularityGridItem : UIItemBase<PlayerInfo>
{
    public Image RankIco, RankPic;
    public Text RankTxt;
    public Text PlayerName, Lv, ServerName, PraiseTxt;
    public Transform headParent;

    DBPlayerData bPlayerData;

    HeadAndFrameItem headAndFrameItem;

    protected override void OnLoad()
    {
        base.OnLoad();
        bPlayerData = Singleton<ProxyLogin>.Instance.GetDbPlayerData();
    }
    public override void SetData(PlayerInfo data)
    {
        base.SetData(data);
        // An empty row is left as it was.
        if (_data == null)
        {
            return;
        }
        GetGameDatas();
    }

    void GetGameDatas()
    {

        if (bPlayerData.player_id == _data.id)
        {
            PlayerName.text = "<color='#14B9E6FF'>" + _data.player_name + "</color>";
        }
        else
        {
            PlayerName.text = _data.player_name;
        }


        // Key 100 with GolryType.None selects the popularity board. Ranks of 3 or less, including
        // 0 or below, show an image with suffix rank+1.
        int rank = Singleton<ProxyLevelRank>.Instance.GetRank(int.Parse(_data.id), 100, GolryType.None, true);
        if (rank <= 3)
        {
            Display(false);
            RankIco.sprite = UIPathDefines.GetSpriteByPath(string.Format("Picture/BattleRecord/icon_c(2)_0{0}", rank + 1));
        }
        else
        {
            Display(true);
            RankTxt.text = rank + string.Empty;
        }
        if (headAndFrameItem == null)
        {
            // Created once under headParent and reused; icon and head_frame must be integer text.
            headAndFrameItem = ToolUtils.CreateItem<HeadAndFrameItem>(headParent.gameObject, string.Empty);
            headAndFrameItem.transform.localScale = Vector3.one * 0.6f;
        }
        if (headAndFrameItem != null)
        {
            headAndFrameItem.SetData(int.Parse(_data.icon), int.Parse(_data.head_frame), _data.id);
        }

        //服务器显示
        var msg = Singleton<ProxyLogin>.Instance.ServerListMsg.server_list;
        // The first matching server wins; with no match, the label keeps its previous text.
        for (int i = 0; i < msg.Count; i++)
        {
            if (msg[i].server_id == _data.server_id)
            {
                ServerName.text = msg[i].name;
                break;
            }
        }
        // A level of "0" is shown as Lv.1; any other text is shown as given.
        Lv.text = _data.level == "0" ? "Lv.1" : "Lv." + _data.level;
        PraiseTxt.text = _data.honor + string.Empty;
    }

    public void Invoke_Click()
    {
        if (_data != null)
        {
            FriendInfoUI.Instance.Show(int.Parse(_data.id), false, (int)SocialFriendsState.Rank);

        }
    }
    /// <summary>
    /// true shows the number and its background picture and hides the badge icon; false does the
    /// reverse.
    /// </summary>
    void Display(bool isShow)
    {
        RankPic.gameObject.SetActive(isShow);
        RankIco.gameObject.SetActive(!isShow);
        RankTxt.gameObject.SetActive(isShow);
    }
}
