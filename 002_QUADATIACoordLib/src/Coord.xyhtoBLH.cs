/*
 * Converts projected plane coordinates back to geodetic latitude, longitude and height, and also
 * to local geocentric X, Y, Z. xyhtoBLH removes the zone number from y and applies the optional
 * second XYZ and XY correction grids. It then either reads B and L from latitude/longitude
 * correction grids, or runs the plane fit, height fit and datum step that datumPar selects, and
 * ends with an optional height-anomaly grid. xyh2LocalXYZBLH follows a shorter path that uses only
 * the local ellipsoid. XYZ2LocalXYZBLH sends geocentric input through the forward conversion
 * BLHtoxyh and then into xyh2LocalXYZBLH. xyhtoBLH reads the static fields processingmode and
 * helmertformula and sets IsEncrypted, so its result depends on state shared across the partial
 * class Coord.
 */
using System;
using System.IO;
using CMathAligorithm;

namespace QUADATIA.CoordLib
{
    public partial class Coord
    {
        //计算平面坐标(投影面大地坐标)(x,y)至大地坐标(B,L,H)(参心坐标系)方法；
        public static void xyhtoBLH(QUADATIADatumPar datumPar, QUADATIATempPar tempPar, double x, double y, double h,
            ref double B, ref double L, ref double H)
        {
            // Set only when the latitude/longitude grid branch runs. When true, the plane fit,
            // height fit and datum step are skipped, and only the final height-anomaly grid can
            // still change H.
            bool blnUseBLGrid = false;
            // Stored in class-level static state, so the value stays set after this call returns
            // until another call overwrites it.
            IsEncrypted = datumPar.IsEncrypted;
            //去除带号
            DeleteReelNumber((ProjectionEnum)datumPar.ProjModel, datumPar.PPs, ref y);
            // fittedH stays at -1 until the plane height fitting branch stores its result, so -1
            // means "no fitted height" and a fitted height of exactly -1 would be ignored later.
            // uncorrectedX and uncorrectedY keep x and y after the zone number is removed but before
            // any grid correction, for the seven-parameter height fit.
            double X = 0, Y = 0, Z = 0, fittedH = -1, uncorrectedX = x, uncorrectedY = y;
            // H starts as the input height. In processing mode 0 with no datum model the
            // projection height is dropped, so this value, or a height fit below, is what comes
            // back.
            H = h;
            // x00 and y00 hold the plane point without its zone number and before any grid
            // correction. The plane height fit uses them when processingmode is not 0.
            double x00 = x;
            double y00 = y;
            //第二个格网修正
            if (datumPar.IsEnable2ndXYZGrid != 0)
            {
                // The grid is used only when a second-grid file name is set and the file at the
                // grid object's own path exists. Otherwise x, y and h pass through unchanged.
                if (datumPar.XYZGridFile2 != "")
                {
                    if (File.Exists(datumPar.pXYZGrid2.FilePath))
                    {
                        double gridDx, gridDy, gridDh;
                        gridDx = 0;
                        gridDy = 0;
                        gridDh = 0;
                        double trialH;
                        double trialX, trialY;
                        // Resets B, L and H, which replaces the input height that H was given
                        // above.
                        B = 0;
                        L = 0;
                        H = 0;
                        trialX = x;
                        trialY = y;
                        trialH = h;
                        // The interpolation model is copied from the datum's grid-correction
                        // setting on each call, overriding what the grid object held.
                        datumPar.pXYZGrid2.Model = datumPar.GridCorrectModel;
                        // The grid returns y before x in its ref arguments, so gridDy and gridDx are
                        // passed in that order. A return of -1 means the point is outside the grid
                        // or has no correction, and the point is left unchanged.
                        double fixResult = Grid.GridFixXYZ(datumPar.pXYZGrid2, x, y, ref gridDy, ref gridDx, ref gridDh);
                        if (fixResult != -1)
                        {
                            // The plane corrections are subtracted, while the height correction is
                            // added.
                            trialX -= gridDx;
                            trialY -= gridDy;
                            trialH += gridDh;
                        }
                        // Second lookup at the once-corrected point. The grid is indexed by
                        // corrected coordinates, so the first pass only estimates where the point
                        // lands; the correction read there is applied to the original x, y, h. The
                        // intermediate trialX, trialY, trialH are never used as the result.
                        fixResult = Grid.GridFixXYZ(datumPar.pXYZGrid2, trialX, trialY, ref gridDy, ref gridDx, ref gridDh);
                        // Only the second lookup changes x, y and h, so if it fails the point
                        // stays uncorrected even when the first lookup succeeded. For example, a
                        // first shift gridDx = 0.3 moves the trial point to x − 0.3, and only the
                        // shift read there is subtracted from the original x.
                        if (fixResult != -1)
                        {
                            x -= gridDx;
                            y -= gridDy;
                            h += gridDh;
                        }
                    }
                }
            }
            // The second plane-only grid runs after the XYZ grid, so it sees the already shifted x
            // and y. It uses the same two-lookup scheme with no height term.
            if (datumPar.IsEnable2ndXYGrid != 0)
            {
                if (datumPar.XYGridFile2 != "")
                {
                    if (File.Exists(datumPar.pXYGrid2.FilePath))
                    {
                        //平面格网修正
                        double gridDx, gridDy;
                        double trialX, trialY;
                        trialX = x;
                        trialY = y;
                        gridDx = 0;
                        gridDy = 0;
                        datumPar.pXYGrid2.Model = datumPar.GridCorrectModel;
                        double fixResult = Grid.GridFixXY(datumPar.pXYGrid2, x, y, ref gridDy, ref gridDx);
                        if (fixResult != -1)
                        {
                            trialX -= gridDx;
                            trialY -= gridDy;
                        }
                        fixResult = Grid.GridFixXY(datumPar.pXYGrid2, trialX, trialY, ref gridDy, ref gridDx);
                        if (fixResult != -1)
                        {
                            x -= gridDx;
                            y -= gridDy;
                        }
                    }
                }
            }


            // Needs both enable flags and both file names. This branch replaces every later plane,
            // height and datum step except the height-anomaly grid at the end.
            if (datumPar.IsEnableBGrid != 0 && datumPar.IsEnableLGrid != 0 && datumPar.BGridFile != "" && datumPar.LGridFile != "")
            {
                // From version 17 on, the ellipsoid axis and flattening come from fields of
                // datumPar; older versions index tempPar's ellipsoid table. Here the local
                // ellipsoid, the one the plane coordinates are projected on, gives the uncorrected
                // B, L, H.
                if (datumPar.nVersion >= 17)
                    xtoB((ProjectionEnum)datumPar.ProjModel, datumPar.LEAxis, datumPar.LEOblate, datumPar.PPs, x, y, h, ref B, ref L, ref H, datumPar.PPs.North, datumPar.PPs.Eath);
                else
                    xtoB((ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.LocalEllips].A, tempPar.pEllipser[datumPar.LocalEllips].F, datumPar.PPs, x, y, h, ref B, ref L, ref H, datumPar.PPs.North, datumPar.PPs.Eath);

                blnUseBLGrid = true;
                // Grid files are searched first in a GeoPath folder and then in a data folder
                // under the application path. If neither exists, FilePath keeps whatever it held
                // before.
                string pathRoot = Coord.GetAppPath();
                datumPar.pBFixGrid.Model = 4;//使用最邻近内插
                if (File.Exists(Path.Combine(pathRoot, "GeoPath", datumPar.BGridFile)))
                    datumPar.pBFixGrid.FilePath = Path.Combine(pathRoot, "GeoPath", datumPar.BGridFile);//纬度格网文件路径
                else if (File.Exists(Path.Combine(pathRoot, "data", datumPar.BGridFile)))
                    datumPar.pBFixGrid.FilePath = Path.Combine(pathRoot, "data", datumPar.BGridFile);

                double BCorrect = Grid.GridFixHeight(datumPar.pBFixGrid, B, L);//纬度从格网文件中获取改正值。
                // Divides by 10000 and then converts arc seconds to radians. For example, a grid
                // value of 36000000 becomes 3600 s, which is 1 degree, giving π/180 ≈ 0.01745.
                BCorrect = BCorrect / 10000 / 3600 / 180 * Math.PI;

                B = B + BCorrect;

                datumPar.pLFixGrid.Model = 4;//使用最邻近内插
                if (File.Exists(Path.Combine(pathRoot, "GeoPath", datumPar.LGridFile)))
                    datumPar.pLFixGrid.FilePath = Path.Combine(pathRoot, "GeoPath", datumPar.LGridFile);
                else if (File.Exists(Path.Combine(pathRoot, "data", datumPar.LGridFile)))
                    datumPar.pLFixGrid.FilePath = Path.Combine(pathRoot, "data", datumPar.LGridFile);

                // The longitude grid is queried with B already corrected, so swapping these two
                // steps would change the longitude lookup point.
                double LCorrect = Grid.GridFixHeight(datumPar.pLFixGrid, B, L);//经度从格网文件中获取改正值。
                LCorrect = LCorrect / 10000 / 3600 / 180 * Math.PI;

                L = L + LCorrect;
            }
            if (blnUseBLGrid == false)
            {
                // ConvertModel 3 skips plane fitting. Its else branch below instead applies
                // XtoX_Bursa to x, y and h.
                if (datumPar.ConvertModel != 3)
                {
                    // Each plane-fit model rewrites x and y in place. A PaneModel value not listed
                    // here leaves them unchanged.
                    if (datumPar.PaneModel != 0)
                    {
                        if (datumPar.PaneModel == 1)//平面拟合类型为 X，Y (四参数)
                            xtox_false(datumPar.FPs, ref x, ref y); //平面拟合正算
                        else if (datumPar.PaneModel == 5)//平面拟合类型为 双多项式
                            Malaysian.CalPolyFitBackward(ref x, ref y, datumPar.PolyFit);
                        else if (datumPar.PaneModel == 2)//平面拟合类型为 XYEB(七参数) 
                            TGO_xtox_false(datumPar.TFPs, ref x, ref y); //平面拟合坐标系统间转换正算
                        else if (datumPar.PaneModel == 4)//平面拟合类型为 相似性多项式
                            Free_xtox_false(datumPar.FFPs, ref x, ref y);//相似性多项式改正后的二维坐标正算
                        else if (datumPar.PaneModel == 6)//面拟合类型为 区域归化法
                            xtox_LGOOneStep_false(datumPar.KPs, ref x, ref y);//区域归化法发算相似性多项式改正后的二维坐标
                        else if (datumPar.PaneModel == 3)//平面拟合类型为 格网文件方式
                        {
                            // The name is checked only for null, and the grid object's file must
                            // exist. Unlike the second grids, only one lookup is made, and a
                            // return of -1 leaves x and y as they are.
                            if (datumPar.XYGridFile != null)
                            {
                                if (File.Exists(datumPar.pXYGrid.FilePath))
                                {
                                    double gridDx, gridDy;
                                    gridDx = 0;
                                    gridDy = 0;
                                    datumPar.pXYGrid.Model = datumPar.GridCorrectModel;
                                    double fixResult = Grid.GridFixXY(datumPar.pXYGrid, x, y, ref gridDy, ref gridDx);
                                    if (fixResult != -1)
                                    {
                                        x = x - gridDx;
                                        y = y - gridDy;
                                    }
                                }
                            }
                        }
                    }

                    if ((datumPar.HeightModel == 1) && (datumPar.HFixModel != 0))//高程拟合类型为平面拟合（高程异常）
                    { //后面的单面拟合和两面拟合在里面计算

                        // processingmode is a static field, so where the anomaly is taken depends
                        // on state set outside this method. In mode 0 with no datum model, the
                        // anomaly is read at the plane-fitted x and y.
                        if (processingmode == 0)
                        {
                            if (datumPar.ConvertModel != 0)
                            {
                                // B and L on the source ellipsoid are known only after the datum
                                // step below, which takes the anomaly there; h marks the fit.
                                H = h;
                            }
                            else
                            {
                                H = h + HFixCalus((HFixEnum)datumPar.HFixModel, datumPar.HPs, x, y); //平面拟合高程异常计算
                            }
                        }
                        else
                        {
                            // Other modes take the anomaly at the point before any grid or plane
                            // fit. They fold it into h so the datum step below carries the fitted
                            // height.
                            H = h + HFixCalus((HFixEnum)datumPar.HFixModel, datumPar.HPs, x00, y00); //平面拟合高程异常计算
                            h = H;
                        }
                        // The datum step overwrites H, so this value is kept to restore it
                        // afterwards. In mode 0 with a datum model it is just h, which marks the
                        // deferred fit.
                        fittedH = H;
                    }
                    else if (datumPar.HeightModel == 2)//七参数拟合（高程异常） 转换参数模块里高程拟合类型为xyeb（xyeb为七参数的意思)
                    {
                        // The seven-parameter height fit is read at the point before any grid
                        // correction and added into h, so every later step starts from the fitted
                        // height.
                        h += TGOHFixCalus(datumPar.THPs, uncorrectedX, uncorrectedY);
                        H = h;
                    }

                    if (datumPar.HeightModel == 4)//高程拟合类型为任意拟合修正计算H（高程异常）
                    {
                        // These B and L from the source ellipsoid only feed the free height fit;
                        // later projection steps compute them again.
                        if (datumPar.nVersion >= 17)
                            xtoB((ProjectionEnum)datumPar.ProjModel, datumPar.SEAxis, datumPar.SEOblate, datumPar.PPs, x, y, h, ref B, ref L, ref H, datumPar.PPs.North, datumPar.PPs.Eath);
                        else
                            xtoB((ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.SouceEllips].A, tempPar.pEllipser[datumPar.SouceEllips].F, datumPar.PPs, x, y, h, ref B, ref L, ref H, datumPar.PPs.North, datumPar.PPs.Eath);
                        h += FreeHFixCalus(datumPar.FHPs, B, L);
                        H = h;
                    }

                    // These models go through geocentric coordinates. The plane point becomes B, L
                    // on the local ellipsoid, then B, L, h become X, Y, Z, a Bursa or
                    // Molodensky-Badekas shift is applied, and X, Y, Z become B, L, H on the
                    // source ellipsoid.
                    if ((datumPar.ConvertModel == 1) || (datumPar.ConvertModel == 2) || (datumPar.ConvertModel == 5))
                    {//////三参数和布尔莎
                        if (datumPar.nVersion >= 17)
                            xtoB((ProjectionEnum)datumPar.ProjModel, datumPar.LEAxis, datumPar.LEOblate, datumPar.PPs, x, y, h, ref B, ref L, ref H, datumPar.PPs.North, datumPar.PPs.Eath);
                        else
                            xtoB((ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.LocalEllips].A, tempPar.pEllipser[datumPar.LocalEllips].F, datumPar.PPs, x, y, h, ref B, ref L, ref H, datumPar.PPs.North, datumPar.PPs.Eath);
                        // BtoX takes h, not the projection height that xtoB returned in H, so any
                        // fitted height folded into h is what the datum shift carries.
                        if (datumPar.nVersion >= 17)
                            BtoX(datumPar.LEAxis, datumPar.LEOblate, B, L, h, ref X, ref Y, ref Z);
                        else
                            BtoX(tempPar.pEllipser[datumPar.LocalEllips].A, tempPar.pEllipser[datumPar.LocalEllips].F, B, L, h, ref X, ref Y, ref Z);

                        if (datumPar.ConvertModel == 5)
                            XtoX_MolodenskiBadekas_Reverse(datumPar.SPs, ref X, ref Y, ref Z); //莫洛金斯基-巴德卡算法正向求值
                        else//85/15布尔莎正算
                        {
                            // helmertformula is a static field. A value of 0 selects the simple
                            // Bursa form, and any other value selects the inverse Bursa routine.
                            if (helmertformula == 0)
                                XtoX_Bursa_Simple_False__(datumPar.SPs, ref X, ref Y, ref Z);
                            else
                                X2XBursa_Inverse(datumPar.SPs, ref X, ref Y, ref Z);
                        }
                        if (datumPar.nVersion >= 17)
                            XtoB(datumPar.SEAxis, datumPar.SEOblate, X, Y, Z, ref B, ref L, ref H);
                        else
                            XtoB(tempPar.pEllipser[datumPar.SouceEllips].A, tempPar.pEllipser[datumPar.SouceEllips].F, X, Y, Z, ref B, ref L, ref H);
                        // Puts back the plane-fit height so the ellipsoidal height from the datum
                        // shift does not replace it. In mode 0 this value is derived again after
                        // the branch.
                        if (fittedH != -1)
                            H = fittedH;
                    }
                    else if (datumPar.ConvertModel == 4)
                    {
                        // Polynomial regression works on B, L, H directly, after projecting on the
                        // local ellipsoid.
                        if (datumPar.nVersion >= 17)
                            xtoB((ProjectionEnum)datumPar.ProjModel, datumPar.LEAxis, datumPar.LEOblate, datumPar.PPs, x, y, h, ref B, ref L, ref H, datumPar.PPs.North, datumPar.PPs.Eath);
                        else
                            xtoB((ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.LocalEllips].A, tempPar.pEllipser[datumPar.LocalEllips].F, datumPar.PPs, x, y, h, ref B, ref L, ref H, datumPar.PPs.North, datumPar.PPs.Eath);
                        // For ProjModel 0, 1 or 2 the regression takes the height that xtoB
                        // returned. Any other projection uses the input h instead.
                        if ((datumPar.ProjModel != 0) && (datumPar.ProjModel != 1)
                            && (datumPar.ProjModel != 2))
                        {
                            H = h;
                        }
                        Malaysian.CalPolyRegBackward(ref B, ref L, ref H, datumPar.PolyRegression);
                    }
                    else
                    {
                        // The remaining datum models, 0 and any unlisted value, apply no parameter
                        // shift. In mode 1 the point goes through geocentric X, Y, Z from the
                        // local ellipsoid to the source ellipsoid, with no shift in between.
                        if (processingmode == 1)
                        {
                            if (datumPar.nVersion >= 17)
                                xtoB((ProjectionEnum)datumPar.ProjModel, datumPar.LEAxis, datumPar.LEOblate, datumPar.PPs, x, y, h, ref B, ref L, ref H, datumPar.PPs.North, datumPar.PPs.Eath);
                            else
                                xtoB((ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.LocalEllips].A, tempPar.pEllipser[datumPar.LocalEllips].F, datumPar.PPs, x, y, h, ref B, ref L, ref H, datumPar.PPs.North, datumPar.PPs.Eath);
                            // Unlike the Bursa branch, BtoX here takes the H returned by xtoB
                            // rather than h.
                            if (datumPar.nVersion >= 17)
                                BtoX(datumPar.LEAxis, datumPar.LEOblate, B, L, H, ref X, ref Y, ref Z);
                            else
                                BtoX(tempPar.pEllipser[datumPar.LocalEllips].A, tempPar.pEllipser[datumPar.LocalEllips].F, B, L, H, ref X, ref Y, ref Z);
                            if (datumPar.nVersion >= 17)
                                XtoB(datumPar.SEAxis, datumPar.SEOblate, X, Y, Z, ref B, ref L, ref H);
                            else
                                XtoB(tempPar.pEllipser[datumPar.SouceEllips].A, tempPar.pEllipser[datumPar.SouceEllips].F, X, Y, Z, ref B, ref L, ref H);
                            if (processingmode == 0)
                            {
                                if ((datumPar.HeightModel != 1) || (datumPar.HFixModel == 0))
                                {
                                    H = h;
                                }
                            }
                        }
                        else
                        {
                            // Mode 0 projects straight on the source ellipsoid; the projection
                            // height goes into droppedH and is dropped, so H keeps the value set
                            // earlier.
                            double droppedH = 0;
                            if (datumPar.nVersion >= 17)
                                xtoB((ProjectionEnum)datumPar.ProjModel, datumPar.SEAxis, datumPar.SEOblate, datumPar.PPs, x, y, h, ref B, ref L, ref droppedH, datumPar.PPs.North, datumPar.PPs.Eath);
                            else
                                xtoB((ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.SouceEllips].A, tempPar.pEllipser[datumPar.SouceEllips].F, datumPar.PPs, x, y, h, ref B, ref L, ref droppedH, datumPar.PPs.North, datumPar.PPs.Eath);
                        }
                    }
                    // Processing mode 0 with a datum model: the plane height fit is evaluated,
                    // as in the forward conversion, at the source-ellipsoid projection of the B, L
                    // the datum step gave.
                    if ((fittedH != -1) && (processingmode == 0) && (datumPar.ConvertModel != 0))
                    {
                        double fitX, fitY;
                        fitX = 0;
                        fitY = 0;
                        // Btox projects B and L forward to fitX and fitY. It receives H by
                        // reference, but the next line overwrites H.
                        if (datumPar.nVersion >= 17)
                            Btox((ProjectionEnum)datumPar.ProjModel, datumPar.SEAxis, datumPar.SEOblate, datumPar.PPs, B, L, ref H, ref fitX, ref fitY, datumPar.PPs.North, datumPar.PPs.Eath);
                        else
                            Btox((ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.SouceEllips].A, tempPar.pEllipser[datumPar.SouceEllips].F, datumPar.PPs, B, L, ref H, ref fitX, ref fitY, datumPar.PPs.North, datumPar.PPs.Eath);
                        // On this path no fit was folded into h, so the anomaly is added only
                        // once.
                        H = h + HFixCalus((HFixEnum)datumPar.HFixModel, datumPar.HPs, fitX, fitY); //平面拟合高程异常计算
                    }
                }
                else
                {
                    // ConvertModel 3 applies the Bursa shift to x, y and h by reference before
                    // projecting on the source ellipsoid. No plane or height fit runs on this
                    // path.
                    XtoX_Bursa(datumPar.SPs, ref x, ref y, ref h);
                    if (datumPar.nVersion >= 17)
                        xtoB((ProjectionEnum)datumPar.ProjModel, datumPar.SEAxis, datumPar.SEOblate, datumPar.PPs, x, y, h, ref B, ref L, ref H, datumPar.PPs.North, datumPar.PPs.Eath);
                    else
                        xtoB((ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.SouceEllips].A, tempPar.pEllipser[datumPar.SouceEllips].F, datumPar.PPs, x, y, h, ref B, ref L, ref H, datumPar.PPs.North, datumPar.PPs.Eath);
                    // As in model 4, only projections 0, 1 and 2 keep the height from xtoB; the
                    // others take the shifted h.
                    if ((datumPar.ProjModel != 0) && (datumPar.ProjModel != 1)
                        && (datumPar.ProjModel != 2))
                    {
                        H = h;
                    }
                }

            }
            // Runs after either branch, including the latitude/longitude grid branch, but only for
            // UserType below 2. It uses the final B and L and sets H to h (as changed above) plus
            // the anomaly, replacing any height from the earlier steps.
            if ((datumPar.HeightModel == 3) && (datumPar.UserType < 2))//格网拟合（高程异常）
            {
                // A missing or empty path leaves H as the earlier steps set it.
                if (datumPar.pHFixGrid.FilePath != "" && File.Exists(datumPar.pHFixGrid.FilePath))
                {
                    double gridAnomaly;
                    // The grid format comes from the last three letters of the file name, as in the
                    // forward conversion: the header read leaves a datum code in Model.
                    switch (datumPar.HGridFile.Length > 3 ? datumPar.HGridFile.Substring(datumPar.HGridFile.Length - 3, 3).ToUpper() : "")
                    {
                        case "ZGF": datumPar.pHFixGrid.Model = 1; break;
                        case "GGF": datumPar.pHFixGrid.Model = 2; break;
                        case "BIN": datumPar.pHFixGrid.Model = 3; break;
                        case "GRD": datumPar.pHFixGrid.Model = 4; break;
                    }
                    gridAnomaly = Grid.GridFixHeight(datumPar.pHFixGrid, B, L);
                    H = gridAnomaly + h;
                }
            }
        }

