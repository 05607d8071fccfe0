/*
 * Draws one level cell from a StageLevel: a locked level shows only its lock, a passed one shows
 * its normal and passed marks, and any other shows the normal mark. Invoke_Item passes the level
 * to callback unless it is locked.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class RiddleItem : UIItemBase<StageLevel>
{
    public GameObject NormalObj, LockObj, PassObj, SelectObj;
    public Text LvText;
    public Callback<StageLevel> callback;
    public int Index;
    public override void SetData(StageLevel data)
    {
        base.SetData(data);
        Index = data.Index;

        NormalObj.SetActive(false);
        LockObj.SetActive(false);
        PassObj.SetActive(false);

        if (data.IsLock())
        {
            LockObj.SetActive(true);
        }
        else if (data.IsPass())
        {
            NormalObj.SetActive(true);
            PassObj.SetActive(true);
        }
        else
        {
            NormalObj.SetActive(true);
        }

        // Open levels hide the selection mark here; for other levels SelectObj keeps whatever
        // state it already had.
        if (data.IsOpen())
        {
            SelectObj.SetActive(false);
        }
        // The number is written only when the normal state is visible, and activeSelf does not
        // depend on the parents being active.
        if (NormalObj.activeSelf)
            LvText.text = data.Index.ToString();
    }

    public void Invoke_Item()
    {
        if (_data.IsLock())
        {
            return;
        }
        if (callback != null)
        {
            callback(_data);
        }
        Debug.LogError("Invoke_Item");
    }

}
