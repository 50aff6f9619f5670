/*
 * Converts a geodetic point (B, L in radians, and H) into plane x, y and height h through a
 * pipeline set by a datum parameter object: a device and expiry gate, an optional
 * latitude/longitude grid shift, a datum change (spatial similarity transform, polynomial
 * regression or none), a plane correction, height models and optional second grids. The spatial
 * path runs through BtoX, XtoX and XtoB, which read static settings on Coord (IsEncrypted,
 * processingmode, e2formula, helmertformula), so IsEncrypted must be set before XtoX runs.
 * Byte-width padding helpers, arctangent helpers and a generalized-inverse reversal of the
 * rotation-matrix transform sit alongside.
 */
using System;
using System.Text;
using QUADATIA.CoordLib;
using System.Windows.Forms;
using System.IO;
using Algorithm;

namespace QUADATIA.CoordLib
{
    public partial class Coord
    {
        /// <summary>
        /// 将坐标系统数据转化为坐标点
        /// </summary>
        /// <param name="datumPar"></param>
        /// <param name="tempPar"></param>
        /// <param name="B"></param>
        /// <param name="L"></param>
        /// <param name="H"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public static void BLHtoxyh(QUADATIADatumPar datumPar, QUADATIATempPar tempPar, double B, double L, double H, ref double x, ref double y, ref double h,ref double Hellip  )
        {
            // Stays false until the latitude/longitude grid path has produced x and y itself.
            bool usedBLGrid=false;
            // Copied into the shared static flag because XtoX and the Bursa routines read
            // Coord.IsEncrypted, not datumPar, to decide whether to decrypt their parameter sets;
            // it must be set before any of them run.
            IsEncrypted = datumPar.IsEncrypted;
            #region 判断控制点成果是否过期
            // The device and expiry checks run only for encrypted parameter files; unencrypted
            // files go straight to the conversion.
            if (IsEncrypted == 1)
            {
                //判断是否为授权机
                if (datumPar.IsLimitDevice)
                {
                    // LimitedDeviceID is a comma-separated list and each entry is compared
                    // exactly, case and spaces included, against the static ReceiverID, so a list
                    // written as "A, B" holds the entry " B" with a leading space.
                    string[] Limitdeviceid = datumPar.LimitedDeviceID.Split(',');
                    bool flag = false;
                    for (int i = 0; i < Limitdeviceid.Length; i++)
                    {
                        if (Limitdeviceid[i] == Coord.ReceiverID)
                        {
                            flag = true;
                            break;
                        }
                    }
                    // No entry matched: the outputs get the -9999 marker and Hellip keeps whatever
                    // the caller passed in, since it is only assigned further down.
                    if (flag == false)
                    {
                        x = -9999;
                        y = -9999;
                        h = -9999;
                        return;
                    }
                }
                //当前时间
                DateTime expirdate = new DateTime(datumPar.expirDateYear, datumPar.expirDateMonth, datumPar.expirDateDay);
                // The current date comes from the static Now_Year, Now_Month and Now_Day fields,
                // not the clock. Because the test is strictly less-than, a file still converts on
                // its expiry day and is rejected from the next day on. DateTime throws
                // ArgumentOutOfRangeException if either set of fields is not a valid date.
                DateTime currentdate = new DateTime(Now_Year, Now_Month, Now_Day);
                if (expirdate < currentdate)
                {
                    // IsMsgBoxShowed is static and not reset here, so the warning appears once per
                    // process while every later call still returns the -9999 marker silently.
                    if (!IsMsgBoxShowed)
                    {
                        MessageBox.Show("参数文件已过期!");
                        IsMsgBoxShowed = true;
                    }
                    x = -9999;
                    y = -9999;
                    h = -9999;
                    return;
                }
            }
            #endregion
            //uft坐标
            double m_X=0;
            double m_Y=0;
            double m_Z = 0;

            // uft_H keeps the input height because H is passed by ref to the projection and XtoB
            // calls below and can be overwritten; the HFix model and the height grid need the
            // original value.
            double uft_H = H;
            // Until a datum branch replaces it, the output height is the input ellipsoidal height.
            h = H;

            // input_x and input_y receive the source-ellipsoid projection of the unmodified point;
            // the HFix height model evaluates there when processingmode is 0.
            double input_x = 0; //源椭球投影后
            double input_y = 0;

            // src_B, src_L and src_H preserve the inputs, since B, L and H are overwritten by XtoB
            // and the polynomial branch; the height grid lookup and orgh rely on these copies.
            double src_B = B; //原始输入
            double src_L = L;
            double src_H = H;

            double fix_B = 0;
            double fix_L = 0;

            // Hellip defaults to the input height; the spatial and polynomial branches replace it
            // with the height on the local ellipsoid.
            Hellip = src_H;

            //先 判断经纬度格网改正模型是否能应用。能应用则优先改正格网
            if (datumPar.IsEnableBGrid != 0 && datumPar.IsEnableLGrid != 0)
            {
                if (datumPar.BGridFile != "" && datumPar.LGridFile != "")
                {
                    // Each grid file is looked up first in a GeoPath folder under the application
                    // path and then in data; if it is in neither, the FilePath already on the grid
                    // object is kept.
                    string apppath = GetAppPath();

                    datumPar.pBFixGrid.Model = 4; //BIL

                    if (File.Exists(Path.Combine(apppath, "GeoPath", datumPar.BGridFile)))
                    {
                        datumPar.pBFixGrid.FilePath = Path.Combine(apppath, "GeoPath", datumPar.BGridFile);
                    }
                    else if (File.Exists(Path.Combine(apppath, "data", datumPar.BGridFile)))
                    {
                        datumPar.pBFixGrid.FilePath = Path.Combine(apppath, "data", datumPar.BGridFile);
                    }
                    // Both the latitude and the longitude grids are sampled at the uncorrected B,
                    // L, so the second lookup does not see the latitude shift.
                    double GeoB = QUADATIA.CoordLib.Grid.GridFixHeight(datumPar.pBFixGrid, B, L);
                    // The grid value is scaled from units of 0.0001 arc-second to radians: a value
                    // of 10000 gives 1 arc-second, i.e. 1/3600/180·π ≈ 4.848e-6 rad, and that
                    // amount is subtracted from B.
                    GeoB = GeoB / 10000.0 / 3600/180*Math.PI;
                    fix_B = B - GeoB;

                    datumPar.pLFixGrid.Model = 4; //BIL

                    if (File.Exists(Path.Combine(apppath, "GeoPath", datumPar.LGridFile)))
                    {
                        datumPar.pLFixGrid.FilePath = Path.Combine(apppath, "GeoPath", datumPar.LGridFile);
                    }
                    else if (File.Exists(Path.Combine(apppath, "data", datumPar.LGridFile)))
                    {
                        datumPar.pLFixGrid.FilePath = Path.Combine(apppath, "data", datumPar.LGridFile);
                    }
                    double GeoL = QUADATIA.CoordLib.Grid.GridFixHeight(datumPar.pLFixGrid, B, L);
                    GeoL = GeoL / 10000.0 / 3600/180*Math.PI;
                    fix_L= L - GeoL;

                    //EDt后的坐标进行投影
                    if (datumPar.nVersion >= 17)
                    {
                        QUADATIA.CoordLib.Coord.Btox((ProjectionEnum)datumPar.ProjModel, datumPar.LEAxis, datumPar.LEOblate, datumPar.PPs, fix_B, fix_L
                                                , ref H, ref x, ref y, datumPar.PPs.North, datumPar.PPs.Eath);
                    }
                    else
                    {
                        QUADATIA.CoordLib.Coord.Btox((ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.LocalEllips].A, tempPar.pEllipser[datumPar.LocalEllips].F
                                                , datumPar.PPs, fix_B, fix_L
                                                , ref H, ref x, ref y, datumPar.PPs.North, datumPar.PPs.Eath);
                    }
                    //记住！！！
                    usedBLGrid = true;
                }
            }

            //源椭球投影
            if (datumPar.nVersion >= 17)
            {
                // This source-ellipsoid projection runs on every path, including after the grid
                // path, because input_x and input_y are needed by the HFix model.
                Coord.Btox((ProjectionEnum)datumPar.ProjModel, datumPar.SEAxis, datumPar.SEOblate, datumPar.PPs, B, L
                                        , ref h, ref input_x, ref input_y, datumPar.PPs.North, datumPar.PPs.Eath);
                
            }
            else
            {
                Coord.Btox((ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.SouceEllips].A, tempPar.pEllipser[datumPar.SouceEllips].F
                                        , datumPar.PPs, B, L
                                        , ref h, ref input_x, ref input_y, datumPar.PPs.North, datumPar.PPs.Eath);

            }
            

            // usedBLGrid is set only after the grid-corrected projection, so skipping here keeps x and
            // y from that projection. The second XY grid and the height grid below still apply.
            if (!usedBLGrid)
            {
                // Every model except the one-step plane transform works on the geodetic point; the
                // one-step model is handled in the else branch at the end.
                if (datumPar.ConvertModel != (int)ConvertEnum.Onetouch)  //不等于一步法
                {
                    // orgx and orgy receive a second source-ellipsoid projection, starting from
                    // the input height, which the four-parameter plane model uses when
                    // processingmode is not 1.
                    double orgh = src_H;
                    double orgx = 0;
                    double orgy = 0;

                    if (datumPar.nVersion >= 17)
                    {
                        Coord.Btox((ProjectionEnum)datumPar.ProjModel, datumPar.SEAxis, datumPar.SEOblate, datumPar.PPs, B, L
                                        , ref orgh, ref orgx, ref orgy, datumPar.PPs.North, datumPar.PPs.Eath);
                    }
                    else
                    {
                        Coord.Btox((ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.SouceEllips].A, tempPar.pEllipser[datumPar.SouceEllips].F
                                        , datumPar.PPs, B, L
                                        , ref orgh, ref orgx, ref orgy, datumPar.PPs.North, datumPar.PPs.Eath);
                    }
                    //大地再投影前
                    if (datumPar.ConvertModel == (int)ConvertEnum.Bursa || datumPar.ConvertModel == (int)ConvertEnum.Modensky || datumPar.ConvertModel == (int)ConvertEnum.MolodenskiBadekas)
                    {
                        if (datumPar.nVersion >= 17)
                        {
                            BtoX(datumPar.SEAxis, datumPar.SEOblate, B, L, H, ref m_X, ref m_Y, ref m_Z);
                        }
                        else
                        {
                            BtoX(tempPar.pEllipser[datumPar.SouceEllips].A, tempPar.pEllipser[datumPar.SouceEllips].F, B, L, H, ref m_X, ref m_Y, ref m_Z);
                        }

                        //X-->X
                        QUADATIA.CoordLib.Coord.XtoX((ConvertEnum)datumPar.ConvertModel, datumPar.SPs, ref m_X, ref m_Y, ref m_Z);
                        if (datumPar.nVersion >= 17)
                        {
                            QUADATIA.CoordLib.Coord.XtoB(datumPar.LEAxis, datumPar.LEOblate, m_X, m_Y, m_Z, ref B, ref L, ref H);
                        }
                        else
                        {
                            QUADATIA.CoordLib.Coord.XtoB(tempPar.pEllipser[datumPar.LocalEllips].A, tempPar.pEllipser[datumPar.LocalEllips].F, m_X, m_Y, m_Z, ref B, ref L, ref H);
                        }
                        // The local ellipsoidal height becomes both the output height and Hellip
                        // before any height model subtracts from h.
                        h = H;
                        Hellip = H;
                        if (datumPar.nVersion >= 17)
                        {
                            QUADATIA.CoordLib.Coord.Btox((ProjectionEnum)datumPar.ProjModel, datumPar.LEAxis, datumPar.LEOblate, datumPar.PPs, B, L
                                                    , ref H, ref x, ref y, datumPar.PPs.North, datumPar.PPs.Eath);
                        }
                        else
                        {
                            QUADATIA.CoordLib.Coord.Btox((ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.LocalEllips].A, tempPar.pEllipser[datumPar.LocalEllips].F
                                                    , datumPar.PPs, B, L
                                                    , ref H, ref x, ref y, datumPar.PPs.North, datumPar.PPs.Eath);
                        }

                        // A UserType of 3 or more zeroes h here; the HFix, TGO and FreeSurvey
                        // models below still subtract from that zero, while the height grid at the
                        // end only applies to UserType 1 or below.
                        if (datumPar.UserType >= 3)
                        {
                            h = 0;
                        }
                    }
                    #region 其他转换模型
                    else if (datumPar.ConvertModel == (int)ConvertEnum.PolynomialRegression)
                    {
                        // The polynomial regression transforms B, L, H in place through x1, y1,
                        // z1; its results replace B, L and H and are projected on the local
                        // ellipsoid with z1 as the height argument.
                        double x1 = B;
                        double y1 = L;
                        double z1 = H;
                        Malaysian.CalPolyRegForward(ref x1, ref y1, ref z1, datumPar.PolyRegression);

                        B = x1;
                        L = y1;
                        H = z1;

                        h = H;
                        Hellip = H;
                        if (datumPar.nVersion >= 17)
                        {
                            QUADATIA.CoordLib.Coord.Btox((ProjectionEnum)datumPar.ProjModel, datumPar.LEAxis, datumPar.LEOblate, datumPar.PPs, x1, y1
                                                , ref z1, ref x, ref y, datumPar.PPs.North, datumPar.PPs.Eath);

                        }
                        else
                        {
                            QUADATIA.CoordLib.Coord.Btox((ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.LocalEllips].A, tempPar.pEllipser[datumPar.LocalEllips].F
                                                                                , datumPar.PPs, x1, y1
                                                                                , ref z1, ref x, ref y, datumPar.PPs.North, datumPar.PPs.Eath);
                        }
                        if (datumPar.UserType >= 3)
                        {
                            h = 0;
                        }
                    }
                    #endregion
                    else
                    {
                        // processingmode 1 reuses the spatial path with an all-zero parameter set:
                        // once decrypted to zeros, both Bursa forms leave X, Y, Z unchanged (the
                        // rotation matrix is the identity and the scale is 1), so the step only
                        // carries the point from the source to the local ellipsoid through
                        // Cartesian coordinates.
                        if( processingmode == 1)
                        {
                            //x改为平滑后的值
                            QUADATIASevenPar par = new QUADATIASevenPar();
                            par.DX = 0;
                            par.DY = 0;
                            par.DZ = 0;
                            par.K = 0;
                            par.WX = 0;
                            par.WY = 0;
                            par.WZ = 0;

                            // When the file is encrypted the zero set is encrypted with the same
                            // password, because the Bursa routines decrypt their parameters
                            // whenever Coord.IsEncrypted is 1.
                            if (datumPar.IsEncrypted == 1)
                            {
                                par.EncryptionPWD = datumPar.EncryptionPWD;
                                par.Encrypt(datumPar.EncryptionPWD);
                            }

                            if (datumPar.nVersion >= 17)
                            {
                                QUADATIA.CoordLib.Coord.BtoX(datumPar.SEAxis
                                  , datumPar.SEOblate, B, L, H, ref m_X, ref m_Y, ref m_Z);
                            }
                            else
                            {
                                QUADATIA.CoordLib.Coord.BtoX(tempPar.pEllipser[datumPar.SouceEllips].A
                                  , tempPar.pEllipser[datumPar.SouceEllips].F, B, L, H, ref m_X, ref m_Y, ref m_Z);
                            }

                            //X-->X
                            Coord.XtoX(ConvertEnum.Bursa, par, ref m_X, ref m_Y, ref m_Z);

                            if (datumPar.nVersion >= 17)
                            {
                                QUADATIA.CoordLib.Coord.XtoB(datumPar.LEAxis, datumPar.LEOblate, m_X, m_Y, m_Z, ref B, ref L, ref H);
                            }
                            else
                            {
                                QUADATIA.CoordLib.Coord.XtoB(tempPar.pEllipser[datumPar.LocalEllips].A, tempPar.pEllipser[datumPar.LocalEllips].F, m_X, m_Y, m_Z, ref B, ref L, ref H);
                            }
                            h = H;
                            Hellip = H;
                            if (datumPar.nVersion >= 17)
                            {
                                Coord.Btox((ProjectionEnum)datumPar.ProjModel, datumPar.LEAxis, datumPar.LEOblate, datumPar.PPs, B, L
                                                    , ref h, ref x, ref y, datumPar.PPs.North, datumPar.PPs.Eath);
                            }
                            else
                            {
                                Coord.Btox((ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.LocalEllips].A, tempPar.pEllipser[datumPar.LocalEllips].F
                                                                        , datumPar.PPs, B, L
                                                                        , ref h, ref x, ref y, datumPar.PPs.North, datumPar.PPs.Eath);
                            }

                            if (datumPar.UserType >= 3)
                            {
                                h = 0;
                            }
                        }
                        else
                        {
                            //所有大地到空间不转换直大地到平面
                            if (datumPar.nVersion >= 17)
                            {
                                Coord.Btox((ProjectionEnum)datumPar.ProjModel, datumPar.SEAxis, datumPar.SEOblate, datumPar.PPs, B, L
                                                        , ref H, ref x, ref y, datumPar.PPs.North, datumPar.PPs.Eath);
                            }
                            else
                            {
                                Coord.Btox((ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.SouceEllips].A, tempPar.pEllipser[datumPar.SouceEllips].F
                                                    , datumPar.PPs, B, L
                                                    , ref H, ref x, ref y, datumPar.PPs.North, datumPar.PPs.Eath);
                            }
                            h = H;
                            Hellip = H;
                        }
                    }
                    //平转转换
                    if (datumPar.PaneModel != 0)
                    {
                        if (datumPar.PaneModel == (int)PaneEnum.Four)
                        {
                            // In processingmode 1 the four-parameter model adjusts the x, y from
                            // the datum branch; otherwise it is applied to orgx, orgy, the
                            // source-ellipsoid projection, and that result replaces x, y.
                            if (processingmode == 1)
                            {
                                xtox(datumPar.FPs, ref x, ref y);
                            }
                            else
                            {
                                xtox(datumPar.FPs, ref orgx, ref orgy);
                                x = orgx;
                                y = orgy;
                            }

                        }
                        if (datumPar.PaneModel == (int)PaneEnum.PolynomialFitting)
                        {
                            // Polynomial fitting corrects x and y through local copies that are
                            // written back.
                            double x1 = x;
                            double y1 = y;

                            Malaysian.CalPolyFitForward(ref x1,ref y1, datumPar.PolyFit);

                            x = x1;
                            y = y1;
                        }
                        else if (datumPar.PaneModel == (int)PaneEnum.TGO)
                        {
                            QUADATIA.CoordLib.Coord.TGO_xtox(datumPar.TFPs, ref x, ref y);
                        }
                        else if (datumPar.PaneModel == (int)PaneEnum.FreeSurvey)
                        {
                            QUADATIA.CoordLib.Coord.Free_xtox(datumPar.FFPs, ref x, ref y);

                        }
                        else if (datumPar.PaneModel == (int)PaneEnum.Grid)
                        {
                            // The plane grid applies only when a grid file name is set and the
                            // path on pXYGrid exists. GridFixXY takes its outputs in the order
                            // (fix_y, fix_x) and returns -1 when it has no correction, in which
                            // case x and y stay as they are.
                            if (datumPar.XYGridFile != null)
                            {
                                if (File.Exists(datumPar.pXYGrid.FilePath))
                                {
                                    double fix_x = 0;
                                    double fix_y = 0;
                                    // The interpolation model for the plane grid comes from
                                    // GridCorrectModel, not from the file extension as for the
                                    // height grid.
                                    datumPar.pXYGrid.Model = datumPar.GridCorrectModel;
                                    double is_fix = QUADATIA.CoordLib.Grid.GridFixXY(datumPar.pXYGrid, x, y
                                        , ref fix_y, ref fix_x);

                                    if (is_fix != -1)
                                    {
                                        x = x + fix_x;
                                        y = y + fix_y;
                                    }
                                }
                            }
                        }
                    }
                    // In processingmode 0 HFix restarts from the input height uft_H and evaluates
                    // at the source-projection input_x, input_y, so the height from the datum
                    // branch is dropped; otherwise it subtracts from the current h at the final x,
                    // y.
                    if (datumPar.HeightModel == (int)HighEnum.HFix && datumPar.HFixModel != (int)HFixEnum.None)
                    {
                        #region V15版本的校正模型
                        if (processingmode == 0)
                        {
                            h = uft_H;
                            h = h - HFixCalus((QUADATIA.CoordLib.Coord.HFixEnum)datumPar.HFixModel, datumPar.HPs, input_x, input_y);
                        }
                        else
                        {
                            h = h - HFixCalus((QUADATIA.CoordLib.Coord.HFixEnum)datumPar.HFixModel, datumPar.HPs, x, y);
                        }
                        #endregion
                    }
                    else if (datumPar.HeightModel == (int)HighEnum.TGO)
                    {
                        // The TGO height model is evaluated at the corrected plane x, y.
                        h = h - QUADATIA.CoordLib.Coord.TGOHFixCalus(datumPar.THPs, x, y);
                    }
                    else if (datumPar.HeightModel == (int)HighEnum.FreeSurvey)
                    {
                        // FreeSurvey is evaluated at B, L, which by now hold local-ellipsoid
                        // values if a spatial or polynomial branch ran.
                        h = h - QUADATIA.CoordLib.Coord.FreeHFixCalus(datumPar.FHPs, B, L);
                    }
                }
                else    //一步法，平面坐标直接转换
                {
                    // The one-step model projects on the source ellipsoid and then hands plane x,
                    // y and height h to XtoX with the Onetouch model, which treats them as the
                    // three coordinates of its transform.
                    if (datumPar.nVersion >= 17)
                    {
                        Coord.Btox((ProjectionEnum)datumPar.ProjModel, datumPar.SEAxis, datumPar.SEOblate, datumPar.PPs, B, L
                                                    , ref H, ref x, ref y, datumPar.PPs.North, datumPar.PPs.Eath);
                    }
                    else
                    {
                        Coord.Btox((ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.SouceEllips].A, tempPar.pEllipser[datumPar.SouceEllips].F
                                            , datumPar.PPs, B, L
                                            , ref H, ref x, ref y, datumPar.PPs.North, datumPar.PPs.Eath);
                    }
                    h = H;
                    Coord.XtoX((ConvertEnum)datumPar.ConvertModel, datumPar.SPs, ref x, ref y, ref h);
                }
            }
            #region 二次XY格网改正
            // The second XY grid runs after every path, including the latitude/longitude grid
            // path, with the same GridCorrectModel and (fix_y, fix_x) order as the first plane
            // grid.
            if (datumPar.IsEnable2ndXYGrid != 0)
            {
                if (datumPar.XYGridFile2 != "")
                {
                    // The path on pXYGrid2 is used as set; no application folders are searched for
                    // it.
                    if (File.Exists(datumPar.pXYGrid2.FilePath))
                    {
                        double fix_x = 0;
                        double fix_y = 0;
                        datumPar.pXYGrid2.Model = datumPar.GridCorrectModel;
                        double is_fix = QUADATIA.CoordLib.Grid.GridFixXY(datumPar.pXYGrid2, x, y
                            , ref fix_y, ref fix_x);

                        if (is_fix != -1)
                        {
                            x = x + fix_x;
                            y = y + fix_y;
                        }
                    }
                }
            }
            #endregion
            #region 二次高格网改正
            // The height grid replaces any earlier height rather than adjusting it: h becomes the
            // input height uft_H minus the grid value at the input src_B, src_L. It needs UserType
            // 1 or below and a file name longer than three characters, so a three-character
            // extension can be read.
            if (datumPar.HeightModel == (int)HighEnum.Grid && datumPar.UserType <= 1)
            {
                if (datumPar.HGridFile != "" && datumPar.HGridFile.Length > 3)
                {
                    string apppath = GetAppPath();

                    // The upper-cased last three characters choose the grid reader model: a name
                    // ending in .grd gives GRD and model 4. Any other extension leaves
                    // pHFixGrid.Model as it was.
                    switch (datumPar.HGridFile.Substring(datumPar.HGridFile.Length - 3, 3).ToUpper())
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
                    if (File.Exists(Path.Combine(apppath, "GeoPath", datumPar.HGridFile)))
                    {
                        datumPar.pHFixGrid.FilePath = Path.Combine(apppath, "GeoPath", datumPar.HGridFile);
                    }
                    else if (File.Exists(Path.Combine(apppath, "data", datumPar.HGridFile)))
                    {
                        datumPar.pHFixGrid.FilePath = Path.Combine(apppath, "data", datumPar.HGridFile);
                    }
                    double fix_h = QUADATIA.CoordLib.Grid.GridFixHeight(datumPar.pHFixGrid, src_B, src_L);
                    h = uft_H - fix_h;
                }
            }
            #endregion
        }

