/*
 * Holds a point or vector as three doubles, X, Y and Z. Each property reads and writes its field
 * directly with no checks or conversion, and a default instance is all zeros.
 */
namespace QUADATIA.CoordLib
{
    /// <summary>
    /// 坐标分量结构
    /// </summary>
    public struct ZHDPT//2012-05-09 创建
    {
        private double x;
        private double y;
        private double z;
        #region 属性
        /// <summary>
        /// 分量1
        /// </summary>
        public double X
        {
            set { x = value; }
            get { return x; }
        }
        /// <summary>
        /// 分量2
        /// </summary>
        public double Y
        {
            set { y = value; }
            get { return y; }
        }
        /// <summary>
        /// 分量3
        /// </summary>
        public double Z
        {
            set { z = value; }
            get { return z; }
        }
        #endregion
    }
}
