using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 卡牌拖拽区域
/// </summary>
public class DragArea : MonoBehaviour, IPointerEnterHandler
{
    private BattleCardItem _manager;

    public void Init(BattleCardItem manager)
    {
        _manager = manager;
    }

    /// <summary>
    /// Starts a drag only when there is a bound card and the game is set to the Type2 (drag)
    /// operation type. Otherwise the enter event is ignored.
    /// </summary>
    public void OnPointerEnter(PointerEventData eventData)
    {
        if(_manager == null)
        {
            return;
        }

        if(GameConfig.Instance.CardOperateType != CardOperateType.Type2)
        {
            return;
        }

        _manager.OnPointerEnterToDrag();
    }
}
