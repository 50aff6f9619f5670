/*
 * Holds the display labels and enums that pick datum, plane, height and projection methods, a set
 * of static settings, and the least-squares fits that estimate transformation parameters between
 * two sets of control points. GetSevenPar with a ConvertEnum is the entry point. It turns each
 * control point into source and destination coordinates through BtoX, xtoB and Btox, then passes
 * the pairs to a Gauss-Newton solver, to GetSevenPar_Onetouch or to GetSevenPar_Molodensky. The
 * linear fits each build a design matrix with three rows per point and a vector of
 * destination-minus-source differences, then solve it with Agmqr. Results come back through ref
 * parameters with a bool for success, and a result that holds any NaN field is swapped for a
 * freshly constructed parameter set.
 */
using System;
using System.Security.Cryptography;
using QUADATIA.CSSystem;
using QUADATIA.Libs;

using QUADATIA.CoordLib.Properties;



namespace QUADATIA.CoordLib
{
    public partial class Coord
    {
        /// <summary>
        /// Six labels, one position for each of the six ConvertEnum members.
        /// </summary>
        public string[] ConvertEnumString = new string[6] { "无", "布尔沙", 
                                                              "莫勒登斯基三参数",
                                                              "一步法", 
                                                              "地震面改正",
                                                              "莫勒登斯基十参数"
        };
        /// <summary>
        /// Six labels for the planar methods, positioned like PaneEnum from None through
        /// PolynomialFitting.
        /// </summary>
        public string[] PaneEnumString = new string[6] { "无", 
                                                            "四参数", 
                                                            "TGO",
                                                            "格网", 
                                                            "FreeSurvey",
                                                            "PolynomialFitting"
        };
        /// <summary>
        /// Five labels, one position for each of the five HighEnum members.
        /// </summary>
        public string[] HighEnumString = new string[5] { "无", "几何水准", "TGO",
                                                           "格网", "FreeSurvey" };
        /// <summary>
        /// Five labels, one position for each of the five HFixEnum members.
        /// </summary>
        public string[] HFixEnumString = new string[5] { "无", "固定差", "平面拟合",
                                                           "二次曲面拟合", "一步法高程拟合" };


        /// <summary>
        /// GetSevenPar has a case only for None, Bursa, Modensky and Onetouch. PolynomialRegression
        /// and MolodenskiBadekas match no case, so they return false the same way None does.
        /// </summary>
        public enum ConvertEnum
        {
            None,
            Bursa,
            Modensky,
            Onetouch,
            PolynomialRegression,
            MolodenskiBadekas
        };
        // 0:none 1:Bursa 2:Modensky 3:Onetouch 4:PolynomialRegression 5:MolodenskyBadekas
        public enum PaneEnum
        {
            None,
            Four,
            TGO,
            Grid,
            FreeSurvey,
            PolynomialFitting,
            LGOOneStep
        };

        public enum HighEnum
        {
            None,
            HFix,
            TGO,
            Grid,
            FreeSurvey
        };
        public enum HFixEnum
        {
            None,
            Constant,
            Pane,
            Curve,
            OneStep
        };

