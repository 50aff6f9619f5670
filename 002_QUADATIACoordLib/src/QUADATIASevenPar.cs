/*
 * Holds seven-parameter transformation values: three translations, three rotations kept internally
 * in radians, and a scale. It also holds X0, Y0 and Z0, plus an encryption flag and a password
 * value. DataTextOut stores or loads these as text lines depending on a file version: X0 to Z0
 * only from version 12, the other seven from version 1, with rotations written in arc-seconds
 * through sWX, sWY and sWZ. Encrypt disguises translations by adding offsets and disguises
 * rotations and scale by dividing; Decrypt undoes this using the same seed and the same draw
 * order. GetString and GetString2 build display text, while Clone and the equality operators work
 * on the raw fields.
 */
using System;
using System.IO;
using QUADATIA.CoordLib.Properties;

namespace QUADATIA.CoordLib
{
    /// <summary>
    /// 七参数转换须知参数结构
    /// </summary>
    public struct QUADATIASevenPar//2011-05-15 创建
    {
        /// <summary>
        /// 参数是否加密
        /// </summary>
        public int IsEncrypted;
        /// <summary>
        /// 加密口令
        /// </summary>
        public double EncryptionPWD;
        /// <summary>
        /// In these backing fields, dWx, dWy and dWz always hold radians, whether the WX-style or
        /// the sWX-style property set them.
        /// </summary>
        private double dx0;//x0
        private double dy0;//y0
        private double dz0;//z0
        private double dDx;//Dx
        private double dDy;//Dy
        private double dDz;//Dz
        private double dWx;//Wx
        private double dWy;//Wy
        private double dWz;//Wz
        private double dK;//K
        /// <summary>
        /// 与文件之间存取数据
        /// </summary>
        /// <param name="sw"></param>
        /// <param name="rw"></param>
        /// <param name="bStore">是否是存储数据</param>
        public void DataTextOut(StreamWriter sw, StreamReader rw, int nVersion, bool bStore)
        {
            string sLine;
            // When bStore is true only sw is touched; otherwise only rw is. nVersion must match
            // the version the stream was written with: reading a version 12 file as version 11
            // takes the X0 line as DX and shifts every later value.
            if (bStore)
            {
                // Below version 12, the X0, Y0 and Z0 lines are neither written nor read, so on
                // load those fields keep whatever values they already had. Below version 1,
                // nothing is transferred at all.
                if (nVersion >= 12)
                {
                    sw.WriteLine(X0.ToString());
                    sw.WriteLine(Y0.ToString());
                    sw.WriteLine(Z0.ToString());
                }
                if (nVersion >= 1)
                {
                    sw.WriteLine(DX.ToString());
                    sw.WriteLine(DY.ToString());
                    sw.WriteLine(DZ.ToString());
                    // Rotations are written in arc-seconds via sWX, so a stored 1 means about
                    // 4.848e-6 radians in dWx.
                    sw.WriteLine(sWX.ToString());
                    sw.WriteLine(sWY.ToString());
                    sw.WriteLine(sWZ.ToString());
                    sw.WriteLine(K.ToString());
                }
            }
            else
            {
                if (nVersion >= 12)
                {
                    // Lines are consumed strictly in the order they were written. A missing line
                    // gives null, and double.Parse then throws after earlier fields have already
                    // been set.
                    sLine = rw.ReadLine();
                    X0 = double.Parse(sLine);
                    sLine = rw.ReadLine();
                    Y0 = double.Parse(sLine);
                    sLine = rw.ReadLine();
                    Z0 = double.Parse(sLine);
                }
                if (nVersion >= 1)
                {
                    sLine = rw.ReadLine();
                    DX = double.Parse(sLine);
                    sLine = rw.ReadLine();
                    DY = double.Parse(sLine);
                    sLine = rw.ReadLine();
                    DZ = double.Parse(sLine);
                    sLine = rw.ReadLine();
                    // The sWX setter converts the parsed arc-seconds back to radians.
                    sWX = double.Parse(sLine);
                    sLine = rw.ReadLine();
                    sWY = double.Parse(sLine);
                    sLine = rw.ReadLine();
                    sWZ = double.Parse(sLine);
                    sLine = rw.ReadLine();
                    K = double.Parse(sLine);
                }
            }
        }
        #region 属性
        /// <summary>
        /// 返回参数的字符串表示
        /// </summary>
        /// <returns></returns>
        public string GetString()
        {
            String strPara;
            strPara = "";
            // Builds a ten-line labelled listing of all ten values. Labels come from Resources and
            // are passed through Coord.myPadLeft with width 60, rotations are shown in
            // arc-seconds, and each line ends in CRLF.
            strPara = strPara + Coord.myPadLeft(Resources.txtX0, 60)
                + X0.ToString() + "\r\n";
            strPara = strPara + Coord.myPadLeft(Resources.txtY0, 60)
                + Y0.ToString() + "\r\n";
            strPara = strPara + Coord.myPadLeft(Resources.txtZ0, 60)
                + Z0.ToString() + "\r\n";
            strPara = strPara + Coord.myPadLeft(Resources.txtDX, 60)
                + DX.ToString() + "\r\n";
            strPara = strPara + Coord.myPadLeft(Resources.txtDY, 60)
                + DY.ToString() + "\r\n";
            strPara = strPara + Coord.myPadLeft(Resources.txtDZ, 60)
                + DZ.ToString() + "\r\n";
            strPara = strPara + Coord.myPadLeft(Resources.txtRX, 60)
                + sWX.ToString() + "\r\n";
            strPara = strPara + Coord.myPadLeft(Resources.txtRY, 60)
                + sWY.ToString() + "\r\n";
            strPara = strPara + Coord.myPadLeft(Resources.txtRZ, 60)
                + sWZ.ToString() + "\r\n";
            strPara = strPara + Coord.myPadLeft(Resources.txtScale, 60)
               + K.ToString() + "\r\n";
            return strPara;
        }
        /// <summary>
        /// 返回参数的字符串表示
        /// </summary>
        /// <returns></returns>
        public string GetString2()
        {
            String strPara;
            strPara = "";
            // Uses the same layout as GetString, but with width 10 and without X0, Y0 and Z0,
            // giving seven lines in all.
            strPara = strPara + Coord.myPadLeft(Resources.txtDX, 10)
                + DX.ToString() + "\r\n";
            strPara = strPara + Coord.myPadLeft(Resources.txtDY, 10)
                + DY.ToString() + "\r\n";
            strPara = strPara + Coord.myPadLeft(Resources.txtDZ, 10)
                + DZ.ToString() + "\r\n";
            strPara = strPara + Coord.myPadLeft(Resources.txtRX, 10)
                + sWX.ToString() + "\r\n";
            strPara = strPara + Coord.myPadLeft(Resources.txtRY, 10)
                + sWY.ToString() + "\r\n";
            strPara = strPara + Coord.myPadLeft(Resources.txtRZ, 10)
                + sWZ.ToString() + "\r\n";
            strPara = strPara + Coord.myPadLeft(Resources.txtScale, 10)
               + K.ToString() + "\r\n";
            return strPara;
        }
        /// <summary>
        /// 转换参数的加密
        /// </summary>
        /// <param name="pwd"></param>
        public void Encrypt(double pwd)
        {
            double mx, my, mz, mk;
            double mwx, mwy, mwz;
            // Seeded with pwd + 7.0. The seven draws must keep this order, three from
            // NextInt(10000000) for the translations and then four from NextInt(100) for the
            // rotations and scale, because Decrypt replays the same sequence.
            rand.r = pwd + 7.0;
            mx = (double)rand.NextInt(10000000);
            my = (double)rand.NextInt(10000000);
            mz = (double)rand.NextInt(10000000);
            mwx = (double)rand.NextInt(100);
            mwy = (double)rand.NextInt(100);
            mwz = (double)rand.NextInt(100);
            mk = (double)rand.NextInt(100);

            // Translations are shifted by addition, while rotations and scale are divided, so
            // Decrypt must use the inverse operation for each. X0, Y0 and Z0 are left as they are.
            DX = DX + mx;
            DY = DY + my;
            DZ = DZ + mz;
            // WX works on the radian field directly, unlike DataTextOut, which goes through sWX.
            // Example: a WX of 2e-5 rad with a draw of 4 becomes 5e-6.
            WX = WX / mwx;
            WY = WY / mwy;
            WZ = WZ / mwz;
            K = K / mk;
        }
        /// <summary>
        /// 转换参数的解密
        /// </summary>
        /// <param name="pwd"></param>
        public void Decrypt(double pwd)
        {
            double mx, my, mz;
            double mwx, mwy, mwz, mk;
            // Reproduces Encrypt's seed and draw order. The result equals the original values only
            // with the same password, and only if rand repeats its sequence for the same r.
            rand.r = pwd + 7.0;
            mx = (double)rand.NextInt(10000000);
            my = (double)rand.NextInt(10000000);
            mz = (double)rand.NextInt(10000000);
            mwx = (double)rand.NextInt(100);
            mwy = (double)rand.NextInt(100);
            mwz = (double)rand.NextInt(100);
            mk = (double)rand.NextInt(100);

            DX = DX - mx;
            DY = DY - my;
            DZ = DZ - mz;
            // Multiplying by the same draw reverses the division; for example, 5e-6 rad times 4
            // gives back 2e-5.
            WX = WX * mwx;
            WY = WY * mwy;
            WZ = WZ * mwz;
            K = K * mk;
        }
        /// <summary>
        /// 获得或设置第1个整体尺度值
        /// </summary>
        public double X0
        {
            set
            {
                dx0 = value;
            }
            get
            {
                return dx0;
            }
        }
        /// <summary>
        /// 获得或设置第2个整体尺度值
        /// </summary>
        public double Y0//y0
        {
            set
            {
                dy0 = value;
            }
            get
            {
                return dy0;
            }
        }
        /// <summary>
        /// 获得或设置第3个整体尺度值
        /// </summary>
        public double Z0//z0
        {
            set
            {
                dz0 = value;
            }
            get
            {
                return dz0;
            }
        }
        /// <summary>
        /// 获得或设置第1个平移值
        /// </summary>
        public double DX//dx
        {
            set
            {
                dDx = value;
            }
            get
            {
                return dDx;
            }
        }
        /// <summary>
        /// 获得或设置第2个平移值
        /// </summary>
        public double DY//dy
        {
            set
            {
                dDy = value;
            }
            get
            {
                return dDy;
            }
        }
        /// <summary>
        /// 获得或设置第3个平移值
        /// </summary>
        public double DZ//dz
        {
            set
            {
                dDz = value;
            }
            get
            {
                return dDz;
            }
        }
        /// <summary>
        /// 获得或设置弧度表示的第1个旋角值
        /// </summary>
        public double WX//wx
        {
            set
            {
                dWx = value;
            }
            get
            {
                return dWx;
            }
        }
        /// <summary>
        /// 获得或设置秒度表示的第1个旋角值
        /// </summary>
        public double sWX//wx
        {
            set
            {
                // Takes arc-seconds and stores radians as value × π / 180 / 3600. Example: 3600
                // arc-seconds, which is one degree, gives π/180 ≈ 0.017453 rad.
                dWx = (value * Math.PI) / 180.0 / 3600.0;
            }
            get
            {
                // This is the inverse of the setter, computed as radians × 180 × 3600 / π, so a
                // dWx of π/180 reads back as 3600.
                return (dWx * 180.0 * 3600.0 / Math.PI);
            }
        }
        /// <summary>
        /// 获得或设置弧度表示的第2个旋角值
        /// </summary>
        public double WY//wy
        {
            set
            {
                dWy = value;
            }
            get
            {
                return dWy;
            }
        }
        /// <summary>
        /// 获得或设置秒度表示的第2个旋角值
        /// </summary>
        public double sWY//wy
        {
            set
            {
                // Applies the same arc-second to radian conversion as sWX, but to dWy.
                dWy = (value * Math.PI) / 180.0 / 3600.0;
            }
            get
            {
                return (dWy * 180.0 * 3600.0 / Math.PI);
            }
        }
        /// <summary>
        /// 获得或设置弧度表示的第3个旋角值
        /// </summary>
        public double WZ//wz
        {
            set
            {
                dWz = value;
            }
            get
            {
                return dWz;
            }
        }
        /// <summary>
        /// 获得或设置秒度表示的第3个旋角值
        /// </summary>
        public double sWZ//wz
        {
            set
            {
                // Applies the same arc-second to radian conversion as sWX, but to dWz.
                dWz = (value * Math.PI) / 180.0 / 3600.0;
            }
            get
            {
                return (dWz * 180.0 * 3600.0 / Math.PI);
            }
        }
        /// <summary>
        /// 获得或设置单位制换算系数
        /// </summary>
        public double K
        {
            set
            {
                dK = value;
            }
            get
            {
                return dK;
            }
        }
        /// <summary>
        /// 判断两个参数是否相等
        /// </summary>
        /// <param name="par1">结构1</param>
        /// <param name="par2">结构2</param>
        /// <returns>真或假</returns>
        public static bool operator ==(QUADATIASevenPar par1, QUADATIASevenPar par2)
        {
            // Compares all ten raw fields exactly, with the rotations in radians. IsEncrypted and
            // EncryptionPWD are not compared.
            return par1.dx0 == par2.dx0
                && par1.dy0 == par2.dy0
                && par1.dz0 == par2.dz0
                && par1.dDx == par2.dDx
                && par1.dDy == par2.dDy
                && par1.dDz == par2.dDz
                && par1.dK == par2.dK
                && par1.dWx == par2.dWx
                && par1.dWy == par2.dWy
                && par1.dWz == par2.dWz;
        }
        /// <summary>
        /// 复制ZHDSevenPar
        /// </summary>
        /// <returns></returns>
        public QUADATIASevenPar Clone()
        {
            QUADATIASevenPar tmp;
            tmp = new QUADATIASevenPar();
            // Copies the backing fields directly, so no conversion between radians and arc-seconds
            // takes place and the copy matches bit for bit. The encryption flag and the password
            // value are copied too.
            tmp.dx0 = this.dx0;
            tmp.dy0 = this.dy0;
            tmp.dz0 = this.dz0;
            tmp.dDx = this.dDx;
            tmp.dDy = this.dDy;
            tmp.dDz = this.dDz;
            tmp.dK = this.dK;
            tmp.dWx = this.dWx;
            tmp.dWy = this.dWy;
            tmp.dWz = this.dWz;
            tmp.EncryptionPWD = this.EncryptionPWD;
            tmp.IsEncrypted = this.IsEncrypted;
            return tmp;
        }
        /// <summary>
        /// 判断两个参数是否不相等
        /// </summary>
        /// <param name="par1">结构1</param>
        /// <param name="par2">结构2</param>
        /// <returns>真或假</returns>
        public static bool operator !=(QUADATIASevenPar par1, QUADATIASevenPar par2)
        {
            // Repeats the == chain under a negation instead of calling ==, so any new field must
            // be added to both operators.
            return !(par1.dx0 == par2.dx0
                && par1.dy0 == par2.dy0
                && par1.dz0 == par2.dz0
                && par1.dDx == par2.dDx
                && par1.dDy == par2.dDy
                && par1.dDz == par2.dDz
                && par1.dK == par2.dK
                && par1.dWx == par2.dWx
                && par1.dWy == par2.dWy
                && par1.dWz == par2.dWz);
        }
        #endregion
    }
}
