/*
 * Models one stage built from a battle config. It lazily builds its list of levels from the
 * config, tracks overall progress through CurLv, and derives status, pass count, percentage and
 * selection from the levels. Setting CurLv pushes the new progress into every built level, so
 * level statuses follow the stage. Cost, reward and prerequisite data are read from the config on
 * first use and cached.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class Stage
{

    BattleConfig.battle _preConfig;
    int _curLv;
    List<StageLevel> _stageLevels;

    public int Index { get { return Config.show_order; } }

    public BattleConfig.battle PreConfig
    {
        get
        {
            // Looks up only for stage-type unlocks, where parameter holds the prerequisite battle
            // id; a null lookup result is retried on each access.
            if (Config.unlock == (int)StageUnlockType.Stage && _preConfig == null)
            {
                int stageId = ToolUtils.ConvertToInt(Config.parameter);
                _preConfig = BattleConfig.FindbattleById(stageId, false);
            }
            return _preConfig;
        }
    }

    public BattleConfig.battle Config { get; private set; }

    /// <summary>
    /// 副本状态
    /// </summary>
    public StageStatus Status { get; private set; }

    /// <summary>
    /// 关卡进度 百分比
    /// </summary>
    public int Schedule
    {
        get
        {
            List<StageLevel> stageList = GetStageLevels();
            int sum = 0;
            foreach (var item in stageList)
            {
                if (item.IsPass())
                {
                    sum++;
                }
            }
            // Percentage of passed levels, rounded: 2 passed out of 3 gives 66.67, returned as 67.
            return Mathf.RoundToInt((sum * 1.0f / stageList.Count) * 100);
        }
    }

    /// <summary>
    /// 进度值
    /// </summary>
    public int CurLv
    {
        get
        {
            return _curLv;
        }

        set
        {
            // Any change reopens the stage and refreshes the built levels; a negative value then
            // marks the stage passed, for example -1 when every level is cleared.
            if (_curLv != value)
            {
                _curLv = value;
                Status = StageStatus.Open;
                if (_stageLevels != null)
                {
                    foreach (var item in _stageLevels)
                    {
                        item.RefreshStatus(_curLv);
                    }
                }
                if (_curLv < 0)
                {
                    Status = StageStatus.Pass;
                }
            }
        }
    }

    /// <summary>
    /// 进入关卡需要的资源
    /// </summary>
    List<ItemModel> _costList;

    public Stage(BattleConfig.battle config)
    {
        Config = config;
        Status = StageStatus.UnOpened;
    }

    /// <summary>
    /// 是否资源解锁
    /// </summary>
    /// <returns></returns>
    public bool IsResUnlock()
    {
        return Config.unlock == (int)StageUnlockType.Res;
    }

    /// <summary>
    /// 进入关卡需要节点资源
    /// </summary>
    /// <returns></returns>
    public List<ItemModel> GetCostRes()
    {
        // Parses parameter as an item list whatever the unlock type, and caches the first result.
        if (_costList == null)
        {
            _costList = ItemHelper.ConvertToItemModels(Config.parameter);
        }
        return _costList;
    }

    /// <summary>
    /// 通关关卡数
    /// </summary>
    /// <returns></returns>
    public int GetPassCount()
    {
        int num = 0;
        List<StageLevel> stageList = GetStageLevels();
        int count = stageList.Count;
        for (int i = 0; i < count; i++)
        {
            var item = stageList[i];
            if (item.IsPass())
            {
                num++;
            }
        }
        return num;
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

    private string _BuildRewardStr()
    {
        StringBuilder sb = new StringBuilder();
        ToolUtils.AppendAwardString(sb, Config.award_item);
        ToolUtils.AppendAwardString(sb, Config.award_money);
        return sb.ToString();
    }

    /// <summary>
    /// 解锁类型
    /// </summary>
    public enum StageUnlockType
    {
        None = 1,
        Stage = 2,
        Res = 3
    }

    public List<StageLevel> GetStageLevels()
    {
        if (_stageLevels == null)
        {
            _stageLevels = new List<StageLevel>();
            int levelId = -1;
            // include_stage lists level ids separated by '~'. For "101~abc~102" the non-number is
            // skipped and, if both ids are found, they get Index 1 and 2. Ids missing from the
            // config are logged and take no index.
            string[] levelIds = Config.include_stage.Split('~');
            int levelCount = 0;
            foreach (var item in levelIds)
            {
                if (int.TryParse(item, out levelId))
                {
                    BattleStageConfig.battlestage levelConfig = BattleStageConfig.FindbattlestageById(levelId, false);
                    if (levelConfig != null)
                    {
                        // Levels take the progress at build time; later CurLv changes reach them
                        // through the setter.
                        _stageLevels.Add(new StageLevel(levelConfig, ++levelCount, _curLv));
                    }
                    else
                    {
                        RENMERIODebuger.LogError("查找不到配置battlestage,id:" + levelId);
                    }
                }
            }
        }
        return _stageLevels;
    }

    public StageLevel GetStageLevel(int id)
    {
        return GetStageLevels().Find(item => item.Config.id == id);
    }

    /// <summary>
    /// Stars map to levels by position, and entries past the level count are ignored and not
    /// summed, so [3,2,1,3] over three levels gives StartCount 6.
    /// </summary>
    public void SetStageLevelStar(List<int> stars)
    {
        var config = GetStageLevels();
        int totalStar = 0;
        for (int i = 0; i < stars.Count; i++)
        {
            if(i<config.Count)
            {
                config[i].SetStarNum(stars[i]);
                totalStar += stars[i];
            }
        }
        StartCount = totalStar;
    }

    public int GetSelectLv()
    {
        // When every level is cleared, selects the last level's id; otherwise it returns the
        // progress value itself, which is a level id.
        if (StageLevel.PassLevel(CurLv))
        {
            int index = GetStageLevels().Count - 1;
            return GetStageLevels()[index].Config.id;
        }

        return CurLv;
    }

    public bool RewardMask { get; set; }

    public int RewardMaskStage { get; set; }

    public int StartCount { get; set; }
}
