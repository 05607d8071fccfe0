/*
 * Holds a team's logo id, which Init sets.
 */
using UnityEngine;

public class TeamFlag
{
    public int logoId;

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init(int id)
    {
        logoId = id;
    }
}
