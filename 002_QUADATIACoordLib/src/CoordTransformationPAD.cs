/*
 * Defines two more value structs for transformation parameters: an eight-value plane set with a
 * projection centre and origin, and a ten-value three-dimensional set with a centre point, three
 * translations, three rotations and a scale. As in the four-parameter structs, DataTextOut writes
 * or reads the values one per line in a fixed order, gated by version. GetString builds a padded
 * report, Encrypt and Decrypt are paired transforms seeded from a password value through the
 * shared rand generator, and Clone and the == and != operators work field by field. The
 * three-dimensional set keeps its rotations in the units Math.PI conversions imply and exposes
 * arc-second views that the file format and reports use.
 */
#pragma warning disable 1591

using System;
using System.IO;
using QUADATIA.Common;
using CMathAligorithm;
namespace QUADATIA.CoordLib
{
    /// <summary>
    /// 韩国8参数,一步七参数相关对象的定义
    /// </summary>

    /// <summary>
    /// 韩国8参数初始化结构体
    /// </summary>
    public struct QUADATIAKoreaEightPar
    {
        /// <summary>
        /// Only stored and copied by Clone. Encrypt and Decrypt do not change it, and equality
        /// ignores it.
        /// </summary>
        public Int32 IsEncrypted;//加密标志
        public Double EncryptionPWD;//加密使用的密码数值
        /// <summary>
        /// 目的坐标系投影中心点
        /// </summary>
        Double x0, y0;
        /// <summary>
        /// 平移量
        /// </summary>
        Double dDx, dDy;
        /// <summary>
        /// 旋转角,尺度比,投影原点经纬度
        /// </summary>
        Double dT, dK, lat0, lon0;

