/*
 * Holds one set of map projection parameters as a value type: 27 projection fields behind plain
 * properties, plus IsEncrypted and EncryptionPWD. Angles are kept in radians, and the sz-prefixed
 * properties convert them to and from DMS text through Coord. DataTextOut writes or reads the 27
 * fields one per line in a fixed order. Encrypt and Decrypt reversibly alter eight of the fields
 * from a password, and GetString prints the subset that belongs to a projection model. Clone and
 * the == and != operators work directly on the backing fields, not through the properties.
 */
using System;

namespace QUADATIA.CoordLib
{
    /// <summary>
    /// 投影参数
    /// </summary>
    public struct QUADATIAProjPars
    {
        /// <summary>
        /// Read by callers only: Encrypt, Decrypt and DataTextOut never set it, == ignores it, and
        /// Clone copies it.
        /// </summary>
        public int IsEncrypted;
        /// <summary>
        /// Password that callers pass to Encrypt and Decrypt; Clone copies it, but DataTextOut does
        /// not store it and == does not compare it.
        /// </summary>
        public double EncryptionPWD;

        /// <summary>
        /// The properties below get and set these fields with no checks, so any value, including
        /// NaN or an out-of-range angle, is accepted as given.
        /// </summary>
        private double m_Rc;//赤道半径
        private double m_Ac;//椭球扁率
        private double m_Lo;		//中央经线[弧度]
        private double m_Bo;		//中央纬线[弧度]
        private double m_NF;		//北偏移量
        private double m_EF;		//东偏移量
        private double m_EC;		//东坐标
        private double m_NC;		//北坐标
        private double m_FE;		//低点东偏移量
        private double m_FN;		//低点北偏移量
        private double m_B1;		//第一标准纬线[弧度]
        private double m_B2;		//第二标准纬线[弧度]
        private double m_Bf;		//原点纬线[弧度]
        private double m_Lf;		//原点经线[弧度]
        private double m_Bc;		//基准纬度[弧度]
        private double m_Lc;		//基准经线[弧度]
        private double m_Bp;		//伪标准纬度[弧度]
        private double m_Li;		//后退经线[弧度]
        private double m_Ko;		//边比例尺[米]
        private double m_Kc;		//东退比例尺
        private double m_Kp;		//后退比例尺
        /// <summary>
        /// m_W and m_Add are the only integer fields; DataTextOut reads them back with
        /// Convert.ToInt32.
        /// </summary>
        private int m_W;			//投影方位数
        private double m_PH;		//工作高度[米]
        private int m_Add;			//附加参数
        /// <summary>
        /// The three flags are written by DataTextOut as bool.ToString() text ("True"/"False") and
        /// read back with Convert.ToBoolean.
        /// </summary>
        private bool m_bAdd;
        private bool m_bNorth;
        private bool m_bEath;
        //初始化

