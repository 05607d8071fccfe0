/*
 * Player row on the result screen: shows avatar, name, level and the experience award, and
 * animates the experience bar from before the battle to after it. Pre-battle experience is current
 * exp minus the award, measured against the requirement of the recorded old level. A negative
 * result means a level was crossed. OnLoad must run before SetData, which uses the cached
 * CanvasGroup.
 */
using DG.Tweening;
using MSG;
using UnityEngine;
using UnityEngine.UI;

public class PlayerItem : UIItemBase<msg_BattleEndRes>
{
    public Transform HeadParent;

    public Text PlayerName;

    public Text DeckTxt;

    public Text LvTxt;

    public Text ExpTxt;

    public Image ExpBar;

    public Image UpExpBar;

    private HeadAndFrameItem headAndFrameItem;
    private CanvasGroup canvasGroup;

    protected override void OnLoad()
    {
        base.OnLoad();
        if (canvasGroup == null)
        {
            canvasGroup = transform.GetComponent<CanvasGroup>();
        }
    }

    public override void SetData(msg_BattleEndRes data)
    {
        base.SetData(data);
        canvasGroup.alpha = 0;
        canvasGroup.DOFade(1, 1).SetDelay(0.15f);
        DeckTxt.text = string.Format("{0}+{1}", TextUtil.Award_Exp, data.award_exp);
        var syncCharMsg = Singleton<ProxyUser>.Instance.SyncCharMsg;
        // The head item is created once under HeadParent and reused on later SetData calls.
        if (headAndFrameItem == null)
        {
            headAndFrameItem = ToolUtils.CreateItem<HeadAndFrameItem>(HeadParent.gameObject, string.Empty);
        }
        if (headAndFrameItem != null)
        {
            headAndFrameItem.SetData(syncCharMsg.icon, syncCharMsg.head_frame, Singleton<ProxyLogin>.Instance.GetDbPlayerData().player_id);
        }
        PlayerName.text = syncCharMsg.name;
        LvTxt.text = "Lv." + syncCharMsg.level;
        canvasGroup.DOFade(1, 1).SetDelay(0.15f);
        var oldLevel = Singleton<ProxyUser>.Instance.LevelRecord;
        var summonerexpById = SummonerExpConfig.FindsummonerexpById(oldLevel);
        var upSummonerexp = SummonerExpConfig.FindsummonerexpById(syncCharMsg.level);
        // Example: the old level needs 100, current exp is 30 and the award is 50. That gives -20,
        // so levelUp is set and oldExp becomes 80.
        var oldExp = syncCharMsg.exp - (int)data.award_exp;
        bool levelUp = false;
        if (oldExp < 0)
        {
            levelUp = true;
            //减去经验值 老经验值加上这一级的exp
            oldExp = oldExp + summonerexpById.exp;
        }
        if (summonerexpById != null)
        {
            ExpBar.fillAmount = oldExp / (float)summonerexpById.exp;
            if (levelUp)//升级
            {
                // Continuing the example, timer is 0.2 + 0.3 = 0.5. The first fill to 1 takes 0.2
                // / 0.5 * 2 = 0.8 seconds after a 1.5-second delay. The second fill takes (30 /
                // new requirement) / 0.5 * 2 seconds.
                float timer = (1 - oldExp / (float)summonerexpById.exp) + syncCharMsg.exp / (float)summonerexpById.exp;
                UpExpBar.fillAmount = oldExp / (float)summonerexpById.exp;
                UpExpBar.DOFillAmount(1, (1 - oldExp / (float)summonerexpById.exp) / timer * 2).SetDelay(1.5f).OnComplete(() =>
                 {
                     // Both bars are emptied for the new level before filling to current exp over
                     // the new level's requirement.
                     ExpBar.fillAmount = 0;
                     UpExpBar.fillAmount = 0;
                     if (upSummonerexp != null)
                     {
                         UpExpBar.DOFillAmount(syncCharMsg.exp / (float)upSummonerexp.exp, (syncCharMsg.exp / (float)upSummonerexp.exp) / timer * 2).SetDelay(0.01f);
                     }
                 });
            }
            else
            {
                UpExpBar.fillAmount = oldExp / (float)summonerexpById.exp;
                // Without a level-up, both bars start at the old fraction and UpExpBar grows to
                // the new one over 2 seconds, e.g. 50/100 to 80/100.
                UpExpBar.DOFillAmount(syncCharMsg.exp / (float)summonerexpById.exp, 2).SetDelay(1.5f);
            }
            if (upSummonerexp != null)
            {
                // The text shows current exp against the current level's requirement.
                ExpTxt.text = syncCharMsg.exp + "/" + upSummonerexp.exp;
            }
        }
    }
}
