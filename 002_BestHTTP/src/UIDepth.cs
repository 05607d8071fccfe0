/*
 * Applies a sorting order to this object: on a UI-layer Canvas (added if absent) that overrides
 * sorting, or otherwise on every Renderer below it, inactive ones included. It runs on enable, and
 * every frame only in edit mode.
 */
using NorlaLix;
using UnityEngine;

[ExecuteInEditMode]
public class UIDepth : MonoBehaviour
{
	public int order;
	public bool isUI;

	void OnEnable()
	{
		Do();
	}

	public void Do()
	{
		if (isUI)
		{
			Canvas c = GetComponent<Canvas>();
			if (c == null)
			{
				c = gameObject.AddComponent<Canvas>();
			}
			c.overrideSorting = true;
			c.sortingOrder = this.order;
			c.sortingLayerName = "UI";
		}
		else
		{
			Renderer[] renders = GetComponentsInChildren<Renderer>(true);
			for (int i = 0; i < renders.Length; i++)
			{
				renders[i].sortingOrder = order;
			}
		}
	}

	void Update()
	{
		if (Application.isPlaying)
		{
			return;
		}
		Do();
	}
}