        /// <summary>
        /// Filled from resource strings when the type initializes, so the text follows the resource
        /// culture. Its fifteen entries line up by position with the fifteen ProjectionEnum
        /// members.
        /// </summary>
        public static string[] ProjectionEnumString = new string[]{ Resources.MsgGuass3,
                                                                    Resources.MsgGuass6,
                                                                    Resources.MsgGuass,
                                                                    Resources.MsgMecator,
                                                                    Resources.MsgTransverseMercator,
                                                                    Resources.MsgTransverseMercatorSouth,
                                                                    Resources.MsgLambert1CCP,
                                                                    Resources.MsgLambert2CCP,
                                                                    Resources.MsgObliqueStereographic,
                                                                    Resources.MsgMecatorOblique,
                                                                    Resources.MsgMecatorHotineOblique,
                                                                    Resources.MsgDoubleStereographic,
                                                                    Resources.MsgCassiniSoldner,
                                                                    Resources.MsgWeb_Mecator,
                                                                    Resources.MSgHungarian};
        /// <summary>
        ///0:G3 1:G6 2:GUD 3:Mecator 4:UTM 5:TM_South 6:Lambert_1CCP 7:Lambert_2CCP
        ///8:Oblique_Stereo 9:Mecator_Oblique 10:Mecator_Hotine_Oblique 
        ///11:Double_Stereographic 12:CassiniSoldner
        /// 13 为web墨卡托  
        ///14为匈牙利
        /// </summary>
        public enum ProjectionEnum
        {
            Guas3,
            Guass6,
            Guass_Userdefine,
            Mecator,
            UTM,
            TM_South,
            Lambert_1CCP,
            Lambert_2CCP,
            Oblique_Stereo,
            Mecator_Oblique,
            Mecator_Hotine_Oblique,
            Double_Stereographic,
            CassiniSoldner,
            Web_Mecator,
            Hungarian
        };
        /// <summary>
        /// These statics are shared by every Coord instance, so a change made through one caller is
        /// seen by all the others.
        /// </summary>
        public static ExpandMethod expandmethod = ExpandMethod.unknow;
        public static string ReceiverID = "";

        public static int Now_Year = 2000;
        public static int Now_Month = 7;
        public static int Now_Day = 6;
        public static int IsEncrypted = 0;
        public static int helmertformula = 0;
        public static int e2formula = 0;
        public static bool IsMsgBoxShowed = false;
        public static int processingmode = 0;
        // datumPar.UserType: 1 general user; 3 and above (ALICE) take no height into the plane fit.
        public const int UserType_General = 1;
        /// <summary>
        /// The comment above gives the meaning of this threshold, which is 3 and above.
        /// </summary>
        public const int UserType_Eng_ALICE = 3;

        /// <summary>
        /// Fits a 2D similarity transform (shift, rotation, scale) by least squares after moving
        /// both point sets to their centroids. fPar gets the destination centroid in DX/DY, the
        /// negated source centroid in X0/Y0, and the angle and scale in T and K. For example,
        /// source points (0,0),(2,0) and destination points (0,0),(0,2) centre to (-1,0),(1,0) and
        /// (0,-1),(0,1). The sums then give 2 and 0 over a spread of 2, so T is atan2(2,0), a
        /// quarter turn, and K is 1. Fewer than two points returns false.
        /// </summary>
        private static bool GetFreeFourPar(QUADATIACalusFour[] pFourArray, int nNum, ref QUADATIAFreeFourPar fPar)
        {
            int N , i;
            N = nNum;
            if (N < 2)
                return false;
            // Holds the centred copies of the points, so the caller's array is not changed.
            // pFourArray must hold at least nNum entries.
            QUADATIACalusFour[] CalusFourArray = new QUADATIACalusFour[nNum];
            double x1 = 0, y1 = 0, x2 = 0, y2 = 0;
            double dY = 0, tgt = 0, k = 0, dx = 0, dy = 0, fenzi = 0, fenmu = 0;
            for (i = 0; i < N; i++)
            {
                x1 += pFourArray[i].SX;
                y1 += pFourArray[i].SY;
                x2 += pFourArray[i].DX;
                y2 += pFourArray[i].DY;
            }
            x1 = x1 / N;
            y1 = y1 / N;
            x2 = x2 / N;
            y2 = y2 / N;
            // The centroids are stored as soon as they are known, so they stay valid even when the
            // degenerate branch below returns early.
            fPar.DX = x2;
            fPar.DY = y2;
            fPar.X0 = -x1;
            fPar.Y0 = -y1;
            for (i = 0; i < N; i++)
            {
                CalusFourArray[i].SX = pFourArray[i].SX - x1;
                CalusFourArray[i].SY = pFourArray[i].SY - y1;
                CalusFourArray[i].DX = pFourArray[i].DX - x2;
                CalusFourArray[i].DY = pFourArray[i].DY - y2;
            }

            // This loop builds the numerator of the rotation's sine (sums of dY·sX minus sY·dX),
            // the numerator of its cosine (sums of sX·dX plus sY·dY), and the source spread (sums
            // of sX² plus sY²). The three statements after it finish each sum.
            for (i = 0; i < N; i++)
            {
                dY += CalusFourArray[i].DY * CalusFourArray[i].SX;
                dx += CalusFourArray[i].SY * CalusFourArray[i].DX;
                dy += CalusFourArray[i].SX * CalusFourArray[i].DX;
                tgt += CalusFourArray[i].SY * CalusFourArray[i].DY;
                fenzi += CalusFourArray[i].SX * CalusFourArray[i].SX;
                fenmu += CalusFourArray[i].SY * CalusFourArray[i].SY;
            }
            dY = dY - dx;
            dy = dy + tgt;
            fenzi = fenzi + fenmu;
            // If both numerators are zero or every source point sits on the centroid, no angle or
            // scale can be found. The method still returns true, and T and K keep whatever values
            // fPar held on entry, because the resets below touch only local variables.
            if ((dy == 0 && dY == 0) || fenzi == 0)
            {
                tgt = 0;
                dx = 0;
                dY = 0;
                k = 0;
                return true;
            }

            // Atan2 keeps the full quadrant of the rotation. K is a plain ratio here, not parts
            // per million: the length of the numerator vector divided by the source spread.
            tgt = Math.Atan2(dY, dy);
            k = Math.Sqrt(dY * dY + dy * dy) / fenzi;
            fPar.T = tgt;
            fPar.K = k;
            return true;
        }