        /// <summary>
        /// 输出指定长度的空格字符
        /// </summary>
        /// <param name="iLength"></param>
        /// <returns></returns>
        static string SpaceStr(int iLength)
        {
            // Builds iLength spaces by repeated concatenation; zero or a negative length gives the
            // empty string.
            string sSpaceStr = string.Empty;
            if (iLength > 0)
            {
                for (int i = 0; i < iLength; i++)
                {
                    sSpaceStr += " ";
                }
            }
            return sSpaceStr;
        }
        /// <summary>
        /// 输出指定长度的字符串（居中的方式）
        /// </summary>
        /// <param name="strTemp"></param>
        /// <param name="len"></param>
        /// <returns></returns>
        public static string myPadCenter(string strTemp, int len)
        {
            //将string转化为byte()
            byte[] unicodeBytes = System.Text.Encoding.Default.GetBytes(strTemp);

            //获取需要的长度
            len = Math.Max(len, unicodeBytes.Length);

            // Widths are counted in bytes of Encoding.Default, not in characters, so a character
            // that encodes to two bytes takes two columns. Text already wider than len comes back
            // unpadded because len was raised to its byte length. Example: "AB" with len 7 has 2
            // bytes, so iHalf = 2 and iHalf2 = 3.
            int iHalf = (len - unicodeBytes.Length) / 2;

            // The odd leftover space goes on the right: the "AB" example gives two spaces, AB,
            // then three spaces.
            int iHalf2 = len - unicodeBytes.Length - iHalf;

            // The spaces are encoded and only the first iHalf bytes decoded; each space is one
            // byte, so this yields iHalf spaces.
            byte[] unicodeBytes2 = System.Text.Encoding.Default.GetBytes(SpaceStr(iHalf));
            string ResultStr = System.Text.Encoding.Default.GetString(unicodeBytes2, 0, iHalf);

            byte[] unicodeBytes3 = System.Text.Encoding.Default.GetBytes(SpaceStr(iHalf2));
            string ResultStr2 = System.Text.Encoding.Default.GetString(unicodeBytes3, 0, iHalf2);

            //返回补齐后的字符串
            return ResultStr + strTemp + ResultStr2;
        }
        /// <summary>
        /// 左端补齐指定长度
        /// </summary>
        /// <param name="strTemp"></param>
        /// <param name="len"></param>
        /// <returns></returns>
        public static string myPadLeft(string strTemp, int len)
        {
            //将string转化为byte()
            byte[] unicodeBytes = System.Text.Encoding.Default.GetBytes(strTemp);

            //获取需要的长度
            len = Math.Max(len, unicodeBytes.Length);

            // The padding is appended after the text, leaving the text at the left of the field:
            // "AB" with len 5 gives AB followed by three spaces. Bytes are counted as in
            // myPadCenter.
            int iHalf = (len - unicodeBytes.Length);


            byte[] unicodeBytes2 = System.Text.Encoding.Default.GetBytes(SpaceStr(iHalf));
            string ResultStr = System.Text.Encoding.Default.GetString(unicodeBytes2, 0, iHalf);

            return strTemp + ResultStr;
        }
        /// <summary>
        /// 右端补齐指定长度
        /// </summary>
        /// <param name="strTemp"></param>
        /// <param name="len"></param>
        /// <returns></returns>
        public static string myPadRight(string strTemp, int len)
        {
            //将string转化为byte()
            byte[] unicodeBytes = System.Text.Encoding.Default.GetBytes(strTemp);

            //获取需要的长度
            len = Math.Max(len, unicodeBytes.Length);

            // The padding goes before the text, right-aligning it: "AB" with len 5 gives three
            // spaces then AB.
            int iHalf = (len - unicodeBytes.Length);


            byte[] unicodeBytes2 = System.Text.Encoding.Default.GetBytes(SpaceStr(iHalf));
            string ResultStr = System.Text.Encoding.Default.GetString(unicodeBytes2, 0, iHalf);

            return ResultStr + strTemp;
        }
        /// <summary>
        /// 计算空间坐标（EAST）
        /// </summary>
        /// <param name="a">地球椭球长半径</param>
        /// <param name="f">扁率的倒数</param>
        /// <param name="B">纬度</param>
        /// <param name="L">经度</param>
        /// <param name="H">高，大地高</param>
        /// <param name="m_X">空间坐标X</param>
        /// <param name="m_Y">空间坐标Y</param>
        /// <param name="m_Z">空间坐标Z</param>
        public static void BtoX(double a, double f, double B, double L, double H, ref double m_X, ref double m_Y, ref double m_Z)
        {
            double W, N, et2;
            // f is the inverse flattening, so e² = 1 − (1 − 1/f)² = 2/f − 1/f².
            double e2 = 1 - Math.Pow(1 - 1 / f, 2);
            double semiMinor;
            // With e2formula 1, three exact (a, f) pairs take fixed e² constants, and any other
            // pair uses b = a(f − 1)/f and e² = (a² − b²)/a², algebraically the same as the
            // default. A pair matches only on exact equality of both doubles.
            if(e2formula == 1)
            {
                if (a == 6378137 && f == 298.2572236)
                {
                    e2 = 0.0066943799013;
                }
                else if (a == 6378245 && f == 298.3)
                {
                    e2 = 0.006693421622966;
                }
                else if (a == 6378140 && f == 298.257)
                {
                    e2 = 0.006694384999587974;
                }
                else
                {
                    semiMinor = a * ((f - 1) /f);
                    e2 = (a*a - semiMinor*semiMinor)/(a*a);
                }
            }
            // N is the prime-vertical radius of curvature at latitude B, which must be in radians.
            N = a / Math.Sqrt(1 - e2 * Math.Pow(Math.Sin(B), 2));
            double M = a * (1 - e2) / Math.Sqrt((Math.Pow((1 - e2 * Math.Pow(Math.Sin(B), 2)), 3)));
            et2 = Math.Sqrt(M * N);
            // Geodetic-to-Cartesian conversion. Example: B = 0, L = 0, H = 0 gives N = a, so X =
            // a, Y = 0, Z = 0.
            m_X = (N + H) * Math.Cos(B) * Math.Cos(L);
            m_Y = (N + H) * Math.Cos(B) * Math.Sin(L);
            m_Z = (N * (1 - e2) + H) * Math.Sin(B);
        }