        public QUADATIAProjPars(bool init)
        {
            // The argument is never read. Every field gets a value here, whereas
            // default(QUADATIAProjPars) leaves all of them zero, including Ko and both flags. These
            // six defaults and the two flags match InitPPS, so change both together.
            m_Lo = 1.9896753472735356;
            m_Bo = 0.0;
            m_Bc = 0.0;
            m_NF = 0.0;
            // EF starts at 500000 and Ko at 1; every other numeric field below starts at zero.
            m_EF = 500000.0;
            m_Ko = 1.0;
            m_bNorth = true;
            m_bEath = true;
            IsEncrypted = 0;
            EncryptionPWD = 0;

            m_Rc = 0.0;//赤道半径
            m_Ac = 0.0;//椭球扁率
            m_EC = 0.0;		//东坐标
            m_NC = 0.0;		//北坐标
            m_B1 = 0.0;		//第一标准纬线[弧度]
            m_B2 = 0.0;		//第二标准纬线[弧度]
            m_FE = 0.0;		//低点东偏移量
            m_FN = 0.0;		//低点北偏移量
            m_Bf = 0.0;		//原点纬线[弧度]
            m_Lf = 0.0;		//原点经线[弧度]
            m_Bp = 0.0;		//伪标准纬度[弧度]
            m_Li = 0.0;		//后退经线[弧度]
            m_W = 0;			//投影方位数
            m_Add = 0;			//附加参数
            m_bAdd = false;
            m_Lc = 0.0;		//基准经线[弧度]
            m_Kc = 0.0;		//东退比例尺
            m_Kp = 0.0;		//后退比例尺
            m_PH = 0.0;		//工作高度[米]
        }
        /// <summary>
        /// Resets only the six numeric defaults and the two direction flags that the constructor
        /// also sets; all other fields and the encryption state keep their current values.
        /// </summary>
        public void InitPPS()
        {

            m_Lo = 1.9896753472735356;
            m_Bo = 0.0;
            m_Bc = 0.0;
            m_NF = 0.0;
            m_EF = 500000.0;
            m_Ko = 1.0;


            m_bNorth = true;
            m_bEath = true;

        }
        /// <summary>
        /// 数据与流进行转换
        /// </summary>
        /// <param name="bStore"></param>
        public void DataTextOut(System.IO.StreamWriter sw, System.IO.StreamReader rw, int nVersion, bool bStore)
        {
            // With bStore true it writes the 27 values to sw; otherwise it reads them from rw. An
            // nVersion below 1 does nothing in either direction, and the stream not used by the
            // chosen direction is never touched. IsEncrypted and EncryptionPWD are neither written
            // nor read.
            string s;
            if (bStore)
            {
                
                if (nVersion >= 1)
                {
                    
                    // The order here and in the read branch must match line for line; adding a
                    // field to one branch only shifts every later value. Doubles are written with
                    // the current culture's ToString and read with double.Parse, so writer and
                    // reader need matching number formats.
                    sw.WriteLine(Rc.ToString());
                    sw.WriteLine(Ac.ToString());

                    sw.WriteLine(Lo.ToString());
                    sw.WriteLine(Bo.ToString());
                    sw.WriteLine(NF.ToString());
                    sw.WriteLine(EF.ToString());
                    sw.WriteLine(EC.ToString());
                    sw.WriteLine(NC.ToString());

                    sw.WriteLine(FE.ToString());
                    sw.WriteLine(FN.ToString());
                    sw.WriteLine(B1.ToString());
                    sw.WriteLine(B2.ToString());

                    sw.WriteLine(Bf.ToString());
                    sw.WriteLine(Lf.ToString());
                    sw.WriteLine(Bc.ToString());
                    sw.WriteLine(Lc.ToString());


                    sw.WriteLine(Bp.ToString());
                    sw.WriteLine(Li.ToString());
                    sw.WriteLine(Ko.ToString());
                    sw.WriteLine(Kc.ToString());

                    sw.WriteLine(Kp.ToString());
                    // W and Add are written as integers and bAdd, North, Eath as booleans, in the
                    // positions where the read branch converts them back.
                    sw.WriteLine(W.ToString());
                    sw.WriteLine(PH.ToString());
                    sw.WriteLine(bAdd.ToString());

                    sw.WriteLine(Add.ToString());
                    sw.WriteLine(North.ToString());
                    sw.WriteLine(Eath.ToString());

                }
            }
            else
            {

                
                if (nVersion >= 1)
                {
                  
                    // If the stream ends early, ReadLine returns null and double.Parse throws,
                    // leaving the fields read so far already changed; Convert.ToInt32 and
                    // Convert.ToBoolean instead turn null into 0 and false.
                    s= rw.ReadLine();
                    Rc = double.Parse(s);
                    s = rw.ReadLine();
                    Ac = double.Parse(s);

                    s = rw.ReadLine();
                    Lo = double.Parse(s);
                    s = rw.ReadLine();
                    Bo = double.Parse(s);
                    s = rw.ReadLine();
                    NF = double.Parse(s);
                    s = rw.ReadLine();
                    EF = double.Parse(s);
                    s = rw.ReadLine();
                    EC = double.Parse(s);
                    s = rw.ReadLine();
                    NC = double.Parse(s);

                    s = rw.ReadLine();
                    FE = double.Parse(s);
                    s = rw.ReadLine();
                    FN = double.Parse(s);
                    s = rw.ReadLine();
                    B1 = double.Parse(s);
                    s = rw.ReadLine();
                    B2 = double.Parse(s);

                    s = rw.ReadLine();
                    Bf = double.Parse(s);
                    s = rw.ReadLine();
                    Lf = double.Parse(s);
                    s = rw.ReadLine();
                    Bc = double.Parse(s);
                    s = rw.ReadLine();
                    Lc = double.Parse(s);


                    s = rw.ReadLine();
                    Bp = double.Parse(s);
                    s = rw.ReadLine();
                    Li = double.Parse(s);
                    s = rw.ReadLine();
                    Ko = double.Parse(s);
                    s = rw.ReadLine();
                    Kc = double.Parse(s);

                    s = rw.ReadLine();
                    Kp = double.Parse(s);
                    s = rw.ReadLine();
                    W = System.Convert.ToInt32(s);
                    s = rw.ReadLine();
                    PH = double.Parse(s);
                    s = rw.ReadLine();
                    bAdd = System.Convert.ToBoolean(s);

                    s = rw.ReadLine();
                    Add = System.Convert.ToInt32(s);
                    s = rw.ReadLine();
                    North = System.Convert.ToBoolean(s);
                    s = rw.ReadLine();
                    Eath = System.Convert.ToBoolean(s);

                }

            }
        }

