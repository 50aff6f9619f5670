/*
 * Holds five values for a rectangular zone projection, E0, H0, Kb, Kl and N0. DataTextOut moves
 * them to or from a text stream one per line, and GetString, Clone and the equality operators
 * cover all five. It has no encryption flag, password value, or Encrypt and Decrypt methods.
 */
using System.IO;
using QUADATIA.CoordLib.Properties;

namespace QUADATIA.CoordLib
{
    /// <summary>
    /// 指定矩形分带高斯投影参数结构
    /// </summary>
    public struct ZHDTGOHFixPar//2012-02-02 创建
    {
        private double dE0;
        private double dH0;
        private double dKb;
        private double dKl;
        private double dN0;
        /// <summary>
        /// 与文件之间存取数据
        /// </summary>
        /// <param name="sw"></param>
        /// <param name="rw"></param>
        /// <param name="bStore">是否是存储数据</param>
        public void DataTextOut(StreamWriter sw, StreamReader rw, int nVersion, bool bStore)
        {
            string sLine;
            // bStore true writes through sw only, and false reads through rw only. For an nVersion
            // below 1, nothing is transferred in either direction.
            if (bStore)
            {
                if (nVersion >= 1)
                {
                    // The stream order is H0, Kb, Kl, N0, E0, which differs from both the field
                    // order and GetString's order, and reading depends on that exact sequence.
                    sw.WriteLine(H0.ToString());
                    sw.WriteLine(Kb.ToString());
                    sw.WriteLine(Kl.ToString());
                    sw.WriteLine(N0.ToString());
                    sw.WriteLine(E0.ToString());
                }
            }
            else
            {
                if (nVersion >= 1)
                {
                    // Each line is parsed with double.Parse under the current culture. A missing
                    // line gives null from ReadLine and Parse then throws, leaving the earlier
                    // fields already set.
                    sLine = rw.ReadLine();
                    H0 = double.Parse(sLine);
                    sLine = rw.ReadLine();
                    Kb = double.Parse(sLine);
                    sLine = rw.ReadLine();
                    Kl = double.Parse(sLine);
                    sLine = rw.ReadLine();
                    N0 = double.Parse(sLine);
                    sLine = rw.ReadLine();
                    E0 = double.Parse(sLine);
                }
            }
        }
        #region 属性
        /// <summary>
        /// 获得或设置边缘东北角横坐标
        /// </summary>
        public double E0
        {
            set
            {
                dE0 = value;
            }
            get
            {
                return dE0;
            }
        }
        /// <summary>
        /// 获得或设置投影面大地高程
        /// </summary>
        public double H0
        {
            set
            {
                dH0 = value;
            }
            get
            {
                return dH0;
            }
        }
        /// <summary>
        /// 获得或设置矩形区域东西向长度
        /// </summary>
        public double Kb
        {
            set
            {
                dKb = value;
            }
            get
            {
                return dKb;
            }
        }
        /// <summary>
        /// 获得或设置矩形区域南北向长度（东北角纵坐标减南向距离值）
        /// </summary>
        public double Kl
        {
            set
            {
                dKl = value;
            }
            get
            {
                return dKl;
            }
        }
        /// <summary>
        /// 获得或设置边缘东北角纵坐标
        /// </summary>
        public double N0
        {
            set
            {
                dN0 = value;
            }
            get
            {
                return dN0;
            }
        }
        /// <summary>
        /// 返回表示参数的字符串
        /// </summary>
        /// <returns>字符串</returns>
        public string GetString()
        {
            string sTmp;
            sTmp = "";
            // Reads the backing fields directly in the order E0, H0, Kb, Kl, N0, writing one
            // name:value line each, ending in CRLF.
            sTmp = sTmp + "E0:" + dE0.ToString() + "\r\n";
            sTmp = sTmp + "H0:" + dH0.ToString() + "\r\n";
            sTmp = sTmp + "Kb:" + dKb.ToString() + "\r\n";
            sTmp = sTmp + "Kl:" + dKl.ToString() + "\r\n";
            sTmp = sTmp + "N0:" + dN0.ToString() + "\r\n";
            return sTmp;
        }
        /// <summary>
        /// 复制ZHDTGOHFixPar
        /// </summary>
        /// <returns></returns>
        public ZHDTGOHFixPar Clone()
        {
            ZHDTGOHFixPar tmp;
            tmp = new ZHDTGOHFixPar();
            // Copies all five fields, which are the struct's only fields, so the copy is complete.
            tmp.dE0= this.dE0 ;
            tmp.dH0= this.dH0;
            tmp.dKb= this.dKb ;
            tmp.dKl= this.dKl ;
            tmp.dN0= this.dN0 ;
            return tmp;
        }
        /// <summary>
        /// 判断两个参数是否相等
        /// </summary>
        /// <param name="par1">结构1</param>
        /// <param name="par2">结构2</param>
        /// <returns>真或假</returns>
        public static bool operator ==(ZHDTGOHFixPar par1, ZHDTGOHFixPar par2)
        {
            // Compares all five fields with exact double equality, so a NaN in any of them makes a
            // value unequal to itself.
            return par1.dE0 == par2.dE0
                && par1.dH0 == par2.dH0
                && par1.dKb == par2.dKb
                && par1.dKl == par2.dKl
                && par1.dN0 == par2.dN0;
        }
        /// <summary>
        /// 判断两个参数是否不相等
        /// </summary>
        /// <param name="par1">结构1</param>
        /// <param name="par2">结构2</param>
        /// <returns>真或假</returns>
        public static bool operator !=(ZHDTGOHFixPar par1, ZHDTGOHFixPar par2)
        {
            // This is the negation of the same five comparisons, written out again, so both
            // operators must list the same fields.
            return !(par1.dE0 == par2.dE0
                && par1.dH0 == par2.dH0
                && par1.dKb == par2.dKb
                && par1.dKl == par2.dKl
                && par1.dN0 == par2.dN0);
        }
        #endregion
    }
}
