/*
 * Shows riddle stages as tabs and the levels of the selected stage as two rows of cells, with the
 * chosen level's name and description. Init keeps the stages that are not UnOpened and calls
 * UpdateUI, which builds the tabs and then the levels of the stage at _Index. Tabs and cells are
 * pooled in lists that only grow: each refresh hides them all, clones more templates when needed
 * and reactivates as many as there is data. The items call back into OnToggle and OnLevel.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

public class RiddleUI : BaseUI
{
    public UIScrollFlow ScrollFlow;
    public Transform RiddleParent;
    public GameObject RiddleLevelObj;
    public GameObject RiddleItemobj;

    public Transform LevelParent;
    public Transform LevelParent2;
    public Text title_name;
    public Text stage_des;

    List<Stage> _stages;
    List<StageLevel> _stagelvs;
    List<RiddleToggleItem> _Riddlelist;
    List<RiddleItem> _levellist;
    List<RiddleItem> _levellist2;

    int _Index;
    private StageLevel _pStageLevel;
    public override void AddListener()
    {
        base.AddListener();
    }
    public override void ReleaseListner()
    {
        base.ReleaseListner();
    }

    public override void Invoke_Close()
    {
        base.Invoke_Close();
    }
    public override void OnLoad()
    {
        base.OnLoad();
        // The templates are hidden so only the clones made by CreateOne appear.
        RiddleLevelObj.gameObject.SetActive(false);
        RiddleItemobj.gameObject.SetActive(false);
        _Index = 0;
        _pStageLevel = null;
        _Riddlelist = new List<RiddleToggleItem>();
        _levellist = new List<RiddleItem>();
        _levellist2 = new List<RiddleItem>();
    }
    public override void Init()
    {
        base.Init();
        List<Stage> stages = Singleton<ProxyStage>.Instance.GetStages(1, new List<int>(){2});
        _stages = new List<Stage>();
        foreach (var item in stages)
        {
            if (item.Status != StageStatus.UnOpened)
            {
                _stages.Add(item);
            }
        }
        UpdateUI();
    }
    public override void UpdateUI()
    {
        base.UpdateUI();
        RefreshList();
        RefreshLevel();

    }

    void RefreshList()
    {
        // Hiding every pooled tab first keeps extra tabs from a longer earlier list out of view.
        for (int i = 0; i < _Riddlelist.Count; i++)
        {
            _Riddlelist[i].gameObject.SetActive(false);
        }

        if (_stages.Count > _Riddlelist.Count)
        {
            var cont = _stages.Count - _Riddlelist.Count;
            for (int i = 0; i < cont; i++)
            {
                GameObject obj = CreateOne(RiddleItemobj, RiddleParent);
                RiddleToggleItem item = obj.GetComponent<RiddleToggleItem>();
                _Riddlelist.Add(item);
            }
        }

        for (int i = 0; i < _stages.Count; i++)
        {
            _Riddlelist[i].SetData(_stages[i]);
            _Riddlelist[i].callback = OnToggle;
            _Riddlelist[i].gameObject.SetActive(true);
        }
        if (_Riddlelist.Count > 0)
            _Riddlelist[0].Toggle.isOn = true;
         
    }

    void RefreshLevel()
    {
        if (_stages.Count <= 0)
        {
            return;
        }
        // The first five levels go to the upper row and the rest to the second; 8 levels give 5
        // and 3.
        _stagelvs = _stages[_Index].GetStageLevels();

        var list = new List<StageLevel>();
        var list2 = new List<StageLevel>();
        for (int i = 0; i < _stagelvs.Count; i++)
        {
            if (i < 5)
            {
                list.Add(_stagelvs[i]);
            }
            else
            {
                list2.Add(_stagelvs[i]);
            }
        }

        RefreshLevel(list, _levellist, LevelParent);
        RefreshLevel(list2, _levellist2, LevelParent2);
        // Once both rows are built, the first level is selected so the name and description texts
        // show it.
        OnLevel(list[0]);

    }

    /// <summary>
    /// Same grow-only pooling as RefreshList, applied to one row; each cell reports its clicks to
    /// OnLevel.
    /// </summary>
    void RefreshLevel(List<StageLevel> stagelvs, List<RiddleItem> lvlist, Transform LvTrans)
    {
        for (int i = 0; i < lvlist.Count; i++)
        {
            lvlist[i].gameObject.SetActive(false);
        }
        if (stagelvs.Count > lvlist.Count)
        {
            var cont = stagelvs.Count - lvlist.Count;
            for (int i = 0; i < cont; i++)
            {
                GameObject obj = CreateOne(RiddleLevelObj, LvTrans);
                RiddleItem item = obj.GetComponent<RiddleItem>();
                lvlist.Add(item);
            }
        }
        for (int i = 0; i < stagelvs.Count; i++)
        {
            lvlist[i].SetData(stagelvs[i]);
            lvlist[i].callback = OnLevel;
            lvlist[i].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Clones a template under the given parent, resets its placement and activates it, so the
    /// clone is visible even though the template was hidden in OnLoad.
    /// </summary>
    GameObject CreateOne(GameObject obj, Transform tran)
    {
        GameObject killed = UnityEngine.Object.Instantiate(obj) as GameObject;
        ToolUtils.SetParentAndReset(killed.transform, tran);
        killed.transform.localPosition = Vector3.zero;
        killed.gameObject.SetActive(true);
        return killed;
    }

    /// <summary>
    /// Selecting a tab rebuilds the level rows for that stage and turns on only the tab whose Index
    /// matches, keeping the toggles in step with _Index.
    /// </summary>
    public void OnToggle(Stage stage)
    {
        _Index = stage.Index;
        RefreshLevel();

        for (int i = 0; i < _Riddlelist.Count; i++)
        {
            if (_Riddlelist[i].Index == stage.Index)
            {
                _Riddlelist[i].Toggle.isOn = true;
            }
            else
            {
                _Riddlelist[i].Toggle.isOn = false;
            } 
        }
    }


    /// <summary>
    /// Highlights the matching level in both rows by Index and shows the normal state on the
    /// others that are not locked. A null level clears nothing but leaves the texts unchanged.
    /// </summary>
    public void OnLevel(StageLevel level)
    {
        _pStageLevel = level;
        if (level != null)
        {
            for (int i = 0; i < _levellist.Count; i++)
            {
                if (_levellist[i].Index == level.Index)
                {
                    _levellist[i].SelectObj.SetActive(true);
                    _levellist[i].NormalObj.SetActive(false);
                    Debug.LogError("--OnLevel-:"+ _pStageLevel.Config.id);
                }
                else
                {
                    _levellist[i].SelectObj.SetActive(false);
                    // A cell that is not selected shows its normal state unless its lock is
                    // visible, which restores the look SetData gave unlocked cells.
                    _levellist[i].NormalObj.SetActive(!_levellist[i].LockObj.activeSelf);
                }
            }

            for (int i = 0; i < _levellist2.Count; i++)
            {
                if (_levellist2[i].Index == level.Index)
                {
                    _levellist2[i].SelectObj.SetActive(true);
                    _levellist2[i].NormalObj.SetActive(false);
                    Debug.LogError("--OnLevel-----:" + level.Index);
                }
                else
                {
                    _levellist2[i].SelectObj.SetActive(false);
                    _levellist2[i].NormalObj.SetActive(!_levellist2[i].LockObj.activeSelf);
                }
            }
        }

        // The texts are only written when a level is stored and the Text reference is assigned;
        // Unity's object check treats a destroyed Text as false.
        if (_pStageLevel != null && stage_des)
        {
            stage_des.text = _pStageLevel.Config.desc;
        }
        if (title_name && _pStageLevel != null)
        {
            title_name.text = _pStageLevel.Config.name;
        }
    }

    /// <summary>
    /// Requests a battle for the level last passed to OnLevel, identified by its config id.
    /// </summary>
    public void Invoke_Battle()
    {
        Singleton<ProxyStage>.Instance.MSG_CHALLENGE_BATTLE_REQ((uint)_pStageLevel.Config.id, 0,null);
    }
}
