/*
 * Toggles two inspector-assigned lists of effect objects and spawns a side-coloured lose effect
 * under this object. Init stores the group id and hides both lists. On shows FxOns and hides
 * FxOffs, while Off hides only FxOns. OnLose compares the stored group id with the local player's
 * camp to choose a colour suffix, and it returns any earlier lose effect to its pool before it
 * creates the next one.
 */
using System.Collections.Generic;
using UnityEngine;

public class AncientDisplayBase : MonoBehaviour
{
    public string FxName = "fx_lose";
    public List<GameObject> FxOns;
    public List<GameObject> FxOffs;
    private uint _groupId;
    /// <summary>
    /// Holds the lose effect last spawned by OnLose, so that a repeat call can return it to its
    /// pool first.
    /// </summary>
    private FxBase _fxLose;

    public void Init(uint groupId)
    {
        _groupId = groupId;
        // A null FxOns list makes the whole call do nothing, so FxOffs is left as it was too.
        if (FxOns == null)
        {
            return;
        }
        for (int i = 0; i < FxOns.Count; i++)
        {
            FxOns[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < FxOffs.Count; i++)
        {
            FxOffs[i].gameObject.SetActive(false);
        }
    }

    public void On()
    {
        if (FxOns == null)
        {
            return;
        }
        for (int i = 0; i < FxOns.Count; i++)
        {
            FxOns[i].gameObject.SetActive(true);
        }
        for (int i = 0; i < FxOffs.Count; i++)
        {
            FxOffs[i].gameObject.SetActive(false);
        }
    }

    public void Off(bool playOff)
    {
        if (FxOns == null)
        {
            return;
        }
        for (int i = 0; i < FxOns.Count; i++)
        {
            FxOns[i].gameObject.SetActive(false);
        }
    }

    public void OnLose()
    {
        if(_fxLose != null)
        {
            _fxLose.Pool.UnSpawn(_fxLose);
            _fxLose = null;
        }
        FxUtilData data = new FxUtilData();
        data.FxType = FxType.Normal;
        data.ParentTrans = transform;
        data.Pos = new Vector3(0, 0, 0);
        data.space = Space.Self;

        string fxName = string.Empty;
        // The player's own camp gets the blue variant. For example, FxName "fx_lose" with a
        // matching camp yields "fx_lose_Blue", and any other group yields "fx_lose_Red".
        if (_groupId == Singleton<ProxyRoom>.Instance.GetMyPlayerData().camp_id)
        {
            fxName = FxName + "_Blue";
        }
        else
        {
            fxName = FxName + "_Red";
        }

        _fxLose = Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(fxName, data) as FxBase;
    }
}
