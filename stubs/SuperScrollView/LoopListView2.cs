// Stands in for SuperScrollView's LoopListView2 and LoopListViewItem2 (compiled into the game
// beside src/SuperScrollView/ItemPrefabConfData.cs). The list asks the game's callback for the
// item of every index, 0 to the item count, and lays the items out top to bottom in the
// ScrollRect's content; items come from the prefab confs (by prefab name) and are pooled for
// reuse. Nothing scrolls out of view here, so every item is shown.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SuperScrollView
{
    public class LoopListView2 : MonoBehaviour
    {
        [SerializeField] List<ItemPrefabConfData> mItemPrefabDataList = new List<ItemPrefabConfData>();

        Func<LoopListView2, int, LoopListViewItem2> onGetItemByIndex;
        readonly List<LoopListViewItem2> shown = new List<LoopListViewItem2>();
        readonly Dictionary<string, Stack<LoopListViewItem2>> pools = new Dictionary<string, Stack<LoopListViewItem2>>();
        int itemTotalCount;
        bool prefabsReady;

        Transform Container
        {
            get
            {
                var scroll = GetComponent<ScrollRect>();
                return scroll != null && scroll.content != null ? scroll.content : transform;
            }
        }

        public void InitListView(int itemTotalCount, Func<LoopListView2, int, LoopListViewItem2> onGetItemByIndex)
        {
            this.onGetItemByIndex = onGetItemByIndex;
            PreparePrefabs();
            SetListItemCount(itemTotalCount, true);
        }

        /// <summary>Item prefabs placed in the list's own hierarchy are templates: hide them, and
        /// make the confs' first items.</summary>
        void PreparePrefabs()
        {
            if (prefabsReady) return;
            prefabsReady = true;
            foreach (var conf in mItemPrefabDataList)
            {
                if (conf.mItemPrefab == null) continue;
                for (var p = conf.mItemPrefab.transform; p != null; p = p.parent)
                    if (p == transform) { conf.mItemPrefab.SetActive(false); break; }
                for (int i = 0; i < conf.mInitCreateCount; i++) Recycle(Create(conf));
            }
        }

        /// <summary>
        /// resetPos is ignored in this stub, while SuperScrollView uses it to move the list back to
        /// its start position.
        /// </summary>
        public void SetListItemCount(int itemCount, bool resetPos)
        {
            itemTotalCount = itemCount;
            RefreshAllShownItem();
        }

        public void RefreshAllShownItem()
        {
            foreach (var item in shown) Recycle(item);
            shown.Clear();
            if (onGetItemByIndex == null) return;
            for (int i = 0; i < itemTotalCount; i++)
            {
                var item = onGetItemByIndex(this, i);
                if (item == null) break;
                item.ItemIndex = i;
                shown.Add(item);
            }
            Layout();
        }

        public void RefreshItemByItemIndex(int itemIndex)
        {
            int at = shown.FindIndex(x => x.ItemIndex == itemIndex);
            if (at < 0 || onGetItemByIndex == null) return;
            Recycle(shown[at]);
            var item = onGetItemByIndex(this, itemIndex);
            if (item == null) { shown.RemoveAt(at); Layout(); return; }
            item.ItemIndex = itemIndex;
            shown[at] = item;
            Layout();
        }

        public LoopListViewItem2 GetShownItemByItemIndex(int itemIndex)
        {
            return shown.Find(x => x.ItemIndex == itemIndex);
        }

        public LoopListViewItem2 NewListViewItem(string itemPrefabName)
        {
            PreparePrefabs();
            Stack<LoopListViewItem2> pool;
            LoopListViewItem2 item = null;
            if (pools.TryGetValue(itemPrefabName, out pool) && pool.Count > 0) item = pool.Pop();
            else
            {
                var conf = mItemPrefabDataList.Find(c => c.mItemPrefab != null && c.mItemPrefab.name == itemPrefabName);
                if (conf == null) return null;
                item = Create(conf);
            }
            item.gameObject.SetActive(true);
            return item;
        }

        LoopListViewItem2 Create(ItemPrefabConfData conf)
        {
            var go = Instantiate(conf.mItemPrefab, Container);
            go.name = conf.mItemPrefab.name;
            var item = go.GetComponent<LoopListViewItem2>();
            if (item == null) item = go.AddComponent<LoopListViewItem2>();
            item.ItemPrefabName = conf.mItemPrefab.name;
            item.Padding = conf.mPadding;
            item.StartPosOffset = conf.mStartPosOffset;
            return item;
        }

        void Recycle(LoopListViewItem2 item)
        {
            item.gameObject.SetActive(false);
            Stack<LoopListViewItem2> pool;
            if (!pools.TryGetValue(item.ItemPrefabName, out pool)) pools[item.ItemPrefabName] = pool = new Stack<LoopListViewItem2>();
            pool.Push(item);
        }

        /// <summary>Stacks the shown items downwards from the top of the content, each followed by its conf's padding.</summary>
        void Layout()
        {
            float y = 0f;
            for (int i = 0; i < shown.Count; i++)
            {
                var rt = shown[i].transform as RectTransform;
                shown[i].transform.SetSiblingIndex(i);
                if (rt == null) continue;
                rt.anchoredPosition = new Vector2(shown[i].StartPosOffset, -y);
                y += rt.sizeDelta.y + shown[i].Padding;
            }
        }
    }

    public class LoopListViewItem2 : MonoBehaviour
    {
        public bool IsInitHandlerCalled { get; set; }
        public int ItemIndex { get; set; } = -1;
        public string ItemPrefabName { get; set; }
        internal float Padding, StartPosOffset;
    }
}