        /// <summary>
        /// Runs the Gauss-Newton seven-parameter solver directly on cartesian pairs, with
        /// pXYZSArray as source and pXYZDArray as destination.
        /// </summary>
        public static bool GetSevenPar(ZHDPT[] pXYZSArray,ZHDPT[] pXYZDArray, ref QUADATIASevenPar sevenPar)
        {
            bool rel = true;
            GetPara7NLE_Guass_Newton getPar = new GetPara7NLE_Guass_Newton(pXYZSArray, pXYZDArray);
            sevenPar = getPar.Solve();

            // A NaN in any of the seven fields makes the whole result invalid. sevenPar is then
            // replaced with a freshly constructed value and false is returned.
            if (double.IsNaN(sevenPar.DX) || double.IsNaN(sevenPar.DY) || double.IsNaN(sevenPar.DZ)
                || double.IsNaN(sevenPar.WX) || double.IsNaN(sevenPar.WY) || double.IsNaN(sevenPar.WZ) || double.IsNaN(sevenPar.K))
            {
                rel = false;
                sevenPar = new QUADATIASevenPar();
            }
            return rel;
        }

        /// <summary>
        /// sa/sf describe the source ellipsoid and da/df the destination ellipsoid. nModel with par
        /// names the projection of the destination grid coordinates x, y, h. A null pSevenArray
        /// throws at GetLength.
        /// </summary>
        public static bool GetSevenPar(QUADATIACalusSeven[] pSevenArray,ConvertEnum nConvert,ProjectionEnum nModel, QUADATIAProjPars par,
                                        double sa,double sf, double da, double df,ref QUADATIASevenPar sevenPar)
        {

            int pCount = pSevenArray.GetLength(0);
            bool rel = false;
            switch (nConvert)
            {
                case ConvertEnum.None :
                    break;
                case ConvertEnum.Bursa:
                    // Bursa branch: each point's source B, L, H is turned into cartesian XYZ on
                    // the source ellipsoid. Its grid x, y is inverse-projected with xtoB onto the
                    // destination ellipsoid and then turned into cartesian XYZ with height h.
                    ZHDPT[] pXYZSArray = new ZHDPT[pCount];
                    ZHDPT[] pXYZDArray = new ZHDPT[pCount];
                    for (int i = 0; i < pCount; i++)
                    {
                        double dL = 0, dB = 0, dX = 0, dY = 0, dZ = 0, dH = 0;
                        BtoX(sa,sf,pSevenArray[i].B,pSevenArray[i].L, pSevenArray[i].H, ref dX,ref dY, ref dZ);
                        pXYZSArray[i].X = dX;
                        pXYZSArray[i].Y = dY;
                        pXYZSArray[i].Z = dZ;
                        // This branch throws away the third output of xtoB, so the original h is
                        // the one passed to BtoX.
                        double dLL = 0;
                        xtoB(nModel, da, df, par,pSevenArray[i].x ,pSevenArray[i].y , pSevenArray[i].h ,
                            ref dL, ref dB, ref dLL,true ,true);
                        BtoX(da, df, dL, dB, pSevenArray[i].h,ref dX, ref dY, ref dZ);


                        pXYZDArray[i].X = dX;
                        pXYZDArray[i].Y = dY;
                        pXYZDArray[i].Z = dZ;
                    }
                    QUADATIASevenPar par1 = new QUADATIASevenPar();
                    GetPara7NLE_Guass_Newton getPar = new GetPara7NLE_Guass_Newton(pXYZSArray,pXYZDArray );
                    sevenPar = getPar.Solve();

                    // The Bursa branch reports success without checking the solver. Only the NaN
                    // test after the switch can turn this into false.
                    rel = true;
                    break;
                case ConvertEnum.Onetouch:
                    rel = GetSevenPar_Onetouch(pSevenArray, pCount,nModel, sa, sf, da, df, par, ref sevenPar);
                    break;
                case ConvertEnum.Modensky:
                    // These arrays reuse the variables declared in the Bursa case, because all
                    // cases of a switch share one scope.
                    pXYZSArray = new ZHDPT[pCount];
                    pXYZDArray = new ZHDPT[pCount];
                    for (int i = 0; i < pCount; i++)
                    {
                        double dL = 0, dB = 0, dX = 0, dY = 0, dZ = 0, dH = 0;
                        BtoX(sa, sf, pSevenArray[i].B, pSevenArray[i].L, pSevenArray[i].H, ref dX, ref dY, ref dZ);
                        pXYZSArray[i].X = dX;
                        pXYZSArray[i].Y = dY;
                        pXYZSArray[i].Z = dZ;
                        // Unlike the Bursa branch, this branch writes the third output of xtoB
                        // back into pSevenArray[i].h. The caller's array is therefore changed, and
                        // the updated height feeds BtoX.
                        xtoB(nModel, da, df, par, pSevenArray[i].x, pSevenArray[i].y, pSevenArray[i].h,
                            ref dL, ref dB, ref pSevenArray[i].h, true, true);
                        BtoX(da, df, dL, dB, pSevenArray[i].h, ref dX, ref dY, ref dZ);


                        pXYZDArray[i].X = dX;
                        pXYZDArray[i].Y = dY;
                        pXYZDArray[i].Z = dZ;
                    }
                    rel = GetSevenPar_Molodensky(pCount, pXYZSArray, pXYZDArray, ref sevenPar);
                    break;
            }


            // This check runs for every branch, including None, so a sevenPar passed in with NaN
            // fields comes back as a fresh value with false.
            if (double.IsNaN(sevenPar.DX) || double.IsNaN(sevenPar.DY) || double.IsNaN(sevenPar.DZ)
                || double.IsNaN(sevenPar.WX) || double.IsNaN(sevenPar.WY) || double.IsNaN(sevenPar.WZ) || double.IsNaN(sevenPar.K))
            {
                rel = false;
                sevenPar = new QUADATIASevenPar();
            }
            return rel;
        }


