/*
 * Finds a grid path with A* over a Map whose cells holding 0 are walkable, using 10 per orthogonal
 * step, 14 per diagonal and a Manhattan estimate. Callers set Start and End (or pass them to the
 * constructor), call StartSearchPath, then read Path. The search repeatedly moves the lowest-F
 * open node to the closed list, and AddNodeToOpenList with CheckNodeStatus adds or re-parents its
 * walkable neighbours through the shared currentNode field. When the end node is closed, Path is
 * rebuilt from Parent links in start-to-end order; if the open list empties first, Path is left
 * null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarnoTo.AStarLib;
using UnityEngine;

namespace GarnoTo.AStarLib
{
    using UnityEngine;

    /// <summary>
    /// 定义AStar类,搜索路径
    /// </summary>
    public class AStar
    {
        /// <summary>
        /// The open list holds discovered nodes waiting to be expanded; the closed list holds
        /// expanded ones. Both match nodes by coordinates through StarNode.Equals.
        /// </summary>
        private StarNodeCollection openList = new StarNodeCollection();
        private StarNodeCollection closeList = new StarNodeCollection();

        /// <summary>
        /// The node being expanded; AddNodeToOpenList, CheckNodeStatus and CalcG all read it, so it
        /// must be set before they run.
        /// </summary>
        public StarNode currentNode = null;
        protected Map map = null;
        private StarNode start = null;
        private StarNode end = null;
        private StarNodeCollection path = null;
        private bool allDirection;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="map"></param>
        public AStar(Map map)
        {
            this.map = map;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="map">地图对象</param>
        /// <param name="start">开始位置</param>
        /// <param name="end">结束位置</param>
        public AStar(Map map, Vector2Int start, Vector2Int end)
            : this(map)
        {
            this.start = new StarNode(start);
            this.end = new StarNode(end);
            // Adds a separate node with the same coordinates to the open list; StartSearchPath
            // clears that list anyway.
            openList.Add(new StarNode(start));
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="map">地图对象</param>
        /// <param name="startX">开始位置X</param>
        /// <param name="startY">开始位置Y</param>
        /// <param name="endX">结束位置X</param>
        /// <param name="endY">结束位置Y</param>
        public AStar(Map map, int startX, int startY, int endX, int endY)
            : this(map, new Vector2Int(startX, startY), new Vector2Int(endX, endY))
        {
        }

        /// <summary>
        /// 获取或设置地图
        /// </summary>
        public Map Map
        {
            get { return map; }
            set
            {
                map = value;
            }
        }

        /// <summary>
        /// 开始节点
        /// </summary>
        public StarNode Start
        {
            get { return start; }
            set
            {
                start = value;
                // Reseeds the open list with the new start; StartSearchPath clears it again, so
                // the search itself does not depend on this.
                openList.Clear();
                openList.Add(start);
            }

        }

        /// <summary>
        /// 目的节点
        /// </summary>
        public StarNode End
        {
            get { return end; }
            set { end = value; }
        }

        /// <summary>
        /// 搜索到的路径
        /// </summary>
        public StarNodeCollection Path
        {
            get { return path; }
        }

        /// <summary>
        /// 设置或获取是否允许斜线走
        /// </summary>
        public bool AllDirection
        {
            get { return allDirection; }
            set { allDirection = value; }
        }

        /// <summary>
        /// 开始搜索
        /// </summary>
        public void StartSearchPath()
        {
            // With no start or end, the search is skipped and Path keeps whatever the previous
            // search left.
            if (start == null)
            {
                return;
            }
            if (end == null)
            {
                return;
            }

            // Clears state from any earlier search so one AStar can be reused, as MapBuilder does
            // on every GetPath.
            path = null;
            openList.Clear();
            closeList.Clear();

            currentNode = start;

            SearchPath(currentNode);
        }

        /// <summary>
        /// 搜索路径
        /// </summary>
        /// <param name="starNode">需要开始搜索的节点</param>
        protected virtual void SearchPath(StarNode starNode)
        {
            // Loops until the end node has been moved to the closed list or the open list runs
            // out.
            while (true)
            {
            //将开始节点首先从开启列表中移除,放入关闭列表
            openList.Remove(starNode);
            // Each expanded node takes one pass of the loop in SearchPath.
            closeList.Add(starNode);

            //添加当前节点周围的节点到开启列表
            AddNodeToOpenList();

            //判断节点是否包含到关闭列表中
            if (closeList.Contains(end))
            {
                //找到目的节点,搜索结束
                StarNode node = starNode;
                // The end is closed only when it was the node just expanded, so starNode is the
                // end here. Walking Parent links gives end-to-start order, which Reverse turns
                // into start-to-end; e.g. a start equal to the end yields a one-node path.
                path = new StarNodeCollection();
                do
                {
                    if (node != null)
                    {
                        path.Add(node);
                        node = node.Parent;
                    }
                }
                while (node != null);
                path.Reverse();

                return;
            }

            //如果当前开启列表为空,也就是说在没有找到目的节点的情况下,开启列表为空,则表示不存在到目的节点的路径
            if (openList.Count == 0)
            {
                //没有通路,搜索结束
                return;
            }

            //从开启列表取得下一个要搜索的节点
            currentNode = GetNextNode();

            //继续搜索下一个节点
            starNode = currentNode;
            }
        }

        /// <summary>
        /// 从开启列表中获取最佳F值的节点
        /// </summary>
        /// <returns></returns>
        public StarNode GetNextNode()
        {
            //按照F值对当前的开启列表排序
            openList.SortByF();

            //获取开启列表中,F值最小的节点(列表内部已经按照F值从小到大进行了排序)
            return openList[0];
        }

        /// <summary>
        /// 把节点周围可直接落脚的节点添加到开启列表中
        /// </summary>
        private void AddNodeToOpenList()
        {
            //判断上边节点是否可以落脚,并且该节点不在关闭列表中
            if (currentNode.Y - 1 >= 0 && map[currentNode.X, currentNode.Y - 1] == 0 && !closeList.Contains(currentNode.X, currentNode.Y - 1))
            {
                // A neighbour must lie inside the grid, hold 0 in the map (Map's indexer reads
                // map[y, x]) and not already be closed. The order tried is up, down, left, right.
                CheckNodeStatus(currentNode.X, currentNode.Y - 1);
            }

            //判断下边节点是否可以落脚,并且该节点不在关闭列表中
            if (currentNode.Y + 1 < map.Height && map[currentNode.X, currentNode.Y + 1] == 0 && !closeList.Contains(currentNode.X, currentNode.Y + 1))
            {

                CheckNodeStatus(currentNode.X, currentNode.Y + 1);
            }

            //判断左边节点是否可以落脚,并且该节点不在关闭列表中
            if (currentNode.X - 1 >= 0 && map[currentNode.X - 1, currentNode.Y] == 0 && !closeList.Contains(currentNode.X - 1, currentNode.Y))
            {

                CheckNodeStatus(currentNode.X - 1, currentNode.Y);
            }

            //判断右边节点是否可以落脚,并且该节点不在关闭列表中
            if (currentNode.X + 1 < map.Width && map[currentNode.X + 1, currentNode.Y] == 0 && !closeList.Contains(currentNode.X + 1, currentNode.Y))
            {

                CheckNodeStatus(currentNode.X + 1, currentNode.Y);
            }

            // Diagonals are added only when AllDirection is true, and each is tested on its own
            // cell only.
            if (allDirection)
            {
            //判断左上方节点是否可以落脚,并且该节点不在关闭列表中
                if (currentNode.X - 1 >= 0 && currentNode.Y - 1 >= 0 && map[currentNode.X - 1, currentNode.Y - 1] == 0 && !closeList.Contains(currentNode.X - 1, currentNode.Y - 1))
            {

                    CheckNodeStatus(currentNode.X - 1, currentNode.Y - 1);
                }

            //判断右上方节点是否可以落脚,并且该节点不在关闭列表中
                if (currentNode.X + 1 < map.Width && currentNode.Y - 1 >= 0 && map[currentNode.X + 1, currentNode.Y - 1] == 0 && !closeList.Contains(currentNode.X + 1, currentNode.Y - 1))
            {

                    CheckNodeStatus(currentNode.X + 1, currentNode.Y - 1);
                }

            //判断左下方节点是否可以落脚,并且该节点不在关闭列表中
                if (currentNode.X - 1 >= 0 && currentNode.Y + 1 < map.Height && map[currentNode.X - 1, currentNode.Y + 1] == 0 && !closeList.Contains(currentNode.X - 1, currentNode.Y + 1))
            {

                    CheckNodeStatus(currentNode.X - 1, currentNode.Y + 1);
                }

            //判断右下方节点是否可以落脚,并且该节点不在关闭列表中
                if (currentNode.X + 1 < map.Width && currentNode.Y + 1 < map.Height && map[currentNode.X + 1, currentNode.Y + 1] == 0 && !closeList.Contains(currentNode.X + 1, currentNode.Y + 1))
            {

                    CheckNodeStatus(currentNode.X + 1, currentNode.Y + 1);
                }
            }
        }

        /// <summary>
        /// 判断节点状态
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        private void CheckNodeStatus(int x, int y)
        {
            // node.G first holds only the step cost from currentNode (10 or 14), and H the
            // estimate to end.
            StarNode node = new StarNode(x, y);
            node.G = CalcG(node);
            node.H = CalcH(node, end);

            // If the node is already open and reaching it via currentNode costs no more than its
            // stored G, it is re-parented with the lower G. E.g. currentNode G 20 plus a step of
            // 10 gives 30, which replaces a stored 40; its H stays as first computed.
            if (openList.Contains(node))
            {
                StarNode temp = openList[openList.FindIndex(node)];
                if (currentNode.G + node.G <= temp.G)
                {
                    temp.Parent = currentNode;
                    temp.G = currentNode.G + node.G;
                }
            }
            else
            {
                // A new node takes currentNode as its parent and gets a G equal to the step cost
                // plus currentNode's G.
                node.Parent = currentNode;
                node.G = node.G + currentNode.G;
                openList.Add(node);
            }
        }

        /// <summary>
        /// 计算从指定节点到目的点的代价值H
        /// </summary>
        /// <param name="node1">开始节点</param>
        /// <param name="node2">终点</param>
        /// <returns></returns>
        private int CalcH(StarNode node1, StarNode node2)
        {
            // Manhattan distance scaled by 10 to match the orthogonal step cost; e.g. (3,4) to
            // (0,0) gives (3+4)*10 = 70.
            int h = Math.Abs(node2.X - node1.X) + Math.Abs(node2.Y - node1.Y);

            return h * 10;
        }

        /// <summary>
        /// 计算到指定节点的G值代价
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        private int CalcG(StarNode node)
        {
            //如果为正方形接点,G的增量为10
            if (node.X == currentNode.X || node.Y == currentNode.Y)
            {
                // Sharing a row or column with currentNode means an orthogonal step (10);
                // otherwise the step is diagonal (14, about 10 times the square root of 2).
                return 10;
            }
            else//如果为对角节点,G的增量为14
            {
                return 14;
            }
        }
    }
}
