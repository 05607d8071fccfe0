/*
 * Shows one round inside a stage card: whether it is the selected current level, whether it is
 * open or blocked by lock or player level, its numbered label, and its star rating. SetData reads
 * the player level from ProxyUser and the stage index from the parent StageItem2, so the item has
 * to sit under a StageItem2. A click opens the chapter screen only when the level is open and the
 * player level is high enough.
 */
using UnityEngine;
using UnityEngine.UI;
public class StageRoundItem : UIItemBase<StageLevel>
{
    public GameObject NormalObj;
    public GameObject SelectObj;

    public GameObject OpenObj;
    public GameObject UnOpenObj;

    public Text Name1;
    public Text Name2;

    public GameObject UnlockObj;
    public Text UnlockTxt;

    [Header("亮星星列表")]
    public Image[] stars;

    [Header("暗星列表")]
    public Image[] blackStars;

    private GuideFlag _guideFlag;

    public override void SetData(StageLevel data)
    {
        base.SetData(data);
        // Selected means this is the stage's current level and the player meets need_lv; a current
        // level the player is too low for stays in the normal view.
        bool isSelect = data.CurLevel == data.Config.id && Singleton<ProxyUser>.Instance.SyncCharMsg.level >= data.Config.need_lv;
        SelectObj.SetActive(isSelect);
        NormalObj.SetActive(!isSelect);
        if (isSelect)
        {
            SetNoneStar();
        }
        if (NormalObj.activeInHierarchy)
        {
            StageItem2 stageItem = GetComponentInParent<StageItem2>();
            bool isOpen = data.IsOpen();
            OpenObj.SetActive(isOpen);
            // The label combines the parent stage's index with this level's index.
            string str = TextUtil.NumFormat3(stageItem.Data.Index, data.Index);
            Name1.text = Name2.text = str;

            // A level that is not open, or open but above the player's level, shows the unopened
            // overlay.
            bool isNewOpen = !isOpen || Singleton<ProxyUser>.Instance.SyncCharMsg.level < data.Config.need_lv;
            UnOpenObj.SetActive(isNewOpen);
            if (!isOpen)
            {
                SetNoneStar();
            }

        }
        if (UnOpenObj.activeInHierarchy)
        {
            UnlockTxt.text = string.Format(TextUtil.StageLevelUnlock, data.Config.need_lv);
            // The current level shows the level-requirement text; other blocked levels show
            // UnlockObj instead.
            UnlockTxt.gameObject.SetActive(data.CurLevel == data.Config.id);
            UnlockObj.SetActive(!(data.CurLevel == data.Config.id));
        }

        // Runs after the branches above, so the star state it sets replaces any set there.
        if (string.IsNullOrEmpty(Data.Config.star_conditions))
        {
            SetNoneStar();
        }
        else
        {
            SetBrightStar(Data.Star);
        }

        GuideScript(data);
    }

    public void Invoke_Click()
    {
        if (Data != null && Data.IsOpen() && Singleton<ProxyUser>.Instance.SyncCharMsg.level >= Data.Config.need_lv)
        {
            StageChapterUI2.Open(Data);
        }
    }

    /// <summary>
    /// GetComponent is retried on each call while no GuideFlag has been found; when one exists, it
    /// is tagged with this level's config id.
    /// </summary>
    public void GuideScript(StageLevel data)
    {
        if (_guideFlag == null)
        {
            _guideFlag = this.GetComponent<GuideFlag>();
        }

        if (_guideFlag != null)
        {
            _guideFlag.GuideExternId = data.Config.id;
        }
    }

    /// <summary>
    /// Hides every bright and dark star; expects blackStars to be at least as long as stars.
    /// </summary>
    public void SetNoneStar()
    {
        if (stars.Length <= 0)
        {
            return;
        }

        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].gameObject.SetActive(false);
            blackStars[i].gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Star counts outside 1 to 3 clear all stars. Otherwise every dark star shows and the first
    /// index bright stars are lit; for 2, bright stars 0 and 1 show among three dark ones.
    /// </summary>
    public void SetBrightStar(int index)
    {
        if (index <= 0 || index > 3)
        {
            SetNoneStar();
            return;
        }
        for (int i = 0; i < stars.Length; i++)
        {
            blackStars[i].gameObject.SetActive(true);
            stars[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < index; i++)
        {
            stars[i].gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// index is 1-based: 1 hides the first bright star, and 0 or less does nothing.
    /// </summary>
    public void SetDarkStar(int index)
    {
        if (index - 1 < 0)
        {
            return;
        }
        stars[index - 1].gameObject.SetActive(false);
    }
}
