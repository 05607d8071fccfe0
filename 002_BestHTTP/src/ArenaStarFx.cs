/*
 * Shows one star: hidden for a negative value, plain for zero, and plain with its effect added 1.2
 * seconds later for a positive value.
 */
using UnityEngine;

public class ArenaStarFx : UIItemBase<int>
{
    public GameObject NomalObj;
    public GameObject FxObj;

    public override void SetData(int data)
    {
        base.SetData(data);
        NomalObj.SetActive(data >= 0);
        FxObj.SetActive(false);
        if (data > 0)
        {
            Invoke("ShowFx", 1.2f);
        }
    }

    private void ShowFx()
    {
        FxObj.SetActive(true);
    }
}