        /// <summary>
        /// 加密
        /// </summary>
        /// <param name="pwd">密钥</param>
        public void Encrypt(double pwd)
        {
            // Decrypt sets the same seed and makes the same nine draws, so a through i match for
            // the same pwd. Adding, removing or reordering a draw in only one of the two methods
            // breaks the round trip.
            rand.r = pwd + 9;

            double a = (double)rand.NextInt(100);
            double b = (double)rand.NextInt(100);
            double c = (double)rand.NextInt(100);
            double d = (double)rand.NextInt(100);
            double e = (double)rand.NextInt(10000000);

            double f = (double)rand.NextInt(10000000);
            double g = (double)rand.NextInt(10000000);
            double h = (double)rand.NextInt(10000000);
            double i = (double)rand.NextInt(10000000);

            // Only B1, B2, Bo and Lo are divided, and only Ko, PH, NF and EF are offset. The other
            // 19 fields and IsEncrypted stay unchanged. Example: Ko = 1 with e = 5 becomes 6 here,
            // and Decrypt subtracts the same 5.
            B1 = B1 / a;
            B2 = B2 / b;
            Bo = Bo / c;
            Lo = Lo / d;

            Ko = Ko + e;
            PH = PH + g;
            NF = NF + h;
            EF = EF + i;

        }

        /// <summary>
        /// 解密
        /// </summary>
        /// <param name="pwd">密钥</param>
        public void Decrypt(double pwd)
        {
            // Reverses Encrypt with the values drawn from the same seed: multiplication for the
            // four angles and subtraction for the four offsets. Run with a pwd other than the one
            // used to encrypt, it leaves those eight fields wrong.
            rand.r = pwd + 9;
            double a = (double)rand.NextInt(100);
            double b = (double)rand.NextInt(100);
            double c = (double)rand.NextInt(100);
            double d = (double)rand.NextInt(100);
            double e = (double)rand.NextInt(10000000);

            double f = (double)rand.NextInt(10000000);
            double g = (double)rand.NextInt(10000000);
            double h = (double)rand.NextInt(10000000);
            double i = (double)rand.NextInt(10000000);


            B1 = B1 * a;
            B2 = B2 * b;
            Bo = Bo * c;
            Lo = Lo * d;

            // Ko takes e, PH takes g, NF takes h and EF takes i, the same pairing as in Encrypt; f
            // is drawn only to keep the later draws in step.
            Ko = Ko - e;
            PH = PH - g;
            NF = NF - h;
            EF = EF - i;

        }

