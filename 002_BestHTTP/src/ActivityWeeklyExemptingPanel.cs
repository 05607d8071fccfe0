/*
 * Shows a weekly activity's time window and description, plus a scrolling list of card decks whose
 * ids come from the activity's param_list. ActivityPanel calls Init with the activity, which
 * stores it and runs UpdateUI. UpdateUI looks the decks up and hands the list to WeeklyDy as its
 * data provider.
 */
using MSG;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class ActivityWeeklyExemptingPanel : UISinglePanel
{
    public Text TitleTime;

    public Text Content;
    public DynamicInfinityScrollView WeeklyDy;

    msg_ActivityData _activitydata;
    private List<CardDeckConfig.carddeck> _datas = new List<CardDeckConfig.carddeck>();

    #region OVERRIDE
    public override void AddListener()
    {
        base.AddListener();
    }
    public override void ReleaseListener()
    {
        base.ReleaseListener();
    }
    #endregion

    #region update
    public void Init(msg_ActivityData activitydata)
    {
        _activitydata = activitydata;
        UpdateUI();
    }

    public override void UpdateUI()
    {
        base.UpdateUI();
        // Full start and end times joined by "~", each written as yyyy-MM-dd HH:mm:ss.
        TitleTime.text = ToolUtils.GetDataTime(_activitydata.start_time).ToString("yyyy-MM-dd HH:mm:ss") + "~" + ToolUtils.GetDataTime(_activitydata.end_time).ToString("yyyy-MM-dd HH:mm:ss");
        Content.text = LanguageConfig.Get(TextUtil.GetDescByItemId(TableType.ActivityConfig, (int)_activitydata.activity_id, true));
        // With no ids, the previous deck list (empty at first) is handed to the scroll view again.
        if (_activitydata.param_list != null && _activitydata.param_list.Count > 0)
        {
            _datas = GetCardDecks(_activitydata.param_list);
        }
        WeeklyDy.SetDataProvider(_datas);
    }

    private List<CardDeckConfig.carddeck> GetCardDecks(List<uint> cardDeckList)
    {
        List<CardDeckConfig.carddeck> datas = new List<CardDeckConfig.carddeck>();
        // Looks up each id in order and appends the result as returned, so there is one entry per
        // id.
        for (int i = 0, count = cardDeckList.Count; i < count; i++)
        {
            var carddeckId = (int)cardDeckList[i];
            var carddeck = CardDeckConfig.FindcarddeckById(carddeckId, false);
            datas.Add(carddeck);
        }
        return datas;
    }
    #endregion
}
