/*
 * Builds toggles from a hidden prefab and reports which one gets switched on. CreateItems clones
 * the prefab once per index, puts each clone in this object's ToggleGroup and gives it its index
 * and callback. ToggleIndex then passes its index to that callback whenever its Toggle turns on.
 * NotifyToggleOn selects one from code, which goes through the same callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(ToggleGroup))]
public class ToggleContainer : MonoBehaviour {
    public GameObject Prefab;

    private ToggleGroup toggleGroup;
    private List<ToggleIndex> items = new List<ToggleIndex>();
    private GameObject mGameObj;

    void Awake() {
        mGameObj = gameObject;
        toggleGroup = GetComponent<ToggleGroup>();
        // The template is hidden so it never shows itself; each clone is activated in CreateItems.
        Prefab.SetActive(false);
    }

    public void CreateItems(int count,Action<int> onToggle) {
        ClearItems();
        for (int i = 0; i < count; i++) {
            GameObject go = ToolUtils.AddChild(mGameObj, Prefab);
            go.SetActive(true);
            ToolUtils.SetLayer(go, mGameObj.layer);
            // The clone came from an inactive prefab, so activating it above ran its Awake and
            // filled Toggle.
            ToggleIndex item = go.GetComponent<ToggleIndex>();
            item.Toggle.group = toggleGroup;
            item.Init(i,onToggle);
            items.Add(item);
        }
    }

    public void ClearItems() {
        for (int i = 0, imax = items.Count; i < imax; ++i) {
            DestroyImmediate(items[i].gameObject);
        }
        items.Clear();
    }

    public void NotifyToggleOn(int curIndex) {
        toggleGroup.SetAllTogglesOff();
        // An index outside the list leaves every toggle off.
        if (curIndex < items.Count && curIndex > -1) {
            items[curIndex].Toggle.isOn = true;
        }
    }
}

public class ToggleIndex : MonoBehaviour {
    public int Index {
        get;
        private set;
    }

    public Toggle Toggle;
    private Action<int> _toggle;

    void Awake() {
        Toggle = GetComponent<Toggle>();
        Toggle.onValueChanged.AddListener(OnToggleChange);
    }

    public void Init(int index ,Action<int> onToggle) {
        Index = index;
        _toggle = onToggle;
    }

    void OnToggleChange(bool val) {
        if (val) {
            if (_toggle != null) {
                _toggle(Index);
            }
        }
    }
}