        /// <summary>
        /// 计算大地空间
        /// </summary>
        /// <param name="A">长半径</param>
        /// <param name="f">扁率</param>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        /// <param name="Z"></param>
        /// <param name="B"></param>
        /// <param name="L"></param>
        /// <param name="H"></param>
        public static void XtoB(double A, double f, double X, double Y, double Z, ref double B, ref double L, ref double H)
        {
            double B0, E, B1, N, E_2;
            double a, semiMinor;
            // Here a is the semi-minor axis A(1 − 1/f) and E_2 the squared eccentricity; the
            // e2formula branch mirrors BtoX so both directions use the same e².
            a = A - A / f;
            E_2 = (A * A - a * a) / (A * A);
            if (e2formula == 1)
            {
                if (A == 6378137 && f == 298.2572236)
                {
                    E_2 = 0.0066943799013;
                }
                else if (A == 6378245 && f == 298.3)
                {
                    E_2 = 0.006693421622966;
                }
                else if (A == 6378140 && f == 298.257)
                {
                    E_2 = 0.006694384999587974;
                }
                else
                {
                    semiMinor = A * ((f - 1) / f);
                    E_2 = (A * A - semiMinor * semiMinor) / (A * A);
                }
            }
            // Longitude comes from Atn180to180 and lies in (−π, π].
            L = Atn180to180(Y, X);
            // Latitude is found by fixed-point iteration from B = 0: each pass recomputes N from
            // the previous latitude and sets B = atan((Z + N·e²·sin B1) / √(X² + Y²)), stopping
            // once successive values differ by no more than 1e-14 rad.
            B = 0; 
            do
            {
                B1 = B;
                // B still equals B1 here, so N uses the previous iterate.
                N = A * Math.Pow(1 - E_2 * Math.Pow(Math.Sin(B), 2), -0.5);
                B = Atn90to90((Z + N * E_2 * Math.Sin(B1)), Math.Pow((Math.Pow(X, 2) + Math.Pow(Y, 2)), 0.5));
            }
            while (Math.Abs(B - B1) > 0.00000000000001);
            E = A * Math.Pow(1 - E_2 * Math.Pow(Math.Sin(B), 2), -0.5);
            // Height is p / cos B − N with p = √(X² + Y²). Example: X = A, Y = Z = 0 gives L = 0,
            // B = 0 after one pass, and H = A − A = 0.
            H = Math.Pow((Math.Pow(X, 2) + Math.Pow(Y, 2)), 0.5) / Math.Cos(B) - E;
        }

