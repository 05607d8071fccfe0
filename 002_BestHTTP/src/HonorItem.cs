/*
 * Honor progress row after a battle. It shows the honor change, the deck's glory name and color
 * icon, and animates two fill bars over the glory tiers from GloryTitleConfig. GloxyIndex finds a
 * value's tier, and fill is (honor - lower) / (upper - lower + 1). RecordImg marks the starting
 * level and UpImg moves. Within one tier the bars tween once; across a tier change, PlayAction
 * fills to the old tier's edge for 0.5 s, then a timer runs a second PlayAction in the new tier.
 */
using System.Collections.Generic;
using DG.Tweening;
using NorlaLix;
using UnityEngine;
using UnityEngine.UI;

public class HonorItem : UIItemBase<MSG.msg_BattleEndRes>
{
    public Image HonorIco;
    public Text HonorName;
    public Image RecordImg;
    public Image UpImg;
    public Text AddTxt;
    public Text HonorTxt;
    private CanvasGroup canvasGroup;
    private Dictionary<int, GloryTitleConfig.glorytitle> gloryDict;
    protected override void OnLoad()
    {
        base.OnLoad();
        if (canvasGroup == null)
        {
            canvasGroup = transform.GetComponent<CanvasGroup>();
        }
        if (gloryDict == null)
        {
            gloryDict = GloryTitleConfig.GetDict();
        }
    }

    public override void SetData(MSG.msg_BattleEndRes data)
    {
        base.SetData(data);
        canvasGroup.alpha = 0;
        canvasGroup.DOFade(1, 1).SetDelay(0.15f);
        int glorynum = data.cards_cur_honor - data.cards_src_honor;
        // A negative change already carries its minus sign, so "+" is added only for gains; zero
        // shows the label followed by 0.
        AddTxt.text = glorynum > 0? TextUtil.Award_Glory + "+" + glorynum : TextUtil.Award_Glory +  glorynum;
        // use_cards_type counts from 1, while use_cards_honor is indexed from 0; a type of 0 or
        // less maps to index 0.
        int i = data.use_cards_type > 0 ? data.use_cards_type - 1 : 0;
        HonorName.text = ToolUtils.GetGloryName(Singleton<ProxyRank>.Instance.SyncRankMsg.use_cards_honor[i], i);
        // A type with no matching case falls to the default icon inside SpritePath.
        HonorIco.sprite = UIPathDefines.GetSpriteByPath("Picture/BattleRecord/" + SpritePath((GolryType)data.use_cards_type));
        int srcGloryIndex = GloxyIndex(data.cards_src_honor);
        int currentGloryIndex = GloxyIndex(data.cards_cur_honor);
        // Example: a tier from 100 to 199 with a source honor of 150 gives 50 / 100 = 0.5, and
        // both bars start there.
        RecordImg.fillAmount = (data.cards_src_honor - gloryDict[srcGloryIndex].lower_limit) * 1f /  (gloryDict[srcGloryIndex].upper_limit - gloryDict[srcGloryIndex].lower_limit + 1);
        UpImg.fillAmount = (data.cards_src_honor - gloryDict[srcGloryIndex].lower_limit) * 1F /  (gloryDict[srcGloryIndex].upper_limit - gloryDict[srcGloryIndex].lower_limit + 1);
        // The shown target is the source tier's upper limit plus one, for example 160/200.
        HonorTxt.text = data.cards_cur_honor + "/" + (gloryDict[srcGloryIndex].upper_limit + 1);
        if (srcGloryIndex == currentGloryIndex)
        {
            UpImg.DOFillAmount((data.cards_cur_honor - gloryDict[srcGloryIndex].lower_limit)*1f / (gloryDict[srcGloryIndex].upper_limit - gloryDict[srcGloryIndex].lower_limit + 1 ), 1f);
            // On a loss or no change RecordImg shrinks along with UpImg; on a gain RecordImg stays
            // at the old level while UpImg grows past it.
            if (data.cards_src_honor >= data.cards_cur_honor)
                {
                    RecordImg.DOFillAmount((data.cards_cur_honor - gloryDict[srcGloryIndex].lower_limit)*1f / (gloryDict[srcGloryIndex].upper_limit - gloryDict[srcGloryIndex].lower_limit + 1 ), 1f);
                }
        }
        else if (srcGloryIndex < currentGloryIndex)
        {
            RENMERIODebuger.LogError("srcGloryIndex < currentGloryIndex" );
            // Moving up a tier: first fill the old tier to its upper limit (199 gives 99/100 =
            // 0.99), then 0.5 s later tween within the new tier to the current honor.
            PlayAction(data.cards_src_honor,gloryDict[srcGloryIndex].upper_limit,srcGloryIndex, 0.5f);
            TimerManager.Instance.Excute(0.5f, () =>
            {
                PlayAction(gloryDict[currentGloryIndex].lower_limit,data.cards_cur_honor,currentGloryIndex, 0.5f);
            });
        }
        else if (srcGloryIndex > currentGloryIndex)
        {
            RENMERIODebuger.LogError("srcGloryIndex  > currentGloryIndex");
            // Moving down a tier: first empty the old tier to its lower limit, then 0.5 s later
            // tween within the new tier to the current honor.
            PlayAction(data.cards_src_honor,gloryDict[srcGloryIndex].lower_limit,srcGloryIndex, 0.5f);
            TimerManager.Instance.Excute(0.5f, () =>
            {
                PlayAction(gloryDict[currentGloryIndex].upper_limit,data.cards_cur_honor,currentGloryIndex, 0.5f);
            });
        }
    }