        /// <summary>
        /// 按版本号读写参数,bStore为真时写入,否则读取
        /// </summary>
        public void DataTextOut(StreamWriter sw, StreamReader rw, Int32 nVersion, bool bStore)
        {
            string szLine;
            if (bStore)
            {
                // These eight values exist only from file version 16 on. For earlier versions
                // nothing is written or read, and the fields keep their current values.
                if (nVersion >= 16)
                {
                    sw.WriteLine(DX.ToString());
                    sw.WriteLine(DY.ToString());
                    sw.WriteLine(T.ToString());
                    sw.WriteLine(K.ToString());
                    sw.WriteLine(X0.ToString());
                    sw.WriteLine(Y0.ToString());
                    sw.WriteLine(Lat0.ToString());
                    sw.WriteLine(Lon0.ToString());
                }
            }
            else
            {
                if (nVersion >= 16)
                {
                    // Reads the eight lines in the same order as the write branch: DX, DY, T, K,
                    // X0, Y0, Lat0, Lon0. A short file makes Double.Parse throw partway through.
                    szLine = rw.ReadLine();
                    DX = Double.Parse(szLine);
                    szLine = rw.ReadLine();
                    DY = Double.Parse(szLine);
                    szLine = rw.ReadLine();
                    T = Double.Parse(szLine);
                    szLine = rw.ReadLine();
                    K = Double.Parse(szLine);
                    szLine = rw.ReadLine();
                    X0 = Double.Parse(szLine);
                    szLine = rw.ReadLine();
                    Y0 = Double.Parse(szLine);
                    szLine = rw.ReadLine();
                    Lat0 = Double.Parse(szLine);
                    szLine = rw.ReadLine();
                    Lon0 = Double.Parse(szLine);
                }
            }
        }
        /// <summary>
        /// 加密的算法,pwd为加密使用的密码数值
        /// </summary>
        public void Encrypt(double pwd)
        {
            // rand.r is set from pwd + 4, and eight values are drawn in a fixed order; Decrypt
            // must repeat the identical sequence. The gaps in the sum numbering carry no meaning,
            // since only draw order matters.
            rand.r = pwd + 4;
            Double sum1 = rand.NextInt(10000000);
            Double sum2 = rand.NextInt(10000000);
            Double sum4 = rand.NextInt(100);
            Double sum5 = rand.NextInt(100);
            Double sum7 = rand.NextInt(10000000);
            Double sum8 = rand.NextInt(10000000);
            Double sum10 = rand.NextInt(100);
            Double sum11 = rand.NextInt(100);
            //转换参数值加密
            DX += sum1;
            // Offsets with bound 10000000 are added to DX, DY, X0 and Y0, while T, K, Lat0 and
            // Lon0 are divided by draws with bound 100. For example, Lat0 0.6 divided by sum10 3
            // becomes 0.2.
            DY += sum2;
            T /= sum4;
            K /= sum5;
            X0 += sum7;
            Y0 += sum8;
            Lat0 /= sum10;
            Lon0 /= sum11;
        }
        /// <summary>
        /// 解密的算法,pwd为加密使用的密码数值
        /// </summary>
        public void Decrypt(double pwd)
        {
            // Repeats the same eight draws and undoes each field. The translations and centre are
            // reduced by their offsets, and the angles and scale are multiplied back; for example,
            // 0.2 × 3 returns Lat0 to 0.6.
            rand.r = pwd + 4;
            Double sum1 = rand.NextInt(10000000);
            Double sum2 = rand.NextInt(10000000);
            Double sum4 = rand.NextInt(100);
            Double sum5 = rand.NextInt(100);
            Double sum7 = rand.NextInt(10000000);
            Double sum8 = rand.NextInt(10000000);
            Double sum10 = rand.NextInt(100);
            Double sum11 = rand.NextInt(100);
            DX -= sum1;
            DY -= sum2;
            T *= sum4;
            K *= sum5;
            X0 -= sum7;
            Y0 -= sum8;
            Lat0 *= sum10;
            Lon0 *= sum11;
        }
        /// <summary>
        /// 将参数的值格式化为文本输出,常用于报告
        /// </summary>
        public string GetString()
        {
            // Labels are padded to width 60 with Coord.myPadLeft. Only T goes through
            // Coord.Radian2DMS, while Lat0 and Lon0 print as raw numbers.
            String szResult = "";
            const int nPadLeft = 60;
            szResult += Coord.myPadLeft(Properties.Resources.txtDX, nPadLeft) + DX.ToString() + "\r\n";
            szResult += Coord.myPadLeft(Properties.Resources.txtDY, nPadLeft) + DY.ToString() + "\r\n";
            szResult += Coord.myPadLeft(Properties.Resources.txtRoatation, nPadLeft) + Coord.Radian2DMS((int)CoordDataTypeEnum.DMS, T, false, false) + "\r\n";
            szResult += Coord.myPadLeft(Properties.Resources.txtScale, nPadLeft) + K.ToString() + "\r\n";
            szResult += Coord.myPadLeft(Properties.Resources.txtCenterX0, nPadLeft) + X0.ToString() + "\r\n";
            szResult += Coord.myPadLeft(Properties.Resources.txtCenterY0, nPadLeft) + Y0.ToString() + "\r\n";
            szResult += Coord.myPadLeft(Properties.Resources.txtProjectionLat, nPadLeft) + Lat0.ToString() + "\r\n";
            szResult += Coord.myPadLeft(Properties.Resources.txtProjectionLon, nPadLeft) + Lon0.ToString() + "\r\n";
            return szResult;
        }
        ///坐标转换参数的属性定义
        /// <summary>
        /// 目的坐标系投影中心点X
        /// </summary>
        public Double X0
        {
            get
            {
                return x0;
            }
            set
            {
                x0 = value;
            }
        }
        /// <summary>
        /// 目的坐标系投影中心点Y 
        /// </summary>
        public Double Y0
        {
            get
            {
                return y0;
            }
            set
            {
                y0 = value;
            }
        }
        /// <summary>
        /// X平移量
        /// </summary>
        public Double DX
        {
            get
            {
                return dDx;
            }
            set
            {
                dDx = value;
            }
        }
        /// <summary>
        /// Y平移量
        /// </summary>
        public Double DY
        {
            get
            {
                return dDy;
            }
            set
            {
                dDy = value;
            }
        }
        /// <summary>
        /// 旋转角(弧度)
        /// </summary>
        public Double T
        {
            get
            {
                return dT;
            }
            set
            {
                dT = value;
            }
        }
        /// <summary>
        /// 旋转角的度分秒字符串
        /// </summary>
        public string szT
        {
            get
            {
                return Coord.Radian2DMS((int)CoordDataTypeEnum.DMS, dT, false, true);
            }
            set
            {
                dT = Coord.DMSParser((int)CoordDataTypeEnum.DMS, value);
            }
        }

