/*
 * Reward popup that lists each MSG.RewardConTent as an AwardItem prefab instance under Award,
 * filled through its KnapsackItem with an ItemModel. Init hides the effect and background.
 * AwardToolTips shows them, clears earlier entries, builds one entry per reward and keeps a
 * callback that runs after the popup is closed.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using NorlaLix;
using UnityEngine;

public class AwardTipUI : BaseUI
{
    public enum AwardType
    {
        EmailAward = 1,
        ItemAward = 2,
        TaskAward = 3,
        ShopAward = 4,
    }

    public GameObject Fx;
    public Transform Award;
    public Transform BackGroud;
    private Action _callBack;

    public override void Init()
    {
        base.Init();
        Fx.gameObject.SetActive(false);
        BackGroud.gameObject.SetActive(false);
    }

    public override void OnLoad()
    {
        base.OnLoad();

    }

    public void AwardToolTips(List<MSG.RewardConTent> RewardList,Action callback = null)
    {
        Fx.gameObject.SetActive(true);
        // Replaces any earlier callback. A null callback is allowed and is skipped on close.
        _callBack = callback;
        BackGroud.gameObject.SetActive(true);
        // Clearing first keeps a second call from appending to the previous list.
        ToolUtils.DestroyChildren(Award);
        Award.gameObject.SetActive(true);
        for (int i = 0; i < RewardList.Count; i++)
        {
            Award.gameObject.SetActive(true);
            CreateAward(RewardList[i]);
        }
    }

    public void CreateAward(MSG.RewardConTent rewardConTent)
    {
        RENMERIODebuger.Log("创建奖励了 :  " + rewardConTent.rewardid, string.Empty);
       var tempObj = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/UI/Item/AwardItem");
       var obj = GameObject.Instantiate(tempObj);
        obj.transform.SetParent(Award);
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = new Vector3(1, 1, 1);
        // Each instance is named after its reward id, so duplicate ids give objects with the same
        // name.
        obj.name = rewardConTent.rewardid + string.Empty;
        KnapsackItem item = obj.GetComponent<KnapsackItem>();
        // The message's id and count are cast to int to build the ItemModel.
        ItemModel itemModel = new ItemModel((int)rewardConTent.rewardid,(int)rewardConTent.rewardnum);
        item.SetData(itemModel);
    }

    public override void Invoke_Close()
    {
        base.Invoke_Close();
        // Runs after the base close so the callback sees the popup already closed.
        if (_callBack != null)
        {
            _callBack();
        }
    }
}