        /// <summary>
        /// 反正切函数
        /// </summary>
        /// <param name="Y"></param>
        /// <param name="X"></param>
        /// <returns></returns>

        public static double Atn0to360(double Y, double X)
        {
            // Picks the quadrant from the signs of X and Y and returns an angle in [0, 2π); X =
            // −1, Y = −1 gives π + atan(1) = 5π/4, and both zero gives 0.
            double Atn = 0;
            if (X > 0 && Y > 0) { Atn = Math.Atan(Y / X); }
            if (X > 0 && Y < 0) { Atn = 2 * Math.PI + Math.Atan(Y / X); }
            if (X < 0 && Y > 0) { Atn = Math.PI + Math.Atan(Y / X); }
            if (X < 0 && Y < 0) { Atn = Math.PI + Math.Atan(Y / X); }
            if (X == 0 && Y > 0) { Atn = Math.PI / 2.0; }
            if (X == 0 && Y < 0) { Atn = 3.0 * Math.PI / 2.0; }
            if (X > 0 && Y == 0) { Atn = 0; }
            if (X < 0 && Y == 0) { Atn = Math.PI; }
            if (X == 0 && Y == 0) { Atn = 0; }
            return Atn;
        }

        /// <summary>
        /// 反正切函数
        /// </summary>
        /// <param name="Y"></param>
        /// <param name="X"></param>
        /// <returns></returns>
        public static double Atn180to180(double Y, double X)
        {
            double Atn = 0;
            if (X > 0 && Y > 0) { Atn = Math.Atan(Y / X); }
            if (X > 0 && Y < 0) { Atn = 2 * Math.PI + Math.Atan(Y / X); }
            if (X < 0 && Y > 0) { Atn = Math.PI + Math.Atan(Y / X); }
            if (X < 0 && Y < 0) { Atn = Math.PI + Math.Atan(Y / X); }
            if (X == 0 && Y > 0) { Atn = Math.PI / 2.0; }
            if (X == 0 && Y < 0) { Atn = 3.0 * Math.PI / 2.0; }
            if (X > 0 && Y == 0) { Atn = 0; }
            if (X < 0 && Y == 0) { Atn = Math.PI; }
            if (X == 0 && Y == 0) { Atn = 0; }
            // Angles above π are shifted down by 2π, giving the range (−π, π]: 5π/4 becomes −3π/4,
            // while X < 0, Y = 0 stays at π.
            if (Atn > Math.PI) { Atn = -(2.0 * Math.PI - Atn); }
            return Atn;
        }

