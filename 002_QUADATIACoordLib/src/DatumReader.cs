/*
 * Loads coordinate-system datum parameters from files into QUADATIADatumPar objects and reads the
 * lookup tables those parameters refer to. ReadDatumPar parses a datum file through the object's
 * own DataTextOut method and reads the version on the file's first line. For versions below 17 it
 * refreshes ellipsoid names and constants from Ellipse.csv, then reads the header of each enabled
 * correction grid, resolving every grid name under GeoPath. ReadProjectDatumPar wraps it for a
 * named datum in a project folder, and the Get...Head methods reread one grid header on demand.
 * ReadDC2Datum instead builds a datum from fixed-width records keyed by four-character tags, and
 * ReadEllipses and ReadCountry turn comma-separated tables into arrays.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;
using System.Globalization;
using QUADATIA.CoordLib;

namespace QUADATIA.CoordLib
{
    public static class DatumReader
    {
        /// <summary>
        /// Converts with the current culture's number format, and any failure gives 0.0 instead of
        /// an exception, so a bad cell in the ellipsoid table becomes a zero axis or flattening.
        /// </summary>
        private static double MyDoubleParse(string txt)
        {
            try
            {
                return Convert.ToDouble(txt);
            }
            catch 
            {
                return 0.0;
            }
        }

        /// <summary>
        /// Returns null and sets succeed to false when DataTextOut returns -1 or when any step
        /// throws; otherwise it returns the filled parameters with succeed true. The file is opened
        /// twice: fin feeds DataTextOut, and a second reader rereads the first line as an integer
        /// version.
        /// </summary>
        public static QUADATIADatumPar ReadDatumPar(string szFile, ref bool succeed,string GeoPath)
        {
            System.IO.StreamReader fin = null;
            System.IO.StreamReader versionReader = null;
            try
            {
                QUADATIADatumPar datumPar = new QUADATIADatumPar();
                System.IO.StreamWriter fout = null;
                fin = new System.IO.StreamReader(szFile);
                // No writer is passed. The returned count is only compared with -1, which ends the
                // read as a failure further down.
                int ln = datumPar.DataTextOut(fout, fin, false);
                versionReader = new System.IO.StreamReader(szFile);
                                                           /*读取第一行记录的版本*/
                int nModelVer = Convert.ToInt32(versionReader.ReadLine());
                // Files with a version below 17 have their stored ellipsoid indexes checked
                // against Ellipse.csv. When either indexed name differs from the stored name, both
                // ellipsoids get their name, semi-major axis and flattening from the table. A
                // non-numeric first line, a missing table (ReadEllipses then returns null) or an
                // index past the table's end throws here and lands in the catch.
                if (nModelVer < 17)
                {
                    string Ellipseszpath = System.IO.Path.Combine(GeoPath, "Ellipse.csv");
                    QUADATIAEllipser[] Ellipses = ReadEllipses(Ellipseszpath);
                    if (Ellipses[datumPar.SouceEllips].Name.Equals(datumPar.SourceEllipsoid)
                        && Ellipses[datumPar.LocalEllips].Name.Equals(datumPar.LocalEllipsoid))
                    {

                    }
                    else
                    {
                        datumPar.SourceEllipsoid = Ellipses[datumPar.SouceEllips].Name;
                        datumPar.SEAxis = Ellipses[datumPar.SouceEllips].A;
                        datumPar.SEOblate = Ellipses[datumPar.SouceEllips].F;
                        datumPar.LocalEllipsoid = Ellipses[datumPar.LocalEllips].Name;
                        datumPar.LEAxis = Ellipses[datumPar.LocalEllips].A;
                        datumPar.LEOblate = Ellipses[datumPar.LocalEllips].F;
                    }
                }
                versionReader.Close();
                // Both readers are closed on this path before returning null; if anything earlier
                // throws, the catch closes whichever of them was opened.
                if (ln == -1)
                {
                    succeed = false;
                    fin.Close();
                    return null;
                }
                fin.Close();
                // PaneModel 3 selects the primary plane grid. The format comes from the last three
                // characters of the name, upper-cased: for example "Area.grd" gives "GRD" and
                // XYGRID3_0, while an unrecognised extension leaves FileType 0. The name must be
                // longer than three characters to be read here.
                if (datumPar.PaneModel == 3 && datumPar.XYGridFile.Length > 3)
                {
                    string strExten = datumPar.XYGridFile.Substring(datumPar.XYGridFile.Length - 3, 3);
                    strExten = strExten.ToUpper();
    
                    int FileType = 0;
                    switch (strExten)
                    {
                        case "ZGF"://QUADATIA Grid  Files
                            FileType = (int)LIMIT.GEOIDH_BINARY;
                            break;
                        case "GGF":/*Geosoft Grid File*/
                            FileType = (int)LIMIT.OLDFUGEOIDH_BIN;
                            break;
                        case "BIN":
                            FileType = (int)LIMIT.HGRID_BINARY;
                            break;
                        case "GRD":
                            FileType = (int)LIMIT.XYGRID3_0;
                            break;
                        default:
                            break;
                    }
                    // Grid names are relative to GeoPath. FilePath is set after the header read
                    // returns, so from then on the header structure carries the full path.
                    string GridFilePath = System.IO.Path.Combine(GeoPath, datumPar.XYGridFile);
                    ZHDBINHead.ReadXYGridFileHead(GridFilePath, FileType, ref datumPar.pXYGrid);
                    datumPar.pXYGrid.FilePath = GridFilePath;
     
                }
                // The second plane grid is read only when its name is longer than three characters
                // and its enable flag is non-zero. It uses the same extension mapping as the
                // primary grid.
                if (datumPar.XYGridFile2 != "" && datumPar.IsEnable2ndXYGrid != 0 && datumPar.XYGridFile2.Length > 3)
                {
                    string strExten = datumPar.XYGridFile2.Substring(datumPar.XYGridFile2.Length - 3, 3);
                    strExten = strExten.ToUpper();
   
                    int FileType = 0;
                    switch (strExten)
                    {
                        case "ZGF":
                            FileType = (int)LIMIT.GEOIDH_BINARY;
                            break;
                        case "GGF":/*Geosoft Grid File*/
                            FileType = (int)LIMIT.OLDFUGEOIDH_BIN;
                            break;
                        case "BIN":
                            FileType = (int)LIMIT.HGRID_BINARY;
                            break;
                        case "GRD":
                            FileType = (int)LIMIT.XYGRID3_0;
                            break;
                        default:
                            break;
                    }
                    string GridFilePath = System.IO.Path.Combine(GeoPath, datumPar.XYGridFile2);
                    ZHDBINHead.ReadXYGridFileHead(GridFilePath, FileType, ref datumPar.pXYGrid2);
                    datumPar.pXYGrid2.FilePath = GridFilePath;
                }

                // The second XYZ grid recognises only the GSF extension, as file type 5; any other
                // extension is passed as type 0. Its header also goes through ReadXYGridFileHead.
                if (datumPar.XYZGridFile2 != "" && datumPar.IsEnable2ndXYZGrid != 0 && datumPar.XYZGridFile2.Length > 3)
                {
                    string strExten = datumPar.XYZGridFile2.Substring(datumPar.XYZGridFile2.Length - 3, 3);
                    strExten = strExten.ToUpper();
        
                    int FileType = 0;
                    if (strExten == "GSF")
                    {
                        FileType = 5;
                    }
                    string GridFilePath = System.IO.Path.Combine(GeoPath, datumPar.XYZGridFile2);
                    ZHDBINHead.ReadXYGridFileHead(GridFilePath, FileType, ref datumPar.pXYZGrid2);
                    datumPar.pXYZGrid2.FilePath = GridFilePath;
                }
                // HeightModel 3 selects the height-fix grid, whose header goes through
                // ReadHGridFileHead rather than the plane-grid reader.
                if (datumPar.HeightModel == 3 && datumPar.HGridFile.Length > 3)/*读至少含3个字符的字符串*/
                {
                    if (datumPar.HGridFile.Length != 0)
                    {
                        string strExten = datumPar.HGridFile.Substring(datumPar.HGridFile.Length - 3, 3);
                        strExten = strExten.ToUpper();
             
                        int FileType = 0;
                        switch (strExten)
                        {
                            case "ZGF":
                                FileType = (int)LIMIT.GEOIDH_BINARY;
                                break;
                            case "GGF":/*Geosoft Grid File*/
                                FileType = (int)LIMIT.OLDFUGEOIDH_BIN;
                                break;
                            case "BIN":
                                FileType = (int)LIMIT.HGRID_BINARY;
                                break;
                            case "GRD":
                                FileType = (int)LIMIT.XYGRID3_0;
                                break;
                            default:
                                break;
                        }
                        string HGridFilePath = System.IO.Path.Combine(GeoPath, datumPar.HGridFile);
                        ZHDBINHead.ReadHGridFileHead(HGridFilePath, FileType, ref datumPar.pHFixGrid);
                        datumPar.pHFixGrid.FilePath = HGridFilePath;
                    }
                }

                // The B and L fix grids skip the extension check: each enabled one is read as
                // XYGRID3_0 whatever its name ends with.
                if (datumPar.BGridFile != "" && datumPar.IsEnableBGrid != 0 && datumPar.BGridFile.Length > 3)
                {
                    int FileType = (int)LIMIT.XYGRID3_0;
                    string BGridFilePath = System.IO.Path.Combine(GeoPath, datumPar.BGridFile);
                    ZHDBINHead.ReadHGridFileHead(BGridFilePath, FileType, ref datumPar.pBFixGrid);
                    datumPar.pBFixGrid.FilePath = BGridFilePath;
                }

                if (datumPar.LGridFile != "" && datumPar.IsEnableLGrid != 0 && datumPar.LGridFile.Length > 3)
                {
                    int FileType = (int)LIMIT.XYGRID3_0;
                    string LGridFilePath = System.IO.Path.Combine(GeoPath, datumPar.LGridFile);
                    ZHDBINHead.ReadHGridFileHead(LGridFilePath, FileType, ref datumPar.pLFixGrid);
                    datumPar.pLFixGrid.FilePath = LGridFilePath;
                }
                // succeed becomes true only here, after every enabled grid header has been read
                // without an exception.
                succeed = true;

                return datumPar;
            }
            catch (Exception)
            {
                succeed = false;
                if (fin != null) fin.Close();
                if (versionReader != null) versionReader.Close();
                return null;
            }
        }

        /// <summary>
        /// Reads "&lt;DatumName&gt;.dam" from ProjPath. If ProjPath is not an existing directory,
        /// succeed stays false and a new default QUADATIADatumPar is returned rather than null.
        /// Otherwise the result and the flag come from ReadDatumPar, which returns null on failure.
        /// </summary>
        public static QUADATIADatumPar ReadProjectDatumPar(string GeoPath, string ProjPath, string DatumName,ref bool succeed)
        {
            QUADATIADatumPar datum = new QUADATIADatumPar();
            string szFile = System.IO.Path.Combine(ProjPath, DatumName + ".dam");
            succeed = false;
            if (!System.IO.Directory.Exists(ProjPath))
            {
                succeed = false;
            }
            else
            {
                datum = ReadDatumPar(szFile, ref succeed,GeoPath);
            }
            return datum;
        }

        /// <summary>
        /// Rereads the primary plane-grid header into pXYGrid, using the same extension mapping as
        /// ReadDatumPar. It returns without reading when the name is empty or shorter than three
        /// characters. Unlike ReadDatumPar it accepts a name of exactly three characters, whose
        /// whole text is then taken as the extension. FilePath is not updated here.
        /// </summary>
        public static void GetXYGridHead(string GeoPath, ref QUADATIADatumPar datumPar)
        {
            if (datumPar.XYGridFile == "" || datumPar.XYGridFile.Length < 3) 
                return;
            string GridFilePath = System.IO.Path.Combine(GeoPath, datumPar.XYGridFile);
            string strExten = datumPar.XYGridFile.Substring(datumPar.XYGridFile.Length - 3, 3);
            strExten = strExten.ToUpper();

            int FileType = 0;
            switch (strExten)
            {
                case "ZGF":
                    FileType = (int)LIMIT.GEOIDH_BINARY;
                    break;
                case "GGF":/*Geosoft Grid File*/
                    FileType = (int)LIMIT.OLDFUGEOIDH_BIN;
                    break;
                case "BIN":
                    FileType = (int)LIMIT.HGRID_BINARY;
                    break;
                case "GRD":
                    FileType = (int)LIMIT.XYGRID3_0;
                    break;
                default:
                    break;
            }

            ZHDBINHead.ReadXYGridFileHead(GridFilePath, FileType, ref datumPar.pXYGrid);
        }

        /// <summary>
        /// Works like GetXYGridHead but fills pXYGrid2 from XYGridFile2; the enable flag for the
        /// second grid is not consulted.
        /// </summary>
        public static void GetXYGrid2Head(string GeoPath, ref QUADATIADatumPar datumPar)
        {
            if (datumPar.XYGridFile2 == "" || datumPar.XYGridFile2.Length < 3)
                return;
            string GridFilePath = System.IO.Path.Combine(GeoPath, datumPar.XYGridFile2);
            string strExten = datumPar.XYGridFile2.Substring(datumPar.XYGridFile2.Length - 3, 3);
            strExten = strExten.ToUpper();

            int FileType = 0;
            switch (strExten)
            {
                case "ZGF":
                    FileType = (int)LIMIT.GEOIDH_BINARY;
                    break;
                case "GGF":/*Geosoft Grid File*/
                    FileType = (int)LIMIT.OLDFUGEOIDH_BIN;
                    break;
                case "BIN":
                    FileType = (int)LIMIT.HGRID_BINARY;
                    break;
                case "GRD":
                    FileType = (int)LIMIT.XYGRID3_0;
                    break;
                default:
                    break;
            }
            ZHDBINHead.ReadXYGridFileHead(GridFilePath, FileType, ref datumPar.pXYGrid2);
        }

        /// <summary>
        /// Rereads the height-fix grid header into pHFixGrid and passes on the bool from
        /// ReadHGridFileHead. An empty name returns false without reading, and HeightModel is not
        /// consulted.
        /// </summary>
        public static bool GetHGridHead(string GeoPath, ref QUADATIADatumPar datumPar)
        {

            if (datumPar.HGridFile == "") return false;
            string GridFilePath = System.IO.Path.Combine(GeoPath, datumPar.HGridFile);
            string strExten = datumPar.HGridFile.Substring(datumPar.HGridFile.Length - 3, 3);
            strExten = strExten.ToUpper();

            int FileType = 0;
            switch (strExten)
            {
                case "ZGF":
                    FileType = (int)LIMIT.GEOIDH_BINARY;
                    break;
                case "GGF":/*Geosoft Grid File*/
                    FileType = (int)LIMIT.OLDFUGEOIDH_BIN;
                    break;
                case "BIN":
                    FileType = (int)LIMIT.HGRID_BINARY;
                    break;
                case "GRD":
                    FileType = (int)LIMIT.XYGRID3_0;
                    break;
                default:
                    break;
            }
            return ZHDBINHead.ReadHGridFileHead(GridFilePath, FileType, ref datumPar.pHFixGrid);
        }

        /// <summary>
        /// Builds a datum from a text file of fixed-width records: the first four characters are a
        /// tag, and the numeric fields are 16 characters wide. Lines with other tags are ignored,
        /// and a later record with the same tag overwrites what an earlier one set. The file is
        /// read with the system default encoding, and numbers are parsed with the current culture.
        /// tempPar supplies the ellipsoid list that 65TM records are matched against.
        /// </summary>
        public static QUADATIADatumPar ReadDC2Datum(string filePath, QUADATIATempPar tempPar)
        {
            QUADATIADatumPar datum = new QUADATIADatumPar();
            System.IO.StreamReader sr = new System.IO.StreamReader(filePath, System.Text.Encoding.Default);
            string strLine = null;

            while (!sr.EndOfStream)
            {
                strLine = sr.ReadLine();
                switch (strLine.Substring(0, 4))
                {
                    case "64TM":
                        {
                            // The projection method is one digit at column 4. An unsupported value
                            // shows a message box and leaves the projection unset, but reading
                            // goes on with the next line.
                            int ProjMethod = int.Parse(strLine.Substring(4, 1));
                            if (!(ProjMethod == 3 || ProjMethod == 4 || ProjMethod == 5 ||
                                ProjMethod == 6 || ProjMethod == 10 || ProjMethod == 19))
                            {
                                MessageBox.Show("Not Supported Projection Method !");
                            }
                            else
                            {
                                // Fields follow at columns 5, 21, 37, 53, 69, 85, 101, 117 and
                                // 133. Latitudes and longitudes are read in degrees and kept in
                                // radians, for example 30 becomes about 0.5236.
                                double Bo = double.Parse(strLine.Substring(5, 16)) * Math.PI / 180;
                                double Lo = double.Parse(strLine.Substring(21, 16)) * Math.PI / 180;
                                double Hs = double.Parse(strLine.Substring(37, 16));
                                double FN = double.Parse(strLine.Substring(52 + 1, 16));
                                double FE = double.Parse(strLine.Substring(68 + 1, 16));
                                double h = double.Parse(strLine.Substring(84 + 1, 16));
                                double k = double.Parse(strLine.Substring(100 + 1, 16));
                                double B1 = double.Parse(strLine.Substring(116 + 1, 16)) * Math.PI / 180;
                                double B2 = double.Parse(strLine.Substring(132 + 1, 16)) * Math.PI / 180;
                                // The file's method numbers are mapped to the library's ProjModel
                                // codes, for example file 4 (Gauss) becomes Guass_Userdefine.
                                switch (ProjMethod)
                                {
                                    case 3: datum.ProjModel = (int)Coord.ProjectionEnum.Mecator;        //Mercator
                                        break;
                                    case 4: datum.ProjModel = (int)Coord.ProjectionEnum.Guass_Userdefine;        //Gauss
                                        break;
                                    case 5: datum.ProjModel = (int)Coord.ProjectionEnum.UTM;        // UTMN
                                        break;
                                    case 6: datum.ProjModel = (int)Coord.ProjectionEnum.TM_South;        //UTMS
                                        break;
                                    case 10: datum.ProjModel = (int)Coord.ProjectionEnum.Lambert_2CCP;       //LCCBI
                                        break;
                                    case 19: datum.ProjModel = (int)Coord.ProjectionEnum.Guass_Userdefine;      //localGauss
                                        break;
                                    case 7: break;                      //piece mercator
                                    case 8: break;                      //AzimuthEqualArea
                                    case 9: break;                      //DoubleLCC
                                }
                                // FE and FN go to the easting and northing offsets, h goes to PH
                                // and k goes to Ko; the origin latitude fills both Bc and Bo.
                                datum.PPs.EF = FE;
                                datum.PPs.NF = FN;
                                datum.PPs.B1 = B1;
                                datum.PPs.B2 = B2;
                                datum.PPs.Ko = k;
                                datum.PPs.PH = h;
                                datum.PPs.Bc = Bo;
                                datum.PPs.Bo = Bo;
                                datum.PPs.Lo = Lo;
                            }
                        } break;
                    // This tag is recognised, but nothing is stored from it.
                    case "C8TM":        //海拔改正
                        {
                        } break;
                    case "65TM":
                        {
                            // The semi-major axis starts at column 4 and the flattening at column
                            // 20.
                            double dA = double.Parse(strLine.Substring(4, 16));
                            double df = double.Parse(strLine.Substring(20, 16));

                            int ElIdx = -1;
                            // Both values must equal an entry exactly, with no tolerance, and the
                            // first match becomes LocalEllips. With no match, continue moves on to
                            // the next line and LocalEllips keeps its previous value.
                            for (int i = 0; i < tempPar.pEllipser.Length; i++)
                            {
                                if (tempPar.pEllipser[i].A == dA && (tempPar.pEllipser[i].F - df) == 0)
                                {
                                    ElIdx = i;
                                    break;
                                }
                            }
                            if (ElIdx == -1) continue;
                            else datum.LocalEllips = ElIdx;
                        } break;
                    case "49TM":
                        {
                            // Model digit 1 gives ConvertModel 0 and digit 2 gives 1; any other
                            // digit leaves ConvertModel as it was.
                            int sevenParaModel = int.Parse(strLine.Substring(4, 1));
                            if (sevenParaModel == 1)
                                datum.ConvertModel = 0;
                            else if (sevenParaModel == 2)
                                datum.ConvertModel = 1;
                            // The two 16-wide fields after the digit are skipped, so the rotations
                            // start at column 37. Each rotation is multiplied by 3600 (for example
                            // 0.001 becomes 3.6), and the translations that follow are stored as
                            // read.
                            double ex = double.Parse(strLine.Substring(5 + 16 * 2, 16)) * 3600;
                            double ey = double.Parse(strLine.Substring(5 + 16 * 3, 16)) * 3600;
                            double ez = double.Parse(strLine.Substring(5 + 16 * 4, 16)) * 3600;
                            double dx = double.Parse(strLine.Substring(5 + 16 * 5, 16));
                            double dy = double.Parse(strLine.Substring(5 + 16 * 6, 16));
                            double dz = double.Parse(strLine.Substring(5 + 16 * 7, 16));
                            // The scale is read as a factor and kept as its difference from one in
                            // parts per million: 1.0000025 becomes 2.5.
                            double dS = (double.Parse(strLine.Substring(5 + 16 * 8, 16)) - 1) * 1e6;

                            datum.SPs.DX = dx;
                            datum.SPs.DY = dy;
                            datum.SPs.DZ = dz;
                            datum.SPs.sWX = ex;
                            datum.SPs.sWY = ey;
                            datum.SPs.sWZ = ez;
                            datum.SPs.K = dS;
                        } break;
                    case "50TM":
                        {
                            // Six consecutive fields from column 4: origin X and Y, false easting
                            // and northing, a rotation in degrees that is kept in radians, and a
                            // scale. False easting goes to TFPs.DX, false northing goes to DY, and
                            // the origin goes to X0 and Y0.
                            double dx = double.Parse(strLine.Substring(4, 16));
                            double dy = double.Parse(strLine.Substring(4 + 16, 16));
                            double dFE = double.Parse(strLine.Substring(4 + 16 * 2, 16));
                            double dFN = double.Parse(strLine.Substring(4 + 16 * 3, 16));
                            double da = double.Parse(strLine.Substring(4 + 16 * 4, 16)) * (Math.PI / 180.0);
                            double dk = double.Parse(strLine.Substring(4 + 16 * 5, 16));

                            datum.PaneModel = 2;    //源坐标系为两参数
                            datum.TFPs.DX = dFE;
                            datum.TFPs.DY = dFN;
                            datum.TFPs.K = dk;
                            datum.TFPs.T = da;
                            datum.TFPs.X0 = dx;
                            datum.TFPs.Y0 = dy;
                        } break;
                    case "81TM":        //高程异常
                        {
                            // Only height model digit 1 is handled; other digits leave the height
                            // settings untouched. Its origin latitude and longitude are stored as
                            // read, without the degree-to-radian step that 64TM applies. The two
                            // coefficients are multiplied by 1e6, so 0.0000012 becomes 1.2.
                            int heightSetModel = int.Parse(strLine.Substring(4, 1));
                            if (heightSetModel == 1)
                            {
                                double Bo = double.Parse(strLine.Substring(5, 16));
                                double Lo = double.Parse(strLine.Substring(21, 16));
                                double h = double.Parse(strLine.Substring(37, 16));
                                double da = double.Parse(strLine.Substring(53, 16)) * 1e6;
                                double db = double.Parse(strLine.Substring(69, 16)) * 1e6;
                                datum.HeightModel = 2;

                                // The longitude goes to E0 and the latitude to N0.
                                datum.THPs.E0 = Lo;
                                datum.THPs.N0 = Bo;
                                datum.THPs.H0 = h;
                                datum.THPs.Kb = da;
                                datum.THPs.Kl = db;
                            }
                        } break;
                }
            }
            // Parse errors are not caught in this method, so a malformed line throws to the
            // caller.
            sr.Close();
            return datum;
        }

        /// <summary>
        /// Reads a table with a header line, then one row per ellipsoid: a name for a Chinese UI
        /// culture in column 0, the other name in column 1, then the semi-major axis and the
        /// flattening. Any exception, including a missing file, returns null rather than a partial
        /// array.
        /// </summary>
        public static QUADATIAEllipser[] ReadEllipses(string szEllipseFile)
        {
            try
            {
                List<QUADATIAEllipser> ellipses = new List<QUADATIAEllipser>();
                // A UI culture name beginning with "zh" selects the first name column; every other
                // culture uses the second.
                bool isChinese = CultureInfo.CurrentUICulture.Name.StartsWith("zh");
                Encoding my_encoding = Encoding.ASCII;
                try
                {
                    // Code page 936 is the Simplified Chinese GBK encoding; if the runtime cannot
                    // provide it, the file is read as ASCII.
                    my_encoding = Encoding.GetEncoding(936);
                }
                catch
                {
                    my_encoding = Encoding.ASCII;
                }
                // The using block closes the file even when a row makes the method throw.
                using (System.IO.StreamReader fin = new System.IO.StreamReader(szEllipseFile, my_encoding))
                {
                    string strRec = fin.ReadLine();/*读标题行*/
                    while ((strRec = fin.ReadLine()) != null)
                    {
                        string[] txt = new string[5];
                        int len = strRec.Length, begin = 0, field = 0;
                        // Splits at commas or carriage returns from the second character on,
                        // keeping at most five fields. Text after the last separator is not kept,
                        // so "a,b,6378137,298.257" yields only "a", "b" and "6378137", and a
                        // trailing comma is needed for the flattening column to be read.
                        for (int i = 1; i < len; i++)
                        {
                            if (strRec[i] == ',' || strRec[i] == '\r')
                            {
                                if (field >= txt.Length)
                                    break;
                                txt[field++] = strRec.Substring(begin, i - begin);
                                begin = i + 1;
                            }
                        }
                        QUADATIAEllipser ellipsoid = new QUADATIAEllipser();
                        // A row without a separator leaves txt[0] or txt[1] null, Trim then
                        // throws, and the whole table comes back as null.
                        if(isChinese) ellipsoid.Name = (txt[0].Trim());
                        else ellipsoid.Name = (txt[1].Trim());
                        ellipsoid.A = MyDoubleParse(txt[2]);
                        ellipsoid.F = MyDoubleParse(txt[3]);
                        ellipses.Add(ellipsoid);
                    }
                }
                // The list is copied into new QUADATIAEllipser objects that carry only Name, A and
                // F.
                QUADATIAEllipser[] temp = new QUADATIAEllipser[ellipses.Count];
                for (int i = 0; i < temp.Length; i++)
                {
                    temp[i] = new QUADATIAEllipser();
                    temp[i].Name = ellipses[i].Name;
                    temp[i].A = ellipses[i].A;
                    temp[i].F = ellipses[i].F;
                }

                return temp;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Each line is "English,Chinese", split at the first comma; a line with no comma, such as
        /// a blank one, is skipped.
        /// </summary>
        public static string[] ReadCountry(string szCountryFile)
        {
            try
            {
                List<string> countryNames = new List<string>();
                // A UI culture beginning with "zh" takes the part after the comma, and any other
                // culture takes the part before it.
                bool isChinese = CultureInfo.CurrentUICulture.Name.StartsWith("zh");
                Encoding my_encoding = Encoding.ASCII;
                try
                {
                    my_encoding = Encoding.GetEncoding(936);
                }
                catch
                {
                    my_encoding = Encoding.ASCII;
                }
                using (System.IO.StreamReader fin = new System.IO.StreamReader(szCountryFile, my_encoding))
                {
                    string strRec;
                    while ((strRec = fin.ReadLine()) != null)
                    {
                        string[] txt = new string[2];
                        int len = strRec.Length;
                        int pos = strRec.IndexOf(',');
                        if (pos < 0) continue;
                        txt[0] = strRec.Substring(0, pos).Trim();
                        txt[1] = strRec.Substring(pos + 1, len - pos - 1).Trim();

                        if (isChinese)
                        {
                            countryNames.Add(txt[1]);
                        }
                        else
                        {
                            countryNames.Add(txt[0]);
                        }
                    }
                }
                string[] temp = new string[countryNames.Count];
                for (int i = 0; i < temp.Length; i++)
                {
                    temp[i] = countryNames[i];
                }
                return temp;
            }
            catch (Exception)
            {
                // Any exception, including a missing file, returns null rather than the names read
                // so far.
                return null;
            }
        }
    }
}
