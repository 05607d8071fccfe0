/*
 * Wraps a List of StarNode as the open, closed and path lists used by AStar. Membership, removal
 * and FindIndex all go through StarNode.Equals, which compares only X and Y. So a freshly built
 * node with the same coordinates matches a stored one regardless of its G, H or parent. Lookups
 * are linear scans.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GarnoTo.AStarLib
{
    public class StarNodeCollection : System.Collections.Generic.IEnumerable<StarNode>
    {
        private List<StarNode> starNodes = new List<StarNode>();
        public StarNodeCollection()
        {
        }

        /// <summary>
        /// 添加一个StarNode
        /// </summary>
        /// <param name="node"></param>
        public void Add(StarNode node)
        {
            starNodes.Add(node);
        }

        /// <summary>
        /// 删除一个StarNode
        /// </summary>
        /// <param name="node"></param>
        public void Remove(StarNode node)
        {
            // Removes the first coordinate match; a node that is absent is ignored.
            starNodes.Remove(node);
        }

        /// <summary>
        /// 查找是否包含指定的节点
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public bool Contains(StarNode node)
        {
            return starNodes.Contains(node);
        }

        /// <summary>
        /// 查找是否包含指定的节点
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public bool Contains(int x, int y)
        {
            // Builds a temporary node only to use coordinate equality.
            return starNodes.Contains(new StarNode(x, y));
        }

        /// <summary>
        /// 清空列表
        /// </summary>
        public void Clear()
        {
            starNodes.Clear();
        }

        /// <summary>
        /// 查找指定节点的索引
        /// </summary>
        /// <param name="starNode"></param>
        /// <returns></returns>
        public int FindIndex(StarNode starNode)
        {
            for (int i = 0; i < starNodes.Count; i++)
            {
                // Returns the first coordinate match, or -1 when none; AStar calls it only after
                // Contains has succeeded.
                if (starNodes[i].Equals(starNode))
                {
                    return i;
                }
            }
            return -1;
        }

        internal void Reverse()
        {
            // Used by AStar to turn the end-to-start parent chain into start-to-end order.
            starNodes.Reverse();
        }

        /// <summary>
        /// 获取节点个数
        /// </summary>
        public int Count
        {
            get { return starNodes.Count; }
        }

        /// <summary>
        /// 索引器
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public StarNode this[int index]
        {
            get { return starNodes[index]; }

            set { starNodes[index] = value; }
        }

        /// <summary>
        /// 按照F值排序
        /// </summary>
        public void SortByF()
        {
            // List.Sort with StarNode.CompareTo orders by ascending F. The sort is not stable, so
            // the order among equal-F nodes is not fixed, and that order decides which of them
            // AStar expands next.
            starNodes.Sort();
        }

        #region IEnumerable<StarNode> 成员

        public IEnumerator<StarNode> GetEnumerator()
        {
            return starNodes.GetEnumerator();
        }

        #endregion

        #region IEnumerable 成员

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion
    }
}