        /// <summary>
        /// 参考半径（米）
        /// </summary>
        public double Rc
        {
            get { return m_Rc; }
            set { m_Rc = value; }
        }
        /// <summary>
        /// 椭球偏率
        /// </summary>
        public double Ac
        {
            get { return m_Ac; }
            set { m_Ac = value; }
        }
        /// <summary>
        /// 中央经线（弧度）
        /// </summary>
        public double Lo
        {
            get { return m_Lo; }
            set { m_Lo = value; }
        }
        /// <summary>
        /// Shows Lo as DMS text and parses DMS text back to radians via Coord. It passes false,
        /// while szBo, szB1, szB2 and szBc pass true for their latitudes.
        /// </summary>
        public string szLo
        {
            get { return Coord.RadianStrOut((int)QUADATIA.CoordLib.CoordDataTypeEnum.DMS, m_Lo, false); }
            set { m_Lo = Coord.GetRadian((int)QUADATIA.CoordLib.CoordDataTypeEnum.DMS, value, false); }
        }
        /// <summary>
        /// 中央纬线(弧度)
        /// </summary>
        public double Bo
        {
            get { return m_Bo; }
            set { m_Bo = value; }
        }
        public string szBo
        {
            get { return Coord.RadianStrOut((int)QUADATIA.CoordLib.CoordDataTypeEnum.DMS, m_Bo, true); }
            set { m_Bo = Coord.GetRadian((int)QUADATIA.CoordLib.CoordDataTypeEnum.DMS, value, true); }
        }
        /// <summary>
        /// 北偏移量（米）
        /// </summary>
        public double NF
        {
            get { return m_NF; }
            set { m_NF = value; }
        }
        /// <summary>
        /// 东偏移量（米）
        /// </summary>
        public double EF
        {
            get { return m_EF; }
            set { m_EF = value; }
        }
        /// <summary>
        /// 东坐标（米）
        /// </summary>
        public double EC
        {
            get { return m_EC; }
            set { m_EC = value; }
        }
        /// <summary>
        /// 北坐标（米）
        /// </summary>
        public double NC
        {
            get { return m_NC; }
            set { m_NC = value; }
        }
        /// <summary>
        /// 低点东偏移量（米）
        /// </summary>
        public double FE
        {
            get { return m_FE; }
            set { m_FE = value; }
        }
        /// <summary>
        /// 低点北偏移量（米）
        /// </summary>
        public double FN
        {
            get { return m_FN; }
            set { m_FN = value; }
        }
        /// <summary>
        /// 第一标准纬线（弧度）
        /// </summary>
        public double B1
        {
            get { return m_B1; }
            set { m_B1 = value; }
        }
        public string szB1
        {
            get { return Coord.RadianStrOut((int)QUADATIA.CoordLib.CoordDataTypeEnum.DMS, m_B1, true); }
            set { m_B1 = Coord.GetRadian((int)QUADATIA.CoordLib.CoordDataTypeEnum.DMS, value, true); }
        }
        /// <summary>
        /// 第二标准纬线（弧度）
        /// </summary>
        public double B2
        {
            get { return m_B2; }
            set { m_B2 = value; }
        }
        public string szB2
        {
            get { return Coord.RadianStrOut((int)QUADATIA.CoordLib.CoordDataTypeEnum.DMS, m_B2, true); }
            set { m_B2 = Coord.GetRadian((int)QUADATIA.CoordLib.CoordDataTypeEnum.DMS, value, true); }
        }
        /// <summary>
        /// 原点纬线（弧度）
        /// </summary>
        public double Bf
        {
            get { return m_Bf; }
            set { m_Bf = value; }
        }
        /// <summary>
        /// 原点经线（弧度）
        /// </summary>
        public double Lf
        {
            get { return m_Lf; }
            set { m_Lf = value; }
        }
        /// <summary>
        /// 基准纬度（弧度）
        /// </summary>
        public double Bc
        {
            get { return m_Bc; }
            set { m_Bc = value; }
        }
        public string szBc
        {
            get { return Coord.RadianStrOut((int)QUADATIA.CoordLib.CoordDataTypeEnum.DMS, m_Bc, true); }
            set { m_Bc = Coord.GetRadian((int)QUADATIA.CoordLib.CoordDataTypeEnum.DMS, value, true); }
        }
        /// <summary>
        /// 基准经度（弧度）
        /// </summary>
        public double Lc
        {
            get { return m_Lc; }
            set { m_Lc = value; }
        }
        /// <summary>
        /// 伪标准纬度（弧度）
        /// </summary>
        public double Bp
        {
            get { return m_Bp; }
            set { m_Bp = value; }
        }
        /// <summary>
        /// 后退经线（弧度）
        /// </summary>
        public double Li
        {
            get { return m_Li; }
            set { m_Li = value; }
        }
        /// <summary>
        /// 中央子午线投影长度比
        /// </summary>
        public double Ko
        {
            get { return m_Ko; }
            set { m_Ko = value; }
        }
        /// <summary>
        /// 东退比例尺
        /// </summary>
        public double Kc
        {
            get { return m_Kc; }
            set { m_Kc = value; }
        }
        /// <summary>
        /// 后退比例尺
        /// </summary>
        public double Kp
        {
            get { return m_Kp; }
            set { m_Kp = value; }
        }
        /// <summary>
        /// 投影方位
        /// </summary>
        public int W
        {
            get { return m_W; }
            set { m_W = value; }
        }
        /// <summary>
        /// 工作高度（米）
        /// </summary>
        public double PH
        {
            get { return m_PH; }
            set { m_PH = value; }
        }
        /// <summary>
        /// 附加参数（in=3;km=4;）
        /// </summary>
        public int Add
        {
            get { return m_Add; }
            set { m_Add = value; }
        }
        /// <summary>
        /// 附加参数标志
        /// </summary>
        public bool bAdd
        {
            get { return m_bAdd; }
            set { m_bAdd = value; }
        }
        /// <summary>
        /// 北方坐标标志
        /// </summary>
        public bool North
        {
            get { return m_bNorth; }
            set { m_bNorth = value; }
        }
        /// <summary>
        /// 东方坐标标志
        /// </summary>
        public bool Eath
        {
            get { return m_bEath; }
            set { m_bEath = value; }
        }
        /// <summary>
        /// 返回投影参数拷贝
        /// </summary>
        /// <returns></returns>
        public QUADATIA.CoordLib.QUADATIAProjPars Clone()
        {
            // Starts from the defaulting constructor but then overwrites every field, including
            // the two encryption fields, so the result equals a plain struct copy of this value.
            QUADATIA.CoordLib.QUADATIAProjPars pPar = new QUADATIA.CoordLib.QUADATIAProjPars(true);

            pPar.m_Ac = m_Ac;
            pPar.m_Add = m_Add;
            pPar.m_B1 = m_B1;
            pPar.m_B2 = m_B2;
            pPar.m_bAdd = m_bAdd;
            pPar.m_Bc = m_Bc;
            pPar.m_bEath = m_bEath;
            pPar.m_Bf = m_Bf;
            pPar.m_bNorth = m_bNorth;
            pPar.m_Bo = m_Bo;
            pPar.m_Bp = m_Bp;
            pPar.m_EC = m_EC;
            pPar.m_EF = m_EF;
            pPar.m_FE = m_FE;
            pPar.m_FN = m_FN;
            pPar.m_Kc = m_Kc;
            pPar.m_Ko = m_Ko;
            pPar.m_Kp = m_Kp;
            pPar.m_Lc = m_Lc;
            pPar.m_Lf = m_Lf;
            pPar.m_Li = m_Li;
            pPar.m_Lo = m_Lo;
            pPar.m_NC = m_NC;
            pPar.m_NF = m_NF;
            pPar.m_PH = m_PH;
            pPar.m_Rc = m_Rc;
            pPar.m_W = m_W;

            pPar.EncryptionPWD = this.EncryptionPWD;
            pPar.IsEncrypted = this.IsEncrypted;

            return pPar;


        }

