/*
 * Shows one reward chest in one of three looks: locked, claimable with a glow, or already claimed.
 * InitRewardData stores the stage, the chest's start value, the reward string and the slot index,
 * then picks the look from the stage's claimed bitmask and its StartCount. SetData instead forces
 * a given look. Both paths call ResetUI first, so only the chosen look's objects end up active.
 * Invoke reads the stored state: a claimable chest reports its index through the callback, and any
 * other state opens a window listing the reward's items.
 */
using System.Collections.Generic;
using NorlaLix;
using UnityEngine;
using UnityEngine.UI;

public class ChestItem : UIItemBase<ChestItem.State>
{
    public Image NormalObj;
    public Image FinishObj;
    public GameObject LightObj;
    public GameObject lightStart;

    public Text Text;

    private State _status;
    private int _start;
    private string _reward;
    private int _index;
    private Stage _stage;

    public Callback<int> callback;

    public enum State
    {
        None,
        Reward,
        Finish
    }

    public override void SetData(State data)
    {
        base.SetData(data);
        ResetUI();
        // Assigned after ResetUI, because ResetUI sets _status back to None.
        _status = data;
        switch (data)
        {
            case State.None:
                _ShowNone();
                break;
            case State.Reward:
                _ShowReward();
                break;
            case State.Finish:
                _ShowFinish();
                break;
        }
    }

    public void InitRewardData(Stage stage, int start, string reward, int index)
    {
        _start = start;
        _reward = reward;
        _stage = stage;

        _index = index;

        // The icon swap is skipped whenever Text is unassigned, so NormalObj keeps its prefab
        // sprite in that case.
        if(Text != null)
        {
            Text.text = start.ToString();

            // 更换图标
            string file = string.Format("icon_box_0{0}", index);
            NormalObj.sprite = UIPathDefines.GetSpriteByPath("Atlas_Prop", file);
        }
        
        // 默认是没有宝箱
        ResetUI();

        // The slot index is 1-based. Index 3 tests bit 2 (mask & 4), so a RewardMaskStage of 5
        // (bits 0 and 2) marks slots 1 and 3 as claimed. A set bit wins over the count check
        // below.
        int has_get = (stage.RewardMaskStage & (1 << (index - 1)));
        if (has_get != 0)
        {
            _ShowFinish();
            _status = State.Finish;
        }
        else if(stage.StartCount < start)
        {
            _ShowNone();
            _status = State.None;
        }
        else
        {
            _ShowReward();
            _status = State.Reward;
        }
    }

    #region 内部函数

    private void _ShowNone()
    {
        NormalObj.gameObject.SetActive(true);
    }

    private void _ShowReward()
    {
        NormalObj.gameObject.SetActive(true);
        if (lightStart != null)
        {
            lightStart.SetActive(true);
        }
        LightObj.SetActive(true);
    }

    private void _ShowFinish()
    {
        FinishObj.gameObject.SetActive(true);
        if (lightStart != null)
        {
            lightStart.SetActive(true);
        }
    }

    #endregion

    /// <summary>
    /// Hides every look object and sets _status to None. Each _Show method only turns objects on,
    /// so ResetUI must run before any of them.
    /// </summary>
    public void ResetUI()
    {
        NormalObj.gameObject.SetActive(false);
        if (lightStart != null)
        {
            lightStart.SetActive(false);
        }
        FinishObj.gameObject.SetActive(false);
        LightObj.SetActive(false);
        _status = State.None;
    }

    public void Invoke()
    {
        // An empty reward string makes the chest ignore taps in every state, including the
        // claimable one.
        if (string.IsNullOrEmpty(_reward))
        {
            return;
        }

        if (_status == State.Reward)
        {
            if (callback != null)
            {
                callback(_index);
            }
        }
        else
        {
            // A locked or claimed chest that was never given a stage through InitRewardData shows
            // nothing.
            if (_stage == null)
            {
                return;
            }

            List<ItemModel> items = ToolUtils.GetItemModels(_reward);

            string title = string.Format(TextUtil.StageStartReward, _start);

            RewardDetailUI.Create(items, TextUtil.RewardDetail, title);
        }
    }
}
