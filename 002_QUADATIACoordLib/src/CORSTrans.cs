/*
 * Converts a Cartesian point into another frame in two stages. First the point is turned into B,
 * L, H and its height may be corrected from a height grid before X, Y, Z are rebuilt. Then a
 * combined seven-parameter Bursa transform is applied. GetShiftedAntennaPostion and GetShift run
 * the same steps and differ only in where the grid is sampled: at the caller's RoverB/RoverL, or
 * at the latitude and longitude just computed from the point. Get7Par merges the datum's parameter
 * set with the caller's par2 through GetA and GetDX. Both public methods return 1 on success and
 * -1 when any step throws.
 */
using System;
using System.Windows.Forms;
using System.IO;


namespace QUADATIA.CoordLib
{
    /// <summary>
    /// A：航空摄影获取的基线的起点的测站坐标，
    /// F：航空摄影获取的基线的终点的测站坐标
    /// A1：航空摄影设置的测站A的概略坐标，
    /// F1 :航空摄影设置的测站F的概略坐标，
    /// datumPar：航空摄影时采用的参考框架参数、椭球参数，
    /// par2:将坐标从航空时使用的参考框架转换到本区域的参考框架的7参数。
    /// </summary>
    public class CORSTrans
    {
        public CORSTrans() { }
        /// <summary>
        /// Writes the transformed point to X1, Y1, Z1 and returns 1, or returns -1 if any step
        /// throws; on failure the outputs keep whatever was last assigned to them before the
        /// exception.
        /// </summary>
        public static int GetShiftedAntennaPostion(string apppath, double A84, double F84, double A54, double F54, QUADATIADatumPar datumPar, double X0, double Y0, double Z0, double RoverB, double RoverL, out double X1, out double Y1, out double Z1, QUADATIASevenPar par2)
        {

            // Seeding the outputs with the input means that, when the height model is not Grid,
            // the Bursa step below works on the unmodified input point.
            X1 = X0;
            Y1 = Y0;
            Z1 = Z0;
            try
            {
                double X = X0;
                double Y = Y0;
                double Z = Z0;
                double B2 = 0, L2 = 0, H2 = 0;
                //X-->B only first
                Coord.XtoB(A84, F84, X, Y, Z, ref B2, ref L2, ref H2);

                if (datumPar.HeightModel == (int)Coord.HighEnum.Grid)
                {
                    // The grid is read at the caller-supplied RoverB, RoverL rather than at B2, L2
                    // of the point being converted.
                    double dDeltaH = GetDeltaH(datumPar, RoverB, RoverL, apppath);

                    double dLocalH = GetLocalH(datumPar, A54, F54, X, Y, Z);

                    // Example: H2 = 100, dLocalH = 98, dDeltaH = 1.5 gives dNewH = 1.5 + (98 -
                    // 100) = -0.5, so H2 becomes 100.5; in general the new height is 2·H2 -
                    // dLocalH - dDeltaH.
                    double dNewH = dDeltaH + (dLocalH - H2);
                    H2 -= dNewH;
                    // The point is rebuilt from the unchanged B2, L2 with the same A84, F84 pair,
                    // so only its height differs from the input.
                    Coord.BtoX(A84, F84, B2, L2, H2, ref X, ref Y, ref Z);
                    X1 = X;Y1 = Y;Z1 = Z;
                }

                // The merged set is recomputed on every call from datumPar.SPs and par2; nothing
                // is cached between calls.
                QUADATIASevenPar par_12 = Get7Par(datumPar.SPs, par2);
                Coord.XtoX(Coord.ConvertEnum.Bursa, par_12, ref X1, ref Y1, ref Z1);

            }
            catch (System.Exception)
            {
                return -1;
            }
            return 1;
        }
        /// <summary>
        /// Same steps as GetShiftedAntennaPostion, except that the grid is read at B2, L2 derived
        /// from the point itself through A, F.
        /// </summary>
        public static int GetShift(string apppath, double A, double F, double A1, double F1, QUADATIADatumPar datumPar, double X0, double Y0, double Z0, out double X1, out double Y1, out double Z1, QUADATIASevenPar par2)
        {
            X1 = X0;
            Y1 = Y0;
            Z1 = Z0;
            try
            {
                double X = X0;
                double Y = Y0;
                double Z = Z0;
                double B2 = 0, L2 = 0, H2 = 0;
                //X-->B only first
                Coord.XtoB(A, F, X, Y, Z, ref B2, ref L2, ref H2);

                if (datumPar.HeightModel == (int)Coord.HighEnum.Grid)
                {
                    double dDeltaH = GetDeltaH(datumPar, B2, L2, apppath);

                    double dLocalH = GetLocalH(datumPar, A1, F1, X, Y, Z);

                    double dNewH = dDeltaH + (dLocalH - H2);
                    H2 -= dNewH;
                    Coord.BtoX(A, F, B2, L2, H2, ref X, ref Y, ref Z);
                    X1 = X; Y1 = Y; Z1 = Z;
                }

                QUADATIASevenPar par_12 = Get7Par(datumPar.SPs, par2);
                Coord.XtoX(Coord.ConvertEnum.Bursa, par_12, ref X1, ref Y1, ref Z1);

            }
            catch (System.Exception)
            {
                return -1;
            }
            return 1;
        }
       

