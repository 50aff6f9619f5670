/*
 * Defines value structs for four plane coordinate-transformation parameter sets: a four-parameter
 * set, two six-value sets that add X0 and Y0, and a five-value set of H0, Kb, Kl, B0 and L0. Each
 * struct keeps its values in private doubles behind plain properties. Each struct also has a
 * single DataTextOut that either writes the values one per line or reads them back in the same
 * order, gated by a file version number. Each struct has a GetString report builder, a
 * field-by-field Clone, and exact-value == and != operators. Only QUADATIAFourPar carries
 * encryption state and Encrypt/Decrypt methods, which shift and scale its values with draws from
 * the shared rand generator.
 */
#pragma warning disable 1591

using System;
using System.IO;
using QUADATIA.Common;
using CMathAligorithm;
namespace QUADATIA.CoordLib
{
    /// <summary>
    /// 四参数,非线性四参数,非线性七参数相关对象的定义
    /// </summary>
    /// <summary>
    /// 平面四参数初始化结构体
    /// </summary>
    public struct QUADATIAFourPar
    {
        /// <summary>
        /// Only stored and copied by Clone; Encrypt and Decrypt never read or set it, so the caller
        /// must keep it in step with whether DX..K currently hold encrypted values. The == operator
        /// ignores it.
        /// </summary>
        public Int32 IsEncrypted;//加密标志
        /// <summary>
        /// Kept only so the caller can pass it back to Decrypt. Clone copies it, but Encrypt,
        /// Decrypt and the equality operators never read it.
        /// </summary>
        public Double EncryptionPWD;//加密使用的密码数值
        /// <summary>
        /// A default-constructed struct has all four at zero, so K stays 0 until it is set or read
        /// from a file. dT is the angle passed to Radian2DMS and DMSParser in szT and GetString.
        /// </summary>
        Double dDx, dDy, dT, dK;
        /// <summary>
        /// 按版本号读写参数,bStore为真时写入,否则读取
        /// </summary>
        public void DataTextOut(StreamWriter sw, StreamReader rw, Int32 nVersion, bool bStore)
        {
            string szLine;
            // One method serves both directions, so the write branch and the read branch must list
            // the fields in the same order. Reading consumes exactly four lines and writing
            // produces four, both through the current culture's number format.
            if (bStore)
            {
                // For nVersion below 1 both branches do nothing, leaving the stream and the fields
                // untouched.
                if (nVersion >= 1)
                {
                    sw.WriteLine(DX.ToString());
                    sw.WriteLine(DY.ToString());
                    sw.WriteLine(T.ToString());
                    sw.WriteLine(K.ToString());
                }
            }
            else
            {
                if (nVersion >= 1)
                {
                    // If the stream ends early, ReadLine returns null and Double.Parse throws. Any
                    // fields assigned before that point keep their new values, so the struct can
                    // be left half-loaded.
                    szLine = rw.ReadLine();
                    DX = Double.Parse(szLine);
                    szLine = rw.ReadLine();
                    DY = Double.Parse(szLine);
                    szLine = rw.ReadLine();
                    T = Double.Parse(szLine);
                    szLine = rw.ReadLine();
                    K = Double.Parse(szLine);
                }
            }
        }
        /// <summary>
        /// 加密的算法,pwd为加密使用的密码数值
        /// </summary>
        public void Encrypt(double pwd)
        {
            // rand.r is set from pwd + 4 before drawing, and Decrypt repeats this with the same
            // four calls in the same order. That repetition is what lets it draw the same
            // sum1..sum4; adding, removing or reordering a draw in only one method breaks the
            // pairing.
            rand.r = pwd + 4;
            Double sum1 = rand.NextInt(10000000);
            Double sum2 = rand.NextInt(10000000);
            Double sum3 = rand.NextInt(100);
            Double sum4 = rand.NextInt(100);

            // The translations get an additive offset and the rotation and scale are divided. For
            // example, DX 100 with sum1 5 becomes 105, and K 1.0 with sum4 4 becomes 0.25. Calling
            // Encrypt twice requires two Decrypt calls with the same pwd.
            DX += sum1;
            DY += sum2;
            T /= sum3;
            K /= sum4;
        }/// <summary>
        /// 解密的算法,pwd为加密使用的密码数值
        /// </summary>
        public void Decrypt(double pwd)
        {
            // Reverses Encrypt field by field. With DX 105 and sum1 5 it gives back 100, and with
            // K 0.25 and sum4 4 it gives back 1.0. The order of the four reversals does not
            // matter, because each field depends only on its own draw.
            rand.r = pwd + 4;
            Double sum1 = rand.NextInt(10000000);
            Double sum2 = rand.NextInt(10000000);
            Double sum3 = rand.NextInt(100);
            Double sum4 = rand.NextInt(100);
            DX -= sum1;
            DY -= sum2;
            T *= sum3;
            K *= sum4;
        }
        /// <summary>
        /// 将参数的值格式化为文本输出,常用于报告
        /// </summary>
        public string GetString()
        {

            String szResult = "";
            // Each label is passed through Coord.myPadLeft with width 60, so the values line up in
            // one column of the report. Every line ends in CRLF.
            const int nPadLeft = 60;
            szResult += Coord.myPadLeft(Properties.Resources.txtDX, nPadLeft) + DX.ToString() + "\r\n";
            szResult += Coord.myPadLeft(Properties.Resources.txtDY, nPadLeft) + DY.ToString() + "\r\n";
            // Only the rotation is shown through Coord.Radian2DMS. DX, DY and K print with plain
            // ToString.
            szResult += Coord.myPadLeft(Properties.Resources.txtRoatation, nPadLeft) + Coord.Radian2DMS((int)CoordDataTypeEnum.DMS, T, false, false) + "\r\n";
            szResult += Coord.myPadLeft(Properties.Resources.txtScale, nPadLeft) + K.ToString() + "\r\n";
            return szResult;
        }
        ///坐标转换参数的属性定义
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
        /// A text view of the same dT: the getter formats it with Coord.Radian2DMS, and the setter
        /// replaces dT with whatever Coord.DMSParser returns for the string.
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
        /// 返回实例的一个复制
        /// </summary>
        public QUADATIAFourPar Clone()
        {
            // Copies all six fields, including the encryption fields. For a struct this gives the
            // same result as plain assignment.
            QUADATIAFourPar par = new QUADATIAFourPar();
            par.dDx = dDx; par.dDy = dDy; par.dK = dK; par.dT = dT;
            //加密
            par.EncryptionPWD = EncryptionPWD;
            par.IsEncrypted = IsEncrypted;
            return par;
        }
        /// <summary>
        /// 比较运算
        /// </summary>
        public static bool operator ==(QUADATIAFourPar par1, QUADATIAFourPar par2)
        {
            // Exact floating-point comparison of the four parameters only. Two values that differ
            // only in IsEncrypted or EncryptionPWD compare equal, and a NaN in any field makes the
            // result false.
            return (par1.dDx == par2.dDx && par1.dDy == par2.dDy && par1.dK == par2.dK && par1.dT == par2.dT);
        }
        /// <summary>
        /// 比较运算
        /// </summary>
        public static bool operator !=(QUADATIAFourPar par1, QUADATIAFourPar par2)
        {
            // Evaluates to the exact negation of ==, since !(a && b) || !c equals !(a && b && c).
            return !(par1.dDx == par2.dDx && par1.dDy == par2.dDy && par1.dK == par2.dK) || !(par1.dT == par2.dT);
        }
    }
    /// <summary>
    /// TGO的转换参数初始化结构体,非线性四参数
    /// </summary>
    public struct ZHDTGOFourPar
    {
        /// <summary>
        /// No encryption fields here. X0 and Y0 extend the four-parameter set, and all six start at
        /// zero in a default-constructed struct.
        /// </summary>
        Double dDx, dDy, dT, dK, dX0, dY0;
        /// <summary>
        /// 按版本号读写参数,bStore为真时写入,否则读取
        /// </summary>
        public void DataTextOut(StreamWriter sw, StreamReader rw, Int32 nVersion, bool bStore)
        {
            //*******************读写非线性四参数结构体**************
            string szLine;
            // Writes six lines in the order DX, DY, T, K, X0, Y0, and the read branch expects
            // exactly that order. Nothing happens for nVersion below 1.
            if (bStore)
            {
                if (nVersion >= 1)
                {
                    sw.WriteLine(DX.ToString());
                    sw.WriteLine(DY.ToString());
                    sw.WriteLine(T.ToString());
                    sw.WriteLine(K.ToString());
                    sw.WriteLine(X0.ToString());
                    sw.WriteLine(Y0.ToString());
                }
            }
            else
            {
                if (nVersion >= 1)
                {
                    // Each missing line makes ReadLine return null and Double.Parse throw, leaving
                    // the fields read so far already assigned.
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
                }
            }
        }
        /// <summary>
        /// 将参数的值格式化为文本输出,常用于报告
        /// </summary>
        public string GetString()
        {
            // Unlike QUADATIAFourPar.GetString, labels are not padded and T prints as a raw number
            // rather than degrees-minutes-seconds. X0 and Y0 come first.
            String szResult = "";
            szResult += Properties.Resources.txtX0 + X0.ToString() + "\r\n";
            szResult += Properties.Resources.txtY0 + Y0.ToString() + "\r\n";
            szResult += Properties.Resources.txtDX + DX.ToString() + "\r\n";
            szResult += Properties.Resources.txtDY + DY.ToString() + "\r\n";
            szResult += Properties.Resources.txtRoatation + T.ToString() + "\r\n";
            szResult += Properties.Resources.txtScale + K.ToString() + "\r\n";
            return szResult;
        }
        ///坐标转换参数的属性定义
        public double DX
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
        public double DY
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
        public double T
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
        /// Formats dT with Coord.Radian2DMS and parses text back into dT with Coord.DMSParser.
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

