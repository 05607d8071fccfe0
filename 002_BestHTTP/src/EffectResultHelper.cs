/*
 * Runs a list of effect results one after another. Each effect comes from EffFactory and is
 * started with a callback that raises a counter and starts the next result. When the counter
 * reaches the list length, the caller's callback runs. For three results, the end of result 0 sets
 * the count to 1 and starts result 1, and the end of the last sets it to 3 and fires the
 * completion.
 */
using System.Collections.Generic;
using System;
using MSG;

public class EffectResultHelper
{
    private uint _skillId;
    private List<msg_EffectResultData> _results = new List<msg_EffectResultData>();
    private int _resultOverCount;
    private Action _allResultOverCallback;

    public EffectResultHelper()
    {

    }

    public void Init()
    {
        _allResultOverCallback = null;
        _resultOverCount = 0;
        _results.Clear();
    }

    public void Excute(List<msg_EffectResultData> results, Action allResultOverCallback, uint skillId = 0)
    {
        _allResultOverCallback = allResultOverCallback;
        _resultOverCount = 0;
        // The caller's list is held by reference, so a later Init clears that same list.
        _results = results;
        _skillId = skillId;

        if (_results != null && _results.Count > 0)
        {
            Excute(_results[0], _effOverCallback, skillId);
        }
        else
        {
            _ExcuteOverCallback();
        }
    }

    public void Excute(msg_EffectResultData result, Action overCallback, uint skillId)
    {
        EFFECT_BASE eff = null;
        if (result != null)
        {
            eff = EffFactory.CreateEff(result, skillId);
        }

        if (eff != null)
        {
            eff.Start(overCallback);
        }
        else
        {
            // A null result, or one the factory cannot turn into an effect, completes at once so
            // the chain moves on without stalling.
            if (overCallback != null)
            {
                overCallback();
                overCallback = null;
            }
        }
    }

    private void _effOverCallback()
    {
        _resultOverCount++;

        if (_resultOverCount < _results.Count)
        {
            Excute(_results[_resultOverCount], _effOverCallback, _skillId);
        }
        else
        {
            _ExcuteOverCallback();
        }
    }

    private void _ExcuteOverCallback()
    {
        if (_allResultOverCallback != null)
        {
            _allResultOverCallback();
            _allResultOverCallback = null;
        }
    }
}
