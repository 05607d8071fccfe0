/*
 * Wraps one level config with a 1-based position and a status derived from the stage's progress
 * value, plus cached reward items and the prerequisite level config when one is set. Status
 * changes only through RefreshStatus, which the constructor and Stage's CurLv setter call.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class StageLevel
{
    public int Star { get; private set; }
    public StageLevel(BattleStageConfig.battlestage config, int index, int curLevel)
    {
        Config = config;
        Index = index;
        if (Config.front > 0)
        {
            // front > 0 marks a prerequisite; otherwise PreConfig stays null and GetPreStageName
            // returns an empty string.
            PreConfig = BattleStageConfig.FindbattlestageById(Config.front, false);
        }
        RefreshStatus(curLevel);
    }

    public StageStatus Status { get; private set; }

    public BattleStageConfig.battlestage Config
    {
        get;
        private set;
    }

    public BattleStageConfig.battlestage PreConfig
    {
        get;
        private set;
    }

    /// <summary>
    /// 从1开始的序号
    /// </summary>
    public int Index
    {
        get;
        protected set;
    }

    /// <summary>
    /// 当前进度
    /// </summary>
    public int CurLevel { get; private set; }

    public void RefreshStatus(int curLevel)
    {
        CurLevel = curLevel;
        // Progress is a level id compared against this level's id. With progress 105, level 103 is
        // Pass, 105 is Open and 107 is UnOpened, and -1 passes every level.
        if (PassLevel(curLevel) || Config.id < curLevel)
        {
            Status = StageStatus.Pass;
        }
        else if (Config.id == curLevel)
        {
            Status = StageStatus.Open;
        }
        else
        {
            Status = StageStatus.UnOpened;
        }
    }

    /// <summary>
    /// 前置关卡名
    /// </summary>
    /// <returns></returns>
    public string GetPreStageName()
    {
        return PreConfig != null ? PreConfig.name : string.Empty;
    }

    List<ItemModel> _awardList;
    /// <summary>
    /// 前往界面，需要显示的预览奖励
    /// </summary>
    /// <returns></returns>
    public List<ItemModel> GetAwardItems()
    {
        if (_awardList == null)
        {
            _awardList = ItemHelper.ConvertToItemModels(_BuildRewardStr());
        }
        return _awardList;
    }

    /// <summary>
    /// 是否开启
    /// </summary>
    /// <returns></returns>
    public bool IsOpen()
    {
        return Status == StageStatus.Open || Status == StageStatus.Pass;
    }

    /// <summary>
    /// 是否通过
    /// </summary>
    /// <returns></returns>
    public bool IsPass()
    {
        return Status == StageStatus.Pass;
    }

    /// <summary>
    /// 是否被锁
    /// </summary>
    /// <returns></returns>
    public bool IsLock()
    {
        return Status == StageStatus.UnOpened;
    }

    /// <summary>
    /// 是否是固定牌组 0 自由构筑
    /// </summary>
    /// <returns></returns>
    public bool IsFixedCardGroup()
    {
        // uesr_deck 0 means free deck building; any positive value means a fixed deck.
        return Config.uesr_deck > 0;
    }
    private string _BuildRewardStr()
    {
        StringBuilder sb = new StringBuilder();
        ToolUtils.AppendAwardString(sb, Config.award_item);
        ToolUtils.AppendAwardString(sb, Config.award_money);
        return sb.ToString();
    }
     
    /// <summary>
    /// 进度为-1表示全部通关
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public static bool PassLevel(int level)
    {
        // RefreshStatus checks this first because -1 is smaller than every level id, so the id
        // comparison alone would lock every level.
        return level == -1;
    }

    public void SetStarNum(int starNum)
    {
        Star = starNum;
    }
}
