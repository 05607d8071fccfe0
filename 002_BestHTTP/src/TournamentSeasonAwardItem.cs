/*
 * Shows one tournament-season reward slot. SetData reads the shared season, rank and character
 * messages and uses one character of get_reward_mask plus the current rank to choose a state:
 * already claimed, claimable or not yet reached. It then sets the icon and the flashlight to match
 * that state. A click either sends the reward request when the slot is claimable or opens a detail
 * popup of the reward items. SetData must run before any click, because it fills the _tourseason
 * and themeType fields that Invoke_Click reads.
 */
using UnityEngine;
using UnityEngine.UI;
using MSG;

public class TournamentSeasonAwardItem : MonoBehaviour
{
    public Image Icon;

    [Header("未领取时显示")]
    public GameObject FlashlightObj;
    [Header("领取时显示")]
    public GameObject LightObj;
    public Sprite AlredySpt;
    public Sprite RewardSpt;

    /// <summary>
    /// Season record used for the icon and the click. When the synced season_id is not positive,
    /// season 1 is looked up instead.
    /// </summary>
    TournamentSeason.tournamentseason _tourseason;
    SyncSeasonMsg syncSeasonMsg;
    SyncRankMsg syncRankMsg;
    SyncCharMsg syncCharMsg;
    ThemeType themeType;

    private void Awake()
    {
        EventTriggerListener.Get(gameObject).onClick += Invoke_Click;
    }

    public void SetData(int index)
    {
        syncSeasonMsg = Singleton<ProxyRank>.Instance.SyncSeasonMsg;
        syncRankMsg = Singleton<ProxyRank>.Instance.SyncRankMsg;
        syncCharMsg = Singleton<ProxyUser>.Instance.SyncCharMsg;
        _tourseason = TournamentSeason.FindtournamentseasonById(syncSeasonMsg.season_id > 0 ? syncSeasonMsg.season_id : 1, false);
        LightObj.gameObject.SetActive(false);
        // TransformationToStr is called with 2, and the string is then read by character. Index 1
        // reads character 1 and index 2 reads character 0, so the string needs at least two
        // characters; '0' means not yet claimed.
        string numStr = ToolUtils.TransformationToStr(syncRankMsg.get_reward_mask, 2);
        char[] list = numStr.ToCharArray();
        if (index == 1)
        {
            //赛季奖励
            if (list[2 - index] == '0')
            {
                //判断是否可领取
                TournamentSeason.tournamentseason _tourseason = TournamentSeason.FindtournamentseasonById(syncSeasonMsg.season_id, false);

                // This inner lookup uses the raw season_id with no fallback, so a missing season
                // gives Havnot. The slot is claimable when tournament_id2 is at or below now_rank,
                // e.g. tournament_id2 5 and now_rank 7 gives Can.
                themeType = _tourseason != null && _tourseason.tournament_id2 <= syncRankMsg.now_rank ? ThemeType.Can : ThemeType.Havnot;
            }
            else
                themeType = ThemeType.Already;
        }
        else if (index == 2)
        {
            //排位赛奖励
            if (list[2 - index] == '0')
            {
                TournamentSeason.tournamentseason _tourseason = TournamentSeason.FindtournamentseasonById(syncSeasonMsg.season_id, false);

                themeType = _tourseason != null && _tourseason.tournament_id2 <= syncRankMsg.now_rank ? ThemeType.Can : ThemeType.Havnot;
            }
            else
                themeType = ThemeType.Already;
        }
        // The icon comes from the first reward_item2 entry of the field _tourseason, which is the
        // record found with the fallback to season 1.
        Icon.sprite = ItemHelper.GetItemSprite(ItemHelper.ConvertToItemModels(_tourseason.reward_item2)[0].Config);
        if (themeType == ThemeType.Already)
            FlashlightObj.gameObject.SetActive(false);
        else if (themeType == ThemeType.Can)
            FlashlightObj.gameObject.SetActive(true);
        else
            FlashlightObj.gameObject.SetActive(false);
    }

    void Invoke_Click(GameObject go)
    {
        if (_tourseason != null && themeType == ThemeType.Can)
        {
            LightObj.gameObject.SetActive(true);
            // The request always passes 2, the same value TournamentUI gives to SetData.
            Singleton<ProxyRank>.Instance.MSG_GET_RANK_REWARD_REQ(2);
        }
        else
        {
            // Any other state only previews the reward list; nothing is requested.
            if(_tourseason != null)
            RewardDetailUI.Create(ItemHelper.ConvertToItemModels(_tourseason.reward_item2), string.Empty, string.Empty);
        }
    }
  
}