        //计算平面坐标(x,y)至局部坐标BLH
        public static void xyh2LocalXYZBLH(QUADATIADatumPar datumPar, QUADATIATempPar tempPar, double x, double y, double h,
           ref double B, ref double L, ref double H, ref double X, ref double Y, ref double Z)
        {
            double x00 = x;//表示xy投影点
            double y00 = y;//表示xy投影点
            // Unlike xyhtoBLH, no zone number is removed here, so y is expected without it, as
            // XYZ2LocalXYZBLH supplies it. Only the four-parameter plane fit runs, and it runs
            // before the second XYZ grid.
            if (datumPar.PaneModel == 1)
                xtox_false(datumPar.FPs, ref x, ref y);

            // The same two-lookup second XYZ grid as in xyhtoBLH, here applied to the already
            // plane-fitted x and y. The second XY grid, the latitude/longitude grids and the
            // height fits do not run in this method.
            if (datumPar.IsEnable2ndXYZGrid != 0)
            {
                if (datumPar.XYZGridFile2 != "")
                {
                    if (File.Exists(datumPar.pXYZGrid2.FilePath))
                    {
                        double gridDx, gridDy, gridDh;
                        gridDx = 0;
                        gridDy = 0;
                        gridDh = 0;
                        double trialH;//中间量
                        double trialX, trialY;
                        B = 0;
                        L = 0;
                        H = 0;
                        trialX = x;
                        trialY = y;
                        trialH = h;
                        datumPar.pXYZGrid2.Model = datumPar.GridCorrectModel;
                        double fixResult = Grid.GridFixXYZ(datumPar.pXYZGrid2, x, y, ref gridDy, ref gridDx, ref gridDh);
                        if (fixResult != -1)
                        {
                            trialX -= gridDx;
                            trialY -= gridDy;
                            trialH += gridDh;
                        }
                        fixResult = Grid.GridFixXYZ(datumPar.pXYZGrid2, trialX, trialY, ref gridDy, ref gridDx, ref gridDh);
                        if (fixResult != -1)
                        {
                            x -= gridDx;
                            y -= gridDy;
                            h += gridDh;
                        }
                    }
                }
            }
            // The point is projected on the local ellipsoid only, and no datum shift to the source
            // ellipsoid is made, so B, L, H and X, Y, Z are all local.
            if (datumPar.nVersion >= 17)
                xtoB((ProjectionEnum)datumPar.ProjModel, datumPar.LEAxis, datumPar.LEOblate, datumPar.PPs, x, y, h, ref B, ref L, ref H, datumPar.PPs.North, datumPar.PPs.Eath);
            else
                xtoB((ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.LocalEllips].A, tempPar.pEllipser[datumPar.LocalEllips].F, datumPar.PPs, x, y, h, ref B, ref L, ref H, datumPar.PPs.North, datumPar.PPs.Eath);
            // The projection height is replaced by the grid-corrected h, and this H is what BtoX
            // uses for X, Y, Z.
            H = h;
            if (datumPar.nVersion >= 17)
                BtoX(datumPar.LEAxis, datumPar.LEOblate, B, L, H, ref X, ref Y, ref Z);
            else
                BtoX(tempPar.pEllipser[datumPar.LocalEllips].A, tempPar.pEllipser[datumPar.LocalEllips].F, B, L, H, ref X, ref Y, ref Z);
        }

