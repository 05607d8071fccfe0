/*
 * Provides a broadcast event hub. EventNode components add themselves to the singleton
 * EventCenter's NodeList when they start and remove themselves when destroyed. HanlderEvent passes
 * an event type and its arguments to every registered node's OnHandler, in list order. setPriority
 * sorts that list ascending by priority.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace NorlaLix
{
    public class EventCenter : Singleton<EventCenter>
    {
        public List<EventNode> NodeList = new List<EventNode>();

        /// <summary>
        /// 广播消息
        /// </summary>
        /// <param name="t">消息类型</param>
        /// <param name="objs">参数列表</param>
        public void HanlderEvent(EventType t, params object[] objs)
        {
            // Nodes must not be added or removed while this loop runs, because a List enumerator
            // throws if the list changes.
            foreach (EventNode node in NodeList)
            {
                node.OnHandler(t, objs);
            }
        }
    }

    public abstract class EventNode : MonoBehaviour
    {
        protected int priority;

        //处理中心，broadcast推送的事件类型
        public abstract void OnHandler(EventType t, params object[] objs);

        //优先级
        public class priorityComparer : IComparer<EventNode>
        {
            public int Compare(EventNode x, EventNode y)
            {
                return x.priority.CompareTo(y.priority);
            }
        }

        protected void setPriority(int p)
        {
            priority = p;
            // Sorting is ascending, so a lower priority value is handled earlier. Until some node
            // calls this, nodes are handled in the order they started.
            EventCenter.Instance.NodeList.Sort(new priorityComparer());
        }

        protected virtual void Start()
        {
            Singleton<EventCenter>.Instance.NodeList.Add(this);
        }

        protected virtual void OnDestroy()
        {
            if (Singleton<EventCenter>.Instance.NodeList.Contains(this))
            {
                Singleton<EventCenter>.Instance.NodeList.Remove(this);
            }
        }
    }
}
