using UnityEngine;

/// <summary>
/// 登陆状态
/// </summary>
public enum LoginStateType
{
    /// <summary>
    /// 正在登陆
    /// </summary>
    Unlogin,
    /// <summary>
    /// 账户中心返回登陆成功
    /// </summary>
    HttpLogin,
    /// <summary>
    /// 进入WorldServer成功
    /// </summary>
    EnterWorldLogin,
}
