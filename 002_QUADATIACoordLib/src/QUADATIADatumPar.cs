/*
 * Holds one full set of datum, projection, plane and height conversion settings, as mode numbers,
 * grid file names, registration values and nested parameter objects. DataTextOut both writes and
 * reads the set as one value per line, with each section gated by format version. Reading must
 * follow exactly the order that writing uses: sections for versions 10 down to 2 first, then the
 * version 1 block, then versions 13 to 17. Storing and loading also copy several settings into
 * static fields of Coord, so they take effect globally. Parse feeds a string through a temporary
 * file into the loader, the equality operators compare settings field by field, and Clone builds a
 * deep copy.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Reflection;
using System.Windows.Forms; 

namespace QUADATIA.CoordLib 
{
	/// <summary>
	/// QUADATIADatumPar 的摘要说明。
	/// </summary>
	public class QUADATIADatumPar
	{
        /// <summary>
        /// Format version, written as the first line. The loader rejects a file whose version is 0
        /// or greater than this value. Loading never changes nVersion, so storing after loading an
        /// older file writes the version 17 layout.
        /// </summary>
        public int nVersion = 17;

        private int  nSouceEllips;
        private int  nLocalEllips;
        private int  nProjModel;
        public QUADATIAProjPars    PPs;
        private int  nConvertModel;
        public QUADATIASevenPar SPs;
        private int  nPaneModel;
        public QUADATIAFourPar FPs;
        public QUADATIAKoreaEightPar KPs;
        public ParaPolyFit PolyFit;
        public ParaPolyRegression PolyRegression;
        public ZHDTGOFourPar TFPs;
        public QUADATIAFreeFourPar FFPs;
        public ZHDBINHead pXYGrid;
        private string szXYGridFile;//digital grid file name
        private int  nHeighModel;
        private int nHFixModel;
        private int nGridCorrectModel; //格网偏差计算模型(0-仿射变换模型，1-QNNP插值模型,2-TGO四参数，3-双线性插值模型，上海GPS项目所需要用到的一折一拆计算要用到该模型)
        private int nHFixGridRefType;   //格网偏差的使用坐标系计算(0—参考大地成果，1-参考转换目标坐标系即网格偏差与转换候追加)
        public ZHDBINHead pHFixGrid;
        public ZHDBINHead pBFixGrid;
        public ZHDBINHead pLFixGrid;
        public ZHDHFixPar HPs;
        public ZHDTGOHFixPar THPs;
        public QUADATIAFreeHFixPar FHPs;

        // Register info
        public int IsEncrypted=0;
        /// <summary>
        /// Key under which the registration fields are stored. The value itself is stored under a
        /// fixed constant key, and after a load it is handed on to several nested parameter
        /// objects.
        /// </summary>
        public double EncryptionPWD=0.0;
        public ExpandMethod expandmethod=ExpandMethod.unknow;
        /// <summary>
        /// Expiry date and user type default to 3000/12/1 and 1, and are read back only from files
        /// of version 8 or later.
        /// </summary>
        public int expirDateYear=3000;
        public int expirDateMonth=12;
        public int expirDateDay=1;
        public int UserType=1;
        public bool IsLimitDevice=false;
        public string LimitedDeviceID="";

        public string SourceEllipsoid="WGS84";
        /// <summary>
        /// The constructor resets SEOblate to 298.2572236, so a new instance holds that value
        /// rather than this initializer.
        /// </summary>
        public double SEAxis=6378137.0; //6378137.0
        public double SEOblate=298.25722356; //298.2572236
        public string LocalEllipsoid="北京54";
        public double LEAxis=6378245.0; //6378245.0
        public double LEOblate=298.3;//298.3;

        public ZHDBINHead pXYGrid2 = new ZHDBINHead();
        public string XYGridFile2 = "";
        public int IsEnable2ndXYGrid = 0;
        /// <summary>
        /// 椭球格网[2010.0213]
        /// </summary>
        public string BGridFile = "";
        /// <summary>
        /// Stored only from format version 10 on, together with BGridFile, IsEnableLGrid and
        /// LGridFile.
        /// </summary>
        public int IsEnableBGrid = 0;
        /// <summary>
        /// 椭球格网[2010.0213]
        /// </summary>
        public string LGridFile = "";
        public int IsEnableLGrid = 0;

        /// <summary>
        /// 2010.06.20
        /// </summary>
        public ZHDBINHead pXYZGrid2 = new ZHDBINHead();
        /// <summary>
        /// Stored from version 14 on, right after the version 13 field.
        /// </summary>
        public string XYZGridFile2 = "";
        public int IsEnable2ndXYZGrid = 0;


        /// <summary>
        /// helmertformula and e2formula are copied into Coord's static fields on every store and
        /// load of version 3 or later.
        /// </summary>
        public int helmertformula = 0;
        /// <summary>
        /// 椭球長短半径差变换采用的模式
        /// </summary>
        public int e2formula = 0;
        /// <summary>
        ///  湖北确权使用的坐标系统(0-BJ54+1985国家高程基准，1-BJ54+2003年广州资料)
        /// </summary>
        public int processingmode = 0;

        private string szHGridFile = "";
       
        /// <summary>
        /// Builds a default set: source ellipsoid index 2, local index 0, grid correction model 3,
        /// four-parameter K of 1.0, empty file names and fresh nested objects. nHFixGridRefType is
        /// left at 0.
        /// </summary>
        public QUADATIADatumPar()
        {
            nSouceEllips = 2;
            nLocalEllips = 0;
            nProjModel = 0;
            PPs = new QUADATIAProjPars(true);
            nConvertModel = 0;
            SPs = new QUADATIASevenPar();
            nPaneModel = 0;
            FPs = new QUADATIAFourPar();
            FPs.K = 1.0;
            TFPs = new ZHDTGOFourPar();
            FFPs = new QUADATIAFreeFourPar();
            pXYGrid = new ZHDBINHead();
            pXYGrid2 = new ZHDBINHead();
            pXYZGrid2 = new ZHDBINHead();
            pHFixGrid = new ZHDBINHead();
            pBFixGrid = new ZHDBINHead();
            pLFixGrid = new ZHDBINHead();
            PolyRegression = new ParaPolyRegression();
            PolyFit = new ParaPolyFit();

            XYGridFile2 = string.Empty;
            XYZGridFile2 = string.Empty;
            szHGridFile = string.Empty;
            szXYGridFile = string.Empty;
            BGridFile = string.Empty;
            LGridFile = string.Empty;

            nHeighModel = 0;
            HPs = new ZHDHFixPar();
            THPs = new ZHDTGOHFixPar();
            FHPs = new QUADATIAFreeHFixPar();
            nHFixModel = 0;
            nGridCorrectModel = 3;
            KPs = new QUADATIAKoreaEightPar();

            nVersion = 17;
            helmertformula = 0;
            e2formula=0;
            processingmode=0;

            IsEncrypted = 0;
            EncryptionPWD=0.0;
            UserType = 1;
            expirDateYear=3000;
            expirDateMonth=12;
            expirDateDay=1;
            IsLimitDevice=false;
            LimitedDeviceID="";
            IsEnable2ndXYGrid = 0;            

            expandmethod = ExpandMethod.unknow;
            SourceEllipsoid="WGS84";
            SEAxis=6378137.0;
            SEOblate = 298.2572236;
            LocalEllipsoid="北京54";
            LEAxis=6378245.0;
            LEOblate=298.3;
        }
        public int SouceEllips
        {
            get { return nSouceEllips;}
            set {nSouceEllips = value;}

        }
        public int LocalEllips
        {
            get { return nLocalEllips;}
            set {nLocalEllips = value;}

        }
        /// <summary>
        /// Setting the projection model also recomputes PPs.Add from PPs.Lo, which is taken in
        /// radians. Any model other than 0 or 1 leaves PPs.Add as it is.
        /// </summary>
        public int ProjModel
        {
            get { return nProjModel;}
            set
            {
                nProjModel = value;
                switch(nProjModel)
                {
                    // Three-degree case: Lo of 117 degrees gives (int)(117/3) = 39.
                    case 0:
                        //3度带
                        PPs.Add=(int)(PPs.Lo*180/Math.PI/3);
                        break;
                    // Six-degree case: the cast applies to degrees plus 3, before the integer
                    // division, so 117 degrees gives 120/6 = 20.
                    case 1:
                           PPs.Add=(int)(PPs.Lo*180/Math.PI+3.0)/6;
                            //6度带
                            break;

                }
            }

        }
        public int ConvertModel
        {
            get { return nConvertModel;}
            set {nConvertModel = value;}

        }
      
        public int PaneModel
        {
            get { return nPaneModel;}
            set 
                 {nPaneModel = value;}


        }
        public string XYGridFile
        {
            get { return szXYGridFile;}
            set {szXYGridFile = value;}

        }
        public int HeightModel
        {
            get { return nHeighModel;}
            set {nHeighModel = value;}

        }
        public int HFixModel
        {
            get { return nHFixModel;}
            set {nHFixModel = value;}
        }
        public int GridCorrectModel
        {
            get { return nGridCorrectModel; }
            set { nGridCorrectModel = value; }
        }
        public int HFixGridRefType
        {
            get { return nHFixGridRefType; }
            set { nHFixGridRefType = value; }
        }
        public string HGridFile
        {
            get { return szHGridFile;}
            set {szHGridFile = value;}

        }

        /// <summary>
        /// ProjModel indexes Coord.ProjectionEnumString directly, so it must be a valid index
        /// there. The heading is followed by the projection parameters as PPs formats them for that
        /// model.
        /// </summary>
        public string GetProjectionInfo()
        {
            string strInfo="";

            strInfo += Coord.ProjectionEnumString[ProjModel]+":\r\n" ;

            strInfo += PPs.GetString(ProjModel);

            return strInfo;
        }

        /// <summary>
        /// Writes the set to sw when bStore is true and reads it from sr otherwise; the other
        /// stream is not used. Returns 0 on success and -1 on any exception or rejected version.
        /// Fields are assigned as they are read, so a failed load can leave the object partly
        /// updated.
        /// </summary>
        public int DataTextOut(StreamWriter sw,StreamReader sr,bool bStore)
        {
            int nMax=0;
            try
            {
                if(bStore)
                {
                    sw.WriteLine(this.nVersion.ToString());

                    // Sections go out newest first, from version 10 down to 2, then the version 1
                    // block, then 13 to 17. The read branch mirrors this order line for line, so a
                    // new section must be added at the same place in both branches.
                    if (this.nVersion >= 10)
                    {//2010.0213
                        sw.WriteLine(IsEnableBGrid.ToString());
                        sw.WriteLine(BGridFile.ToString());
                        sw.WriteLine(IsEnableLGrid.ToString());
                        sw.WriteLine(LGridFile.ToString());
                    }

                    if (this.nVersion >= 9)
                    {
                        // These two nested objects read or write their own lines and are not given
                        // the version.
                        PolyFit.DataTextOut(sw, sr, bStore);
                        PolyRegression.DataTextOut(sw, sr, bStore);
                    }

                    
                    if (this.nVersion >= 7)
                    {//Store/Read expand method
                        // The enum name is written as text; the loader recognises only the names
                        // expand, translation, morph and unknow.
                        sw.WriteLine(expandmethod.ToString());
                    }
                    if (this.nVersion >= 6)
                    {//Encrypt/Decrypt the data
 
                        // Coord.IsEncrypted is set from this instance on store as well as on load.
                        sw.WriteLine(this.IsEncrypted.ToString());
                        // The password is formatted with six decimals, padded with four spaces on
                        // each side, and passed to rand.Encrypt with a fixed constant rather than
                        // with EncryptionPWD.
                        sw.WriteLine(rand.Encrypt("    "+this.EncryptionPWD.ToString("f6")+"    ",3.14159260));
                        Coord.IsEncrypted = this.IsEncrypted;

                        // Registration lines are encrypted with EncryptionPWD itself, so the
                        // loader must recover the password first.
                        if (this.nVersion >= 8)
                        {//Register code
                            // Each registration value is zero-padded to a different width and then
                            // space-padded, e.g. year 3000 with d6 becomes 003000. On load,
                            // int.Parse accepts the surrounding spaces and the leading zeros.
                            sw.WriteLine(rand.Encrypt("    " + this.expirDateYear.ToString("d6") + "    ", this.EncryptionPWD));
                            sw.WriteLine(rand.Encrypt("    " + this.expirDateMonth.ToString("d5") + "    ", this.EncryptionPWD));
                            sw.WriteLine(rand.Encrypt("    " + this.expirDateDay.ToString("d4") + "    ", this.EncryptionPWD));
                            sw.WriteLine(rand.Encrypt("    " + this.UserType.ToString("d3") + "    ", this.EncryptionPWD));
                            // bool.ToString writes True or False, which bool.Parse reads back.
                            sw.WriteLine(rand.Encrypt(this.IsLimitDevice.ToString(),this.EncryptionPWD));
                            sw.WriteLine(rand.Encrypt(this.LimitedDeviceID,this.EncryptionPWD));
                        }
                    }
                    if (this.nVersion >= 5)
                    {//Second XY grid file
                        sw.WriteLine(this.IsEnable2ndXYGrid.ToString());
                        sw.WriteLine(this.XYGridFile2.ToString());

                    }
                    if (this.nVersion >= 4)
                    {//Working mode
                        sw.WriteLine(this.processingmode.ToString());
                        // Coord keeps a static copy of the working mode, so storing a set also
                        // makes its mode the current one.
                        Coord.processingmode = this.processingmode;
                    }
                    if (this.nVersion >= 3)
                    {//椭球变换公式
                        sw.WriteLine(this.helmertformula.ToString());
                        sw.WriteLine(this.e2formula.ToString());
                        Coord.e2formula=this.e2formula;
                        Coord.helmertformula=this.helmertformula;
                        
                    }
                    if (this.nVersion >= 2)
                    {
                        sw.WriteLine(szXYGridFile);
                        sw.WriteLine(szHGridFile);
                    }
                    if (this.nVersion >= 1)
                    {
                        sw.WriteLine(nSouceEllips.ToString());
                        sw.WriteLine(nLocalEllips.ToString());
                        sw.WriteLine(nProjModel.ToString());
                        sw.WriteLine(nConvertModel.ToString());
                        sw.WriteLine(nPaneModel.ToString());
                        sw.WriteLine(nHeighModel.ToString());
                        sw.WriteLine(nHFixModel.ToString());



                        // Nested parameter objects get the format version so they can choose their
                        // own layout; their order here must match the read branch.
                        PPs.DataTextOut(sw,sr,this.nVersion,bStore);
                        SPs.DataTextOut(sw,sr,this.nVersion,bStore);
                        FPs.DataTextOut(sw,sr,this.nVersion,bStore);

                        TFPs.DataTextOut(sw,sr,this.nVersion,bStore);
                        FFPs.DataTextOut(sw, sr, this.nVersion, bStore);

                        HPs.DataTextOut(sw, sr, this.nVersion, bStore);
                        THPs.DataTextOut(sw, sr, this.nVersion, bStore);
                        FHPs.DataTextOut(sw, sr, this.nVersion, bStore);
                    }
                    // Sections from version 13 onward come after the version 1 block rather than
                    // before it.
                    if (this.nVersion >= 13)
                    {
                        sw.WriteLine(nHFixGridRefType.ToString());
                    }
                    if (this.nVersion >= 14)
                    {//Third XYZ grid file
                        sw.WriteLine(this.IsEnable2ndXYZGrid.ToString());
                        sw.WriteLine(this.XYZGridFile2.ToString());

                    }
                    if (this.nVersion >= 15)
                    {//格网偏差计算模型(0-仿射变换模型，1-QNNP插值模型，上海GPS项目所需要用到的一折一拆计算要用到该模型)
                     //2-TGO四参数
                        sw.WriteLine(nGridCorrectModel.ToString());

                    }
                    if (this.nVersion >= 16)
                    {
                        KPs.DataTextOut(sw, sr, this.nVersion, bStore);
                    }
                    if (this.nVersion >= 17)
                    {//椭球信息[20130424]，兼容老版本
                        // Doubles are written with ToString() and read with double.Parse, both
                        // under the current culture.
                        sw.WriteLine(this.SourceEllipsoid);
                        sw.WriteLine(this.SEAxis.ToString());
                        sw.WriteLine(this.SEOblate.ToString());
                        sw.WriteLine(this.LocalEllipsoid);
                        sw.WriteLine(this.LEAxis.ToString());
                        sw.WriteLine(this.LEOblate.ToString());

                    }

                }
                else
                {
                    string szTemp;
                    // An empty stream gives a null line, which Convert.ToInt32 turns into 0 and
                    // the check below rejects. A non-numeric line throws and ends in the catch
                    // with -1.
                    szTemp = sr.ReadLine();
                    int nVer =Convert.ToInt32(szTemp);
                    // Files from a newer format than this class knows are refused instead of being
                    // partly read.
                    if (nVer > nVersion || nVer == 0) 
                    {
                        return -1;
                    }

                    if (nVer >= 10)
                    {//20100213
                        IsEnableBGrid = int.Parse(sr.ReadLine() );
                        BGridFile = sr.ReadLine();
                        IsEnableLGrid = int.Parse(sr.ReadLine());
                        LGridFile = sr.ReadLine();
                    }


                    if (nVer >= 9)
                    {
                        PolyFit.DataTextOut(sw, sr, bStore);
                        PolyRegression.DataTextOut(sw, sr, bStore);
                    }
                   
                    if (nVer >= 7)
                    {//Read expand method
                        szTemp=sr.ReadLine();
                              // Text that matches none of the four names leaves expandmethod and
                              // Coord.expandmethod unchanged.
                              if(szTemp=="expand")
                              {
                                  expandmethod = ExpandMethod.expand;
                                  Coord.expandmethod = ExpandMethod.expand;
                              }
                            if(szTemp=="translation")
                            {
                                expandmethod = ExpandMethod.translation;
                                Coord.expandmethod = ExpandMethod.translation;
                            }
                        if(szTemp=="morph")
                            {
                                expandmethod = ExpandMethod.morph;
                                Coord.expandmethod = ExpandMethod.morph;
                            }
                         if(szTemp=="unknow")
                         {
                             expandmethod = ExpandMethod.unknow;
                             Coord.expandmethod = ExpandMethod.unknow;
                         }

                    }
                    if (nVer >= 6)
                    {//Encrypt/Decrypt the data
                        // int.Parse on a null or malformed line throws, which aborts the whole
                        // load with -1.
                        this.IsEncrypted = int.Parse(sr.ReadLine());
                        try{
                            // A decryption or parse failure here is swallowed, leaving
                            // EncryptionPWD at its previous value. That value then serves as the
                            // key for the registration lines below.
                            this.EncryptionPWD=double.Parse(rand.Decrypt(sr.ReadLine(),3.14159260));
                        }
                        catch{}
                        Coord.IsEncrypted =this.IsEncrypted;

                        if (nVer >= 8)
                        {//Register code
                            this.expirDateYear = int.Parse(rand.Decrypt(sr.ReadLine(),this.EncryptionPWD));
                            this.expirDateMonth = int.Parse(rand.Decrypt(sr.ReadLine(),this.EncryptionPWD));
                            this.expirDateDay = int.Parse(rand.Decrypt(sr.ReadLine(),this.EncryptionPWD));
                            this.UserType = int.Parse(rand.Decrypt(sr.ReadLine(),this.EncryptionPWD));
                            this.IsLimitDevice = bool.Parse(rand.Decrypt(sr.ReadLine(), this.EncryptionPWD));
                            this.LimitedDeviceID = rand.Decrypt(sr.ReadLine(),this.EncryptionPWD);
                        }

                    }
                    else
                    {
                        // Files before version 6 carry no encryption data, so encryption is
                        // switched off here and in Coord.
                        this.IsEncrypted = 0;
                        this.EncryptionPWD = 0;
                        Coord.IsEncrypted =0;
                        if (nVer >= 8)
                        {//Register code
                            this.expirDateYear = 3000;
                            this.expirDateMonth = 12;
                            this.expirDateDay = 1;
                            this.UserType = 1;

                        }
                    }
                    if (nVer >= 5)
                    {//Second XY grid file
                        this.IsEnable2ndXYGrid = int.Parse(sr.ReadLine());
                        this.XYGridFile2 = sr.ReadLine();

                    }
                    if (nVer >= 4)
                    {//Working mode
                        this.processingmode = int.Parse(sr.ReadLine());
                        Coord.processingmode = this.processingmode;
                    }
                    if (nVer >= 3)
                    {//椭球变换公式
                        this.helmertformula = int.Parse(sr.ReadLine());
                        this.e2formula = int.Parse(sr.ReadLine());
                        Coord.helmertformula=this.helmertformula;
                        Coord.e2formula=this.e2formula;
                        
                    }
                    if (nVer >= 2)
                    {
                        szXYGridFile = (sr.ReadLine());
                        szHGridFile = (sr.ReadLine());

                    }
                    if (nVer >= 1)
                    {
                        szTemp=sr.ReadLine();
                        // Fields are set directly, so unlike the ProjModel setter this does not
                        // recompute PPs.Add.
                        nSouceEllips=Convert.ToInt32(szTemp);
                        szTemp=sr.ReadLine();
                        nLocalEllips=Convert.ToInt32(szTemp);
                        szTemp=sr.ReadLine();
                        nProjModel=Convert.ToInt32(szTemp);
                        szTemp=sr.ReadLine();
                        nConvertModel=Convert.ToInt32(szTemp);
                        szTemp=sr.ReadLine();
                        nPaneModel=Convert.ToInt32(szTemp);
                        szTemp=sr.ReadLine();
                        nHeighModel=Convert.ToInt32(szTemp);
                        szTemp=sr.ReadLine();
                        nHFixModel=Convert.ToInt32(szTemp);


                        // The file's own version nVer, not nVersion, is passed down, so nested
                        // objects read the layout they were written in.
                        PPs.DataTextOut(sw,sr,nVer,bStore);
                        SPs.DataTextOut(sw,sr,nVer,bStore);
                        FPs.DataTextOut(sw,sr,nVer,bStore);
                        TFPs.DataTextOut(sw,sr,nVer,bStore);
                        FFPs.DataTextOut(sw, sr, nVer, bStore);

                        HPs.DataTextOut(sw, sr, nVer, bStore);
                        THPs.DataTextOut(sw, sr, nVer, bStore);
                        FHPs.DataTextOut(sw, sr, nVer, bStore);
                    }
                    // Read after the version 1 block, matching where the store branch writes it.
                    if (nVer >= 13)
                    {
                        szTemp = sr.ReadLine()  ;
                        nHFixGridRefType = Convert.ToInt32(szTemp);
                    }
                    if (nVer >= 14)
                    {//Third XYZ grid file
                        this.IsEnable2ndXYZGrid = int.Parse(sr.ReadLine());
                        this.XYZGridFile2 = sr.ReadLine();

                    }
                    if (nVer >= 15)
                    {//格网偏差计算模型(0-仿射变换模型，1-QNNP插值模型，上海GPS项目所需要用到的一折一拆计算要用到该模型)
                        //2-TGO四参数
                        this.nGridCorrectModel = int.Parse(sr.ReadLine());
                    }
                    if (nVer >= 16)
                    {
                        KPs.DataTextOut(sw, sr, nVer, bStore);
                    }
                    if (nVer >= 17)
                    {
                        this.SourceEllipsoid = sr.ReadLine();
                        this.SEAxis = double.Parse(sr.ReadLine());
                        this.SEOblate = double.Parse(sr.ReadLine());
                        this.LocalEllipsoid = sr.ReadLine();
                        this.LEAxis = double.Parse(sr.ReadLine());
                        this.LEOblate = double.Parse(sr.ReadLine());
                    }


                    // After a load the password is passed to PPs, SPs, FPs, HPs, KPs, PolyFit and
                    // PolyRegression; TFPs, FFPs, THPs and FHPs are not given it.
                    PPs.EncryptionPWD=this.EncryptionPWD;
                    SPs.EncryptionPWD=this.EncryptionPWD;
                    FPs.EncryptionPWD=this.EncryptionPWD;
                    HPs.EncryptionPWD=this.EncryptionPWD;
                    KPs.EncryptionPWD = this.EncryptionPWD;
                    PolyFit.EncryptionPWD = this.EncryptionPWD;
                    PolyRegression.EncryptionPWD = this.EncryptionPWD;

                }
            }
            catch
            {
                return -1;
            }
            return 0;
        }


        /// <summary>
        /// Loads settings from text: strData is written to Temp.dll beside the executing assembly,
        /// read back through DataTextOut, and the file is deleted in the finally block whether or
        /// not the load succeeds. Returns true only when DataTextOut returns 0.
        /// </summary>
        public bool Parse(string strData)
        {
            string tmpFile="";
            //get assemble directory
            Match m=Regex.Match(new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath
                ,@"^.*(?=[\\/][^\\/]+$)");
            // The pattern keeps everything before the last slash or backslash, so C:\app\lib.dll
            // gives C:\app. A path with no separator does not match and raises an exception.
            if(!m.Success)throw new System.Exception("Get execute path error.Can not run on this system.");
            //put the temp file in the path
            tmpFile=Path.Combine(m.Value,"Temp.dll");
            StreamWriter sw=new StreamWriter(tmpFile);
            sw.Write(strData);
            sw.Close();
            StreamReader sr=new StreamReader(tmpFile);
            try
            {
                // sw is already closed and is passed only because DataTextOut takes both streams;
                // with bStore false it reads from sr alone.
                if (DataTextOut(sw,sr,false) != 0)
                    return false;
            }
            catch(Exception e1)
            {
                MessageBox.Show(e1.ToString());
                return false;
            }
            finally
            {
                // Both streams are closed before File.Delete so the file is no longer held open
                // when it is removed.
                sw.Close();
                sr.Close();
                File.Delete(tmpFile);
            }
            return true;
        }

        /// <summary>
        /// Two nulls are equal and one null is unequal; the object casts keep these checks from
        /// calling this operator again. Otherwise returns false at the first differing field,
        /// comparing nested objects with their own operators. KPs, pXYGrid2, pXYZGrid2, pBFixGrid,
        /// pLFixGrid, nHFixGridRefType and the ellipsoid names and values are not compared.
        /// </summary>
        public static bool operator ==(QUADATIADatumPar par1, QUADATIADatumPar par2)
        {
            if ((object)par1 == null || (object)par2 == null)
                return (object)par1 == (object)par2;
            if (par1.nVersion != par2.nVersion)
                return false;
            if (par1.expandmethod != par2.expandmethod)
                return false;
            if (par1.LGridFile != par2.LGridFile)
                return false;
            if (par1.IsEnableLGrid != par2.IsEnableLGrid)
                return false;
            if (par1.BGridFile != par2.BGridFile)
                return false;
            if (par1.IsEnableBGrid != par2.IsEnableBGrid)
                return false;
            if (par1.PolyRegression != par2.PolyRegression)
                return false; 
            if (par1.PolyFit != par2.PolyFit)
                return false; 
            if (par1.expirDateDay != par2.expirDateDay)
                return false;
            if (par1.expirDateMonth != par2.expirDateMonth)
                return false;
            if (par1.expirDateYear != par2.expirDateYear)
                return false;
            if (par1.UserType != par2.UserType)
                return false;
            if (par1.IsLimitDevice != par2.IsLimitDevice)
                return false;
            if (par1.LimitedDeviceID != par2.LimitedDeviceID)
                return false;
            if (par1.IsEncrypted != par2.IsEncrypted)
                return false;
            if (par1.EncryptionPWD != par2.EncryptionPWD)
                return false;
            // XYGridFile and HGridFile are properties over szXYGridFile and szHGridFile, so those
            // values are compared twice.
            if (par1.XYGridFile != par2.XYGridFile)
                return false;
            if (par1.HGridFile != par2.HGridFile)
                return false;
            if (par1.XYGridFile2 != par2.XYGridFile2)
                return false;
            if (par1.XYZGridFile2 != par2.XYZGridFile2)
                return false;
            if (par1.IsEnable2ndXYGrid != par2.IsEnable2ndXYGrid)
                return false;
            if (par1.IsEnable2ndXYZGrid != par2.IsEnable2ndXYZGrid)
                return false;
            if (par1.processingmode != par2.processingmode)
                return false;
            if (par1.e2formula != par2.e2formula)
                return false;
            if (par1.helmertformula != par2.helmertformula)
                return false;
            if (par1.nConvertModel != par2.nConvertModel)
                return false;
            if (par1.nHeighModel != par2.nHeighModel)
                return false;
            if (par1.GridCorrectModel != par2.GridCorrectModel)
                return false;
            if (par1.nHFixModel != par2.nHFixModel)
                return false;
            if (par1.nLocalEllips != par2.nLocalEllips)
                return false;
            if (par1.nPaneModel != par2.nPaneModel)
                return false;
            if (par1.nProjModel != par2.nProjModel)
                return false;
            if (par1.nSouceEllips != par2.nSouceEllips)
                return false;
            if (par1.szHGridFile != par2.szHGridFile)
                return false;
            if (par1.szXYGridFile != par2.szXYGridFile)
                return false;
            if (par1.FPs != par2.FPs)
                return false; 
            if (par1.FHPs != par2.FHPs)
                return false;
            if (par1.FFPs != par2.FFPs)
                return false;
            if (par1.HPs != par2.HPs)
                return false;
            if (par1.PPs != par2.PPs)
                return false; 
            if (par1.SPs != par2.SPs)
                return false;
            if (par1.TFPs != par2.TFPs)
                return false;
            if (par1.THPs != par2.THPs)
                return false;
            if (par1.pHFixGrid != par2.pHFixGrid)
                return false;
            if (par1.pXYGrid != par2.pXYGrid)
                return false;

            return true;
        }

        /// <summary>
        /// Checks the same fields as operator == and returns true at the first difference, so for
        /// non-null operands it gives the negation of ==.
        /// </summary>
        public static bool operator !=(QUADATIADatumPar par1, QUADATIADatumPar par2)
        {
            if ((object)par1 == null || (object)par2 == null)
                return (object)par1 != (object)par2;
            if (par1.nVersion != par2.nVersion)
                return true;
            if (par1.expandmethod != par2.expandmethod)
                return true;
            if (par1.LGridFile != par2.LGridFile)
                return true;
            if (par1.IsEnableLGrid != par2.IsEnableLGrid)
                return true;
            if (par1.BGridFile != par2.BGridFile)
                return true;
            if (par1.IsEnableBGrid != par2.IsEnableBGrid)
                return true;
            if (par1.PolyRegression != par2.PolyRegression)
                return true; 
            if (par1.PolyFit != par2.PolyFit)
                return true; 
            if (par1.expirDateDay != par2.expirDateDay)
                return true;
            if (par1.expirDateMonth != par2.expirDateMonth)
                return true;
            if (par1.expirDateYear != par2.expirDateYear)
                return true;
            if (par1.UserType != par2.UserType)
                return true;
            if (par1.IsLimitDevice != par2.IsLimitDevice)
                return true;
            if (par1.LimitedDeviceID != par2.LimitedDeviceID)
                return true;
            if (par1.IsEncrypted != par2.IsEncrypted)
                return true;
            if (par1.EncryptionPWD != par2.EncryptionPWD)
                return true;
            if (par1.XYGridFile != par2.XYGridFile)
                return true;
            if (par1.HGridFile != par2.HGridFile)
                return true;
            if (par1.XYGridFile2 != par2.XYGridFile2)
                return true;
            if (par1.IsEnable2ndXYGrid != par2.IsEnable2ndXYGrid)
                return true;
            if (par1.XYZGridFile2 != par2.XYZGridFile2)
                return true;
            if (par1.IsEnable2ndXYZGrid != par2.IsEnable2ndXYZGrid)
                return true;

            if (par1.processingmode != par2.processingmode)
                return true;
            if (par1.e2formula != par2.e2formula)
                return true;
            if (par1.helmertformula != par2.helmertformula)
                return true;
            if (par1.nConvertModel != par2.nConvertModel)
                return true;
            if (par1.nHeighModel != par2.nHeighModel)
                return true;
            if (par1.GridCorrectModel != par2.GridCorrectModel)
                return true;
            if (par1.nHFixModel != par2.nHFixModel)
                return true;
            if (par1.nLocalEllips != par2.nLocalEllips)
                return true;
            if (par1.nPaneModel != par2.nPaneModel)
                return true;
            if (par1.nProjModel != par2.nProjModel)
                return true;
            if (par1.nSouceEllips != par2.nSouceEllips)
                return true;
            if (par1.szHGridFile != par2.szHGridFile)
                return true;
            if (par1.szXYGridFile != par2.szXYGridFile)
                return true;
            if (par1.FPs != par2.FPs)
                return true; 
            if (par1.FHPs != par2.FHPs)
                return true;
            if (par1.FFPs != par2.FFPs)
                return true;
            if (par1.HPs != par2.HPs)
                return true;
            if (par1.PPs != par2.PPs)
                return true; 
            if (par1.SPs != par2.SPs)
                return true;
            if (par1.TFPs != par2.TFPs)
                return true;
            if (par1.THPs != par2.THPs)
                return true;
            if (par1.pHFixGrid != par2.pHFixGrid)
                return true;
            if (par1.pXYGrid != par2.pXYGrid)
                return true;

            return false;
        }
        /// <summary>
        /// Builds a deep copy: nested parameter objects and grid headers are copied through their
        /// own Clone methods, while strings and numbers are assigned.
        /// </summary>
        public object Clone()
        {
            QUADATIADatumPar datumpar= new QUADATIADatumPar();
            datumpar.nVersion = nVersion;
            datumpar.nHFixGridRefType = nHFixGridRefType;

            datumpar.PolyRegression = PolyRegression.Clone();
            datumpar.PolyFit = PolyFit.Clone();

            datumpar.expandmethod =expandmethod;
            datumpar.expirDateDay = expirDateDay;
            datumpar.expirDateMonth = expirDateMonth;
            datumpar.expirDateYear = expirDateYear;
            datumpar.UserType = UserType;
            datumpar.IsLimitDevice = IsLimitDevice;
            datumpar.LimitedDeviceID = LimitedDeviceID;
            datumpar.IsEncrypted = IsEncrypted;
            datumpar.EncryptionPWD = EncryptionPWD;
            datumpar.IsEnable2ndXYGrid = IsEnable2ndXYGrid;
            

            datumpar.XYGridFile = XYGridFile;
            datumpar.HGridFile = HGridFile;
            datumpar.XYGridFile2 = XYGridFile2;
            datumpar.IsEnable2ndXYZGrid = IsEnable2ndXYZGrid;
            datumpar.XYZGridFile2 = XYZGridFile2;

            datumpar.IsEnableBGrid = IsEnableBGrid;
            datumpar.BGridFile = BGridFile;
            datumpar.IsEnableLGrid = IsEnableLGrid;
            datumpar.LGridFile = LGridFile;

            datumpar.processingmode = processingmode;
            datumpar.helmertformula = helmertformula;
            datumpar.e2formula = e2formula;

            datumpar.SouceEllips = SouceEllips;
            datumpar.LocalEllips = LocalEllips;
            // The ProjModel setter recomputes PPs.Add on the new instance's default PPs. The next
            // line replaces that PPs with a copy of this one, so the copy keeps this object's
            // PPs.Add.
            datumpar.ProjModel = ProjModel;
            datumpar.PPs = PPs.Clone();
            datumpar.ConvertModel = ConvertModel;
            datumpar.SPs = SPs.Clone();
            datumpar.PaneModel = PaneModel;
            datumpar.FPs = FPs.Clone();
            datumpar.TFPs = TFPs.Clone();
            datumpar.FFPs = FFPs.Clone();
            datumpar.pXYGrid = pXYGrid.Clone();
            datumpar.pXYGrid2 = pXYGrid2.Clone();
            datumpar.pXYZGrid2 = pXYZGrid2.Clone();
            datumpar.szXYGridFile = szXYGridFile;
            datumpar.nHeighModel = nHeighModel;
            datumpar.pBFixGrid = pBFixGrid.Clone();
            datumpar.pLFixGrid = pLFixGrid.Clone();
            datumpar.pHFixGrid = pHFixGrid.Clone();
            datumpar.szHGridFile = szHGridFile;
            datumpar.HPs = HPs.Clone();
            datumpar.THPs = THPs.Clone();
            datumpar.FHPs = FHPs.Clone();
            datumpar.nHFixModel = nHFixModel;
            datumpar.GridCorrectModel = GridCorrectModel;

            datumpar.KPs = KPs.Clone();

            datumpar.SourceEllipsoid = SourceEllipsoid;
            datumpar.SEAxis = SEAxis;
            datumpar.SEOblate = SEOblate;
            datumpar.LocalEllipsoid = LocalEllipsoid;
            datumpar.LEAxis = LEAxis;
            datumpar.LEOblate = LEOblate;

            return datumpar;
        }
	}

}
