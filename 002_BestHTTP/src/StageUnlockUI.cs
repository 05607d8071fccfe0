/*
 * Popup for a newly unlocked stage. Init takes the first pending unlock from ProxyStage and
 * removes it from the pending list, so the same stage is not announced twice. UpdateUI then shows
 * the stage's number and localized name together with its lock picture.
 */
using UnityEngine;
using UnityEngine.UI;
using NorlaLix;

public class StageUnlockUI : BaseUI
{
    public Text StageName;
    public Image StageIcon;

    private Stage _stage;

    public override void Init()
    {
        base.Init();
        _stage = Singleton<ProxyStage>.Instance.GetFirstUnlockStage();
        if (_stage != null)
        {
            Singleton<ProxyStage>.Instance.RemoveUnlockStage(_stage.Config.id);
            UpdateUI();
        }
    }

    /// <summary>
    /// Dereferences _stage, so it must run only after Init has found a stage, as Init ensures.
    /// </summary>
    public override void UpdateUI()
    {
        base.UpdateUI();
        StageName.text = string.Format(TextUtil.StageName, _stage.Index) + " " + LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.BattleConfig, _stage.Config.id));
        StageIcon.sprite = UIPathDefines.GetSpriteByPath("Picture/Stage/" + _stage.Config.lock_pic);
    }
}
