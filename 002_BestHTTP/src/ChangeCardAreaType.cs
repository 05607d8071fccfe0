using UnityEngine;

/// <summary>
/// Hand moves take values 0–4 and drop moves start at 11 (11–14). Values 5–10 are unused, so hand
/// moves can grow without renumbering drop moves.
/// </summary>
public enum ChangeCardAreaType
{

    #region 手牌
    //抽牌到手牌
    PickCardToHand,
    //对牌到手牌
    GiveCardToHand,
    //跃迁到手牌
    YueQianToHand,
    //战场到手牌
    BattleFieldToHand,
    //幕场到手牌
    MuChangToHand,
    #endregion


    #region 弃牌
    //对牌到弃牌
    GiveCardToDrop = 11,
    //抽牌到弃牌
    PickCardToDrop,
    //战场到弃牌
    BattleFieldToDrop,
    //幕场到弃牌
    MuChangToDrop,
    #endregion
}
