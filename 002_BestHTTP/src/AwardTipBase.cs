/*
 * Adds an "AlreadyState" marker child to a knapsack item on demand. The first SetAlready loads and
 * attaches the marker, and later calls reuse it. SetActive has no effect until that first call.
 */
using UnityEngine;

[RequireComponent(typeof(KnapsackItem))]
public class AwardTipBase : MonoBehaviour
{
    private GameObject _item;

    public void SetAlready()
    {
        if (_item == null)
        {
            var tempObj = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/UI/Item/AlreadyState");
            _item = ToolUtils.AddChild(this.gameObject, tempObj);
        }
        SetActive(true);
    }

    public void SetActive(bool state)
    {
        if (_item != null)
        {
            _item.gameObject.SetActive(state);    
        }
    }
}   
