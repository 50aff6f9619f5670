/*
 * Holds two sets of fitted polynomial coefficients, N and E, each with OriRso, OriCsni, R and A1
 * to A5, plus an encryption flag and a password value. DataTextOut moves the sixteen coefficients
 * to or from a text stream, one value per line, N first and then E. Encrypt and Decrypt set rand.r
 * from the password and shift every coefficient by offsets drawn from rand, so Decrypt needs the
 * same password that Encrypt used. Clone and the equality operators work field by field, and the
 * operators compare coefficients only.
 */
using System.IO;
using QUADATIA.CoordLib.Properties;

namespace QUADATIA.CoordLib
{
    /// <summary>
    /// 变步长LL拟合多项式参数结构
    /// </summary>
    public struct ParaPolyFit//2011-05-15 创建
    {
        /// <summary>
        /// 参数是否加密
        /// </summary>
        public int IsEncrypted;
        /// <summary>
        /// 加密口令
        /// </summary>
        public double EncryptionPWD;

        public ParaPolyFitOne N;
        public ParaPolyFitOne E;
        /// <summary>
        /// 与文件之间存取数据
        /// </summary>
        /// <param name="sw"></param>
        /// <param name="rw"></param>
        /// <param name="bStore">是否是存储数据</param>
        public void DataTextOut(StreamWriter sw, StreamReader rw, bool bStore)
        {
            string sLine;
            // When bStore is true only sw is used, so rw may be null; when it is false only rw is
            // used. Each line is matched to a field by position alone, so the sixteen values must
            // be read back in exactly the order they were written.
            if (bStore)
            {
                // Values are written with double.ToString() and read back with double.Parse, both
                // using the current culture, so the file must be read under the same number format
                // that wrote it. IsEncrypted and EncryptionPWD are not written.
                sw.WriteLine(N.OriRso.ToString());
                sw.WriteLine(N.OriCsni.ToString());
                sw.WriteLine(N.R.ToString());
                sw.WriteLine(N.A1.ToString());
                sw.WriteLine(N.A2.ToString());
                sw.WriteLine(N.A3.ToString());
                sw.WriteLine(N.A4.ToString());
                sw.WriteLine(N.A5.ToString());

                sw.WriteLine(E.OriRso.ToString());
                sw.WriteLine(E.OriCsni.ToString());
                sw.WriteLine(E.R.ToString());
                sw.WriteLine(E.A1.ToString());
                sw.WriteLine(E.A2.ToString());
                sw.WriteLine(E.A3.ToString());
                sw.WriteLine(E.A4.ToString());
                sw.WriteLine(E.A5.ToString());
            }
            else
            {
                // ReadLine returns null past the end of the stream, and double.Parse then throws.
                // A file shorter than sixteen lines therefore fails partway, with the fields read
                // before it already overwritten.
                sLine = rw.ReadLine();
                N.OriRso = double.Parse(sLine);
                sLine = rw.ReadLine();
                N.OriCsni = double.Parse(sLine);
                sLine = rw.ReadLine();
                N.R = double.Parse(sLine);
                sLine = rw.ReadLine();
                N.A1 = double.Parse(sLine);
                sLine = rw.ReadLine();
                N.A2 = double.Parse(sLine);
                sLine = rw.ReadLine();
                N.A3 = double.Parse(sLine);
                sLine = rw.ReadLine();
                N.A4 = double.Parse(sLine);
                sLine = rw.ReadLine();
                N.A5 = double.Parse(sLine);

                sLine = rw.ReadLine();
                E.OriRso = double.Parse(sLine);
                sLine = rw.ReadLine();
                E.OriCsni = double.Parse(sLine);
                sLine = rw.ReadLine();
                E.R = double.Parse(sLine);
                sLine = rw.ReadLine();
                E.A1 = double.Parse(sLine);
                sLine = rw.ReadLine();
                E.A2 = double.Parse(sLine);
                sLine = rw.ReadLine();
                E.A3 = double.Parse(sLine);
                sLine = rw.ReadLine();
                E.A4 = double.Parse(sLine);
                sLine = rw.ReadLine();
                E.A5 = double.Parse(sLine);
            }
        }
        /// <summary>
        /// 转换参数的加密
        /// </summary>
        /// <param name="pwd"></param>
        public void Encrypt(double pwd)
        {
            double mR, mA1, mA2, mA3, mA4, mA5;
            double mOriRso, mOriCsni;
            // The 11.0 added to the password differs from the 10.0, 7.0 and 6.0 used by the other
            // parameter structs here. Eight values are drawn, one per coefficient name, and the
            // same eight are applied to both N and E.
            rand.r = pwd + 11.0;
            mOriRso = (double)rand.NextInt(100);
            mOriCsni = (double)rand.NextInt(100);
            mR = (double)rand.NextInt(100);
            mA1 = (double)rand.NextInt(100);
            mA2 = (double)rand.NextInt(100);
            mA3 = (double)rand.NextInt(100);
            mA4 = (double)rand.NextInt(100);
            mA5 = (double)rand.NextInt(100);

            // Example: if the first draw is 42, an N.OriRso of 5.0 becomes 47.0, and E.OriRso also
            // rises by 42. IsEncrypted and EncryptionPWD are not changed here.
            N.OriRso += mOriRso;
            N.OriCsni += mOriCsni;
            N.R += mR;
            N.A1 += mA1;
            N.A2 += mA2;
            N.A3 += mA3;
            N.A4 += mA4;
            N.A5 += mA5;

            E.OriRso += mOriRso;
            E.OriCsni += mOriCsni;
            E.R += mR;
            E.A1 += mA1;
            E.A2 += mA2;
            E.A3 += mA3;
            E.A4 += mA4;
            E.A5 += mA5;
        }
        /// <summary>
        /// 转换参数的解密
        /// </summary>
        /// <param name="pwd"></param>
        public void Decrypt(double pwd)
        {
            double mR, mA1, mA2, mA3, mA4, mA5;
            double mOriRso, mOriCsni;
            // Sets rand.r exactly as Encrypt does and draws in the same order, so the offsets
            // match Encrypt's as long as rand gives the same sequence for the same r.
            rand.r = pwd + 11.0;
             mOriRso = (double)rand.NextInt(100);
            mOriCsni = (double)rand.NextInt(100);
            mR = (double)rand.NextInt(100);
            mA1 = (double)rand.NextInt(100);
            mA2 = (double)rand.NextInt(100);
            mA3 = (double)rand.NextInt(100);
            mA4 = (double)rand.NextInt(100);
            mA5 = (double)rand.NextInt(100);

            // Subtracting the same draws restores the starting values; for example, 47.0 minus the
            // same draw of 42 gives back 5.0.
            N.OriRso -= mOriRso;
            N.OriCsni -= mOriCsni;
            N.R -= mR;
            N.A1 -= mA1;
            N.A2 -= mA2;
            N.A3 -= mA3;
            N.A4 -= mA4;
            N.A5 -= mA5;

            E.OriRso -= mOriRso;
            E.OriCsni -= mOriCsni;
            E.R -= mR;
            E.A1 -= mA1;
            E.A2 -= mA2;
            E.A3 -= mA3;
            E.A4 -= mA4;
            E.A5 -= mA5;
        }
        /// <summary>
        /// 复制ParaPolyFit
        /// </summary>
        /// <returns></returns>
        public ParaPolyFit Clone()
        {
            // Copies every field into a fresh struct, including IsEncrypted and EncryptionPWD, so
            // the copy keeps the encryption state.
            ParaPolyFit tmp=new ParaPolyFit ();
            tmp.N.OriCsni = this.N.OriCsni;
            tmp.N.OriRso = this.N.OriRso;
            tmp.N.R = this.N.R;
            tmp.N.A1 = this.N.A1;
            tmp.N.A2 = this.N.A2;
            tmp.N.A3 = this.N.A3;
            tmp.N.A4 = this.N.A4;
            tmp.N.A5 = this.N.A5;
            tmp.E.OriCsni = this.E.OriCsni;
            tmp.E.OriRso = this.E.OriRso;
            tmp.E.R = this.E.R;
            tmp.E.A1 = this.E.A1;
            tmp.E.A2 = this.E.A2;
            tmp.E.A3 = this.E.A3;
            tmp.E.A4 = this.E.A4;
            tmp.E.A5 = this.E.A5;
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
        public static bool operator ==(ParaPolyFit par1, ParaPolyFit par2)
        {
            // Compares the sixteen coefficients with exact double equality and ignores IsEncrypted
            // and EncryptionPWD. A NaN coefficient makes two otherwise identical structs unequal.
            return par1.N.OriCsni == par2.N.OriCsni
                && par1.N.OriRso == par2.N.OriRso
                && par1.N.R == par2.N.R
                && par1.N.A1 == par2.N.A1
                && par1.N.A2 == par2.N.A2
                && par1.N.A3 == par2.N.A3
                && par1.N.A4 == par2.N.A4
                && par1.N.A5 == par2.N.A5
                && par1.E.OriCsni == par2.E.OriCsni
                && par1.E.OriRso == par2.E.OriRso
                && par1.E.R == par2.E.R
                && par1.E.A1 == par2.E.A1
                && par1.E.A2 == par2.E.A2
                && par1.E.A3 == par2.E.A3
                && par1.E.A4 == par2.E.A4
                && par1.E.A5 == par2.E.A5;
        }
        /// <summary>
        /// 判断两个参数是否不相等
        /// </summary>
        /// <param name="par1">结构1</param>
        /// <param name="par2">结构2</param>
        /// <returns>真或假</returns>
        public static bool operator !=(ParaPolyFit par1, ParaPolyFit par2)
        {
            // Repeats the == chain under a negation instead of calling ==, so any field added to
            // one operator must also be added to the other.
            return !(par1.N.OriCsni == par2.N.OriCsni
           && par1.N.OriRso == par2.N.OriRso
           && par1.N.R == par2.N.R
           && par1.N.A1 == par2.N.A1
           && par1.N.A2 == par2.N.A2
           && par1.N.A3 == par2.N.A3
           && par1.N.A4 == par2.N.A4
           && par1.N.A5 == par2.N.A5
           && par1.E.OriCsni == par2.E.OriCsni
           && par1.E.OriRso == par2.E.OriRso
           && par1.E.R == par2.E.R
           && par1.E.A1 == par2.E.A1
           && par1.E.A2 == par2.E.A2
           && par1.E.A3 == par2.E.A3
           && par1.E.A4 == par2.E.A4
           && par1.E.A5 == par2.E.A5);
        }
    }
}