        public double K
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
        public double X0
        {
            get
            {
                return dX0;
            }
            set
            {
                dX0 = value;
            }
        }
        public double Y0
        {
            get
            {
                return dY0;
            }
            set
            {
                dY0 = value;
            }
        }
        /// <summary>
        /// 返回实例的一个复制
        /// </summary>
        public ZHDTGOFourPar Clone()
        {
            // Copies all six fields, which gives the same result as assigning the struct.
            ZHDTGOFourPar par = new ZHDTGOFourPar();
            par.dDx = dDx; par.dDy = dDy; par.dK = dK; par.dT = dT;
            par.dX0 = dX0; par.dY0 = dY0;
            return par;
        }

        /// <summary>
        /// 比较运算
        /// </summary>
        public static bool operator ==(ZHDTGOFourPar par1, ZHDTGOFourPar par2)
        {
            // Exact comparison of all six values, so a NaN in any field makes the result false.
            return (par1.dDx == par2.dDx && par1.dDy == par2.dDy && par1.dK == par2.dK && par1.dT == par2.dT && par1.dX0 == par2.dX0 && par1.dY0 == par2.dY0);
        }
        /// <summary>
        /// 比较运算
        /// </summary>
        public static bool operator !=(ZHDTGOFourPar par1, ZHDTGOFourPar par2)
        {
            // The exact negation of ==.
            return !(par1.dDx == par2.dDx && par1.dDy == par2.dDy && par1.dK == par2.dK &&
            par1.dT == par2.dT && par1.dX0 == par2.dX0 && par1.dY0 == par2.dY0);
        }
    }
    /// <summary>
    /// 平面四参数初始化结构体
    /// </summary>
    public struct QUADATIAFreeFourPar
    {
        /// <summary>
        /// The same six values as ZHDTGOFourPar, with no encryption state.
        /// </summary>
        Double dDx, dDy, dT, dK;
        Double dX0;
        Double dY0;
        /// <summary>
        /// 按版本号读写参数,bStore为真时写入,否则读取
        /// </summary>
        public void DataTextOut(StreamWriter sw, StreamReader rw, Int32 nVersion, bool bStore)
        {
            string szLine;
            // The six lines are written and read in the order DX, DY, T, K, X0, Y0, and this order
            // must match between the two branches. For nVersion below 1 the stream is not touched.
            if (bStore)
            {
                if (nVersion >= 1)
                {
                    sw.WriteLine(DX.ToString());
                    sw.WriteLine(DY.ToString());
                    sw.WriteLine(T.ToString());
                    sw.WriteLine(K.ToString());
                    sw.WriteLine(X0.ToString());
                    sw.WriteLine(Y0.ToString());
                }
            }
            else
            {
                if (nVersion >= 1)
                {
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
                }
            }
        }
        /// <summary>
        /// 将参数的值格式化为文本输出,常用于报告
        /// </summary>
        public string GetString()
        {
            // The same report layout as ZHDTGOFourPar: unpadded labels, with T printed as its raw
            // value.
            String szResult = "";
            szResult += Properties.Resources.txtX0 + X0.ToString() + "\r\n";
            szResult += Properties.Resources.txtY0 + Y0.ToString() + "\r\n";
            szResult += Properties.Resources.txtDX + DX.ToString() + "\r\n";
            szResult += Properties.Resources.txtDY + DY.ToString() + "\r\n";
            szResult += Properties.Resources.txtRoatation + T.ToString() + "\r\n";
            szResult += Properties.Resources.txtScale + K.ToString() + "\r\n";
            return szResult;
        }
        ///坐标转换参数的属性定义
        public double DX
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
        public double DY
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
        public double T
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
        /// Exposes dT as text through Coord.Radian2DMS and Coord.DMSParser.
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

