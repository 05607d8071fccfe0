/*
 * Popup that shows a title and a text body. The static Open opens it through UIManager and fills
 * it, skipping the fill when no TextDetailUI comes back.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextDetailUI : BaseUI
{
	public Text Title;
	public Text Content;

	public static void Open(string title, string content)
	{
		TextDetailUI ui = Singleton<UIManager>.Instance.OpenUI(UIType.TextDetailUI) as TextDetailUI;
		if (null != ui)
		{
			ui.SetData(title, content);
		}
	}
	#region  override

	#region AddListener
	public override void AddListener()
	{
		base.AddListener();
	}
	#endregion



	#region ReleaseListener
	public override void ReleaseListner()
	{
		base.ReleaseListner();
	}


	#endregion

	#region Init

	public override void Init()
	{
		base.Init();
	}

	#endregion

	#region onLoad
	public override void OnLoad()
	{
		base.OnLoad();
	}
	#endregion

	#region UpdateUI
	public override void UpdateUI()
	{
		base.UpdateUI();
	}
	#endregion
	#endregion
	#region event define

	public void SetData(string title, string content)
	{
		Title.text = title;
		// The body passes through ToolUtils.Escaping before display, while the title is shown as
		// given.
		Content.text = ToolUtils.Escaping(content);
	}
	#endregion
}