        /// <summary>
        /// 反正切函数
        /// </summary>
        /// <param name="Y"></param>
        /// <param name="X"></param>
        /// <returns></returns>
        public static double Atn90to90(double Y, double X)
        {
            double Atn = 0;
            // A zero X gives ±π/2 by the sign of Y, or 0 when Y is also 0; otherwise atan(Y/X)
            // lies in (−π/2, π/2). XtoB passes a non-negative X, so there only the sign of Y
            // matters.
            if (X == 0)
            {
                if (Y > 0) Atn = Math.PI / 2.0;
                if (Y < 0) Atn = -Math.PI / 2.0;
            }
            else { Atn = Math.Atan(Y / X); }
            return Atn;
        }
        /// <summary>
        /// 空间坐标转换
        /// </summary>
        /// <param name="nModel"></param>
        /// <param name="sPar"></param>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        /// <param name="Z"></param>
        public static void XtoX(ConvertEnum nModel, QUADATIASevenPar sPar, ref double X, ref double Y, ref double Z)
        {
            // Bursa and Modensky share one path, with the static helmertformula choosing the
            // linear small-angle formula (0) or the full rotation matrix (any other value).
            // Onetouch goes to XtoX_Bursa_False and MolodenskiBadekas to the centred form; None
            // and any value without a case leave X, Y, Z unchanged.
            switch (nModel)
            {
                case ConvertEnum.None://无
                    break;
                case ConvertEnum.Bursa:
                    {
                        if (helmertformula == 0)
                        {
                            XtoX_Bursa_Simple__(sPar, ref X, ref Y, ref Z);
                        }
                        else
                        {
                            X2XBursa(sPar, ref X, ref Y, ref Z);
                        }
                        break;
                    }
                case ConvertEnum.Modensky:
                    {
                        if (helmertformula == 0)
                        {
                            XtoX_Bursa_Simple__(sPar, ref X, ref Y, ref Z);
                        }
                        else
                        {
                            X2XBursa(sPar, ref X, ref Y, ref Z);
                        }
                        break;
                    }
                case ConvertEnum.Onetouch://一步法
                    {
                        XtoX_Bursa_False(sPar, ref X, ref Y, ref Z);
                        break;
                    }
                case ConvertEnum.MolodenskiBadekas:
                    {
                        XtoX_MolodenskiBadekas(sPar, ref X, ref Y, ref Z);
                        break;
                    }
            }
            //加密
            if (Coord.IsEncrypted == 1)
            {
                sPar.Encrypt(sPar.EncryptionPWD);
            }
        }

