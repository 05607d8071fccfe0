/*
 * Timed popup that wraps a SummerExpPanel and forwards the AddListener, ReleaseListner, Init and
 * OnLoad calls to it. Init schedules Invoke_Close after CloseTime seconds through TimerManager.
 * Every close, whether from that timer or from the player, also saves the user's record data.
 */
using UnityEngine;
using UnityEngine.UI;


    public class SummerExpUpgradeUI : BaseUI
    {
        public SummerExpPanel summerExpPanel;

        [Header("界面主动关闭时间")]
        public float CloseTime = 5f;

        public override void AddListener()
        {
            base.AddListener();
            summerExpPanel.AddListener();
        }

        public override void ReleaseListner()
        {
            base.ReleaseListner();
        summerExpPanel.ReleaseListener();
        }

        public override void Init()
        {
            base.Init();
        summerExpPanel.Init();
            // The timer closes the popup even if the player does nothing; a CloseTime of 5 closes
            // it five seconds after Init.
            TimerManager.Instance.Excute(CloseTime, Invoke_Close);
        }

        public override void OnLoad()
        {
            base.OnLoad();
        summerExpPanel.OnLoad();
        }

    public override void Invoke_Close()
    {
        base.Invoke_Close();
        Singleton<ProxyUser>.Instance.SaveRecordData();
    }

    }
