/*
 * Entry screen of the arena. It shows the tickets the player owns and the entry cost of the
 * default arena, updates a countdown text every second while open, and sends the enter request.
 * Ticket counts refresh whenever an item sync message arrives.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using MSG;

public class ArenaOutPanel : UISinglePanel
{
    [Header("拥有门票")]
    public KnapsackItem TickItem;
    [Header("花费门票")]
    public KnapsackItem TickUseItem;
    public Button EntryBtn;

    private ArenaConfig.arena arena;
    private ItemModel costTicket;
    public Text TimeText;

    private int tickCount;

    public override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener(MSG_UI.ON_SYNC_ITEM.ToString(), OnItemChange);
    }

    public override void ReleaseListener()
    {
        base.ReleaseListener();
        Messenger.RemoveListener(MSG_UI.ON_SYNC_ITEM.ToString(), OnItemChange);
    }

    public override void OnLoad()
    {
        base.OnLoad();

        arena = Singleton<ProxyArena>.Instance.DeafultArena;
        // The ticket cost is read only once, at load, from the default arena.
        costTicket = ItemHelper.ConvertToItemModel(arena.tickets);
        EntryBtn.onClick.AddListener(Invoke_Entry);
    }

    public override void ClosePanel(bool forceInit = true)
    {
        base.ClosePanel(forceInit);
        CancelInvoke("OnTick");
    }

    public override void OpenPanel(bool forceInit = true)
    {
        base.OpenPanel(forceInit);
        // Starts at once and repeats every second until ClosePanel cancels it by the same method
        // name.
        InvokeRepeating("OnTick", 0, 1);
    }

    void OnTick()
    {
        TimeText.text = ArenaUtil.GetTimeTip();
    }

    public override void UpdateUI()
    {
        base.UpdateUI();
        tickCount = Singleton<ProxyItem>.Instance.GetItemNum(costTicket.Type);
        TickItem.SetData(new ItemModel(costTicket.Type, tickCount));
        bool firstUse = Singleton<ProxyUser>.Instance.IsFirstUse(MSG.SyncCharMsg.FirstUseFun.JoinArena);
        // The cost item is filled only while it is visible in the hierarchy.
        if (TickUseItem.gameObject.activeInHierarchy)
        {
            
            TickUseItem.SetData(costTicket);
        }
    }

    private void OnItemChange()
    {
        UpdateUI();
    }

    private void Entry()
    {
        Singleton<ProxyArena>.Instance.MSG_ENTER_ARENA_REQ();
    }

    public void Invoke_Entry()
    {
        if (ArenaUtil.IsPlaying() == false)
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, ArenaUtil.GetTimeTip(), null);
            return;
        }
        bool isFirstUse = Singleton<ProxyUser>.Instance.IsFirstUse(MSG.SyncCharMsg.FirstUseFun.JoinArena);
        // A first-time join enters without any cost check or confirmation.
        if (isFirstUse)
        {
            Entry();
        }
        else
        {
            // Entry is also passed to CostCheck as a callback. Only when CostCheck returns true
            // does the player see a confirmation naming the ticket count and name, and its OK
            // button sends the request.
            bool canAfford = Singleton<AwardManager>.Instance.CostCheck(costTicket.Type, costTicket.Num, Entry, null);
            if (canAfford)
            {
                string tip = string.Format(TextUtil.Arena_Cost_Tick_Tip, costTicket.Num, costTicket.Config.name);
                TooltipUI.Instance.OpenOKCancelTooltip(tip, TextUtil.OK, TextUtil.Cancel, Entry, null);
            }
        }
    }
}