        /// <summary>
        /// V11.0 Bursa sX
        /// </summary>
        /// <param name="sPar"></param>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        /// <param name="Z"></param>
        public static void XtoX_Bursa_Simple__(QUADATIASevenPar sPar, ref double X, ref double Y, ref double Z)
        {
            //解密
            if (Coord.IsEncrypted == 1)
            {
                // The parameter object is decrypted in place for the arithmetic and encrypted
                // again afterwards, so its fields are plain only during the call; the static flag,
                // not the object, decides whether this happens.
                sPar.Decrypt(sPar.EncryptionPWD);
            }
            // Linearised seven-parameter transform: K is in parts per million, so K = 2 gives a
            // scale of 1.000002, and the rotations WX, WY, WZ multiply the coordinates directly,
            // outside the scale. Example: DX = 1, K = 0, no rotation, X = 100 gives 101.
            double m_X = sPar.DX + (1 + sPar.K * 0.000001) * X + sPar.WZ * Y - sPar.WY * Z;
            double m_Y = sPar.DY + (1 + sPar.K * 0.000001) * Y - sPar.WZ * X + sPar.WX * Z;
            double m_Z = sPar.DZ + (1 + sPar.K * 0.000001) * Z + sPar.WY * X - sPar.WX * Y;
            // Results go through locals so that Y and Z are computed from the original X rather
            // than the updated one.
            X = m_X;
            Y = m_Y;
            Z = m_Z;
            //加密
            if (Coord.IsEncrypted == 1)
            {
                sPar.Encrypt(sPar.EncryptionPWD);
            }
        }
        /// <summary>
        /// V11.0  Molodenski-Badekas method
        /// </summary>
        /// <param name="sPar"></param>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        /// <param name="Z"></param>
        public static void XtoX_MolodenskiBadekas(QUADATIASevenPar sPar, ref double X, ref double Y, ref double Z)
        {
            //解密
            if (Coord.IsEncrypted == 1)
            {
                sPar.Decrypt(sPar.EncryptionPWD);
            }
            // Scale and rotation act about the centre (X0, Y0, Z0): the centre is subtracted, the
            // offsets are rotated and scaled, and the centre plus the shift is added back. A point
            // at the centre moves by exactly DX, DY, DZ.
            double m_X = sPar.DX + sPar.X0 + (1 + sPar.K * 0.000001) * (X - sPar.X0 + sPar.WZ * (Y - sPar.Y0) - sPar.WY * (Z - sPar.Z0));
            double m_Y = sPar.DY + sPar.Y0 + (1 + sPar.K * 0.000001) * (Y - sPar.Y0 - sPar.WZ * (X - sPar.X0) + sPar.WX * (Z - sPar.Z0));
            double m_Z = sPar.DZ + sPar.Z0 + (1 + sPar.K * 0.000001) * (Z - sPar.Z0 + sPar.WY * (X - sPar.X0) - sPar.WX * (Y - sPar.Y0));
            X = m_X;
            Y = m_Y;
            Z = m_Z;
            //加密
            if (Coord.IsEncrypted == 1)
            {
                sPar.Encrypt(sPar.EncryptionPWD);
            }
        }
        /// <summary>
        /// V10.0
        /// </summary>
        /// <param name="sPar"></param>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        /// <param name="Z"></param>
        public static void XtoX_Bursa_Simple111(QUADATIASevenPar sPar, ref double X, ref double Y, ref double Z)
        {
            //解密
            if (Coord.IsEncrypted == 1)
            {
                sPar.Decrypt(sPar.EncryptionPWD);
            }
            // Unlike XtoX_Bursa_Simple__, the scale here multiplies the rotation terms as well as
            // the coordinate.
            double m_X = sPar.DX + (1 + sPar.K * 0.000001) * (X + sPar.WZ * Y - sPar.WY * Z);
            double m_Y = sPar.DY + (1 + sPar.K * 0.000001) * (Y - sPar.WZ * X + sPar.WX * Z);
            double m_Z = sPar.DZ + (1 + sPar.K * 0.000001) * (Z + sPar.WY * X - sPar.WX * Y);
            X = m_X;
            Y = m_Y;
            Z = m_Z;
            //加密
            if (Coord.IsEncrypted == 1)
            {
                sPar.Encrypt(sPar.EncryptionPWD);
            }
        }

