/*
 * Collects a run of following plot configs into sub-commands at construction and executes them
 * together.
 */
using UnityEngine;
using System.Collections.Generic;

public class PoltCommandGroup : PoltCommand
{
    List<PoltCommand> commands = new List<PoltCommand>();
    #region 初始化
    /// <summary>
    /// 限制命令组最大命令数量
    /// </summary>
    public const int CommandMaxCount = 15;
    public PoltCommandGroup(PoltConfig.polt polt, PoltUI ui) : base(polt, ui)
    {
        // Scans at most CommandMaxCount ids from _nextId: GroupOff ends the scan, Pause entries
        // are skipped, missing ids are logged, and _nextId advances past each id read. Starting at
        // 10 with 10 a tween, 11 Pause and 12 GroupOff, the group holds one command and _nextId
        // ends at 13.
        for (int i = 0; i < CommandMaxCount; i++)
        {
            PoltConfig.polt nextPolt = PoltConfig.FindpoltById(_nextId);
            if (nextPolt != null)
            {
                string name = PoltUtil.ParseCommand(nextPolt);

                //如果为 命令组结束 则退出查找
                if (name.Equals("GroupOff")) { _nextId++;break; }

                // 若为暂停指令，则忽略不记
                if (name.Equals("Pause")) { _nextId++; continue; }

                //将命令组含有的命令添加的列表中
                PoltCommand pc = PoltCommandParser.CreateCommand(nextPolt, _ui);

                if (pc != null)
                {
                    RENMERIODebuger.Log("子命令:" + nextPolt.id);
                    commands.Add(pc);
                }
               
            }
            else
            {
                RENMERIODebuger.LogError("查找不到PoltConfig, id:" + _nextId);
            }
            _nextId++;
            
        }

    }
    #endregion
    public override void OnExecute()
    {
        base.OnExecute();
        RENMERIODebuger.LogWarning("执行组合命令");

        //统一执行 每个子命令
        if (commands != null && commands.Count > 0)
        {
            // Sub-commands run in list order within this one call.
            for (int i = 0, size = commands.Count; i < size; i++)
            {
                commands[i].OnExecute();
            }
        }
           
    }
}
