/*
 * Holds shared effect prefab names and card frame colours as static fields, grouped by use. The
 * groups cover grid highlights, buffs, card use, spawning, crash, loss, guide and flash effects.
 * The fields are static and writable, so a value changed at run time applies to every later
 * reader.
 */
using UnityEngine;

public class FxUtil : MonoBehaviour
{
    #region fight

    //格子行动

    public static string FxGridAtkableSelf = "fx_com_blue_atkable";
    public static string FxGridMoveableSelf = "fx_com_blue_movable";
    public static string FxGridPointAtSelf = "fx_com_blue_PointAt";
    public static string FxGridSelectedSelf = "fx_com_blue_selected";   

    /// <summary>
    /// The Oppo set mirrors the Self set above, with red in place of blue in each prefab name.
    /// </summary>
    public static string FxGridAtkableOppo = "fx_com_red_atkable";
    public static string FxGridMoveableOppo = "fx_com_red_movable";
    public static string FxGridPointAtOppo = "fx_com_red_PointAt";
    public static string FxGridSelectedOppo = "fx_com_red_selected";

    public static string FxGridCanBackAttack = "fx_com_Counterattack";
    public static string FxGridAtktar = "fx_com_yellow_PointAt";

    public static string FxGridMoveableGrid_Self = "fx_com_white_square";
    /// <summary>
    /// The Oppo square differs from the Self one only by its _B suffix.
    /// </summary>
    public static string FxGridMoveableGrid_Oppo = "fx_com_white_square_B";        

    //治疗

    public static string FxBuffTauntHit = "fx_com_Taunt_hit";
    public static string FxBuffStateBuff = "fx_com_StateBuff";
    public static string FxBuffStateDeBuff = "fx_com_StateDeBuff";

    //使用卡

    public static string FxCanAssignOrUse = "fx_com_white_square";
    /// <summary>
    /// FxCanAssignOrUse above holds the same prefab name as FxGridMoveableGrid_Self.
    /// </summary>
    public static string FxPreAssign = "fx_com_blue_PlayerBorn_A";

    //usecard        

    public static string FxCanExternSpawnSelf = "fx_SpawnDatas_blue_on";
    public static string FxCanExternSpawnOppo = "fx_SpawnDatas_red_on";
    #endregion

    #region cardkuang
    public static string FxCardKuang = "fx_kapaikuang";
    /// <summary>
    /// Colour parts run from 0 to 1, so 103/255 ≈ 0.404. Yellow is therefore (1, 1, 0.404), green
    /// is (0.435, 1, 0.435) and blue is (0.294, 0.765, 1), all at full alpha.
    /// </summary>
    public static Color FxCardKuangColorYellow = new Color(1f, 1f, 103.0f / 255.0f, 1f);
    public static Color FxCardKuangColorGreen = new Color(111.0f / 255.0f, 1f, 111.0f / 255.0f, 1f);
    public static Color FxCardKuangColorBlue = new Color(75f / 255.0f, 195f / 255.0f, 1f, 1f);
    #endregion

    #region crash

    /// <summary>
    /// These five names share one prefab stem and are told apart by the A to E suffixes.
    /// </summary>
    public static string FxFeiObj = "fx_shuijing_A";
    public static string FxFeiNoInSide = "fx_shuijing_B";
    public static string FxFeiInSide = "fx_shuijing_C";
    public static string FxFeiRootInSummoner = "fx_shuijing_D";
    public static string FxFeiDestroyInSummoner = "fx_shuijing_E";

    #endregion

    public static string FxCard_Scene = "fx_Card";
    public static string Fx_Lose_ShuiJing_Self = "fx_lose_Blue";
    public static string Fx_Lose_ShuiJing_Oppo = "fx_lose_Red";

    public static string Fx_Pre_Dead = "fx_com_siwang";

    public static string Fx_Swap = "fx_com_swap";

    public static string Fx_UI_DROP_CARD_EMPTY = "CardItem_pb";

    /// <summary>
    /// These two are UI item names rather than fx_ names, and the opponent version adds _R.
    /// </summary>
    public static string Fx_UI_DROP_CARD_EMPTY_OPPO = "CardItem_pb_R";

    public static string Fx_Default_Hit = "fx_com_HitB";

    public static string Fx_FaLiYongDong = "fx_SCastEffB_faliyongdong";

    public static string FxUseBattleCardPa = "fx_sf";

    public static string FxClick = "fx_click";    

    #region 测试名字    

    /// <summary>
    /// FxPreAssign above is FxBornSelf's name with _A appended.
    /// </summary>
    public static string FxBornSelf = "fx_com_blue_PlayerBorn";
    public static string FxBornOppo = "fx_com_red_PlayerBorn";
    public static string FxRange = "fx_com_fanwei";
    /// <summary>
    /// These two equal the shared stem of the Self and Oppo grid names at the top.
    /// </summary>
    public static string FxGroupSelf = "fx_com_blue";
    public static string FxGroupOppo = "fx_com_red";
    public static string FxCardDestroy = "fx_CardDestroy";
    public static string FxRecovery = "fx_Character_Recovery";
    public static string FxGiveCard_1 = "fx_CardGenerate_Character";
    public static string FxGiveCard_2 = "fx_CardGenerate_Spells";
    public static string FxGiveCard_3 = "fx_CardGenerate_kuang";

    #endregion

    #region 闪烁

    public static string FlashFx = "fx_com_chufa";
    public static string FlashFx2 = "fx_com_chufa_2";
    #endregion


    #region 指引
    /// <summary>
    /// These share the fx_UI_icon_hand stem with the animation states that FxGuideDrag plays.
    /// </summary>
    public static string Guide_Click_Fx = "fx_UI_icon_hand_loop";
    public static string Guide_Mouse_OnOff_Fx = "fx_UI_icon_hand_onoff";
    #endregion

    #region 指引特效
    /// <summary>
    /// Each field in this region is named exactly after the prefab name it holds.
    /// </summary>
    public static string fx_com_feidian = "fx_com_feidian";
    public static string fx_com_chouka = "fx_com_chouka";
    public static string fx_com_bukejiaohuan = "fx_com_bukejiaohuan";

    public static string fx_com_TuiJian_attack = "fx_com_TuiJian_attack";
    public static string fx_com_TuiJian_move = "fx_com_TuiJian_move";
    public static string fx_com_TuiJian_selected = "fx_com_TuiJian_selected";
    public static string fx_UI_icon_TuiJian = "fx_UI_icon_TuiJian";

    #endregion
}
