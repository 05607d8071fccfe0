using UnityEngine;



/// <summary>
/// The hp value is set as a float.
/// </summary>
public interface UnitHp
{
    /// <summary>
    /// 设置血量
    /// </summary>
    void SetHp(float value);
}
