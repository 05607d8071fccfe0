/*
 * Forwards ScrollRect drag and end-drag events to the panel given in OnLoad, which pauses and
 * resumes its automatic scroll.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class BattleRecordPointerEvent : MonoBehaviour, IEndDragHandler, IDragHandler, IEventSystemHandler
{
	private BattleRecordPanel _manager;

	public void OnLoad(BattleRecordPanel manager)
	{
		this._manager = manager;
	}

	public void OnDrag(PointerEventData eventData)
	{
		this._manager.OnDragPanel();
	}

	public void OnEndDrag(PointerEventData eventData)
	{
		this._manager.OnEndDragPanel();
	}
}