        /// <summary>
        /// 尺度比
        /// </summary>
        public Double K
        {
            get
            {
                return dK;
            }
            set
            {
                dK = value;
            }
        }
        /// <summary>
        /// 投影原点纬度
        /// </summary>
        public Double Lat0
        {
            get
            {
                return lat0;
            }
            set
            {
                lat0 = value;
            }
        }
        /// <summary>
        /// 投影原点经度
        /// </summary>
        public Double Lon0
        {
            get
            {
                return lon0;
            }
            set
            {
                lon0 = value;
            }
        }
        /// <summary>
        /// 返回实例的一个复制
        /// </summary>
        public QUADATIAKoreaEightPar Clone()
        {
            // Copies all ten fields, including the encryption fields. For a struct this matches
            // plain assignment.
            QUADATIAKoreaEightPar par = new QUADATIAKoreaEightPar();
            par.dDx = dDx; par.dDy = dDy; par.dK = dK; par.dT = dT;
            par.x0 = x0; par.y0 = y0; par.lat0 = lat0; par.lon0 = lon0;
            //加密
            par.EncryptionPWD = EncryptionPWD;
            par.IsEncrypted = IsEncrypted;
            return par;
        }
        /// <summary>
        /// 比较运算
        /// </summary>
        public static bool operator ==(QUADATIAKoreaEightPar par1, QUADATIAKoreaEightPar par2)
        {
            // Exact comparison of the eight transformation values, ignoring the encryption fields.
            // A NaN anywhere gives false.
            return (par1.dDx == par2.dDx && par1.dDy == par2.dDy && par1.dK == par2.dK && par1.dT == par2.dT && par1.x0 == par2.x0 && par1.y0 == par2.y0 && par1.lat0 == par2.lat0 && par1.lon0 == par2.lon0);
        }
        /// <summary>
        /// 比较运算
        /// </summary>
        public static bool operator !=(QUADATIAKoreaEightPar par1, QUADATIAKoreaEightPar par2)
        {
            // The exact negation of ==.
            return !(par1.dDx == par2.dDx && par1.dDy == par2.dDy && par1.dK == par2.dK && par1.dT == par2.dT && par1.x0 == par2.x0 && par1.y0 == par2.y0 && par1.lat0 == par2.lat0 && par1.lon0 == par2.lon0);
        }
    }
    /// <summary>
    /// 一步七参数初始化结构体
    /// </summary>
    public struct ZHDLGOOneStepSeven
    {
        /// <summary>
        /// Only carried and copied by Clone. Encrypt, Decrypt and the equality operators do not use
        /// it.
        /// </summary>
        public Int32 IsEncrypted;//加密标志
        public Double EncryptionPWD;//加密使用的密码数值
        /// <summary>
        /// 中心点坐标,平移量,旋转角和尺度比
        /// </summary>
        Double dx0, dy0, dz0, dDx, dDy, dDz, dWx, dWy, dWz, dK;
        /// <summary>
        /// 按版本号读写参数,bStore为真时写入,否则读取
        /// </summary>
        public void DataTextOut(StreamWriter sw, StreamReader rw, Int32 nVersion, bool bStore)
        {
            string szLine;
            if (bStore)
            {
                // The centre point X0, Y0, Z0 comes first, but only from version 12 on. Files
                // below 12 start directly with DX, and the centre then keeps its prior value.
                if (nVersion >= 12)
                {
                    sw.WriteLine(X0.ToString());
                    sw.WriteLine(Y0.ToString());
                    sw.WriteLine(Z0.ToString());
                }
                // Rotations are written through sWX, sWY and sWZ, so the file holds arc-seconds
                // rather than the stored internal values.
                if (nVersion >= 1)
                {
                    sw.WriteLine(DX.ToString());
                    sw.WriteLine(DY.ToString());
                    sw.WriteLine(DZ.ToString());
                    sw.WriteLine(sWX.ToString());
                    sw.WriteLine(sWY.ToString());
                    sw.WriteLine(sWZ.ToString());
                    sw.WriteLine(K.ToString());
                }
            }
            else
            {
                // This block must stay ahead of the version 1 block to match the write order.
                // Swapping them would read DX from the line that holds X0.
                if (nVersion >= 12)
                {
                    szLine = rw.ReadLine();
                    X0 = Double.Parse(szLine);
                    szLine = rw.ReadLine();
                    Y0 = Double.Parse(szLine);
                    szLine = rw.ReadLine();
                    Z0 = Double.Parse(szLine);
                }
                if (nVersion >= 1)
                {
                    szLine = rw.ReadLine();
                    DX = Double.Parse(szLine);
                    szLine = rw.ReadLine();
                    DY = Double.Parse(szLine);
                    szLine = rw.ReadLine();
                    DZ = Double.Parse(szLine);
                    szLine = rw.ReadLine();
                    // Assigning through sWX converts the arc-seconds read from the file back into
                    // the internal rotation value. For example, a line holding 1 becomes π/648000,
                    // about 4.848e-6.
                    sWX = Double.Parse(szLine);
                    szLine = rw.ReadLine();
                    sWY = Double.Parse(szLine);
                    szLine = rw.ReadLine();
                    sWZ = Double.Parse(szLine);
                    szLine = rw.ReadLine();
                    K = Double.Parse(szLine);
                }
            }
        }
        /// <summary>
        /// 将参数的值格式化为文本输出,常用于报告
        /// </summary>
        public string GetString()
        {
            String szResult = "";
            const int nPadLeft = 60;
            // Lists the centre values first, then the translations, then the rotations in
            // arc-seconds via sWX, sWY and sWZ, then K. Every label is padded to width 60.
            szResult += Coord.myPadLeft(Properties.Resources.txtDX, nPadLeft) + X0.ToString() + "\r\n";
            szResult += Coord.myPadLeft(Properties.Resources.txtDY, nPadLeft) + Y0.ToString() + "\r\n";
            szResult += Coord.myPadLeft(Properties.Resources.txtDZ, nPadLeft) + Z0.ToString() + "\r\n";
            szResult += Coord.myPadLeft(Properties.Resources.txtDX, nPadLeft) + DX.ToString() + "\r\n";
            szResult += Coord.myPadLeft(Properties.Resources.txtDY, nPadLeft) + DY.ToString() + "\r\n";
            szResult += Coord.myPadLeft(Properties.Resources.txtDZ, nPadLeft) + DZ.ToString() + "\r\n";
            szResult += Coord.myPadLeft(Properties.Resources.txtRX, nPadLeft) + sWX.ToString() + "\r\n";
            szResult += Coord.myPadLeft(Properties.Resources.txtRY, nPadLeft) + sWY.ToString() + "\r\n";
            szResult += Coord.myPadLeft(Properties.Resources.txtRZ, nPadLeft) + sWZ.ToString() + "\r\n";
            szResult += Coord.myPadLeft(Properties.Resources.txtScale, nPadLeft) + K.ToString() + "\r\n";
            return szResult;
        }
        /// <summary>
        /// 报表专用的文本输出,标签填充宽度为10
        /// </summary>
        public string GetString2()
        {
            // Differs from GetString by leaving out the centre point and padding labels only to
            // width 10.
            String szResult = "";
            const int nPadLeft = 10;
            szResult += Coord.myPadLeft(Properties.Resources.txtDX, nPadLeft) + DX.ToString() + "\r\n";
            szResult += Coord.myPadLeft(Properties.Resources.txtDY, nPadLeft) + DY.ToString() + "\r\n";
            szResult += Coord.myPadLeft(Properties.Resources.txtDZ, nPadLeft) + DZ.ToString() + "\r\n";
            szResult += Coord.myPadLeft(Properties.Resources.txtRX, nPadLeft) + sWX.ToString() + "\r\n";
            szResult += Coord.myPadLeft(Properties.Resources.txtRY, nPadLeft) + sWY.ToString() + "\r\n";
            szResult += Coord.myPadLeft(Properties.Resources.txtRZ, nPadLeft) + sWZ.ToString() + "\r\n";
            szResult += Coord.myPadLeft(Properties.Resources.txtScale, nPadLeft) + K.ToString() + "\r\n";
            return szResult;
        }
        /// <summary>
        /// 加密的算法,pwd为加密使用的密码数值
        /// </summary>
        public void Encrypt(double pwd)
        {
            // The seed offset here is 7 rather than 4. Decrypt must use the same offset and the
            // same seven draws in the same order to get matching sums.
            rand.r = pwd + 7;
            Double sum1 = rand.NextInt(10000000);
            Double sum2 = rand.NextInt(10000000);
            Double sum3 = rand.NextInt(10000000);
            Double sum4 = rand.NextInt(100);
            Double sum5 = rand.NextInt(100);
            Double sum6 = rand.NextInt(100);
            Double sum7 = rand.NextInt(100);
            // The centre X0, Y0, Z0 is not altered; only the seven transformation values are. The
            // rotations are divided in their internal units, which scales the arc-second views by
            // the same factor; for example, 1″ divided by sum4 2 reads back as 0.5″.
            DX += sum1;
            DY += sum2;
            DZ += sum3;
            WX /= sum4;
            WY /= sum5;
            WZ /= sum6;
            K /= sum7;
        }
        /// <summary>
        /// 解密的算法,pwd为加密使用的密码数值
        /// </summary>
        public void Decrypt(double pwd)
        {
            // Seeds identically to Encrypt and draws the same seven values, so each subtraction
            // and multiplication reverses its counterpart.
            rand.r = pwd + 7;
            Double sum1 = rand.NextInt(10000000);
            Double sum2 = rand.NextInt(10000000);
            Double sum3 = rand.NextInt(10000000);
            Double sum4 = rand.NextInt(100);
            Double sum5 = rand.NextInt(100);
            Double sum6 = rand.NextInt(100);
            Double sum7 = rand.NextInt(100);
            // Each field is reversed independently, so the order of these lines is not
            // significant.
            DX -= sum1;
            DY -= sum2;
            DZ -= sum3;
            WX *= sum4;
            WY *= sum5;
            WZ *= sum6;
            K *= sum7;
        }
        ///坐标转换参数的属性定义
        /// <summary>
        /// 中心点坐标
        /// </summary>
        public Double X0
        {
            get
            {
                return dx0;
            }
            set
            {
                dx0 = value;
            }
        }
        public Double Y0
        {
            get
            {
                return dy0;
            }
            set
            {
                dy0 = value;
            }
        }
        public Double Z0
        {
            get
            {
                return dz0;
            }
            set
            {
                dz0 = value;
            }
        }
        public Double DX
        {
            get
            {
                return dDx;
            }
            set
            {
                dDx = value;
            }
        }
        public Double DY
        {
            get
            {
                return dDy;
            }
            set
            {
                dDy = value;
            }
        }
        public Double DZ
        {
            get
            {
                return dDz;
            }
            set
            {
                dDz = value;
            }
        }/// <summary>
        /// 旋转都使用弧度设计
        /// </summary>
        public Double WX
        {
            get
            {
                return dWx;
            }
            set
            {
                dWx = value;
            }
        }
        /// <summary>
        /// 以秒为单位访问旋转角
        /// </summary>
        public Double sWX
        {
            // Converts the stored rotation to arc-seconds by multiplying by 180·3600/π, so the
            // internal value π/648000 reads as 1.
            get
            {
                return dWx * 180 * 3600 / Math.PI;
            }
            set
            {
                // The inverse of the getter, so setting 1 stores π/648000. Setting and then
                // getting can differ in the last bits because of floating-point rounding.
                dWx = value * Math.PI / (180 * 3600);
            }
        }
        public Double WY
        {
            get
            {
                return dWy;
            }
            set
            {
                dWy = value;
            }
        }
        public Double sWY
        {
            get
            {
                // The same arc-second conversion as sWX, applied to dWy.
                return dWy * 180 * 3600 / Math.PI;
            }
            set
            {
                dWy = value * Math.PI / (180 * 3600);
            }
        }
        public Double WZ
        {
            get
            {
                return dWz;
            }
            set
            {
                dWz = value;
            }
        }
        public Double sWZ
        {
            get
            {
                // The same arc-second conversion as sWX, applied to dWz.
                return dWz * 180 * 3600 / Math.PI;
            }
            set
            {
                dWz = value * Math.PI / (180 * 3600);
            }
        }
        /// <summary>
        /// 尺度比
        /// </summary>
        public Double K
        {
            get
            {
                return dK;
            }
            set
            {
                dK = value;
            }
        }
        /// <summary>
        /// 比较运算
        /// </summary>
        public static bool operator ==(ZHDLGOOneStepSeven par1, ZHDLGOOneStepSeven par2)
        {
            // Exact comparison of all ten numeric fields, ignoring IsEncrypted and EncryptionPWD.
            // A NaN in any field makes the result false.
            return (par1.dx0 == par2.dx0 && par1.dy0 == par2.dy0 && par1.dz0 == par2.dz0 &&
            par1.dDx == par2.dDx && par1.dDy == par2.dDy && par1.dDz == par2.dDz && par1.dK == par2.dK &&
            par1.dWx == par2.dWx && par1.dWy == par2.dWy && par1.dWz == par2.dWz);
        }
        /// <summary>
        /// 返回实例的一个复制
        /// </summary>
        public ZHDLGOOneStepSeven Clone()
        {
            // Copies all twelve fields, including the encryption state. This gives the same result
            // as assigning the struct.
            ZHDLGOOneStepSeven par = new ZHDLGOOneStepSeven();
            par.dx0 = dx0; par.dy0 = dy0; par.dz0 = dz0; par.dDx = dDx; par.dDy = dDy; par.dDz = dDz;
            par.dK = dK; par.dWx = dWx; par.dWy = dWy; par.dWz = dWz;
            //加密
            par.EncryptionPWD = EncryptionPWD;
            par.IsEncrypted = IsEncrypted;
            return par;
        }
        /// <summary>
        /// 比较运算
        /// </summary>
        public static bool operator !=(ZHDLGOOneStepSeven par1, ZHDLGOOneStepSeven par2)
        {
            // The exact negation of ==.
            return !(par1.dx0 == par2.dx0 && par1.dy0 == par2.dy0 && par1.dz0 == par2.dz0 &&
                        par1.dDx == par2.dDx && par1.dDy == par2.dDy && par1.dDz == par2.dDz && par1.dK == par2.dK &&
                        par1.dWx == par2.dWx && par1.dWy == par2.dWy && par1.dWz == par2.dWz);
        }

    }
}

#pragma warning restore 1591