        public double K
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
        public double X0
        {
            get
            {
                return dX0;
            }
            set
            {
                dX0 = value;
            }
        }
        public double Y0
        {
            get
            {
                return dY0;
            }
            set
            {
                dY0 = value;
            }
        }
        /// <summary>
        /// 返回实例的一个复制
        /// </summary>
        public QUADATIAFreeFourPar Clone()
        {
            // A field-by-field copy of all six values.
            QUADATIAFreeFourPar par = new QUADATIAFreeFourPar();
            par.dDx = dDx; par.dDy = dDy; par.dK = dK; par.dT = dT;
            par.dX0 = dX0; par.dY0 = dY0;
            return par;
        }
        /// <summary>
        /// 比较运算
        /// </summary>
        public static bool operator ==(QUADATIAFreeFourPar par1, QUADATIAFreeFourPar par2)
        {
            // Exact comparison of all six fields.
            return (par1.dDx == par2.dDx && par1.dDy == par2.dDy && par1.dK == par2.dK && par1.dT == par2.dT && par1.dX0 == par2.dX0 && par1.dY0 == par2.dY0);
        }
        /// <summary>
        /// 比较运算
        /// </summary>
        public static bool operator !=(QUADATIAFreeFourPar par1, QUADATIAFreeFourPar par2)
        {
            // Equivalent to !(==), since the dY0 test is only split out of the conjunction.
            return !(par1.dDx == par2.dDx && par1.dDy == par2.dDy && par1.dK == par2.dK &&
               par1.dT == par2.dT && par1.dX0 == par2.dX0) || !(par1.dY0 == par2.dY0);
        }
    }
    /// <summary>
    /// 非线性七参数中的参数H0的初始化结构体
    /// </summary>
    public struct QUADATIAFreeHFixPar
    {
        /// <summary>
        /// Five values with no encryption state. dB0 and dL0 are the values that szB0 and szL0
        /// convert through Coord.RadianStrOut and Coord.GetRadian.
        /// </summary>
        double dH0;
        double dKb;
        double dKl;
        double dB0;
        double dL0;
        /// <summary>
        /// 按版本号读写参数,bStore为真时写入,否则读取
        /// </summary>
        public void DataTextOut(StreamWriter sw, StreamReader rw, Int32 nVersion, bool bStore)
        {
            //*******************读写七参数中的参数H0的结构体**************
            string szLine;
            // Writes and reads five lines in the order H0, Kb, Kl, B0, L0. A missing line makes
            // Double.Parse throw after the earlier fields have been assigned.
            if (bStore)
            {
                if (nVersion >= 1)
                {
                    sw.WriteLine(H0.ToString());
                    sw.WriteLine(Kb.ToString());
                    sw.WriteLine(Kl.ToString());
                    sw.WriteLine(B0.ToString());
                    sw.WriteLine(L0.ToString());
                }
            }
            else
            {
                if (nVersion >= 1)
                {
                    szLine = rw.ReadLine();
                    H0 = Double.Parse(szLine);
                    szLine = rw.ReadLine();
                    Kb = Double.Parse(szLine);
                    szLine = rw.ReadLine();
                    Kl = Double.Parse(szLine);
                    szLine = rw.ReadLine();
                    B0 = Double.Parse(szLine);
                    szLine = rw.ReadLine();
                    L0 = Double.Parse(szLine);
                }
            }
        }
        /// <summary>
        /// 将参数的值格式化为文本输出,常用于报告
        /// </summary>
        public string GetString()
        {
            String szResult = "";
            // The H0 label has no colon, unlike the Kb and Kl labels. B0 and L0 print as raw
            // numbers under the latitude and longitude resource labels.
            szResult += "H0" + H0.ToString() + "\r\n";
            szResult += "Kb:" + Kb.ToString() + "\r\n";
            szResult += "Kl:" + Kl.ToString() + "\r\n";
            szResult += Properties.Resources.txtLatitude + B0.ToString() + "\r\n";
            szResult += Properties.Resources.txtLongitude + L0.ToString() + "\r\n";
            return szResult;
        }
        ///坐标转换参数的属性定义
        public double H0
        {
            get
            {
                return dH0;
            }
            set
            {
                dH0 = value;
            }
        }
        public double Kb
        {
            get
            {
                return dKb;
            }
            set
            {
                dKb = value;
            }
        }
        public double Kl
        {
            get
            {
                return dKl;
            }
            set
            {
                dKl = value;
            }
        }
        public double B0
        {
            get
            {
                return dB0;
            }
            set
            {
                dB0 = value;
            }
        }
        /// <summary>
        /// The getter formats dB0 with Coord.RadianStrOut and passes true. The setter parses with
        /// Coord.GetRadian using the same flag, so both directions must keep the same flag.
        /// </summary>
        public string szB0
        {
            get
            {
                return Coord.RadianStrOut((int)CoordDataTypeEnum.DMS, dB0, true);
            }
            set
            {
                dB0 = Coord.GetRadian((int)CoordDataTypeEnum.DMS, value, true);
            }
        }

