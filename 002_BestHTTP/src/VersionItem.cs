/*
 * Shows one reward tier marker on an edition's progress bar. SetData takes the tier's threshold
 * from the edition config. When the tier is in use, it reads the tier's receive state from the
 * CollectVersion to pick the box sprite and highlight. Clicking the icon requests the tier reward
 * when it is claimable, otherwise it opens the tier's reward list.
 */
using UnityEngine;
using UnityEngine.UI;
using NorlaLix;

public class VersionItem : MonoBehaviour
{
    public Image Icon;
    public Text Value;
    [Header("可领取时显示")]
    public GameObject LightObj;

    private CollectVersion _collectVersion;
    private ThemeType themeType;
    private CardCollectEditionConfig.cardcollectedition cardcollectedition;
    private int progressReq = -1;
    /// <summary>
    /// Threshold of the bound tier, where -1 marks an unused tier. It keeps its last value when
    /// SetData gets an index outside 1 to 5.
    /// </summary>
    private int awardneed = -1;
    private void Awake()
    {
        EventTriggerListener.Get(Icon.gameObject).onClick += Invoke_Click;
    }
    public void SetData(CollectVersion collectVersion, int index)
    {
        _collectVersion = collectVersion;
        cardcollectedition = CardCollectEditionConfig.FindcardcollecteditionById(collectVersion.ID, false);
        if(index == 1)
        {
            Value.text = cardcollectedition.award_need_1 + string.Empty;
            awardneed = cardcollectedition.award_need_1;
        }
        else if (index == 2)
        {
            Value.text = cardcollectedition.award_need_2 + string.Empty;
            awardneed = cardcollectedition.award_need_2;
        }
        else if (index == 3)
        {
            Value.text = cardcollectedition.award_need_3 + string.Empty;
            awardneed = cardcollectedition.award_need_3;
        }
        else if (index == 4)
        {
            Value.text = cardcollectedition.award_need_4 + string.Empty;
            awardneed = cardcollectedition.award_need_4;
        }
        else if (index == 5)
        {
            Value.text = cardcollectedition.award_need_5 + string.Empty;
            awardneed = cardcollectedition.award_need_5;
        }
        // For an unused tier the method stops here, so progressReq and themeType keep their
        // earlier values and the icon is not changed.
        if(awardneed == -1)
        {
            return;
        }
        progressReq = index;
        themeType = collectVersion.GetReciveFlag(index);
        // Tier 3 loads icon_box_03, a claimed tier adds the _1 suffix, and only a claimable tier
        // turns LightObj on. A Havnot state matches no branch and leaves the sprite and light as
        // they were.
        if(themeType == ThemeType.None)
        {
            LightObj.gameObject.SetActive(false);
            Icon.sprite = UIPathDefines.GetSpriteByPath("Atlas_Prop", string.Format("icon_box_0{0}", index));
        }
        if (themeType == ThemeType.Already)
        {
            LightObj.gameObject.SetActive(false);
            Icon.sprite = UIPathDefines.GetSpriteByPath("Atlas_Prop", string.Format("icon_box_0{0}_1", index));
        }
        if (themeType == ThemeType.Can)
        {
            LightObj.gameObject.SetActive(true);
            Icon.sprite = UIPathDefines.GetSpriteByPath("Atlas_Prop", string.Format("icon_box_0{0}", index));
        }
    }

    private void Invoke_Click(GameObject go)
    {
        if (themeType == ThemeType.Can)
        {
            Singleton<ProxyCollect>.Instance.MSG_GET_VERSION_REWARD_REQ(_collectVersion.ID, progressReq);
        }
        else
        {
            RewardDetailUI.Create(_collectVersion.GetProgressAward(progressReq), string.Empty, string.Empty);
        }
    }
}