        /// <summary>
        /// 巴萨模式
        /// </summary>
        /// <param name="sPar"></param>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        /// <param name="Z"></param>
        public static void X2XBursa(QUADATIASevenPar sPar, ref double X, ref double Y, ref double Z)
        {
            //解密
            if (Coord.IsEncrypted == 1)
            {
                sPar.Decrypt(sPar.EncryptionPWD);
            }
            double result_X;
            double result_Y;
            double result_Z;
            // Full rotation matrix from the three angles in radians; with all three zero it is the
            // identity.
            double R11 = Math.Cos(sPar.WY) * Math.Cos(sPar.WZ);
            double R12 = Math.Cos(sPar.WY) * Math.Sin(sPar.WZ);
            double R13 = -Math.Sin(sPar.WY);
            double R21 = Math.Sin(sPar.WX) * Math.Sin(sPar.WY) * Math.Cos(sPar.WZ) - Math.Cos(sPar.WX) * Math.Sin(sPar.WZ);
            double R22 = Math.Sin(sPar.WX) * Math.Sin(sPar.WY) * Math.Sin(sPar.WZ) + Math.Cos(sPar.WX) * Math.Cos(sPar.WZ);
            double R23 = Math.Sin(sPar.WX) * Math.Cos(sPar.WY);
            double R31 = Math.Cos(sPar.WX) * Math.Sin(sPar.WY) * Math.Cos(sPar.WZ) + Math.Sin(sPar.WX) * Math.Sin(sPar.WZ);
            double R32 = Math.Cos(sPar.WX) * Math.Sin(sPar.WY) * Math.Sin(sPar.WZ) - Math.Sin(sPar.WX) * Math.Cos(sPar.WZ);
            double R33 = Math.Cos(sPar.WX) * Math.Cos(sPar.WY);
            // The order is rotate, then scale by 1 + K·1e-6, then add the shift; X2XBursa_Inverse
            // undoes these in reverse.
            result_X = R11 * X + R12 * Y + R13 * Z;
            result_Y = R21 * X + R22 * Y + R23 * Z;
            result_Z = R31 * X + R32 * Y + R33 * Z;
            result_X *= (1 + sPar.K * 0.000001);
            result_Y *= (1 + sPar.K * 0.000001);
            result_Z *= (1 + sPar.K * 0.000001);
            result_X = result_X + sPar.DX;
            result_Y = result_Y + sPar.DY;
            result_Z = result_Z + sPar.DZ;
            X = result_X;
            Y = result_Y;
            Z = result_Z;
            //加密
            if (Coord.IsEncrypted == 1)
            {
                sPar.Encrypt(sPar.EncryptionPWD);
            }
        }



