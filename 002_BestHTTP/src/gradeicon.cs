/*
 * Two helpers for rank badges. GradeRank holds static functions that toggle named children of a
 * badge by building hierarchy paths from a star or level number, plus a converter from a
 * seconds-since-1970 string to a local DateTime. IconLvItem fills a badge from a tournament tier
 * id and a star count. It then plays star gain, star loss and rank drop effects through DOTween
 * fades and TimerManager callbacks. A tier whose rankType reaches GlobalValue._GetMaxRankNum()
 * shows its count as text under LvTrans instead of star images.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using NorlaLix;
using DG.Tweening;

public class GradeRank
{
    /// <summary>
    /// 显示Icon
    /// </summary>
    /// <param name="go"></param>
    public static void ShowIcon(GameObject go)
    {
        go.SetActive(true);
    }

    /// <summary>
    /// 关闭Icon的显示
    /// </summary>
    /// <param name="go"></param>
    public static void CloseIcon(GameObject go)
    {
        go.SetActive(false);
    }

    /// <summary>
    /// 显示几颗星
    /// </summary>
    /// <param name="go">星的父节点对象</param>
    /// <param name="star">几颗星</param>
    public static void ShowStar(GameObject go, int star)
    {
        // Writes the object name and star count to the error log on every call, before the guard
        // runs.
        RENMERIODebuger.LogError(go.name + "_" + star);
        if (star <= 0) return;

        // Star 1 maps to the node "Image" and star n above 1 maps to "Image (n-1)". For example,
        // star 3 builds "Star/Image (2)/Image".
        string path;
        int index = star - 1;
        if (star == 1)
            path = string.Format("Star/Image/Image");
        else
            path = string.Format("Star/Image ({0})/Image", index);

        // Transform.Find returns null when no child matches, so a star number past the built nodes
        // throws here.
        go.transform.Find(path).gameObject.SetActive(true);
       
    }

    /// <summary>
    /// 显示X1
    /// </summary>
    /// <param name="go"></param>
    /// <param name="star"></param>
    public static void ShowMaxStar(GameObject go,int star = 1)
    {
        // Writes "X" followed by the count into the child named Text, e.g. star 5 shows "X5".
        string path = string.Format("Text");
        Text numTxt = go.transform.Find(path).GetComponent<Text>();
            numTxt.text = "X"+star;
    }

    /// <summary>
    /// 隐藏几颗星
    /// </summary>
    /// <param name="go">星的父节点对象</param>
    /// <param name="star">几颗星</param>
    public static void CloseStar(GameObject go, int star)
    {
        if (star <= 0) return;

        // Uses the same path scheme as ShowStar, so the two calls toggle the same node.
        string path;
        int index = star - 1;
        if (star == 1)
            path = string.Format("Star/Image/Image");
        else
            path = string.Format("Star/Image ({0})/Image", index);

        
        go.transform.Find(path).gameObject.SetActive(false);

    }

    /// <summary>
    /// 升星的动画
    /// </summary>
    /// <param name="star"></param>
    public static void UpStar(GameObject go, int star)
    {
        if (star <= 0) return;
        

        // Targets the fx_star effect under the same star node that ShowStar uses.
        int index = star - 1;
        string path;
        if (star == 1)
            path = string.Format("Star/Image/Image/fx_star");
        else
            path = string.Format("Star/Image ({0})/Image/fx_star", index);

        go.transform.Find(path).gameObject.SetActive(true);
    }

    /// <summary>
    /// 取消升星动画
    /// </summary>
    /// <param name="go"></param>
    /// <param name="star"></param>
    public static void PauseUpStar(GameObject go,int star)
    {
        if (star <= 0) return;

        string path;
        int index = star - 1;
        if (star == 1)
            path = string.Format("Star/Image/Image/fx_star");
        else
            path = string.Format("Star/Image ({0})/Image/fx_star", index);

        go.transform.Find(path).gameObject.SetActive(false);
    }

    /// <summary>
    /// 掉星的动画
    /// </summary>
    /// <param name="star"></param>
    public static void FallStar(GameObject go, int star)
    {
        if (star <= 0) return;


        // Targets fx_dropstar under the star node. Nothing here turns it off again; IconLvItem
        // hides its own drop effects separately.
        string path;
        int index = star - 1;
        if (star == 1)
            path = string.Format("Star/Image/Image/fx_dropstar");
        else
            path = string.Format("Star/Image ({0})/Image/fx_dropstar", index);

        go.transform.Find(path).gameObject.SetActive(true);
    }

    /// <summary>
    /// 显示升级动画
    /// </summary>
    /// <param name="go"></param>
    /// <param name="level"></param>
    public static void ShowUpLevel(GameObject go, int level)
    {
        // Level 3 targets the child "Lv3_up". ShowDropLevel and CloseDropLevel use "Lv{n}_down"
        // the same way.
        string path = string.Format("Lv{0}_up", level);
        go.transform.Find(path).gameObject.SetActive(true);
    }

    /// <summary>
    /// 关闭升级动画的显示
    /// </summary>
    /// <param name="go"></param>
    /// <param name="level"></param>
    public static void CloseUpLevel(GameObject go, int level)
    {
        string path = string.Format("Lv{0}_up", level);
        go.transform.Find(path).gameObject.SetActive(false);
    }

    /// <summary>
    /// 显示降级动画
    /// </summary>
    /// <param name="go"></param>
    /// <param name="level"></param>
    public static void ShowDropLevel(GameObject go, int level)
    {
        string path = string.Format("Lv{0}_down", level);
        go.transform.Find(path).gameObject.SetActive(true);
    }

    /// <summary>
    /// 关闭降级动画
    /// </summary>
    /// <param name="go"></param>
    /// <param name="level"></param>
    public static void CloseDropLevel(GameObject go, int level)
    {
        string path = string.Format("Lv{0}_down", level);
        go.transform.Find(path).gameObject.SetActive(false);
    }

    /// <summary>
    /// Treats timeStamp as whole seconds since 1970. Appending seven zeros multiplies by 10,000,000
    /// ticks per second, e.g. "60" becomes 600000000 ticks, which is 60 seconds.
    /// </summary>
    public static DateTime GetTime(string timeStamp)
    {
        // The epoch goes through the current time zone's ToLocalTime, so the returned value is
        // local time.
        DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        // long.Parse throws when timeStamp is not an integer string.
        long lTime = long.Parse(timeStamp + "0000000");
        TimeSpan toNow = new TimeSpan(lTime);
        return dtStart.Add(toNow);
    }
}




/// <summary>
/// Rank badge component. InitData must run before OpenAsending or DownStar, because both read
/// _tournament.
/// </summary>
public class IconLvItem : MonoBehaviour
{
    /// <summary>
    /// stars is indexed from 0 for 1-based star numbers. SetNoneStar walks ascendingList and
    /// dropstarList with the same index, so they need at least stars.Length entries.
    /// </summary>
    [Header("亮星星列表")]
    public Image[] stars;
    //暗星
    [Header("暗星列表")]
    public Image[] blackStars;
    //升星接口
    [Header("升星的特效列表")]
    public GameObject[] ascendingList;
    //降星接口
    [Header("降星的特效列表")]
    public GameObject[] dropstarList;
    public Image Lv;

    public Text rankName;

    public Transform LvTrans;

    private TournamentConfig.tournament _tournament;

    /// <summary>
    /// Timer handle from the last OpenAsending call, kept so OnDestroy can stop it; 0 means no
    /// timer is stored.
    /// </summary>
    private int _index;

    private static Action adp;



    public IconLvItem() { }

    public void InitData(int rank, int star)
    {
        

        _tournament = TournamentConfig.FindtournamentById(rank, false);
        // Tiers below the max rank type use star images; the others show a number instead.
        if (_tournament.rankType < GlobalValue._GetMaxRankNum())
        {
            SetNoneStar();
            // The grade picks the sprite, e.g. grade 2 loads "Picture/BattleRecord/word_c_2".
            Lv.sprite = UIPathDefines.GetSpriteByPath(string.Format("Picture/BattleRecord/word_c_{0}", _tournament.grade));
            // Lights stars 1 to star, e.g. star 3 lights stars[0], stars[1] and stars[2].
            for (int index = 1; index <= star; index++)
            {
                SetBrightStar(index);
            }
        }
        else
        {
            NoStar();
            // At the max tier the star count is shown as text, e.g. 12 shows "12".
            LvTrans.transform.Find("Text").GetComponent<Text>().text = star + string.Empty;
        }

        rankName.text = LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.TournamentConfig, _tournament.id));
        // Lv and LvTrans come from the same comparison, so exactly one of the two is visible.
        Lv.gameObject.SetActive(_tournament.rankType < GlobalValue._GetMaxRankNum());
        if (LvTrans != null) LvTrans.gameObject.SetActive(_tournament.rankType >= GlobalValue._GetMaxRankNum());
    }

    /// <summary>
    /// 显示X5的默认样式
    /// </summary>
    public void SetNoneStar()
    {
        // Hides every star and its effects, then fades each star back to full alpha. A fade left
        // partway by DownStar or DownRank therefore starts from opaque next time.
        if (stars.Length <= 0) return;
        for (int index = 0; index < stars.Length; index++)
        {
            stars[index].gameObject.SetActive(false);
            ascendingList[index].gameObject.SetActive(false);
            dropstarList[index].gameObject.SetActive(false);
            stars[index].DOFade(1, 0.1f);
        }
    }

    /// <summary>
    /// 全部显示
    /// </summary>
    public void SetAllStar()
    {
        if (stars.Length <= 0) return;
        for (int index = 0; index < stars.Length; index++)
        {
            stars[index].gameObject.SetActive(true);
            stars[index].DOFade(1, 0.1f);
        }
    }

    /// <summary>
    /// 隐藏暗星
    /// </summary>
    private void NoStar()
    {
        // Only the dark stars are hidden; bright stars keep their current state.
        for (int i = 0, max = blackStars.Length; i < max; i++)
        {
            blackStars[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 设置亮星星
    /// </summary>
    /// <param name="index"></param>
    public void SetBrightStar(int index)
    {
        // Star numbers are 1-based and 0 or below is ignored. A number above stars.Length throws.
        if (index - 1 < 0) return;

        stars[index - 1].gameObject.SetActive(true);
    }

    /// <summary>
    /// 设置暗星
    /// </summary>
    /// <param name="index"></param>
    public void SetDarkStar(int index)
    {
        if (index - 1 < 0) return;

        stars[index - 1].gameObject.SetActive(false);
    }

    public void OpenAsending(int index)
    {
        if (index - 1 < 0) return;

        if (_tournament.rankType < GlobalValue._GetMaxRankNum())
        {
            SetBrightStar(index);
            ascendingList[index - 1].gameObject.SetActive(true);
            // Hides the rise effect 1 second later. Only the latest timer handle is kept in
            // _index.
            _index = TimerManager.Instance.Excute(1f,() => { CloseAsending(index); });
           
        }
        else
        {
            // At the max tier nothing animates; the count text changes to index after 0.5 seconds.
            _index = TimerManager.Instance.Excute(0.5f, () => { LvTrans.transform.Find("Text").GetComponent<Text>().text = index + string.Empty; });
        }

    }

    private void OnDestroy()
    {
        // Stops the pending timer so its callback does not touch this object after it is
        // destroyed.
        if (_index != 0)
        {
            TimerManager.Instance.Stop(_index);
            _index = 0;
        }
    }

    private void CloseAsending(int index)
    { 
        if (index - 1 < 0) return;
        ascendingList[index - 1].gameObject.SetActive(false);
    }

    public void DownStar(int index)
    {
        if (index - 1 < 0) return;

        if (_tournament.rankType < GlobalValue._GetMaxRankNum())
        {
            // Fades the star to alpha 0.546875 over 3 seconds. Then it hides the star and its drop
            // effect and snaps alpha back to 1 for the next use.
            stars[index - 1].DOFade(0.546875f, 3f).OnComplete(() =>
            {
                dropstarList[index - 1].gameObject.SetActive(false);
                stars[index - 1].gameObject.SetActive(false);
                stars[index - 1].DOFade(1, 0.01f);
            });
        }else
        {
            // Max-tier path: the count text updates to index after 0.5 seconds.
            TimerManager.Instance.Excute(0.5f, () => { LvTrans.transform.Find("Text").GetComponent<Text>().text = index + string.Empty;});
            TimerManager.Instance.Excute(1f, () => { });
        }
    }

    public void DownRank()
    {
        CloseDisplay(false);
        // Hides the badge parts, fades this object's own Image to 0 over 2 seconds, then shows
        // everything again and restores alpha.
        GetComponent<Image>().DOFade(0f, 2f).OnComplete(() =>
        {
            CloseDisplay(true);
            GetComponent<Image>().DOFade(1, 0.01f);
        });
    }

    /// <summary>
    /// true shows the badge parts and false hides them.
    /// </summary>
    private void CloseDisplay(bool isClose)
    {
        Lv.gameObject.SetActive(isClose);
        rankName.gameObject.SetActive(isClose);
        if (isClose)
            SetAllStar();
        else
            SetNoneStar();
        foreach (var item in blackStars)
        {
            item.gameObject.SetActive(isClose);
        }
    }
}
