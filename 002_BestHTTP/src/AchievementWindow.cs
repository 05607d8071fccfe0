/*
 * Turns server cup data plus its config row into an achievement view model, and an arena reward
 * config row into a reward model. Achievement reads progress, state and last time from the
 * MSG.CupData given to Init, decides from the config whether a reward exists, and builds its
 * reward item list once on first request. Two static comparers order achievements for a list and
 * by group.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Achievement
{
    /// <summary>
    /// Set by Init. Progress, CurState and LastTime fall back to zero when it is null, but the
    /// state checks below read it directly, so Init must run with non-null data before they are
    /// used.
    /// </summary>
    private MSG.CupData _cupData;

    /// <summary>
    /// Built on the first GetItemModels call and reused after that, so later changes to Config are
    /// not picked up.
    /// </summary>
    private List<ItemModel> _awardList;

    public CupConfig.cup Config { get; private set; }

    public int Progress
    {
        get { return (int) (_cupData != null ? _cupData.cup_progress : 0); }
    }

    public uint CurState
    {
        get { return _cupData != null ? _cupData.cup_state : 0; }
    }

    public string LastTime
    {
        get
        {
            // Scales last_time by 1000 before passing it to ToolUtils.GetDateFromLong; with no cup
            // data the value is 0.
            var time = (long) (_cupData != null ? _cupData.last_time * 1000 : 0);

            return ToolUtils.GetDateFromLong(time).ToString("yyyy.MM.dd");
        }
    }

    public void Init(MSG.CupData cupData, CupConfig.cup cup)
    {
        _cupData = cupData;
        Config = cup;
    }

    /// <summary>
    /// cup_state is read as 0, 1 or 2: IsFinish is true for 1 and 2, and for achievements with a
    /// reward IsGetReward picks 1 and IsRewardFinish picks 2.
    /// </summary>
    public bool IsNone()
    {
        return _cupData.cup_state == 0;
    }

    public bool IsGetReward()
    {
        return IsReward() && _cupData.cup_state == 1;
    }

    public bool IsRewardFinish()
    {
        return IsReward() && _cupData.cup_state == 2;
    }

    /// <summary>
    /// A reward exists when either the item or the money reward string is non-empty.
    /// </summary>
    public bool IsReward()
    {
        return !string.IsNullOrEmpty(Config.i_Reward) || !string.IsNullOrEmpty(Config.m_Reward);
    }

    public bool IsFinish()
    {
        return _cupData.cup_state == 1 || _cupData.cup_state == 2;
    }

    public bool IsShowPoint()
    {
        return Config.ShowValue > 0;
    }

    public List<ItemModel> GetItemModels()
    {
        if (_awardList == null)
        {
            _awardList = ItemHelper.ConvertToItemModels(_BuildRewardStr());
        }

        return _awardList;
    }

    private string _BuildRewardStr()
    {
        var rewardStr = new System.Text.StringBuilder();

        ToolUtils.AppendAwardString(rewardStr, Config.i_Reward);
        ToolUtils.AppendAwardString(rewardStr, Config.m_Reward);

        return rewardStr.ToString(); 
    }

    public enum State
    {
        None,
        Reward,
        Finish,
    }

    public static int SortByList(Achievement Achievement1, Achievement Achievement2)
    {
        // Order: achievements whose group has a reward tip come first, then those with CurState
        // equal to State.Finish (2), then ascending iSort. Each bool test compares the second item
        // to the first so that true sorts ahead; e.g. tip true for 1 and false for 2 gives
        // false.CompareTo(true) = -1, placing 1 first.
        var hasRewardTip1 = Singleton<ProxyAchievement>.Instance.IsRewardTip(Achievement1.Config.Group);
        var hasRewardTip2 = Singleton<ProxyAchievement>.Instance.IsRewardTip(Achievement2.Config.Group);

        var ret = hasRewardTip2.CompareTo(hasRewardTip1);
        if (ret == 0)
        {
            var finish1 = Achievement1.CurState == (uint)Achievement.State.Finish;
            ret = (Achievement2.CurState == (uint) Achievement.State.Finish).CompareTo(finish1);
        }

        if (ret == 0)
        {
            ret = Achievement1.Config.iSort.CompareTo(Achievement2.Config.iSort);
        }

        return ret;
    }

    public static int SortByGroup(Achievement Achievement1, Achievement Achievement2)
    {
        // Ascending by the config's GroupSort.
        return Achievement1.Config.GroupSort.CompareTo(Achievement2.Config.GroupSort);
    }
}

/// <summary>
/// Arena reward row; like Achievement, it builds its item list once from award_item followed by
/// award_money, then caches it.
/// </summary>
public class ArenaAward
{
    private List<ItemModel> _itemModels;

    public ArenaAward(ArenaAwardConfig.arenaaward arenaaward)
    {
        Config = arenaaward;
    }

    public ArenaAwardConfig.arenaaward Config { get; private set; }

    public List<ItemModel> GetItemModels()
    {
        if (_itemModels == null)
        {
            var awardStr = new System.Text.StringBuilder();

            ToolUtils.AppendAwardString(awardStr, Config.award_item);
            ToolUtils.AppendAwardString(awardStr, Config.award_money);

            _itemModels = ItemHelper.ConvertToItemModels(awardStr.ToString());
        }

        return _itemModels;
    }
}