        //测距进去的高程需要这样进行转换
        public static void XYZ2LocalXYZBLH(QUADATIADatumPar datumPar, QUADATIATempPar tempPar, double X84, double Y84, double Z84,
            ref double X, ref double Y, ref double Z,
            ref double B, ref double L, ref double H)
        {
            // The geocentric input is first turned into B, L, H on the source ellipsoid, the
            // ellipsoid the forward conversion starts from.
            double B1 = 0, L1 = 0, H1 = 0;
            if (datumPar.nVersion >= 17)
                XtoB(datumPar.SEAxis, datumPar.SEOblate, X84, Y84, Z84, ref B1, ref L1, ref H1);
            else
                XtoB(tempPar.pEllipser[datumPar.SouceEllips].A, tempPar.pEllipser[datumPar.SouceEllips].F, X84, Y84, Z84, ref B1, ref L1, ref H1);
            double planeX = 0, planeY = 0, planeH = 0;
            // BLHtoxyh runs the forward conversion with this datum, so its settings shape the
            // plane point before the local path below.
            BLHtoxyh(datumPar, tempPar, B1, L1, H1, ref planeX, ref planeY, ref planeH);
            // The forward result carries the zone number in y. It is removed here because
            // xyh2LocalXYZBLH does not remove it itself.
            DeleteReelNumber((ProjectionEnum)datumPar.ProjModel, datumPar.PPs, ref planeY);
            // Returns local-ellipsoid B, L, H and X, Y, Z for the same point. X84, Y84 and Z84 are
            // passed by value and stay unchanged.
            xyh2LocalXYZBLH(datumPar, tempPar, planeX, planeY, planeH, ref B, ref L, ref H, ref X, ref Y, ref Z);
        }
    }
}