    /// <summary>
    /// start only decides the direction; the target fill is computed from end within tier golryID,
    /// and RecordImg moves only when the value falls.
    /// </summary>
    private void PlayAction(int start,int end,int golryID, float timer = 1f)
    {
        if (end >= start)
        {
            UpImg.DOFillAmount((end - gloryDict[golryID].lower_limit) * 1F / (gloryDict[golryID].upper_limit - gloryDict[golryID].lower_limit + 1 ), timer);
        }
        else
        {
            UpImg.DOFillAmount((end - gloryDict[golryID].lower_limit) * 1F / (gloryDict[golryID].upper_limit - gloryDict[golryID].lower_limit + 1 ), timer);
            RecordImg.DOFillAmount((end - gloryDict[golryID].lower_limit) * 1F / (gloryDict[golryID].upper_limit - gloryDict[golryID].lower_limit + 1 ), timer);
        }
    }

    /// <summary>
    /// Scans every entry and keeps the id of the last range that contains the value, in dictionary
    /// order. It returns 1 when no range matches or the id found is not positive, and callers use
    /// the result as a gloryDict key.
    /// </summary>
    int GloxyIndex(int gloryvalue)
    {
        int i = 0;
        foreach (var node in gloryDict)
        {
            if (gloryvalue >= node.Value.lower_limit && gloryvalue <= node.Value.upper_limit)
            {
                i = node.Value.id;
            }
        }
        return i > 0 ? i : 1;
    }

    private string SpritePath(GolryType golryType)
    {
        var spritename = string.Empty;
        // MixtureColor and any value not listed share the default sprite name.
        switch (golryType)
        {
            case GolryType.Red:
                spritename = "matching_icon_10";
                break;
            case GolryType.White:
                spritename = "matching_icon_01";
                break;
            case GolryType.Green:
                spritename = "matching_icon_04";
                break;
            case GolryType.Blue:
                spritename = "matching_icon_03";
                break;
            case GolryType.Black:
                spritename = "matching_icon_09";
                break;
            case GolryType.MixtureColor:
            default:
                spritename = "matching_icon_08";
                break;
        }

        return spritename;
    }
}
