/*
 * Decides whether a game system is unlocked and drives the unlock popup. IsUnlock checks a global
 * enable switch, then the system's level or rank condition, then an optional guide requirement,
 * and it can show a lock tip. HandleSystemUnlock walks the cached, sorted system configs and opens
 * the unlock UI for the first newly unlocked system that SystemManager has not yet seen.
 * GetAllSystemConfigs builds that cache once from SystemConfig.
 */
using static Define;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class SystemUtil
{
    private static List<SystemConfig.system> _systemConfigs;

    public static bool IsUnlock(int system_id, bool isTip = false, bool systemEnable = true)
    {
        SystemConfig.system config = SystemConfig.FindsystemById(system_id, false);
        return IsUnlock(config, isTip, systemEnable);
    }

    public static bool IsUnlock(SystemConfig.system data, bool isTip = false, bool systemEnable = true)
    {
        // With systemEnable true and the global switch on, every system counts as unlocked, even
        // with null data, and no tip is shown.
        if (systemEnable && GameConfig.Instance.GuideStaticData.SystemEnable)
        {
            return true;
        }
        if (data == null)
        {
            RENMERIODebuger.LogWarning("SystemUtil.IsUnlock()/data == null");
            return false;
        }

        bool isUnlock = false;

        //类型1：玩家等级
        if (data.type == 1)
        {
            if (ProxyUser.Instance.SyncCharMsg == null)
            {
                RENMERIODebuger.LogError("SystemUtil.IsUnlock()/ " + "ProxyUser.Instance.SyncCharMsg == null");
            }
            else
            {
                isUnlock = ProxyUser.Instance.SyncCharMsg.level >= data.value;
                if (!isUnlock)
                {
                    RENMERIODebuger.LogError(string.Format("SystemUtil.IsUnlock()/系统id == {0}, 玩家等级 == {1}, 解锁等级 == {2}"
                        , data.id, ProxyUser.Instance.SyncCharMsg.level, data.value));
                }
            }
        }
        //类型2：玩家段位
        else if (data.type == 2)
        {
            if (ProxyRank.Instance.SyncRankMsg == null)
            {
                RENMERIODebuger.LogError("SystemUtil.IsUnlock()/ " + "ProxyUser.Instance.SyncRankMsg == null");
            }
            else
            {
                isUnlock = ProxyRank.Instance.SyncRankMsg.max_rank >= data.value;
                if (!isUnlock)
                {
                    RENMERIODebuger.LogError(string.Format("SystemUtil.IsUnlock()/系统id == {0}, 玩家段位 == {1}, 解锁段位 == {2}"
                        , data.id, ProxyRank.Instance.SyncRankMsg.max_rank, data.value));
                }
            }
        }

        // The tip reflects only the level or rank condition, and it is shown before the guide
        // check.
        if (!isUnlock && isTip)
        {
            SystemLockTip(data);
        }

        //功能指定的引导id未完成，系统锁
        if (data.need_guide > 0
            && ProxyGuide.Instance.GuideModel.HasFinishGuide(data.need_guide) == false)
        {
            RENMERIODebuger.LogWarning(string.Format("SystemUtil.IsUnlock()/系统id == {0}, 未完成指定引导id == {1}", data.id, data.need_guide));
            isUnlock = false;
        }

        return isUnlock;
    }

    public static bool HandleSystemUnlock()
    {     
        if (BattleManager.Instance.IsEnterBattle)//存在战斗中,不处理系统解锁显示
        {
            return false;
        }
        if (GuideManager.Instance.IsGuiding)//存在引导中,不处理系统解锁显示
        {
            return false;
        }
        // Nothing is shown while an unlock UI is already open, so only one popup runs at a time.
        if (UIManager.Instance.GetCurUI(UIType.SystemUnlockUI) != null)
        {
            return false;
        }

        bool playAnim = false;
        List<SystemConfig.system> systemConfigs = GetAllSystemConfigs();
        foreach (SystemConfig.system system in systemConfigs)
        {
            //满足解锁条件且还未播放过解锁界面弹出特效
            if (IsUnlock(system.id) && !SystemManager.Instance.HasPlayedSystem(system.id) && system.pop_unlock_ui != 0)
            {
                UIManager.Instance.CloseUIs(new List<UIType>() { UIType.MainUI });
                UIManager.Instance.OpenUI(UIType.SystemUnlockUI);
                Messenger.Broadcast<int>(MSG_SYSTEM.MSG_SYSTEM_SYSTEM_UNLOCK.ToString(), system.id);
                ProxyGuide.Instance.MSG_ADD_GUIDE_NEW_FUN(system.id);
                playAnim = true;
                // Only the first match in sorted order is shown per call; later matches need
                // another call.
                break;
            }
        }

        return playAnim;
    }

    public static List<SystemConfig.system> GetAllSystemConfigs()
    {
        return GetAllSystemConfigs(true);
    }

    public static List<SystemConfig.system> GetAllSystemConfigs(bool sort)
    {
        // The list is built once and shared. The sort flag matters only on the first call, and
        // callers receive the cached list itself.
        if (_systemConfigs == null)
        {
            _systemConfigs = new List<SystemConfig.system>();
            _systemConfigs.AddRange(SystemConfig.GetDict().Values);
            if (sort)
            {
                _systemConfigs.Sort(CompareToSystemConfig);
            }
        }
        return _systemConfigs;
    }

    /// <summary>
    /// 排序比较方法
    /// </summary>
    private static int CompareToSystemConfig(SystemConfig.system system1, SystemConfig.system system2)
    {
        // Configs are ordered by type, then by value; for example, (1,5) comes before (1,10),
        // which comes before (2,1).
        int result = system1.type.CompareTo(system2.type);
        if (result == 0)
        {
            result = system1.value.CompareTo(system2.value);
        }
        return result;
    }

    /// <summary>
    /// 根据当锁类型，tip提示系统未达条件
    /// </summary>
    private static void SystemLockTip(SystemConfig.system systemData)
    {
        string strTip = string.Empty;
        if (systemData.type == 1)
        {
            strTip = string.Format(TextUtil.SystemLockTip, systemData.value);
        }
        else if (systemData.type == 2)
        {
            // For rank locks, the value is a tournament id, and that tournament's localized name
            // fills the tip.
            var config = TournamentConfig.FindtournamentById(systemData.value, false);
            string tournamentName = LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.TournamentConfig, config.id));
            strTip = string.Format(TextUtil.SystemLockRankTip, tournamentName);
        }
        // Types other than 1 and 2 produce no tip.
        if (string.IsNullOrEmpty(strTip) == false)
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, strTip);
        }
    }

    public static SystemConfig.system GetSystemConfigByBindUI(string uiName)
    {
        SystemConfig.system config = null;
        if (string.IsNullOrEmpty(uiName) == false)
        {
            List<SystemConfig.system> configs = SystemUtil.GetAllSystemConfigs();
            foreach (SystemConfig.system sys in configs)
            {
                // Returns the first config in sorted order that is bound to this UI name, or null
                // when none matches or the name is empty.
                if (sys.bind_ui == uiName)
                {
                    config = sys;
                    break;
                }
            }
        }

        return config;
    }
}