        /// <summary>
        /// 打印投影参数
        /// </summary>
        /// <param name="nModel"></param>
        /// <returns></returns>
        public string GetString(int nModel)
        {
            string tempstr;
            tempstr = "";
            // Each model group prints five to seven lines, each a label padded to 30 characters by
            // Coord.myPadLeft, a value and "\r\n". An nModel outside the four groups returns an
            // empty string. Numbers go through string.Concat, which formats them with the current
            // culture.
            if ((nModel == (int)QUADATIA.CoordLib.ProjModelEnum.Gauss) || (nModel == (int)QUADATIA.CoordLib.ProjModelEnum.UTM) || (nModel == (int)QUADATIA.CoordLib.ProjModelEnum.LongitudeProj) || (nModel == (int)QUADATIA.CoordLib.ProjModelEnum.LatitudeProj))
            {
                // Angles print through the sz properties as DMS text, while Ko, PH, NF and EF
                // print as plain numbers.
                tempstr = tempstr + Coord.myPadLeft(QUADATIA.CoordLib.Properties.Resources.txtCentralMeridan, 30) + szLo + "\r\n";
                tempstr = tempstr + Coord.myPadLeft(QUADATIA.CoordLib.Properties.Resources.txtLatitude, 30) + szBc + "\r\n";
                tempstr = tempstr + Coord.myPadLeft(QUADATIA.CoordLib.Properties.Resources.txtK, 30) + (string.Concat(Ko)) + "\r\n";
                tempstr = tempstr + Coord.myPadLeft(QUADATIA.CoordLib.Properties.Resources.txtPrjHeight, 30) + (string.Concat(PH) + "\r\n");
                tempstr = tempstr + Coord.myPadLeft(QUADATIA.CoordLib.Properties.Resources.txtFalseNorth, 30) + (string.Concat(NF) + "\r\n");
                tempstr = tempstr + Coord.myPadLeft(QUADATIA.CoordLib.Properties.Resources.txtFalseEast, 30) + (string.Concat(EF) + "\r\n");

            }
            else if ((nModel == (int)QUADATIA.CoordLib.ProjModelEnum.Transverse_Mercator_UKOS) || (nModel == (int)QUADATIA.CoordLib.ProjModelEnum.Transverse_Mercator_South))
            {
                tempstr = tempstr + Coord.myPadLeft(QUADATIA.CoordLib.Properties.Resources.txtCentralMeridan, 30) + szLo + "\r\n";
                tempstr = tempstr + Coord.myPadLeft(QUADATIA.CoordLib.Properties.Resources.txtLatitude, 30) + szBc + "\r\n";
                tempstr = tempstr + Coord.myPadLeft(QUADATIA.CoordLib.Properties.Resources.txtK, 30) + (string.Concat(Ko)) + "\r\n";
                tempstr = tempstr + Coord.myPadLeft(QUADATIA.CoordLib.Properties.Resources.txtFalseNorth, 30) + (string.Concat(NF) + "\r\n");
                tempstr = tempstr + Coord.myPadLeft(QUADATIA.CoordLib.Properties.Resources.txtFalseEast, 30) + (string.Concat(EF) + "\r\n");
            }
            else if ((nModel == (int)QUADATIA.CoordLib.ProjModelEnum.Lambert_Conic_Conformal20) || (nModel == (int)QUADATIA.CoordLib.ProjModelEnum.Lambert_Conic_Conformal20L) || (nModel == (int)QUADATIA.CoordLib.ProjModelEnum.Krovak || (nModel == (int)QUADATIA.CoordLib.ProjModelEnum.Mercator2SP) || (nModel == (int)QUADATIA.CoordLib.ProjModelEnum.Mercator1SP) || (nModel == (int)QUADATIA.CoordLib.ProjModelEnum.Polyconic) || (nModel == (int)QUADATIA.CoordLib.ProjModelEnum.Oblique_Stereographic)))
            {
                tempstr = tempstr + Coord.myPadLeft(QUADATIA.CoordLib.Properties.Resources.txtCentralMeridan, 30) + szLo + "\r\n";
                tempstr = tempstr + Coord.myPadLeft(QUADATIA.CoordLib.Properties.Resources.txtCentralLatitude, 30) + szBo + "\r\n";
                tempstr = tempstr + Coord.myPadLeft(QUADATIA.CoordLib.Properties.Resources.txtK, 30) + (string.Concat(Ko)) + "\r\n";
                tempstr = tempstr + Coord.myPadLeft(QUADATIA.CoordLib.Properties.Resources.txtFalseNorth, 30) + (string.Concat(NF) + "\r\n");
                tempstr = tempstr + Coord.myPadLeft(QUADATIA.CoordLib.Properties.Resources.txtFalseEast, 30) + (string.Concat(EF) + "\r\n");
            }
            else if (nModel == (int)QUADATIA.CoordLib.ProjModelEnum.Lambert_Conic_Conformal19SP)
            {
                tempstr = tempstr + Coord.myPadLeft(QUADATIA.CoordLib.Properties.Resources.txtCentralMeridan, 30) + szLo + "\r\n";
                tempstr = tempstr + Coord.myPadLeft(QUADATIA.CoordLib.Properties.Resources.txtCentralLatitude, 30) + szBo + "\r\n";
                tempstr = tempstr + Coord.myPadLeft(QUADATIA.CoordLib.Properties.Resources.txtK, 30) + (string.Concat(Ko)) + "\r\n";
                tempstr = tempstr + Coord.myPadLeft(QUADATIA.CoordLib.Properties.Resources.txtLat1, 30) + szB1 + "\r\n";
                tempstr = tempstr + Coord.myPadLeft(QUADATIA.CoordLib.Properties.Resources.txtLat2, 30) + szB2 + "\r\n";
                tempstr = tempstr + Coord.myPadLeft(QUADATIA.CoordLib.Properties.Resources.txtFalseNorth, 30) + (string.Concat(NF) + "\r\n");
                tempstr = tempstr + Coord.myPadLeft(QUADATIA.CoordLib.Properties.Resources.txtFalseEast, 30) + (string.Concat(EF) + "\r\n");
            }
            return tempstr;
        }
        #region//==================================================
        //新增重载运算符
        /// <summary>
        /// 比较两个投影参数是否相等
        /// </summary>
        /// <param name="par1"></param>
        /// <param name="par2"></param>
        /// <returns></returns>
        public static bool operator ==(QUADATIA.CoordLib.QUADATIAProjPars par1, QUADATIA.CoordLib.QUADATIAProjPars par2)
        {
            // Compares the 27 projection fields with exact double equality and ignores IsEncrypted
            // and EncryptionPWD. A NaN in any field makes two otherwise identical sets compare
            // unequal.
            return ((par1.m_Ac == par2.m_Ac) &&
            (par1.m_Add == par2.m_Add) &&
            (par1.m_B1 == par2.m_B1) &&
            (par1.m_B2 == par2.m_B2) &&
            (par1.m_bAdd == par2.m_bAdd) &&
            (par1.m_Bc == par2.m_Bc) &&
            (par1.m_bEath == par2.m_bEath) &&
            (par1.m_Bf == par2.m_Bf) &&
            (par1.m_bNorth == par2.m_bNorth) &&
            (par1.m_Bo == par2.m_Bo) &&
            (par1.m_Bp == par2.m_Bp) &&
            (par1.m_EC == par2.m_EC) &&
            (par1.m_EF == par2.m_EF) &&
            (par1.m_FE == par2.m_FE) &&
            (par1.m_FN == par2.m_FN) &&
            (par1.m_Kc == par2.m_Kc) &&
            (par1.m_Ko == par2.m_Ko) &&
            (par1.m_Kp == par2.m_Kp) &&
            (par1.m_Lc == par2.m_Lc) &&
            (par1.m_Lf == par2.m_Lf) &&
            (par1.m_Li == par2.m_Li) &&
            (par1.m_Lo == par2.m_Lo) &&
            (par1.m_NC == par2.m_NC) &&
            (par1.m_NF == par2.m_NF) &&
            (par1.m_PH == par2.m_PH) &&
            (par1.m_Rc == par2.m_Rc) &&
            (par1.m_W == par2.m_W));

        }

        /// <summary>
        /// 比较两个投影参数是否不等
        /// </summary>
        /// <param name="par1"></param>
        /// <param name="par2"></param>
        /// <returns></returns>
        public static bool operator !=(QUADATIA.CoordLib.QUADATIAProjPars par1, QUADATIA.CoordLib.QUADATIAProjPars par2)
        {
            // Defined through ==, so it is true whenever any of the 27 fields differs or holds
            // NaN, and it ignores the encryption fields.
            return !(par1 == par2);
        }
        #endregion//=============================================
    }

}
