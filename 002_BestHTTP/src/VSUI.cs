/*
 * Runs the versus screen at battle start. Init splits the sides of the start message between the
 * local player's panel (index 0) and the opponent's (index 1), then slides both panels in from
 * opposite sides. OnLoad forwards loading to every panel.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using NorlaLix;


public class VSUI : BaseUI
{
    public Transform RivalTransform;
    
    public Transform OneselfTransform;
    
    
    private List<MSG.PlayerVSData> PlayerList;

    private Tweener onself;
    private Tweener rival;


    public List<VSPlayerPanel> VSPlayerPanels;

    public override void AddListener()
    {
        base.AddListener();
    }

    public override void ReleaseListner()
    {
        base.ReleaseListner();
    }

    public override void Init()
    {
        base.Init();
		//更新本地的匹配记录
        this.PlayerList = Singleton<ProxyRoom>.Instance.NotifyStartBattleMsg.sides;
		// With no sides, nothing is filled, positioned or animated.
		if (PlayerList.Count == 0)
        {
            return;
        }
        for (int i = 0; i < PlayerList.Count; i++)
        {
            // Every side other than the local player's goes to panel 1, so with more than two
            // sides the last one in the list ends up shown.
            if (PlayerList[i].player_id == Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id)
            {
                VSPlayerPanels[0].SetData(PlayerList[i]);
            }
            else
            {
                VSPlayerPanels[1].SetData(PlayerList[i]);
            }
        }

        // The panels start 2068 units out on either side. PlayMove then tweens their anchored X to
        // 0 over 0.3 s, the rival starting 0.2 s later.
        RivalTransform.localPosition = new Vector3(2068, 0, 0);
        OneselfTransform.localPosition = new Vector3(-2068, 0, 0);

        PlayMove();
    }

    public override void OnLoad()
    {
        base.OnLoad();
        for (int i = 0; i < VSPlayerPanels.Count; i++)
        {
            VSPlayerPanels[i].OnLoad();
        }
    }

    public override void UpdateUI()
    {
        base.UpdateUI();
    }

    private void PlayMove()
    {
        onself = OneselfTransform.GetComponent<RectTransform>().DOAnchorPosX(0, 0.3f).SetEase(Ease.Flash);
        rival = RivalTransform.GetComponent<RectTransform>().DOAnchorPosX(0, 0.3f).SetDelay(0.2f).SetEase(Ease.InFlash);
    }
}