        //dT是公式7-9 中间计算的W。
        /*
         * p0:原有的7参数
         * p2:输入的7参数
         * 得到的新7参数
         */
        private static QUADATIASevenPar Get7Par(QUADATIASevenPar Par0, QUADATIASevenPar Par2)
        {
            QUADATIASevenPar par_12 = new QUADATIASevenPar();
            // An encrypted datum's set is decrypted here, and the result is encrypted with the same
            // password so that XtoX decrypts it as it does the datum's own set.
            if (Coord.IsEncrypted == 1)
                Par0.Decrypt(Par0.EncryptionPWD);

            Algorithm.Matrix A1 = GetA(Par0);
            Algorithm.Matrix A2 = GetA(Par2);
            // dT = A2⁻¹·A1; when both sets are equal, dT is the identity and dX below is zero, so
            // every merged parameter comes out 0.
            Algorithm.Matrix dT = A2.InvertGaussJordan() * A1;

            Algorithm.Matrix DX1 = GetDX(Par0);
            Algorithm.Matrix DX2 = GetDX(Par2);
            Algorithm.Matrix dX = A2.InvertGaussJordan() * (DX1 - DX2);

            par_12.DX = dX[0, 0];par_12.DY = dX[1, 0]; par_12.DZ = dX[2, 0];
            par_12.WX = (dT[1, 2] - dT[2, 1]) / 2.0;
            par_12.WY = (-dT[0, 2] + dT[2, 0]) / 2.0;
            par_12.WZ = (-dT[1, 0] + dT[0, 1]) / 2.0;
            par_12.K = ((dT[0, 0] + dT[1, 1] + dT[2, 2]) / 3.0 - 1.0) * 1e6;
            if (Coord.IsEncrypted == 1)
            {
                par_12.EncryptionPWD = Par0.EncryptionPWD;
                par_12.Encrypt(par_12.EncryptionPWD);
            }
            return par_12;
        }
        /// <summary>
        /// Builds a set's 3×3 scale-and-rotation matrix: 1 + K·1e-6 on the diagonal (K in parts per
        /// million) and WX, WY, WZ off the diagonal with opposite signs in mirrored cells.
        /// </summary>
        private static Algorithm.Matrix GetA(QUADATIASevenPar sPar)
        {
            Algorithm.Matrix A = new Algorithm.Matrix(3, 3);
            A[0, 0] = 1.0 + sPar.K * 1e-6;
            A[0, 1] = sPar.WZ;
            A[0, 2] = -sPar.WY;
            A[1, 0] = -sPar.WZ;
            A[1, 1] = 1.0 + sPar.K * 1e-6;
            A[1, 2] = sPar.WX;
            A[2, 0] = sPar.WY;
            A[2, 1] = -sPar.WX;
            A[2, 2] = 1.0 + sPar.K * 1e-6;

            return A;
        }
        /// <summary>
        /// Packs DX, DY, DZ into a 3×1 column so Get7Par can subtract and multiply them as
        /// matrices.
        /// </summary>
        private static Algorithm.Matrix GetDX(QUADATIASevenPar sPar)
        {
            Algorithm.Matrix dx = new Algorithm.Matrix(3, 1); 
            dx[0, 0] = sPar.DX;dx[1, 0] = sPar.DY;dx[2, 0] = sPar.DZ;
            return dx;
        }
        /// <summary>
        /// Returns the grid value at B84, L84, or 0.0 in any of these cases: the height model is
        /// not Grid, the file name is four characters or shorter, it has no dot after its first
        /// character, or no existing grid file is found.
        /// </summary>
        private static double GetDeltaH(QUADATIADatumPar datumPar, double B84, double L84, string apppath)
        {
            if (datumPar.HeightModel == (int)Coord.HighEnum.Grid)
            {
                if (datumPar.HGridFile != "" && datumPar.HGridFile.Length > 4 && datumPar.HGridFile.IndexOf('.') > 0)
                {
                    // The last three characters pick the grid format; for example "geoid.ggf"
                    // gives "GGF" and Model 2. Any other extension leaves Model as it was.
                    string s = datumPar.HGridFile.Substring(datumPar.HGridFile.Length - 3, 3).ToUpper();
                    switch (s)
                    {
                        case "ZGF":
                            datumPar.pHFixGrid.Model = 1;
                            break;
                        case "GGF":
                            datumPar.pHFixGrid.Model = 2;
                            break;
                        case "BIN":
                            datumPar.pHFixGrid.Model = 3;
                            break;
                        case "GRD":
                            datumPar.pHFixGrid.Model = 4;
                            break;
                    }
                    // apppath\GeoPath is tried before apppath\data. If neither holds the file,
                    // FilePath keeps its earlier value, and that value is used only if it points
                    // to an existing file.
                    if (File.Exists(Path.Combine(apppath, "GeoPath", datumPar.HGridFile))) datumPar.pHFixGrid.FilePath = Path.Combine(apppath, "GeoPath", datumPar.HGridFile);
                    else
                        if (File.Exists(Path.Combine(apppath, "data", datumPar.HGridFile))) datumPar.pHFixGrid.FilePath = Path.Combine(apppath, "data", datumPar.HGridFile);
                    if (File.Exists(datumPar.pHFixGrid.FilePath))
                    {
                        double dDeltaH = Grid.GridFixHeight(datumPar.pHFixGrid, B84, L84);//B84,L84单位：弧度
                        return dDeltaH;
                    }
                }

            }
            return 0.0;
        }
        /// <summary>
        /// Moves the point into the datum's frame using ConvertModel and SPs, then returns only the
        /// height that XtoB gives with A and F; B and L are discarded.
        /// </summary>
        private static double GetLocalH(QUADATIADatumPar datumPar, double A, double F, double X84, double Y84, double Z84)
        {
            double B2 = 0, L2 = 0, H2 = 0;
            double X = X84;
            double Y = Y84;
            double Z = Z84;
            Coord.XtoX((Coord.ConvertEnum)datumPar.ConvertModel, datumPar.SPs, ref X, ref Y, ref Z);
            Coord.XtoB(A, F, X, Y, Z, ref B2, ref L2, ref H2);
            return H2;
        }
    }
}