        public double L0
        {
            get
            {
                return dL0;
            }
            set
            {
                dL0 = value;
            }
        }
        /// <summary>
        /// Mirrors szB0 for dL0 but passes false to both Coord.RadianStrOut and Coord.GetRadian.
        /// </summary>
        public string szL0
        {
            get
            {
                return Coord.RadianStrOut((int)CoordDataTypeEnum.DMS, dL0, false);
            }
            set
            {
                dL0 = Coord.GetRadian((int)CoordDataTypeEnum.DMS, value, false);
            }
        }
        /// <summary>
        /// 返回实例的一个复制
        /// </summary>
        public QUADATIAFreeHFixPar Clone()
        {
            // Copies all five fields.
            QUADATIAFreeHFixPar par = new QUADATIAFreeHFixPar();
            par.dB0 = dB0; par.dL0 = dL0; par.dKb = dKb; par.dKl = dKl;
            par.dH0 = dH0;
            return par;
        }
        /// <summary>
        /// 比较运算
        /// </summary>
        public static bool operator ==(QUADATIAFreeHFixPar par1, QUADATIAFreeHFixPar par2)
        {
            // Exact comparison of all five values.
            return (par1.dB0 == par2.dB0 && par1.dL0 == par2.dL0 && par1.dKb == par2.dKb && par1.dKl == par2.dKl && par1.dH0 == par2.dH0);
        }
        /// <summary>
        /// 比较运算
        /// </summary>
        public static bool operator !=(QUADATIAFreeHFixPar par1, QUADATIAFreeHFixPar par2)
        {
            // Evaluates to the negation of ==.
            return !(par1.dB0 == par2.dB0 && par1.dL0 == par2.dL0 && par1.dKb == par2.dKb && par1.dKl == par2.dKl) || !(par1.dH0 == par2.dH0);
        }
    }
}
#pragma warning restore 1591
