/*
 * Keeps the ids of systems whose unlock presentation has already played. SyncGuideData replaces
 * the list from a server list and broadcasts an update, and HasPlayedSystem answers membership.
 * Init must run before either of them.
 */
using System.Collections.Generic;

public class SystemManager : Singleton<SystemManager>
{
    private List<int> hasPlayedUnlockSystemLst;//已经播放完成解锁表现的系统id

    public override void Init()
    {
        base.Init();

        hasPlayedUnlockSystemLst = new List<int>();
    }

    public void ClearAll()
    {
        if (hasPlayedUnlockSystemLst != null)
        {
            hasPlayedUnlockSystemLst.Clear();
        }
    }

    public void SyncGuideData(List<int> fun_list)
    {
        // A null list leaves the set empty rather than unchanged.
        hasPlayedUnlockSystemLst.Clear();

        if (fun_list != null)
        {
            hasPlayedUnlockSystemLst.AddRange(fun_list);
        }

        Messenger.Broadcast(MSG_SYSTEM.MSG_SYSTEM_UPDATE.ToString());
    }

    /// <summary>
    /// 是否已经播放过解锁表现
    /// </summary>
    public bool HasPlayedSystem(int systemId)
    {
        return hasPlayedUnlockSystemLst.Contains(systemId);
    }
}
