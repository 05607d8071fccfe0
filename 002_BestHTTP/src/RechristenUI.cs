/*
 * One dialog serves three jobs: renaming the player's card shop, renaming a team, and searching
 * for a card shop by numeric id. ChangeStoreName and ChangeTeamName show the rename section and
 * set _isTeamName, and Invoke_ChangeStoreName branches on that flag. SerachStore shows the search
 * section instead. A search result arrives through messenger events: success closes the dialog,
 * and failure shows a tooltip and then closes it. OnLoad caches _sackItem, so it must run before
 * ChangeTeamName.
 */
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Spine;
using System.Text.RegularExpressions;

public class RechristenUI : BaseUI 
{
	public InputField InputName;

	public Transform ChangeTrans;

	public Transform SerachTrans;

	public InputField InputSearch;

	//图标框显示CostQuan的图标和消耗的quan
	private KnapsackItem _sackItem;

	private PersonShop _personShop;

	private string _name;

	//是否是改团队名字
	private bool _isTeamName;

	//消耗的钻石数
	private ParameterConfig.parameter parameter;


	#region PublicFunc

	public RechristenUI()
	{}

	public override void AddListener ()
	{
		base.AddListener ();
		Messenger.AddListener (MSG_STORE.OTHER_STORE_OPEN_FAIL.ToString(), Open_Store_Other_Fail);
		Messenger.AddListener (MSG_STORE.OTHER_STORE_OPEN_SUCCESS.ToString (), Invoke_Close);
	}

	public override void ReleaseListner ()
	{
		base.ReleaseListner ();
		Messenger.RemoveListener (MSG_STORE.OTHER_STORE_OPEN_FAIL.ToString(), Open_Store_Other_Fail);
		Messenger.RemoveListener (MSG_STORE.OTHER_STORE_OPEN_SUCCESS.ToString (), Invoke_Close);
	}

	/// <summary>
	/// Called when [Load] call back
	/// </summary>
	public override void OnLoad ()
	{
		base.OnLoad ();
		// Caches the first KnapsackItem among the children. It stays hidden unless a team rename
		// needs it to display the cost.
		_sackItem = this.GetComponentInChildren<KnapsackItem> ();
		_sackItem.gameObject.SetActive (false);
	}

	public override void Init ()
	{
		base.Init ();
		InputName.text = LanguageConfig.Get ("A1049");
		InputSearch.text = LanguageConfig.Get ("A1051");
	}


	/// <summary>
	/// 改卡店名
	/// </summary>
	public void ChangeStoreName(PersonShop personShop)
	{
		ShowTrans (true);
		_personShop = personShop;
		// Clearing the flag routes confirmation into the shop branch, which reads _personShop.
		_isTeamName = false;
	}

	/// <summary>
	/// 改团队名字
	/// </summary>
	public void ChangeTeamName()
	{
		ShowTrans (true);
		_isTeamName = true;
		_sackItem.gameObject.SetActive (true);
		// The cost shown is item id 3 with the amount from parameter 5002, the same parameter used
		// to check funds on confirm.
		_sackItem.SetData (new ItemModel (3, ParameterConfig.FindparameterById (5002).value));
	}


	/// <summary>
	/// 改变卡店名字回调
	/// </summary>
	public void Invoke_ChangeStoreName()
	{
		if (_isTeamName) 
		{
			//检测名称输入格式
			if (InputName != null) 
			{
				//检测名称是否符合输入规范
				if (!string.IsNullOrEmpty (InputName.text)) 
				{

					//检测黑名单字符串
					if (ToolUtils.IsBlackWord (InputName.text)) 
					{
						TooltipUI.Instance.OpenTooltip (TooltipType.SmallTip, TextUtil.TeamINVALID_NAME);
						return;
					}


					// The pattern matches one letter, digit or CJK ideograph, and IsMatch succeeds
					// if any such character appears. For example, "ab!" passes and "!!!" fails.
					string pattern = @"[a-zA-Z\d\u4e00-\u9fa5]";

					Regex rgx = new Regex (pattern);

					if (!rgx.IsMatch (InputName.text)) 
					{
						TooltipUI.Instance.OpenTooltip (TooltipType.SmallTip, TextUtil.TeamSPECIAL_NAME);
						return;
					}



					ParameterConfig.parameter costParameter = ParameterConfig.FindparameterById (5002,false);

					//钻石足够
					if (Singleton<ProxyUser>.Instance.GetItemNum (3) >= costParameter.value ||
					    Singleton<ProxyUser>.Instance.GetItemNum (5) >= costParameter.value) {
						// There is no return after either outcome, so the dialog closes below
						// after sending the request or showing the shortage tooltip.
						Singleton<ProxyTeam>.Instance.MSG_CHANGE_TEAM_NAME (InputName.text);
					}
					else
					{
						TooltipUI.Instance.OpenTooltip (TooltipType.SmallTip,TextUtil.TeamDIAMOND_LIMIT);
					}
				}
				else
				{
					TooltipUI.Instance.OpenTooltip (TooltipType.SmallTip, TextUtil.TeamNONE_NAME);
					return;
				}
			}
		}
		else 
		{
			_name = InputName.text;

			//卡店传奇
			ShopLabel _style = ShopLabel.SaleTreasureCard;

			// The limit of 27 applies to the value from ToolUtils.getStringLength, not to
			// _name.Length.
			int lengthCount = ToolUtils.getStringLength (_name);
				
			if (_name == null || _name.Length <= 0)
			{	
				TooltipUI.Instance.OpenTooltip (TooltipType.SmallTip, TextUtil.StoreNameShort);
				return;
			}
			if(lengthCount > 27)//最长
			{
				TooltipUI.Instance.OpenTooltip (TooltipType.SmallTip, TextUtil.StoreNameLong);
				return;
			}

			// Returns without closing the dialog when no shop was passed in.
			if (_personShop == null) 
			{
				return;
			}

			// The shop label is always sent as SaleTreasureCard, cast to int.
			Singleton<ProxyStore>.Instance.MSG_CHANGE_CARD_SHOP_DATA_REQ (_personShop.PlayerId, _name, (int)_style);
		}
		this.Invoke_Close ();
	}


	/// <summary>
	/// 展示改名的界面状态
	/// </summary>
	public void ShowTrans(bool isShow)
	{
		ChangeTrans.gameObject.SetActive (isShow);
		// The rename section and the search section are mutually exclusive.
		SerachTrans.gameObject.SetActive (!isShow);
	}


	/// <summary>
	/// 展示查找的界面状态
	/// </summary>
	public void SerachStore()
	{
		ShowTrans (false);
	}

	//查找卡店
	public void Invoke_AccordingToId()
	{
		string idS = InputSearch.text;

		if(ToolUtils.IsNumeric(InputSearch.text))
		{
			int id = int.Parse(idS);

			// The callback only broadcasts SEARCH_THE_STORE; this dialog is closed by the
			// OTHER_STORE_OPEN_SUCCESS or OTHER_STORE_OPEN_FAIL listeners.
			Singleton<ProxyStore>.Instance.MSG_OPEN_CARD_SHOP_REQ ( id, () =>
				{
					Messenger.Broadcast(MSG_STORE.SEARCH_THE_STORE.ToString());
				});
		}
		else
		{
			//提示输入正确的搜索条件
			TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip,TextUtil.TipStoreSeacrh);

			return;
		}
	}
	#endregion


	void Open_Store_Other_Fail()
	{
		TooltipUI.Instance.OpenTooltip (TooltipType.SmallTip, TextUtil.FailOpenCardShop);
		Invoke_Close ();
	}

}