        /// <summary>
        /// 巴萨模式  Inverse
        /// </summary>
        /// <param name="sPar"></param>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        /// <param name="Z"></param>
        public static void X2XBursa_Inverse(QUADATIASevenPar sPar, ref double X, ref double Y, ref double Z)
        {
            // P only carries the intermediate point between the unshift and the solve.
            ZHDPT P = new ZHDPT();
            //解密
            if (Coord.IsEncrypted == 1)
            {
                sPar.Decrypt(sPar.EncryptionPWD);
            }

            // The same rotation matrix as in X2XBursa, so the two stay inverses; a change to one
            // must be made in both.
            double R11 = Math.Cos(sPar.WY) * Math.Cos(sPar.WZ);
            double R12 = Math.Cos(sPar.WY) * Math.Sin(sPar.WZ);
            double R13 = -Math.Sin(sPar.WY);
            double R21 = Math.Sin(sPar.WX) * Math.Sin(sPar.WY) * Math.Cos(sPar.WZ) - Math.Cos(sPar.WX) * Math.Sin(sPar.WZ);
            double R22 = Math.Sin(sPar.WX) * Math.Sin(sPar.WY) * Math.Sin(sPar.WZ) + Math.Cos(sPar.WX) * Math.Cos(sPar.WZ);
            double R23 = Math.Sin(sPar.WX) * Math.Cos(sPar.WY);
            double R31 = Math.Cos(sPar.WX) * Math.Sin(sPar.WY) * Math.Cos(sPar.WZ) + Math.Sin(sPar.WX) * Math.Sin(sPar.WZ);
            double R32 = Math.Cos(sPar.WX) * Math.Sin(sPar.WY) * Math.Sin(sPar.WZ) - Math.Sin(sPar.WX) * Math.Cos(sPar.WZ);
            double R33 = Math.Cos(sPar.WX) * Math.Cos(sPar.WY);

            // Shift and scale are removed first, reversing the last two forward steps. Example:
            // zero angles, K = 0, shift (1, 2, 3) and input (101, 2, 3) give P = (100, 0, 0).
            P.X = X - sPar.DX;
            P.Y = Y - sPar.DY;
            P.Z = Z - sPar.DZ;
            P.X = P.X / (sPar.K * 0.000001 + 1);
            P.Y = P.Y / (sPar.K * 0.000001 + 1);
            P.Z = P.Z / (sPar.K * 0.000001 + 1);

            double[,] dzC = new double[3, 3];
            double[] dzL = new double[3];
            double[] dzX = new double[3];

            dzC[0, 0] = R11;
            dzC[0, 1] = R12;
            dzC[0, 2] = R13;
            dzC[1, 0] = R21;
            dzC[1, 1] = R22;
            dzC[1, 2] = R23;
            dzC[2, 0] = R31;
            dzC[2, 1] = R32;
            dzC[2, 2] = R33;
            dzL[0] = P.X;
            dzL[1] = P.Y;
            dzL[2] = P.Z;

            Matrix mC = new Matrix();
            Matrix mL = new Matrix();
            Matrix X_jieguo = new Matrix();
            Matrix Xstar = new Matrix();
            Matrix NxxC = new Matrix();
            Matrix NxxL = new Matrix();


            mC = new Matrix(dzC);
            mL = new Matrix(3, 1, dzL);

            // Solves R·v = P for the unrotated point through LEquations.GetRootsetGinv with
            // tolerance 1e-10 rather than transposing R; the solution is read from X_jieguo.
            Algorithm.LEquations equations = new Algorithm.LEquations(mC,mL);

            equations.GetRootsetGinv(X_jieguo, Xstar, NxxL, NxxC, 1e-10);
            dzX = X_jieguo.GetData();
            X = dzX[0];
            Y = dzX[1];
            Z = dzX[2];

            //加密
            if (Coord.IsEncrypted == 1)
            {
                sPar.Encrypt(sPar.EncryptionPWD);
            }
        }
    }
}
