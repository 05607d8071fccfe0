using UnityEngine;

public enum BattleFeiStateType
{
    /// <summary>
    /// None is -1, so a default value of 0 reads as Empty.
    /// </summary>
    None = -1,
    //空
    Empty,
    //出现
    Appear,
    //战灵槽里的战灵
    ZhanLing,
    //非战灵槽里的战灵 显示时
    WeiZhanLing, 
    //收藏在召唤师里
    InSummoner,
    //死亡
    Destroy,
}
