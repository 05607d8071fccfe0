/*
 * Plays a round-start animation for whichever side's round begins and shows a whole-second
 * countdown during the player's own round. OnHuiHeStart, driven by a message, records whose round
 * it is and restarts the matching Animator. Update hides the countdown text every frame and
 * re-enables it only when its conditions hold.
 */
using UnityEngine;
using DG.Tweening;
using TMPro;

public class HuiHeShowPanel : UISinglePanel
{
    public PanelEffect SelfEffect;
    public PanelEffect OppoEffect;
    public Animator SelfObj;
    public Animator OppoObj;
    public TextMeshProUGUI DaoJiShi;

    private bool _isSelfRount;
    public override void Init()
    {
        base.Init();
        SelfObj.gameObject.SetActive(false);
        OppoObj.gameObject.SetActive(false);
        UpdateUI();
    }

    public override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener<bool>(MSG_UI.MSG_UI_ON_HUIHE_START_UI_SHOW.ToString(), OnHuiHeStart);
    }

    public override void ReleaseListener()
    {
        base.ReleaseListener();
        Messenger.RemoveListener<bool>(MSG_UI.MSG_UI_ON_HUIHE_START_UI_SHOW.ToString(), OnHuiHeStart);
    }

    public override void UpdateUI()
    {
        base.UpdateUI();
    }

    public void OnHuiHeStart(bool isSelfRount)
    {
        _isSelfRount = isSelfRount;
        _triggerShowHuiHeFx(isSelfRount);
    }

    private void _triggerShowHuiHeFx(bool isSelfRount)
    {
        if (isSelfRount)
        {
            // Turning the object off and on resets the Animator, so the Play state starts from its
            // beginning even if it was already showing.
            SelfObj.gameObject.SetActive(false);
            SelfObj.gameObject.SetActive(true);
            SelfObj.StopPlayback();
            SelfObj.Play("Play");
        }
        else
        {
            OppoObj.gameObject.SetActive(false);
            OppoObj.gameObject.SetActive(true);
            OppoObj.StopPlayback();
            OppoObj.Play("Play");
        }
    }
    
    public override void Update() {
        base.Update();

        DaoJiShi.gameObject.SetActive(false);

        // Shown only for battle types 1, 2, 3 and 5. The text counts 16 down to 1, because a
        // remaining 0.7 truncates to 0 and is hidden.
        if(ProxyBattle.Instance.HuiHeDaoJiShiTiming <= 16 && _isSelfRount) {
            if (ProxyRoom.Instance.NotifyStartBattleMsg.battle_type == 1 || ProxyRoom.Instance.NotifyStartBattleMsg.battle_type == 2 || ProxyRoom.Instance.NotifyStartBattleMsg.battle_type == 3 || ProxyRoom.Instance.NotifyStartBattleMsg.battle_type == 5) {
                int curTime = (int)(ProxyBattle.Instance.HuiHeDaoJiShiTiming);
                DaoJiShi.text = curTime.ToString();
                DaoJiShi.gameObject.SetActive(
                    curTime > 0 && curTime <= 16);
            }
        }
        
    }
}
