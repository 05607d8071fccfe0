using UnityEngine;

namespace GarnoTo.AStarLib
{
    /// <summary>
    /// 定义地图类
    /// </summary>
    public class Map
    {
        /// <summary>
        /// Stored as [row, column], that is [y, x]. A value of 0 is walkable and any other value
        /// blocks.
        /// </summary>
        public int[,] map;//地图矩阵的数值，从（0,0）开始计算
        public Map(int[,] map)
        {
            this.map = map;
        }
        /// <summary>
        /// 地图的宽度
        /// </summary>
        public int Width
        {
            get { return map.GetUpperBound(1) + 1; } //获取二位数组的列的上边界,再把了添加一
        }
        /// <summary>
        /// 地图的高度
        /// </summary>
        public int Height
        {
            get { return map.GetUpperBound(0) + 1; }//获取二位数组的行的上边界,再把了添加一
        }

        /// <summary>
        /// 获取指定位置的标记
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public int this[int x, int y]
        {
            // Takes (x, y) and swaps them, so this[2, 5] reads row 5, column 2.
            get { return map[y, x]; }
        }
    }
}
