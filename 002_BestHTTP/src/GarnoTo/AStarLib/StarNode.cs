using System;
using UnityEngine;

namespace GarnoTo.AStarLib
{
    /// <summary>
    /// 定义寻路节点类
    /// </summary>
    /// <remarks>本类中的坐标值为实际地图坐标,而非屏幕坐标</remarks>
    public class StarNode : IComparable<StarNode>
    {
        private int x;  //node节点的实际地图坐标X值
        private int y;  //node节点的实际地图坐标Y值
        private int h;  //从该Node点到目的点的预计耗费，预计
        private int g;  //从开始点到该Node点的实际耗费，是个累积值
        private StarNode parent;  //父节点
        /// <summary>
        /// Filled only by the constructors that take a parent. Setting Parent does not update this
        /// list.
        /// </summary>
        private StarNodeCollection childNodes = new StarNodeCollection();//子节点列表

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="point">物理地址的点</param>
        public StarNode(Vector2Int point)
        {
            this.x = point.x;
            this.y = point.y;
        }


        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="x">物理地址的X</param>
        /// <param name="y">物理地址的Y</param>
        public StarNode(int x, int y)
            : this(new Vector2Int(x, y))
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="point">物理地址的点</param>
        /// <param name="parent">父节点</param>
        public StarNode(Vector2Int point, StarNode parent)
        {
            this.x = point.x;
            this.y = point.y;
            this.parent = parent;

            // The parent must not be null, or this line throws.
            parent.childNodes.Add(this);
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="x">物理地址的X</param>
        /// <param name="y">物理地址的Y</param>
        /// <param name="parent">父节点</param>
        public StarNode(int x, int y, StarNode parent)
            : this(new Vector2Int(x, y), parent)
        {
        }

        /// <summary>
        /// 获取或设置物理地址X
        /// </summary>
        public int X
        {
            get { return x; }
            set
            {
                x = value;
            }
        }

        /// <summary>
        /// 获取或设置物理地址Y
        /// </summary>
        public int Y
        {
            get { return y; }
            set
            {
                y = value;
            }
        }

        /// <summary>
        /// 从该Node点到目的点的预计耗费
        /// </summary>
        internal int H
        {
            get { return h; }
            set { h = value; }
        }

        /// <summary>
        /// 从开始点到该Node点的实际耗费，是个累积值
        /// </summary>
        internal int G
        {
            get { return g; }
            set { g = value; }
        }

        /// <summary>
        /// 获取F值
        /// </summary>
        public int F
        {
            // For example, G 40 and H 70 give an F of 110. The open list is ordered by this value.
            get { return g + h; }
        }

        /// <summary>
        /// 获取或设置父节点
        /// </summary>
        public StarNode Parent
        {
            get { return parent; }
            set
            {
                parent = value;
            }
        }

        /// <summary>
        /// 获取子节点
        /// </summary>
        public StarNodeCollection ChildNodes
        {
            get { return childNodes; }
            set { childNodes = value; }
        }

        /// <summary>
        /// 重写比较方法
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            StarNode other = obj as StarNode;

            if (other.x == x && other.y == y)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 重写GetHashCode方法
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // The hash stays per-instance and does not follow Equals. Only list searches, which
            // use Equals, match nodes by cell.
            return base.GetHashCode();
        }

        /// <summary>
        /// 比较大小
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public int CompareTo(StarNode other)
        {
            // Orders by F alone, so nodes with equal F compare as equal.
            return F.CompareTo(other.F);
        }
    }
}
