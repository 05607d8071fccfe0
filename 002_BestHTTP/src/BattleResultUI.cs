/*
 * Shows the end-of-battle result. Init compares the local player's camp with the winner id from
 * the battle end message, enables the win or lose layout and plays the matching sound. Closing
 * hands control back to the current battle type behaviour, and opening broadcasts a test message.
 */
using UnityEngine;

/// <summary>
/// 战斗结束的结算界面
/// </summary>
public class BattleResultUI : BaseUI
{
    /// <summary>
    /// 代表胜利的结构（两个翅膀，分数，两行奖杯）
    /// </summary>
    public GameObject Win;

    /// <summary>
    /// 代表失败的结构（破碎的水晶）
    /// </summary>
    public GameObject Lose;

    private MSG.BATTLE_TYPE _battleType;

    private Coroutine _coroutine;

    private int _timerIndex;

    #region 生命周期函数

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
        // Read from the active battle mode's behaviour each time the screen initialises.
        _battleType = Singleton<BattleManager>.Instance.BattleMode.BattleTypeBehaviour.BattleType;
        // Equal camp ids mean a win; any other winner id, including one matching no camp, shows
        // the lose layout.
        if (Singleton<ProxyRoom>.Instance.GetMyPlayerData().camp_id == Singleton<ProxyBattle>.Instance.NotifyBattleEndMsg.win_id)
        {
            _win();
            Singleton<AudioManager>.Instance.PlaySound(AudioManager.MixerGroupType.UI, "UISfx_zhandoushengli");
        }
        else
        {
            _lose();
            Singleton<AudioManager>.Instance.PlaySound(AudioManager.MixerGroupType.UI, "UISfx_zhandoushibai");
        }
    }

    public override void OnLoad()
    {
        base.OnLoad();
    }

    /// <summary>
    /// 界面获焦的时候刷新UI表现
    /// </summary>
    public override void UpdateUI()
    {
        base.UpdateUI();

    }

    public override void Update()
    {
        base.Update();
    }

    #endregion

    /// <summary>
    /// 胜利界面
    /// </summary>
    private void _win()
    {
        // Exactly one of Win and Lose is active after Init.
        Win.SetActive(true);
        Lose.SetActive(false);
    }

    /// <summary>
    /// 失败界面
    /// </summary>
    private void _lose()
    {
        Win.SetActive(false);
        Lose.SetActive(true);
    }

    /// <summary>
    /// 界面关闭事件
    /// </summary>
    public override void Invoke_Close()
    {
        base.Invoke_Close();
        // Runs after the base close so the battle type behaviour decides what follows the result
        // screen.
        Singleton<BattleManager>.Instance.BattleMode.BattleTypeBehaviour.OnCloseBattleResultUI();
    }

    /// <summary>
    /// 测试用方法
    /// </summary>
    public void OpenResutlUI()
    {
        // Goes through the same close path, including the battle type callback.
        Invoke_Close();
    }

    #region 功能UI打开时不需要执行后面的代码

    public override void Open(System.Action<BaseUI> mgrOpenComplete)
    {
        base.Open(mgrOpenComplete);
        // Broadcast after the base open has done its own work.
        Messenger.Broadcast(MSG_TEST.MSG_TEST_OPEN_BATTLE_RESULT_UI.ToString());
    }

    #endregion
}
