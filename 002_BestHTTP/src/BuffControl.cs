/*
 * Owns the buffs attached to one target, keyed by an integer buff id. Init binds the target and
 * clears both callbacks. AddBuff puts a buff in the dictionary before calling its OnAdd.
 * RemoveBuff takes a buff out before calling its OnRemove, so the sibling scans in BuffBase see
 * the right contents. After every add, duplicate visuals are pruned by object name.
 */
using System;
using System.Collections.Generic;

public class BuffControl
{
    /// <summary>
    /// Passed to each buff's OnAdd; set only by Init.
    /// </summary>
    private IPoolObject _target;
    private Dictionary<int, BuffBase> _buffs;

    public Action<BuffBase> OnAddBuffAction;
    public Action<BuffBase> OnRemoveBuffAction;

    /// <summary>
    /// Effect object names already seen during the latest MakeOnlyOnceFxs pass.
    /// </summary>
    private List<string> _onceFxs;

    /// <summary>
    /// Existing buffs are not touched; only the target and the callbacks are reset.
    /// </summary>
    public void Init(IPoolObject target)
    {
        _target = target;
        OnAddBuffAction = null;
        OnRemoveBuffAction = null;
    }

    /// <summary>
    /// Created on first access, so callers never get null.
    /// </summary>
    public Dictionary<int, BuffBase> Buffs
    {
        get
        {
            if (_buffs == null)
            {
                _buffs = new Dictionary<int, BuffBase>();
            }
            return _buffs;
        }
    }

    /// <summary>
    /// A duplicate id runs the old effect's OnRemove before replacing it, and the add callback
    /// fires only for new ids.
    /// </summary>
    public void AddBuff(int buffId, BuffBase buff)
    {
        if (Buffs.ContainsKey(buffId))
        {
            BuffBase oldBuff = Buffs[buffId];
            Buffs.Remove(buffId);
            oldBuff.OnRemove();
            Buffs[buffId] = buff;
        }
        else
        {
            Buffs.Add(buffId, buff);
            if (OnAddBuffAction != null)
            {
                OnAddBuffAction(buff);
            }
        }
        // OnAdd runs for both new and replacing buffs, after the dictionary already holds the new
        // one.
        buff.OnAdd(_target, this);
        MakeOnlyOnceFxs();
    }

    /// <summary>
    /// Unknown ids are ignored. The remove callback fires after OnRemove.
    /// </summary>
    public void RemoveBuff(int buffId)
    {
        List<BuffBase> showFxBuffs = new List<BuffBase>();
        if (Buffs.ContainsKey(buffId))
        {
            BuffBase remBuff = Buffs[buffId];
            Buffs.Remove(buffId);
            remBuff.OnRemove();
            if (OnRemoveBuffAction != null)
            {
                OnRemoveBuffAction(remBuff);
            }
        }
    }

    /// <summary>
    /// Walks the buffs in dictionary order and keeps the first live effect per game object name,
    /// despawning later ones. Example: two buffs whose effects are both named X leave one live X.
    /// </summary>
    public void MakeOnlyOnceFxs()
    {
        _onceFxs = new List<string>();
        _onceFxs.Clear();
        foreach (KeyValuePair<int, BuffBase> item in Buffs)
        {
            if (item.Value.Fx != null)
            {
                if (_onceFxs.Contains(item.Value.Fx.gameObject.name))
                {
                    item.Value.Fx.Pool.UnSpawn(item.Value.Fx);
                    item.Value.Fx = null;
                }
                else
                {
                    _onceFxs.Add(item.Value.Fx.gameObject.name);
                }
            }
        }
    }

    /// <summary>
    /// A buff's OnUpdate must not add or remove buffs, because changing a Dictionary while
    /// enumerating it throws.
    /// </summary>
    public void OnUpdate()
    {
        foreach (KeyValuePair<int, BuffBase> item in Buffs)
        {
            item.Value.OnUpdate();
        }
    }
    /// <summary>
    /// OnRemove runs after every effect has left the dictionary, so none can reshow another's
    /// visual; the remove callback is not fired.
    /// </summary>
    public void RemoveAllBuffs()
    {
        List<BuffBase> removed = new List<BuffBase>(Buffs.Values);
        Buffs.Clear();
        foreach (BuffBase buff in removed)
        {
            buff.OnRemove();
        }
    }

    /// <summary>
    /// Returns an empty list when nothing matches; null entries are skipped.
    /// </summary>
    public List<BuffBase> FindBuffsByType(List<MSG.BUFF_EFFECT_TYPE> types)
    {
        List<BuffBase> result = new List<BuffBase>();
        foreach (KeyValuePair<int, BuffBase> item in Buffs)
        {
            if (item.Value != null && types.Contains(item.Value.BuffType))
            {
                result.Add(item.Value);
            }
        }
        return result;
    }
    public bool HaveBuffsByType(MSG.BUFF_EFFECT_TYPE type)
    {
        foreach (KeyValuePair<int, BuffBase> item in Buffs)
        {
            if (item.Value != null && type == item.Value.BuffType)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Drops every effect reference without despawning it, so later OnRemove and ReShowFx calls
    /// skip those effects.
    /// </summary>
    public void SetFxNull()
    {
        if (Buffs != null)
        {
            foreach (KeyValuePair<int, BuffBase> item in Buffs)
            {
                item.Value.Fx = null;
            }
        }
    }
}
