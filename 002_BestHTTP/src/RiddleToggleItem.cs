/*
 * Labels a stage tab with its one-based number, so Index 0 shows as 1, and hands the stage to
 * callback when clicked.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class RiddleToggleItem : UIItemBase<Stage>
{
    public Text Title;
    public Callback<Stage> callback;
    public Toggle Toggle;
    public int Index;
    public override void SetData(Stage data)
    {
        base.SetData(data);
        Index = data.Index;
        Title.text = string.Format(TextUtil.StageName,(1+data.Index));
    }

    public void Invoke_Item()
    {
        if (callback != null)
        {
            callback(_data);
        }
    }
}
