/*
 * Shows and drives the assist toggle button in the top-left battle corner. UpdateFuZhuDisplay runs
 * at Init, when quality settings are saved and when preloading ends. It hides the button when the
 * player's level is above the configured limit, there is no battle mode, or the battle type does
 * not allow recommended operations. Otherwise it shows the button and tints its flag white or gray
 * by the saved FuZhu setting. Invoke_FuZhu flips that setting and saves it.
 */
using UnityEngine;
using NorlaLix;
using UnityEngine.UI;
/// <summary>
/// 战斗中左上角显示
/// </summary>
public class BattleLeftUpPanel : UISinglePanel
{
    public GameObject FuZhuBtn;         //辅助框
    public Image FuZhuFlagImg;          //辅助框图片

    /// <summary>
    /// 监听
    /// </summary>
    public override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener(MSG_UI.SAVE_QUALITY_SETTING.ToString(), UpdateFuZhuDisplay);
        Messenger.AddListener(MSG_UI.ON_PRELOAD_OVER.ToString(), OnPreLoadOver);
    }
    public override void ReleaseListener()
    {
        base.ReleaseListener();
        Messenger.RemoveListener(MSG_UI.SAVE_QUALITY_SETTING.ToString(), UpdateFuZhuDisplay);
        Messenger.RemoveListener(MSG_UI.ON_PRELOAD_OVER.ToString(), OnPreLoadOver);
    }

    /// <summary>
    /// 实例化
    /// </summary>
    public override void Init()
    {
        base.Init();
        UpdateFuZhuDisplay();
    }

    /// <summary>
    /// 更新辅助的图片
    /// </summary>
    public void UpdateFuZhuDisplay()
    {
        // Without quality settings the button is not touched and keeps its prior visibility.
        if (Singleton<ProxyUser>.Instance.QualitySettingData == null)
        {
            return;
        }
        if (Singleton<ProxyUser>.Instance.SyncCharMsg.level > GameConfig.Instance.Battle_TuiJianMaxLevel)
        {
            FuZhuBtn.gameObject.SetActive(false);
            return;
        }

        if (Singleton<BattleManager>.Instance == null || Singleton<BattleManager>.Instance.BattleMode == null)
        {
            FuZhuBtn.gameObject.SetActive(false);
            return;
        }

        if (!Singleton<BattleManager>.Instance.BattleMode.BattleTypeBehaviour.CanRecommendedOperate())
        {
            FuZhuBtn.gameObject.SetActive(false);
            return;
        }

        FuZhuBtn.gameObject.SetActive(true);
        FuZhuFlagImg.color = Singleton<ProxyUser>.Instance.QualitySettingData.FuZhu ? ToolUtils.UIWhiteColor : ToolUtils.UIGrayColor;
    }
    /// <summary>
    /// 辅助按钮
    /// </summary>
    public void Invoke_FuZhu()
    {
        // Flips the assist flag and saves the whole quality settings object.
        Singleton<ProxyUser>.Instance.QualitySettingData.FuZhu = !Singleton<ProxyUser>.Instance.QualitySettingData.FuZhu;
        QualitySettingManager.Instance.Save(Singleton<ProxyUser>.Instance.QualitySettingData);
    }

    private void OnPreLoadOver()
    {
        UpdateFuZhuDisplay();
    }
}
