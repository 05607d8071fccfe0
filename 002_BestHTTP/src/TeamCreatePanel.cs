/*
 * Creates a new team. OpenPanel resets the name, the logo choice (id 1) and the logo grid, and
 * shows the cost item from parameter 5001. Logo clicks arrive as SELECT_LOGO broadcasts, which
 * update ProxyTeam's selected id and rebind the grid. Invoke_CreateTeam validates the name in
 * order and then asks for confirmation. Only after that does it check the player's balance and
 * either send the create request or redirect to the coupon UI.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TeamCreatePanel : UISinglePanel
{
    public InputField input;
    public Button creatBtn;
    public DynamicInfinityScrollView logoList;
    List<TeamFlag> datas;
    private KnapsackItem _sackItem;
    /// <summary>
    /// Locally chosen logo id. It is -1 until OpenPanel sets it to 1, and its value is passed to
    /// MSG_CREATE_TEAM.
    /// </summary>
    private int _teamLogValue = -1;

    public override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener<int>(MSG_TEAM.SELECT_LOGO.ToString(), OnSelectLogo);
    }

    public override void ReleaseListener()
    {
        base.ReleaseListener();
        Messenger.RemoveListener<int>(MSG_TEAM.SELECT_LOGO.ToString(), OnSelectLogo);
    }

    public override void OpenPanel(bool forceInit = true)
    {
        base.OpenPanel(forceInit);
        _teamLogValue = 1;
        input.text = string.Empty;

        datas = Singleton<ProxyTeam>.Instance.getLogolist;
        // Stores the default in the shared selection before binding, so the grid's highlight
        // matches logo 1 on open.
        Singleton<ProxyTeam>.Instance.SetSelectLogoId(_teamLogValue);
        logoList.SetDataProvider(datas);
        logoList.ResetUI();

        _sackItem = base.GetComponentInChildren<KnapsackItem>();
        _sackItem.SetData(new ItemModel(3, ParameterConfig.FindparameterById(5001).value));
    }
    public override void ClosePanel(bool forceInit = true)
    {
        base.ClosePanel(forceInit);
    }

    public void Init()
    {
        base.Init();
    }

    public void OnSelectLogo(int id)
    {
        // A click on the already chosen logo does nothing. Otherwise the proxy selection is
        // updated and the grid is rebound, so each item re-evaluates its highlight.
        if (id != _teamLogValue)
        {
            _teamLogValue = id;
            Singleton<ProxyTeam>.Instance.SetSelectLogoId(_teamLogValue);
            // datas stays null until OpenPanel has run, so there is nothing to rebind before then.
            if (datas != null)
            {
                Singleton<ProxyTeam>.Instance.SetSelectLogoId(_teamLogValue);
                logoList.SetDataProvider(datas);
            }
        }
    }

    public void Invoke_CreateTeam()
    {
        if (input == null) return;
        // Checks run in this order: empty name, whitespace-only name, blacklisted words, then the
        // allowed-character pattern. The first check that fails shows its own tooltip and stops.
        if (!string.IsNullOrEmpty(this.input.text))
        {
            if (this.input.text.Trim().Length == 0)//是否全为空白字符
            {
                TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.TeamNILL_NAME);
                return;
            }

            if (ToolUtils.IsBlackWord(input.text))	//是否是敏感字符
            {
                TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.TeamINVALID_NAME);
                return;
            }

            string pattern = @"[a-zA-Z\d\u4e00-\u9fa5]"; //中文、字母、数字
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(pattern);
            if (!regex.IsMatch(input.text))
            {
                TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.TeamSPECIAL_NAME);
                return;
            }

            ParameterConfig.parameter config = ParameterConfig.FindparameterById(5001);

            TooltipUI.Instance.OpenOKCancelTooltip(string.Format(TextUtil.CREATE_TEAM_CONTENT, config.value), TextUtil.OK, TextUtil.Cancel, delegate()
            {
                // The balance is the sum of two items, 3 and 5. For example, with config.value
                // 500, holdings of 300 and 250 give 550, which is enough, so the create request is
                // sent.
                var cost = Singleton<ProxyUser>.Instance.GetItemNum(3) + Singleton<ProxyUser>.Instance.GetItemNum(5);

                if (cost >= config.value)
                {
                    Singleton<ProxyTeam>.Instance.MSG_CREATE_TEAM(input.text, _teamLogValue);
                }
                else
                {
                    // When the balance is short, the player is told and sent to the coupon screen
                    // of the owning TeamUI.
                    TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.TeamDIAMOND_LIMIT);
                    TeamUI ui = _baseUI as TeamUI;
                    ui.Invoke_CouponUI();
                }
            }, null);
        }
        else
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.TeamNONE_NAME);
            return;
        }
    }
}