        /// <summary>
        /// Needs at least three points. Each source B, L is projected with nModel on the source
        /// ellipsoid. The projected plane X, Y with ellipsoidal H form the source set, and the grid
        /// x, y, h form the destination set.
        /// </summary>
        private static bool GetSevenPar_Onetouch(QUADATIACalusSeven[] pSevenArray, int nNum, ProjectionEnum nModel, double sa,double sf, double da, double df,QUADATIAProjPars par,ref QUADATIASevenPar tPar)
        {
            int i;
            if (nNum < 3)
                return false;
            ZHDPT[] pXYZSArray = new ZHDPT[nNum];
            ZHDPT[] pXYZDArray = new ZHDPT[nNum];
            QUADATIACalusFour[] pFourArray = new QUADATIACalusFour[nNum];
            double F = 0;
            for (i = 0; i < nNum; i++)
            {
                double dY = 0, dX = 0;
                // F receives Btox's third output and is not used afterwards.
                Btox(nModel, sa, sf, par, pSevenArray[i].B, pSevenArray[i].L,
                    ref F, ref dX, ref dY, true, true);

                pFourArray[i].SX = dX;
                pFourArray[i].SY = dY;
                pFourArray[i].DX = pSevenArray[i].x;
                pFourArray[i].DY = pSevenArray[i].y;

                pXYZSArray[i].X = dX;
                pXYZSArray[i].Y = dY;
                pXYZSArray[i].Z = pSevenArray[i].H;
                pXYZDArray[i].X = pSevenArray[i].x;
                pXYZDArray[i].Y = pSevenArray[i].y;
                pXYZDArray[i].Z = pSevenArray[i].h;
            }
            // Only the rotation T from the four-parameter fit is used. It is negated and applied
            // below to the destination grid points, with zero shift and unit scale.
            QUADATIAFourPar fPar = new QUADATIAFourPar();
            GetFourPar(pFourArray, nNum, ref fPar);
            double t = -fPar.T;
            ZHDPT[] pNewArray = new ZHDPT[nNum];
            for (i = 0; i < nNum; i++)
            {
                double x, y;
                x = pFourArray[i].DX;
                y = pFourArray[i].DY;
                xtox(new QUADATIAFourPar() { DX = 0, DY = 0, T = t, K = 1}, ref x, ref y);
                pNewArray[i].X = x;
                pNewArray[i].Y = y;
                pNewArray[i].Z = pSevenArray[i].h;
            }
            // The rotated destination points are passed as the source of the six-parameter fit,
            // and the projected source points are passed as its destination. The six-parameter
            // model has no Z rotation, and WZ is then set to -t, which is the four-parameter
            // angle.
            if (!GetSixPar(nNum, pNewArray, pXYZSArray, ref tPar))
                return false;
            tPar.WZ = -t;

            // Applies the fitted parameters to each source point and adds up the height
            // differences between the transformed height and h. The horizontal distance l is
            // computed but not used.
            double vh = 0;
            for (i = 0;i< nNum ;i++)
            {
                double tpx = pXYZSArray[i].X;
                double tpy = pXYZSArray[i].Y;
                double tph = pXYZSArray[i].Z;
                XtoX_Bursa_False(tPar, ref tpx, ref tpy, ref tph);

                double l = Math.Sqrt(System.Math.Pow(tpx - pXYZDArray[i].X, 2) + System.Math.Pow(tpy - pXYZDArray[i].Y, 2));


                double fdh = tph - pXYZDArray[i].Z;
                vh += fdh;
            }
            // For example, residuals of 0.03, 0.05 and 0.04 average 0.04, which is above 0.02, so
            // DZ grows by 0.04. An average of 0.01 leaves DZ as it was.
            if (Math.Abs(vh / nNum) > 0.02)
            {
                tPar.DZ += vh / nNum;
            }
            return true;
        }
        /// <summary>
        /// Linear Bursa-Wolf fit with seven unknowns in the order DX, DY, DZ, WX, WY, WZ and scale.
        /// Each point adds three rows of seven columns, stored row-major at offset i*21 + row*7.
        /// Three points give nine equations for the seven unknowns.
        /// </summary>
        public static bool GetSevenPar_Bursa(int nNum, ZHDPT[] pXYZSArray, ZHDPT[] pXYZDArray, ref QUADATIASevenPar fPar)
        {
            // 七参数平差
            int i;
            int N;
            N = nNum;
            if (N < 3)
                return false;

            int ii;
            
            double[] Mat = new double[N * 3 * 7];
            double[] Lr = new double[N * 3];
            // Work buffer of (3N)² doubles handed to Agmqr. Its size grows with the square of the
            // point count.
            double[] v = new double[N * 3 * N * 3];

            for (i = 0; i < N; i++)
            {

                ii = 0;
                // X row: unit shift in X, rotation terms -Z for WY and Y for WZ, and X times the
                // scale.
                Mat[i * 21 + ii * 7 + 0] = 1;
                Mat[i * 21 + ii * 7 + 1] = 0;
                Mat[i * 21 + ii * 7 + 2] = 0;
                Mat[i * 21 + ii * 7 + 3] = 0;
                Mat[i * 21 + ii * 7 + 4] = -pXYZSArray[i].Z;
                Mat[i * 21 + ii * 7 + 5] = pXYZSArray[i].Y;
                Mat[i * 21 + ii * 7 + 6] = pXYZSArray[i].X;

                ii = ii + 1;
                // Y row: unit shift in Y, Z for WX, -X for WZ, and Y times the scale.
                Mat[i * 21 + ii * 7 + 0] = 0;
                Mat[i * 21 + ii * 7 + 1] = 1;
                Mat[i * 21 + ii * 7 + 2] = 0;
                Mat[i * 21 + ii * 7 + 3] = pXYZSArray[i].Z;
                Mat[i * 21 + ii * 7 + 4] = 0;
                Mat[i * 21 + ii * 7 + 5] = -pXYZSArray[i].X;
                Mat[i * 21 + ii * 7 + 6] = pXYZSArray[i].Y;

                ii = ii + 1;
                // Z row: unit shift in Z, -Y for WX, X for WY, and Z times the scale.
                Mat[i * 21 + ii * 7 + 0] = 0;
                Mat[i * 21 + ii * 7 + 1] = 0;
                Mat[i * 21 + ii * 7 + 2] = 1;
                Mat[i * 21 + ii * 7 + 3] = -pXYZSArray[i].Y;
                Mat[i * 21 + ii * 7 + 4] = pXYZSArray[i].X;
                Mat[i * 21 + ii * 7 + 5] = 0;
                Mat[i * 21 + ii * 7 + 6] = pXYZSArray[i].Z;

                Lr[i * 3 + 0] = pXYZDArray[i].X - pXYZSArray[i].X;
                Lr[i * 3 + 1] = pXYZDArray[i].Y - pXYZSArray[i].Y;
                Lr[i * 3 + 2] = pXYZDArray[i].Z - pXYZSArray[i].Z;
            }


            int n = (N * 3);
            int m = 7;
            // On return, the first m entries of Lr are read as the solution. Result fields are
            // written only when nres is nonzero; otherwise fPar keeps its input, and false is
            // returned.
            int nres = Agmqr(Mat, n, m, Lr, v);
            if (nres != 0)
            {
                fPar.DX = Lr[0];
                fPar.DY = Lr[1];
                fPar.DZ = Lr[2];
                fPar.WX = Lr[3];
                fPar.WY = Lr[4];
                fPar.WZ = Lr[5];
                // The solved scale is a ratio and is stored in parts per million. A solution of
                // 2.5e-6 becomes K = 2.5.
                fPar.K = Lr[6] * 1000000;
            }
            return nres != 0;
        }
        /// <summary>
        /// Fits only the three shifts. Each point adds an identity block, so the least-squares
        /// shift is the mean of the destination-minus-source differences: X differences of 1.0, 1.2
        /// and 1.4 give DX = 1.2. There is no lower limit on nNum.
        /// </summary>
        private static bool GetSevenPar_Molodensky(int nNum, ZHDPT[] pXYZSArray, ZHDPT[] pXYZDArray, ref QUADATIASevenPar fPar)
        {
           
            int i;
            int N;
            N = nNum;

            int ii;
            double[] Mat = new double[N * 3 * 3];
            double[] Lr = new double[N * 3];
            double[] v = new double[N * 3 * N * 3];

            for (i = 0; i < N; i++)
            {

                ii = 0;
                Mat[i * 9 + ii * 3 + 0] = 1;
                Mat[i * 9 + ii * 3 + 1] = 0;
                Mat[i * 9 + ii * 3 + 2] = 0;

                ii = ii + 1;
                Mat[i * 9 + ii * 3 + 0] = 0;
                Mat[i * 9 + ii * 3 + 1] = 1;
                Mat[i * 9 + ii * 3 + 2] = 0;

                ii = ii + 1;
                Mat[i * 9 + ii * 3 + 0] = 0;
                Mat[i * 9 + ii * 3 + 1] = 0;
                Mat[i * 9 + ii * 3 + 2] = 1;

                Lr[i * 3 + 0] = pXYZDArray[i].X - pXYZSArray[i].X;
                Lr[i * 3 + 1] = pXYZDArray[i].Y - pXYZSArray[i].Y;
                Lr[i * 3 + 2] = pXYZDArray[i].Z - pXYZSArray[i].Z;
            }


            int n = (N * 3);
            int m = 3;
            int nres = Agmqr(Mat, n, m, Lr, v);
            // When the solve succeeds, rotations and scale are forced to zero. The method returns
            // true even when nres is zero, and in that case fPar is left as passed in.
            if (nres != 0)
            {
                fPar.DX = Lr[0];
                fPar.DY = Lr[1];
                fPar.DZ = Lr[2];
                fPar.WX = 0;
                fPar.WY = 0;
                fPar.WZ = 0;
                fPar.K = 0;
            }
            return true;

        }


