/*
 * Lists dropped rewards. OnLoad loads the KnapItem prefab once, SetData rebuilds the list with one
 * KnapsackItem per model under RewardPrarent, and Sure hides the panel.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 掉落奖励的界面
/// </summary>
public class RewardDropPanel : UISinglePanel
{
    [Header("奖励道具父物体")]
    public Transform RewardPrarent;

    private GameObject prefab;

    public override void OnLoad()
    {
        base.OnLoad();
        if (prefab == null)
        {
            prefab = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/UI/Item/KnapItem");
        }
    }

    public void SetData(List<ItemModel> datas)
    {
        // Clearing old children first stops a repeated SetData from stacking entries; an empty
        // list leaves the parent empty.
        ToolUtils.DestroyChildren(RewardPrarent);
        foreach (var data in datas)
        {
            var go = GameObject.Instantiate(prefab);
            // Activates the copy whatever the prefab's saved active state.
            go.SetActive(true);
            ToolUtils.SetParentAndReset(go.transform, RewardPrarent);
            var knapItem = go.GetComponent<KnapsackItem>();
            knapItem.SetData(data);
        }
    }

    /// <summary>
    /// 点击确认
    /// </summary>
    public void Invoke_Sure()
    {
        gameObject.SetActive(false);
    }
}
