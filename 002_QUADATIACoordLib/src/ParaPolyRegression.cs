/*
 * Holds three sets of regression coefficients, N, E and U, each with A00, A01, A10 and A11, plus
 * an encryption flag and a password value. DataTextOut moves the twelve coefficients to or from a
 * text stream, one per line, in the order N, E, U; this differs from the field declaration order
 * E, N, U. Encrypt and Decrypt set rand.r from the password and shift the coefficients by four
 * drawn offsets, applying the same four to all three sets. Clone copies every field, while the
 * equality operators compare coefficients only.
 */
using System.IO;
using QUADATIA.CoordLib.Properties;

namespace QUADATIA.CoordLib
{
    /// <summary>
    /// 变步长GK坐标回归多项式参数结构
    /// </summary>
    public struct ParaPolyRegression//2011-05-15 创建
    {
        /// <summary>
        /// 参数是否加密
        /// </summary>
        public int IsEncrypted;
        /// <summary>
        /// 加密口令
        /// </summary>
        public double EncryptionPWD;

        public ParaPolyRegressionOne E;
        public ParaPolyRegressionOne N;
        public ParaPolyRegressionOne U;
        /// <summary>
        /// 与文件之间存取数据
        /// </summary>
        /// <param name="sw"></param>
        /// <param name="rw"></param>
        /// <param name="bStore">是否是存储数据</param>
        public void DataTextOut(StreamWriter sw, StreamReader rw, bool bStore)
        {
            string sLine;
            // bStore chooses the direction: only sw is used when it is true, and only rw when it
            // is false. Reading maps lines to fields purely by position, so the write and read
            // sequences must stay identical.
            if (bStore)
            {
                // Values are written in the current culture's double format. IsEncrypted and
                // EncryptionPWD are not stored, so the stream alone does not record whether the
                // values are shifted.
                sw.WriteLine(N.A00.ToString());
                sw.WriteLine(N.A01.ToString());
                sw.WriteLine(N.A10.ToString());
                sw.WriteLine(N.A11.ToString());

                sw.WriteLine(E.A00.ToString());
                sw.WriteLine(E.A01.ToString());
                sw.WriteLine(E.A10.ToString());
                sw.WriteLine(E.A11.ToString());

                sw.WriteLine(U.A00.ToString());
                sw.WriteLine(U.A01.ToString());
                sw.WriteLine(U.A10.ToString());
                sw.WriteLine(U.A11.ToString());
            }
            else
            {
                // A missing line makes ReadLine return null, and double.Parse then throws, leaving
                // the fields read before it already replaced.
                sLine = rw.ReadLine();
                N.A00 = double.Parse(sLine);
                sLine = rw.ReadLine();
                N.A01 = double.Parse(sLine);
                sLine = rw.ReadLine();
                N.A10 = double.Parse(sLine);
                sLine = rw.ReadLine();
                N.A11 = double.Parse(sLine);

                sLine = rw.ReadLine();
                E.A00 = double.Parse(sLine);
                sLine = rw.ReadLine();
                E.A01 = double.Parse(sLine);
                sLine = rw.ReadLine();
                E.A10 = double.Parse(sLine);
                sLine = rw.ReadLine();
                E.A11 = double.Parse(sLine);

                sLine = rw.ReadLine();
                U.A00 = double.Parse(sLine);
                sLine = rw.ReadLine();
                U.A01 = double.Parse(sLine);
                sLine = rw.ReadLine();
                U.A10 = double.Parse(sLine);
                sLine = rw.ReadLine();
                U.A11 = double.Parse(sLine);
            }
        }
        /// <summary>
        /// 转换参数的加密
        /// </summary>
        /// <param name="pwd"></param>
        public void Encrypt(double pwd)
        {
            double ma00, ma01, ma10, ma11;
            // Seeded with pwd + 10.0, and four values are drawn from rand.NextInt(100). Example:
            // draws of 3, 50, 7 and 99 add 3 to N.A00, E.A00 and U.A00, add 50 to each A01, and so
            // on.
            rand.r = pwd + 10.0;
            ma00 = (double)rand.NextInt(100);
            ma01 = (double)rand.NextInt(100);
            ma10 = (double)rand.NextInt(100);
            ma11 = (double)rand.NextInt(100);

            N.A00 += ma00;
            N.A01 += ma01;
            N.A10 += ma10;
            N.A11 += ma11;

            E.A00 += ma00;
            E.A01 += ma01;
            E.A10 += ma10;
            E.A11 += ma11;

            U.A00 += ma00;
            U.A01 += ma01;
            U.A10 += ma10;
            U.A11 += ma11;
        }
        /// <summary>
        /// 转换参数的解密
        /// </summary>
        /// <param name="pwd"></param>
        public void Decrypt(double pwd)
        {
            double ma00, ma01, ma10, ma11;
            // Sets rand.r and draws exactly as Encrypt does, in the same order, and then
            // subtracts. The round trip restores the coefficients only with the same password, and
            // only if rand repeats its sequence for the same r.
            rand.r = pwd + 10.0;
            ma00 = (double)rand.NextInt(100);
            ma01 = (double)rand.NextInt(100);
            ma10 = (double)rand.NextInt(100);
            ma11 = (double)rand.NextInt(100);

            N.A00 -= ma00;
            N.A01 -= ma01;
            N.A10 -= ma10;
            N.A11 -= ma11;

            E.A00 -= ma00;
            E.A01 -= ma01;
            E.A10 -= ma10;
            E.A11 -= ma11;

            U.A00 -= ma00;
            U.A01 -= ma01;
            U.A10 -= ma10;
            U.A11 -= ma11;
        }
        /// <summary>
        /// 复制ParaPolyRegression
        /// </summary>
        /// <returns></returns>
        public ParaPolyRegression Clone()
        {
            // Every field is copied, including IsEncrypted and EncryptionPWD.
            ParaPolyRegression tmp = new ParaPolyRegression();
            tmp.N.A00 = this.N.A00;
            tmp.N.A01 = this.N.A01;
            tmp.N.A10 = this.N.A10;
            tmp.N.A11 = this.N.A11;
            tmp.E.A00 = this.E.A00;
            tmp.E.A01 = this.E.A01;
            tmp.E.A10 = this.E.A10;
            tmp.E.A11 = this.E.A11;
            tmp.U.A00 = this.U.A00;
            tmp.U.A01 = this.U.A01;
            tmp.U.A10 = this.U.A10;
            tmp.U.A11 = this.U.A11;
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
        public static bool operator ==(ParaPolyRegression par1, ParaPolyRegression par2)
        {
            // Compares the twelve coefficients with exact double equality, and IsEncrypted and
            // EncryptionPWD take no part. An encrypted copy and a decrypted copy of the same
            // values therefore compare unequal.
            return par1.N.A00 == par2.N.A00
                && par1.N.A01 == par2.N.A01
                && par1.N.A10 == par2.N.A10
                && par1.N.A11 == par2.N.A11
                && par1.E.A00 == par2.E.A00
                && par1.E.A01 == par2.E.A01
                && par1.E.A10 == par2.E.A10
                && par1.E.A11 == par2.E.A11
                && par1.U.A00 == par2.U.A00
                && par1.U.A01 == par2.U.A01
                && par1.U.A10 == par2.U.A10
                && par1.U.A11 == par2.U.A11;
        }
        /// <summary>
        /// 判断两个参数是否不相等
        /// </summary>
        /// <param name="par1">结构1</param>
        /// <param name="par2">结构2</param>
        /// <returns>真或假</returns>
        public static bool operator !=(ParaPolyRegression par1, ParaPolyRegression par2)
        {
            // This is the negation of the same chain as ==, written out again, so both operators
            // must list the same fields.
            return !(par1.N.A00 == par2.N.A00
           && par1.N.A01 == par2.N.A01
           && par1.N.A10 == par2.N.A10
           && par1.N.A11 == par2.N.A11
           && par1.E.A00 == par2.E.A00
           && par1.E.A01 == par2.E.A01
           && par1.E.A10 == par2.E.A10
           && par1.E.A11 == par2.E.A11
           && par1.U.A00 == par2.U.A00
           && par1.U.A01 == par2.U.A01
           && par1.U.A10 == par2.U.A10
           && par1.U.A11 == par2.U.A11);
        }
    }
}
