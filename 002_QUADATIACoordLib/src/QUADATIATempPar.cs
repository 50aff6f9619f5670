namespace QUADATIA.CoordLib
{
    /// <summary>
    /// 坐标转换中的临时参数
    /// </summary>
    public class QUADATIATempPar//2011-05-16 创建
    {
        /// <summary>
        /// 本程序可以使用的椭球参数集合
        /// </summary>
        public QUADATIAEllipser[] pEllipser;//可用椭球参数集合
        /// <summary>
        /// 创建一个坐标转换过程临时参数
        /// </summary>
        public QUADATIATempPar():base()
        {
            // Stays null until a caller fills it, so users must check for null before indexing.
            pEllipser = null;
        }
    }
    /// <summary>
    /// 椭球结构
    /// </summary>
    public class QUADATIAEllipser
    {
        private string szName;
        private double da;
        private double df;
        /// <summary>
        /// 获得或
        /// 设置椭球名称
        /// </summary>
        public string Name
        {
            set
            {
                szName = value;
            }
            get
            {
                return szName;
            }
        }
        /// <summary>
        /// 获得或
        /// 设置长半径
        /// </summary>
        public double A
        {
            set
            {
                da = value;
            }
            get
            {
                return da;
            }
        }
        /// <summary>
        /// 获得或设置扁率
        /// </summary>
        public double F
        {
            set
            {
                df = value;
            }
            get
            {
                return df;
            }
        }
        /// <summary>
        /// 返回表示椭球名称的字符串
        /// </summary>
        /// <returns>椭球名称</returns>
        public override string ToString()
        {
            // Returns null when Name has not been set.
            return szName;
        }
    }
}
