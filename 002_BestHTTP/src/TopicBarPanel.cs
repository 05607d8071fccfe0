/*
 * Draws the collection progress bar for one edition. SetData fetches the CollectVersion list from
 * ProxyCollect, fills the owned and total counts and the bar fill, then rebuilds one VersionItem
 * marker per used reward tier. Each marker is placed along the bar by its threshold. A
 * version-change notification clears the cached list and reruns SetData with the last edition
 * given, so it only redraws after SetData has been called once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using NorlaLix;

public class TopicBarPanel : UISinglePanel
{
    public Text Value;
    public Text Sum;
    public Image progress;
    public GameObject item;
    public Transform versionParent;
    private VersionItem[] versionItems;
    private EditionType _version;
    private List<CollectVersion> CardVersions= new List<CollectVersion>();
    private CardCollectEditionConfig.cardcollectedition config;
    public override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener(Define.Collect_Version_Change_Notify.ToString(), Collect_Version_Change_Notify);
    }

    public override void ReleaseListener()
    {
        base.ReleaseListener();
        Messenger.RemoveListener(Define.Collect_Version_Change_Notify.ToString(), Collect_Version_Change_Notify);
    }

    public override void Init()
    {
        base.Init();
    }

    public override void OnLoad()
    {
        base.OnLoad();
    }

    public override void UpdateUI()
    {
        base.UpdateUI();
    }

    public void SetData(EditionType version)
    {
        CardVersions = Singleton<ProxyCollect>.Instance.GetVersionDatas();
        _version = version;
        config = CardCollectEditionConfig.FindcardcollecteditionById((int)version, false);
        // Edition values are 1-based indexes into the version list. An edition beyond its length
        // returns after _version and config are stored, leaving texts and markers untouched.
        if ((int)version > CardVersions.Count)
        {
            return;
        }
        Value.text = CardVersions[(int)version - 1].GetHaveCollect().Count + string.Empty;
        Sum.text = "/" + CardVersions[(int)version - 1].GetAllCollect().Count;
        progress.fillAmount = CardVersions[(int)version - 1].Progrees;
        int _awardneed = 0;
        float _childPos;
        Vector2 _parentPos;
        // Tiers whose threshold is -1 are unused and get no marker.
        int numProgress = Check_Award_Need(config);
        ToolUtils.DestroyChildren(versionParent);
        for (int i = 0; i < numProgress; i++)
        {
            GameObject go = Instantiate(item);
            go.transform.SetParent(versionParent);
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
        }
        // Collects the VersionItem components under versionParent, and marker i is bound to tier i
        // + 1.
        versionItems = versionParent.GetComponentsInChildren<VersionItem>();
        for(int i = 0; i < versionItems.Length; i++)
        {
            versionItems[i].gameObject.SetActive(true);
            versionItems[i].SetData(CardVersions[(int)version - 1],i+1);
            switch (i)
            {
                case 0:
                    _awardneed = config.award_need_1;
                    break;
                case 1:
                    _awardneed = config.award_need_2;
                    break;
                case 2:
                    _awardneed = config.award_need_3;
                    break;
                case 3:
                    _awardneed = config.award_need_4;
                    break;
                case 4:
                    _awardneed = config.award_need_5;
                    break;
                default:
                    _awardneed = 0;
                    break;
            }
            versionItems[i].gameObject.SetActive(true);
            // A -1 threshold hides this marker and ends the loop, so no later marker is
            // positioned.
            if (_awardneed == -1)
            {
                versionItems[i].gameObject.SetActive(false);
                return;
            }
            // The threshold as a fraction of the total, shifted so the bar's middle is 0. With 12
            // themes, a need of 3 gives -0.25 and a need of 9 gives 0.25.
            _childPos = _awardneed * 1f / CardVersions[(int)version - 1].GetAllCollect().Count - 0.5f;
            _parentPos = versionParent.transform.GetComponent<RectTransform>().anchoredPosition;
            // Every marker sits 15 above the parent's y, and markers at or left of the middle get
            // an extra -44.5 on x. For example, -0.25 gives x = -165.5 + parent x - 44.5.
            if(_childPos <= 0)
            {
                versionItems[i].transform.GetComponent<RectTransform>().anchoredPosition = new Vector2((_childPos * 662+ _parentPos.x) - 44.5f, _parentPos.y + 15);
                continue;
            }
            versionItems[i].transform.GetComponent<RectTransform>().anchoredPosition = new Vector2((_childPos * 662 + _parentPos.x),_parentPos.y + 15);
        }
    }

    private void Collect_Version_Change_Notify()
    {
        CardVersions.Clear();
        SetData(_version);
    }
    /// <summary> 检查有几个领取奖励 </summary>
    /// <param name="cardcollectedition"></param>
    /// <returns></returns>
    private int Check_Award_Need(CardCollectEditionConfig.cardcollectedition cardcollectedition)
    {
        int num = 0;
        // Counts every tier whose threshold is not -1, wherever it sits, so a -1 between two used
        // tiers still counts the later one.
        if (cardcollectedition.award_need_1 != -1) num++;
        if (cardcollectedition.award_need_2 != -1) num++;
        if (cardcollectedition.award_need_3 != -1) num++;
        if (cardcollectedition.award_need_4 != -1) num++;
        if (cardcollectedition.award_need_5 != -1) num++;

        return num;
    }
}
