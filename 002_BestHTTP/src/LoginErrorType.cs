using UnityEngine;


/// <summary>
/// Suceess is 0, so a default value reads as success, not as an error. The other codes follow
/// declaration order: Error_Sever is 1 and Error_Accounts_NoExist is 22. Inserting or reordering
/// members changes every later number. Any code compared to numbers from elsewhere then stops
/// matching, so new members should be added only at the end.
/// </summary>
public enum LoginErrorType
{
    /// <summary>
    /// 成功
    /// </summary>
    Suceess,
    /// <summary>
    /// 错误 服务器异常
    /// </summary>
    Error_Sever,
    /// <summary>
    /// 错误 用户名密码不正确
    /// </summary>
    Error_User_Pwd,
    /// <summary>
    /// 错误 ip限制
    /// </summary>
    Error_Ip_Limit,
    /// <summary>
    /// 错误 用户已存在
    /// </summary>
    Error_User_Exist,
    /// <summary>
    /// 错误  用户超过限制
    /// </summary>
    Error_User_Limit,
    /// <summary>
    /// 错误 已存在名称
    /// </summary>
    Error_Name_Exist,
    /// <summary>
    /// 错误 用户名不存在
    /// </summary>
    Error_User_Name,
    /// <summary>
    /// 错误 登陆次数已达到限制
    /// </summary>
    Error_login_Limit,
    /// <summary>
    /// 错误 登陆时二级验证没通过
    /// </summary>
    Error_login,
    /// <summary>
    /// 错误CardGroup 名醉有非法字符
    /// </summary>
    Error_Name_Invalid,
    /// <summary>
    /// 顶号错误 在另一个设备上登陆
    /// </summary>
    Error_Other_DevicesLogin,
    /// <summary>
    /// 错误 卡组已经被某个英雄编中所以无法删除
    /// </summary>
    Error_CardGroup_Battle,
    /// <summary>
    /// 错误 卡组名称长度超出限制
    /// </summary>
    Error_NameLength_Limit,
    /// <summary>
    /// 错误 卡组保存失败
    /// </summary>
    Error_CardGround_Save,
    /// <summary>
    /// 错误 默认卡组不能删除
    /// </summary>
    Error_Delete_CardGroup,
    /// <summary>
    /// 卡组名称不能超过10个长度
    /// </summary>
    Error_CardGroupName_Limit,
    /// <summary>
    /// 剩余卡牌数量小于最低限制数量40张
    /// </summary>
    Error_Remaining_card,
    /// <summary>
    /// 添加卡牌数量超出最大限制
    /// </summary>
    Error_Cards_Added,
    /// <summary>
    /// 颜色超过3种
    /// </summary>
    Error_Color_Limit,
    /// <summary>
    /// 卡牌数量过多
    /// </summary>
    Error_Cards_Number_Limit,
    /// <summary>
    /// 2个以上真要素卡
    /// </summary>
    Error_Discard,
    /// <summary>
    /// 账户无此设备绑定过的账户登陆
    /// </summary>
    Error_Accounts_NoExist
}