        /// <summary>
        /// Six-unknown form of the Bursa fit with no Z rotation column. The columns are DX, DY, DZ,
        /// WX, WY and scale, stored row-major at offset i*18 + row*6. GetSevenPar_Onetouch calls it
        /// after the horizontal rotation has already been taken out of the points. Fewer than three
        /// points returns false.
        /// </summary>
        private static bool GetSixPar(int nNum, ZHDPT[] pXYZSArray, ZHDPT[] pXYZDArray, ref QUADATIASevenPar fPar)
        {


            int i;
            int N;
            N = nNum;
            if (N < 3)
                return false;
            int ii;
            double[] Mat = new double[N * 3 * 6];
            double[] Lr = new double[N * 3];
            double[] v = new double[N * 3 * N * 3];

            for (i = 0; i < N; i++)
            {

                ii = 0;
                // The X row drops the Y coefficient of WZ that the seven-parameter X row has, and
                // puts X in the scale column.
                Mat[i * 18 + ii * 6 + 0] = 1;
                Mat[i * 18 + ii * 6 + 1] = 0;
                Mat[i * 18 + ii * 6 + 2] = 0;
                Mat[i * 18 + ii * 6 + 3] = 0;
                Mat[i * 18 + ii * 6 + 4] = -pXYZSArray[i].Z;
                Mat[i * 18 + ii * 6 + 5] = pXYZSArray[i].X;

                ii = ii + 1;
                Mat[i * 18 + ii * 6 + 0] = 0;
                Mat[i * 18 + ii * 6 + 1] = 1;
                Mat[i * 18 + ii * 6 + 2] = 0;
                // The Y row puts Y in the scale column, leaving the Z rotation out.
                Mat[i * 18 + ii * 6 + 3] = pXYZSArray[i].Z;
                Mat[i * 18 + ii * 6 + 4] = 0;
                Mat[i * 18 + ii * 6 + 5] = pXYZSArray[i].Y;

                ii = ii + 1;
                Mat[i * 18 + ii * 6 + 0] = 0;
                Mat[i * 18 + ii * 6 + 1] = 0;
                Mat[i * 18 + ii * 6 + 2] = 1;
                // The Z row matches the seven-parameter Z row but without the WZ column.
                Mat[i * 18 + ii * 6 + 3] = -pXYZSArray[i].Y;
                Mat[i * 18 + ii * 6 + 4] = pXYZSArray[i].X;
                Mat[i * 18 + ii * 6 + 5] = pXYZSArray[i].Z;

                Lr[i * 3 + 0] = pXYZDArray[i].X - pXYZSArray[i].X;
                Lr[i * 3 + 1] = pXYZDArray[i].Y - pXYZSArray[i].Y;
                Lr[i * 3 + 2] = pXYZDArray[i].Z - pXYZSArray[i].Z;
            }


            int n = (N * 3);
            int m = 6;
            int nres = Agmqr(Mat, n, m, Lr, v);
            if (nres != 0)
            {
                fPar.DX = Lr[0];
                fPar.DY = Lr[1];
                fPar.DZ = Lr[2];
                fPar.WX = Lr[3];
                fPar.WY = Lr[4];
                // WZ is set to zero here, and GetSevenPar_Onetouch overwrites it with its own
                // angle. The sixth solved value is the scale, stored in parts per million.
                fPar.WZ = 0;
                fPar.K = Lr[5] * 1000000;
            }
            return nres != 0;
        }

        
    }
}
