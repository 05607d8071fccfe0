/*
 * While enabled, the component sits in GuideManager's flag list; the list is checked by steps
 * needing an object flag, and each add broadcasts so waiting steps retry. The click callback runs
 * at most once.
 */
using System;
using UnityEngine;
public class GuideFlag : MonoBehaviour
{
	public int GuidFlagId;

	public int GuideExternId;

	public int GuideExternId3;

	private Action _clickCallback;

	public void SetClickCallback(Action clickCallback)
	{
		_clickCallback = clickCallback;
	}

	public void OnEnable()
	{
		Singleton<GuideManager>.Instance.AddGuideFlag(this);
	}

	public void OnDisable()
	{
		Singleton<GuideManager>.Instance.RemoveGuideFlag(this);
	}

	public void OnClick()
	{
		if (_clickCallback != null)
		{
			_clickCallback();
			// Cleared after running, so more clicks do nothing until SetClickCallback is called
			// again.
			_clickCallback = null;
		}
	}
}
