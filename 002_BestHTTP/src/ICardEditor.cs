using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Per its doc, TakeOut removes a card only temporarily, and PutIn adds that card back to the
/// group. The edited group id is a uint.
/// </summary>
public interface ICardEditor
{

    /// <summary>
    /// 获得正在编辑的卡组id
    /// </summary>
    /// <returns></returns>
    uint GetEditCardGroupId();
    /// <summary>
    /// 获得卡牌组数据
    /// </summary>
    /// <returns></returns>
    List<Card> GetCards();
    /// <summary>
    /// 将卡牌临时从卡组拿出
    /// </summary>
    /// <param name="card"></param>
    void TakeOut(Card card);
    /// <summary>
    /// 将卡牌加回到卡组
    /// </summary>
    /// <param name="card"></param>
    void PutIn(Card card);
}
