using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 卡牌系统入口
/// </summary>
public class CardEntranceUI : BaseUI
{
    /// <summary>
    /// 查看卡牌
    /// </summary>
    public void Invoke_Look_Card()
    {
        Singleton<UIManager>.Instance.OpenUI(UIType.LookCardUI);
    }

    /// <summary>
    /// 卡牌编辑
    /// </summary>
    public void Invoke_Edit_Card()
    {
        Singleton<UIManager>.Instance.OpenUI(UIType.DeckUI);
    }
}
