/*
 * Holds six coefficients, A to F, and two offsets, X0 and Y0, plus an encryption flag and a
 * password value. DataTextOut stores or loads them as text lines: the offsets only from file
 * version 11 and ahead of the coefficients, and the coefficients from version 1. Encrypt sets
 * rand.r from the password, adds an offset to A and divides B to F, leaving X0 and Y0 untouched;
 * Decrypt applies the inverse steps in the same draw order. GetString, Clone and the equality
 * operators cover all eight values.
 */
using System.IO;
using QUADATIA.CoordLib.Properties;

namespace QUADATIA.CoordLib
{
    /// <summary>
    /// 横轴墨卡托投影参数结构
    /// </summary>
    public struct ZHDHFixPar//2011-07-09 创建
    {
        /// <summary>
        /// 参数是否已经加密
        /// </summary>
        public int IsEncrypted;
        /// <summary>
        /// 加密口令
        /// </summary>
        public double EncryptionPWD;
        //6参数结构
        private double dA;//a
        private double dB;//b
        private double dC;//c
        private double dD;//d
        private double dE;//e
        private double dF;//f
        //横轴坐标偏移量
        private double dX0;
        private double dY0;
        /// <summary>
        /// 与文件之间存取数据
        /// </summary>
        /// <param name="sw"></param>
        /// <param name="rw"></param>
        /// <param name="bStore">是否是存储数据</param>
        public void DataTextOut(StreamWriter sw, StreamReader rw, int nVersion, bool bStore)
        {
            string sLine;
            // bStore true uses only sw, and false uses only rw. The reader's nVersion must equal
            // the writer's: loading a version 11 stream as version 10 would take the X0 line as A
            // and misplace every later value.
            if (bStore)
            {
                // For versions below 11, X0 and Y0 are skipped in both directions, so on load they
                // keep their prior values.
                if (nVersion >=11)
                {
                    sw.WriteLine(X0.ToString());
                    sw.WriteLine(Y0.ToString());
                }
                if (nVersion >=1)
                {
                    // Values go through double.ToString() and, on load, double.Parse, both using
                    // the current culture's number format. IsEncrypted and EncryptionPWD are not
                    // stored.
                    sw.WriteLine(A.ToString());
                    sw.WriteLine(B.ToString());
                    sw.WriteLine(C.ToString());
                    sw.WriteLine(D.ToString());
                    sw.WriteLine(E.ToString());
                    sw.WriteLine(F.ToString());
                }
            }
            else
            {
                if (nVersion >=11)
                {
                    // ReadLine yields null past the end of the stream, and double.Parse then
                    // throws, with the fields read so far already replaced.
                    sLine = rw.ReadLine();
                    X0 = double.Parse(sLine);
                    sLine = rw.ReadLine();
                    Y0 = double.Parse(sLine);
                }
                if (nVersion >=1)
                {
                    sLine = rw.ReadLine();
                    A = double.Parse(sLine);
                    sLine = rw.ReadLine();
                    B = double.Parse(sLine);
                    sLine = rw.ReadLine();
                    C = double.Parse(sLine);
                    sLine = rw.ReadLine();
                    D = double.Parse(sLine);
                    sLine = rw.ReadLine();
                    E = double.Parse(sLine);
                    sLine = rw.ReadLine();
                    F = double.Parse(sLine);
                }
            }
        }
        /// <summary>
        /// 转换参数的加密
        /// </summary>
        /// <param name="pwd"></param>
        public void Encrypt(double pwd)
        {
            double ma, mb, mc, md, me, mf;
            // Seeded with pwd + 6.0. One value is drawn from NextInt(10000000) for A, then five
            // from NextInt(100) for B to F, and Decrypt must repeat this order exactly.
            rand.r = pwd + 6.0;
            ma = (double)rand.NextInt(10000000);
            mb = (double)rand.NextInt(100);
            mc = (double)rand.NextInt(100);
            md = (double)rand.NextInt(100);
            me = (double)rand.NextInt(100);
            mf = (double)rand.NextInt(100);

            // A is shifted by addition, while B to F are divided. Example: a B of 0.9 with a draw
            // of 3 becomes 0.3, and Decrypt multiplies by the same 3 to get 0.9 back. IsEncrypted
            // and EncryptionPWD stay unchanged.
            A = A + ma;
            B = B / mb;
            C = C / mc;
            D = D / md;
            E = E / me;
            F = F / mf;
        }
        /// <summary>
        /// 转换参数的解密
        /// </summary>
        /// <param name="pwd"></param>
        public void Decrypt(double pwd)
        {
            double ma, mb, mc, md, me, mf;
            // Uses the same seed and draw order as Encrypt and then applies the inverse of each
            // step. The values return to their originals only with the same password, and only if
            // rand repeats its sequence for the same r.
            rand.r = pwd + 6.0;
            ma = (double)rand.NextInt(10000000);
            mb = (double)rand.NextInt(100);
            mc = (double)rand.NextInt(100);
            md = (double)rand.NextInt(100);
            me = (double)rand.NextInt(100);
            mf = (double)rand.NextInt(100);

            A = A - ma;
            B = B * mb;
            C = C * mc;
            D = D * md;
            E = E * me;
            F = F * mf;
        }
        /// <summary>
        /// 返回表示参数的字符串
        /// </summary>
        /// <returns>字符串</returns>
        public string GetString()
        {
            string sTmp;
            sTmp = "";
            // Lists A to F and then X0 and Y0 as plain name:value lines ending in CRLF. This order
            // differs from the one DataTextOut writes, so the text cannot be read back by it.
            sTmp = sTmp + "A:" + A.ToString()+"\r\n";
            sTmp = sTmp + "B:" + B.ToString()+"\r\n";
            sTmp = sTmp + "C:" + C.ToString()+"\r\n";
            sTmp = sTmp + "D:" + D.ToString()+"\r\n";
            sTmp = sTmp + "E:" + E.ToString()+"\r\n";
            sTmp = sTmp + "F:" + F.ToString()+"\r\n";
            sTmp = sTmp + "X0:" + X0.ToString() + "\r\n";
            sTmp = sTmp + "Y0:" + Y0.ToString() + "\r\n";
            return sTmp;
        }
        #region 属性
        /// <summary>
        /// 获得或设置参数A值
        /// </summary>
        public double A//a
        {
            set
            {
                dA = value;
            }
            get
            {
                return dA;
            }
        }
        /// <summary>
        /// 获得或设置参数B值
        /// </summary>
        public double B//b
        {
            set
            {
                dB = value;
            }
            get
            {
                return dB;
            }
        }
        /// <summary>
        /// 获得或设置参数C值
        /// </summary>
        public double C//c
        {
            set
            {
                dC = value;
            }
            get
            {
                return dC;
            }
        }
        /// <summary>
        /// 获得或设置参数D值
        /// </summary>
        public double D//d
        {
            set
            {
                dD = value;
            }
            get
            {
                return dD;
            }
        }
        /// <summary>
        /// 获得或设置参数E值
        /// </summary>
        public double E//e
        {
            set
            {
                dE = value;
            }
            get
            {
                return dE;
            }
        }
        /// <summary>
        /// 获得或设置参数F值
        /// </summary>
        public double F//f
        {
            set
            {
                dF = value;
            }
            get
            {
                return dF;
            }
        }
        /// <summary>
        /// 获得或设置横轴墨卡托的第1个坐标分量值
        /// </summary>
        public double X0//6参数转换时
        {
            set
            {
                dX0 = value;
            }
            get
            {
                return dX0;
            }
        }
        /// <summary>
        /// 获得或设置横轴墨卡托的第2个坐标分量值
        /// </summary>
        public double Y0//6参数转换时
        {
            set
            {
                dY0 = value;
            }
            get
            {
                return dY0;
            }
        }
        /// <summary>
        /// 复制ZHDHFixPar
        /// </summary>
        /// <returns></returns>
        public ZHDHFixPar Clone()
        {
            ZHDHFixPar tmp;
            tmp = new ZHDHFixPar();
            // Copies all eight backing fields, plus the encryption flag and the password value.
            tmp.dA = this.dA;
            tmp.dB = this.dB;
            tmp.dC = this.dC;
            tmp.dD = this.dD;
            tmp.dE = this.dE;
            tmp.dF = this.dF;
            tmp.dX0 = this.dX0;
            tmp.dY0 = this.dY0;
            tmp.EncryptionPWD = this.EncryptionPWD;
            tmp.IsEncrypted = this.IsEncrypted;
            return tmp;
        }
        /// <summary>
        /// 判断两个参数是否相等
        /// </summary>
        /// <param name="par1">结构1</param>
        /// <param name="par2">结构2</param>
        /// <returns>真或假</returns>
        public static bool operator ==(ZHDHFixPar par1, ZHDHFixPar par2)
        {
            // Compares A to F and the two offsets exactly, and IsEncrypted and EncryptionPWD take
            // no part.
            return par1.dA == par2.dA
                && par1.dB == par2.dB
                && par1.dC == par2.dC
                && par1.dD == par2.dD
                && par1.dE == par2.dE
                && par1.dF == par2.dF
                && par1.dX0 == par2.dX0
                && par1.dY0 == par2.dY0;
        }
        /// <summary>
        /// 判断两个参数是否不相等
        /// </summary>
        /// <param name="par1">结构1</param>
        /// <param name="par2">结构2</param>
        /// <returns>真或假</returns>
        public static bool operator !=(ZHDHFixPar par1, ZHDHFixPar par2)
        {
            // Uses the same chain as ==, negated and written out separately, so both field lists
            // must stay identical.
            return !(par1.dA == par2.dA
                && par1.dB == par2.dB
                && par1.dC == par2.dC
                && par1.dD == par2.dD
                && par1.dE == par2.dE
                && par1.dF == par2.dF
                 && par1.dX0 == par2.dX0
                 && par1.dY0 == par2.dY0);
        }
        #endregion
    }
}
