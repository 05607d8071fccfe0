/*
 * Forwards a pointer click to the GuideFlag set in Init, after a 0.01 s TimerManager delay, and
 * then destroys this listener component.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class GuideFlagListener : MonoBehaviour, IPointerClickHandler, IEventSystemHandler
{
	private GuideFlag _guideFlag;

	public void Init(GuideFlag guideFlag)
	{
		_guideFlag = guideFlag;
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		TimerManager.Instance.Excute(0.01f, delegate
		{
			_guideFlag.OnClick();
			UnityEngine.Object.Destroy(this);
		});
	}
}
