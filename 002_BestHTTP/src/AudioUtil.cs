/*
 * Holds the name strings of voice and UI sound clips, plus one numeric warning threshold, all as
 * compile-time constants with no state or methods. The comment above each constant gives its use.
 * Battle_UseCard_Myself and Battle_UseCard_Oppo name the same clip.
 */
using UnityEngine;

public static class AudioUtil
{
    //战斗音效见 AudioDetailDefine
    public const string IcannotSummon = "Voice_wufazhaohuan";

    /// <summary>
    /// The constants from here through WillChangeCards use the Voice_ prefix, while most clips
    /// below use UISfx_.
    /// </summary>
    public const string IcannotExcuteCommand = "Voice_no_commond";

    public const string PleaseSelectRightTarget = "Voice_select_target";

    public const string NoEnoughEnergy = "Voice_falibuzu";

    public const string WillChangeCards = "Voice_huanpai";

    /// <summary>
    /// The only numeric member is a float, not a clip name, so it cannot stand in where a sound
    /// path string is expected.
    /// </summary>
    public const float REMAIN_TIME_WARN = 5;

    //综合
    public const string Card_Drag_End = "UISfx_fangrukazu";

    //点击
    public const string Selected = "UISfx_xuanzhong";

    //充值成功
    public const string Pay_Sucess = "UISfx_chongzhi";

    //抽牌
    public const string Battle_Draw_Card = "UISfx_zhandouchoupai";

    //出卡（英雄）
    public const string Battle_UseCard_Myself = "sfx_born";

    //出卡（英雄）
    public const string Battle_UseCard_Oppo = "sfx_born";

    //完成成就
    public const string AchievementFinish = "UISfx_huodechengjiu";

    //倒计时
    public const string OnTick1 = "UISfx_huanpaidaojishi";

    /// <summary>
    /// Listed under the same countdown heading as OnTick1, but it names a different clip.
    /// </summary>
    public const string OnTick2 = "UISfx_huihedaojishi";

    //晋级
    public const string Rank_Up = "UISfx_shengduan";

    //降级
    public const string Rank_Down = "UISfx_jiangduan";

    //棋盘发光（可用/可选）
    public const string Grid_Func_Active = "UISfx_feidianjihuo";

    //解锁卡包/开宝箱
    public const string Open_Card_Bag = "UISfx_kaikabao1";

    //分解卡牌
    public const string Card_Resolve = "UISfx_fenjiekapai";

    /// <summary>
    /// Shares the purchase theme with Pay_Sucess but names a separate clip, so each can be changed
    /// on its own.
    /// </summary>
    public const string Buy_Sucess = "UISfx_goumaichenggong";

    //卡牌升级
    public const string Card_Upgrade = "UISfx_kapaishengji";

    //使用道具
    public const string Use_Item = "UISfx_shiyongdaoju";

    // 游戏胜利
    public const string Battle_Win = "UISfx_zhandoushengli";
    // 游戏失败
    public const string Battle_Fail = "UISfx_zhandoushibai";

    // 英雄死亡
    public const string Battle_Hero_Die = "UISfx_rongjiexiaoshi";

    // 地块移动
    public const string Battle_Move = "Voice_moved";

    // 英雄攻击
    public const string Battle_Attack = "Voice_attacked";
}
