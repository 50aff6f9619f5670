/*
 * Converts geodetic B, L and H into plane coordinates x, y and a height h, following the options
 * held in a QUADATIADatumPar. Ddhrt, Agmqr and Bmaqr are numerical helpers: a stepping root search
 * that refines each sign change by bisection, and a Householder QR least-squares solver. BLHtoxyh
 * first applies a device and expiry gate when the parameters are encrypted. It then takes either a
 * latitude/longitude grid shift or a chain of datum conversion, plane correction and height
 * correction chosen by ConvertModel, PaneModel and HeightModel, followed by optional second grids,
 * a height grid and the final AddReelNumber step. It writes class-level fields such as IsEncrypted
 * and IsMsgBoxShowed, and stores models and file paths into the grid objects of datumPar, so calls
 * share that state.
 */
using System;
namespace QUADATIA.CoordLib
{
    public partial class Coord
    {
        //二分法求一元二次方程在指定区间上的根,如果有根
        static int Ddhrt(double a0, double a1, double a, double b, double h, double eps, double[] x, int m)
        {
            // Scans from a towards b in steps of h, evaluating ddhrtf(a0, a1, ·), and stores up to
            // m roots in x, returning how many were found; x needs room for m values. The loop
            // ends once n reaches m or fa passes b + h/2, so the last step may reach up to h/2
            // beyond b. Example: a = 0, b = 1, h = 0.1 visits 0, 0.1, … and stops when fa exceeds
            // 1.05.
            int n = 0;
            int i;
            double fa = a;
            // fa1 always holds the function value at fa; every branch that moves fa re-evaluates
            // or copies it so the sign test below stays valid.
            double fa1 = ddhrtf(a0, a1, fa);
            while (fa <= b + h / 2 && !(n == m))
            {
                //计算初始值fa1，主循环开始
                if (System.Math.Abs(fa1) < eps)
                {
                    // A point whose value is already within eps of zero counts as a root; fa then
                    // jumps h/2 past it so the same root is not recorded again at the next step.
                    n = n + 1;
                    x[n - 1] = fa;
                    fa = fa + h / 2;
                    fa1 = ddhrtf(a0, a1, fa);
                }
                //判断fa是否满足精度要求
                else
                {
                    double fb = fa + h;
                    double fb1 = ddhrtf(a0, a1, fb);
                    //计算fa+h相应的函数值
                    if (System.Math.Abs(fb1) < eps)
                    {
                        // Same rule for the right end of the step: record fb and restart the scan
                        // h/2 beyond it.
                        n = n + 1;
                        x[n - 1] = fb;
                        fa = (fb + h / 2);
                        fa1 = ddhrtf(a0, a1, fa);
                    }
                    //判断fa+h是否满足精度要求

                    else if (fa1 * fb1 > 0)
                    {
                        // No sign change within this step, so the right end becomes the new left
                        // end and its value is reused rather than recomputed.
                        fa1 = fb1;
                        fa = fb;
                    }
                    //判断点fa是否满足精度要求，满足，求出根
                    else
                    {
                        //如果点fa不满足精度要求，则fa 与fa+h的函数值异号
                        //即fa1*fb1小于0，则按二分法进一步计算
                        i = 0;
                        // The ends have opposite signs: halve [fa, fb] until it is narrower than
                        // eps or the midpoint value is within eps of zero, so eps serves both as
                        // function tolerance and interval tolerance; i is the exit flag.
                        while (i == 0)
                        {
                            if (System.Math.Abs(fb - fa) < eps)
                            {
                                // The root is the midpoint of the final bracket, and the scan
                                // resumes h/2 to the right of fb.
                                n = n + 1; x[n - 1] = (fb + fa) / 2;
                                fa = fb + h / 2;
                                fa1 = ddhrtf(a0, a1, fa);
                                i = 1;
                            }
                            // (end i==1)
                            else
                            {
                                double fm = (fb + fa) / 2;
                                double fm1 = ddhrtf(a0, a1, fm);
                                if (System.Math.Abs(fm1) < eps)
                                {
                                    // Writing x[n] before incrementing n fills the same slot that
                                    // x[n - 1] fills after incrementing in the other branches.
                                    x[n] = fm; n = n + 1; i = 1;
                                    fa = fm + h / 2;
                                    fa1 = ddhrtf(a0, a1, fa);
                                }
                                else if (fa1 * fm1 < 0)
                                {
                                    // Keep the half whose ends still have opposite signs: here the
                                    // root lies in [fa, fm], otherwise in [fm, fb].
                                    fb = fm; fb1 = fm1;
                                }
                                else
                                {
                                    fa = fm; fa1 = fm1;
                                }
                            }

                        }
                    }


                }

            }
            return n;

        }
        //用QR分解求解线性最小二乘问题，解存于b
        static int Agmqr(double[] a, int m, int n,
           double[] b, double[] q)
        {
            // Solves A·x ≈ b in the least-squares sense for an m × n matrix a stored row by row,
            // with m ≥ n. Bmaqr turns a into R and q into the m × m orthogonal Q; then Qᵀb is
            // formed and R·x = Qᵀb is solved by back substitution. The first n entries of b
            // receive the solution, and a and q are overwritten. Returns 0 when Bmaqr fails,
            // otherwise 1.
            int i, j; double u;
            double[] x = new double[n];
            i = Bmaqr(a, m, n, q);
            // On failure b is left as it was, though a and q may already be partly changed.
            if (i == 0) return (0);
            for (i = 0; i <= n - 1; i++)
            {
                u = 0.0;
                for (j = 0; j <= m - 1; j++)
                    u = u + q[j * m + i] * b[j];
                x[i] = u;
            }
            // a[n * n - 1] is R at row n - 1, column n - 1, the last diagonal entry, where back
            // substitution starts before moving upward.
            b[n - 1] = x[n - 1] / a[n * n - 1];
            for (i = n - 2; i >= 0; i--)
            {
                u = 0.0;
                for (j = i + 1; j <= n - 1; j++)
                    u = u + a[i * n + j] * b[j];
                // Each b[i] uses the already solved b[i + 1..n - 1]. The diagonal entries are the
                // alpha values set by Bmaqr, except the last one of a square matrix, which is
                // whatever the earlier reflections left there.
                b[i] = (x[i] - u) / a[i * n + i];
            }
            return (1);
        }
        //Householder变换法QR分解矩阵A，q返回正交矩阵Q，a返回上三角矩阵R
        static int Bmaqr(double[] a, int m, int n, double[] q)
        {
            // Householder QR of the m × n row-major matrix a. On return a holds R (upper triangle,
            // zeros below) and q holds the m × m orthogonal Q, also row-major. Returns 0 when m <
            // n or a column is rank deficient, otherwise 1.
            int i, j, k, kl, l, ll, nn, jj; double u, alpha, w, t;
            if (m < n) return (0);
            // q starts as the identity and each reflection below is applied to it, so q
            // accumulates Qᵀ until the transpose at the end.
            for (i = 0; i <= m - 1; i++)
                for (j = 0; j <= m - 1; j++)
                {
                    l = i * m + j; q[l] = 0.0;
                    if (i == j) q[l] = 1.0;
                }
            nn = n;
            // For a square matrix the last column has nothing below its diagonal, so only m - 1
            // reflections are needed.
            if (m == n) nn = m - 1;
            l = 0;
            while (l <= nn - 1)
            {
                // u becomes the largest magnitude in column l from the diagonal down; dividing by
                // it before squaring keeps the sum of squares from overflowing or underflowing.
                u = 0.0; ll = l * n + l;
                for (i = l; i <= m - 1; i++)
                {
                    w = System.Math.Abs(a[i * n + l]);
                    if (w > u) u = w;
                }
                alpha = 0.0;
                for (i = l; i <= m - 1; i++)
                {
                    t = a[i * n + l] / u;
                    alpha = alpha + t * t;
                }
                // alpha takes the sign opposite to a[ll], which avoids cancellation in alpha -
                // a[ll]. Example: column (3, 4) gives u = 4, squares of (0.75, 1) summing to
                // 1.5625, and since a[ll] > 0, alpha = -4 · 1.25 = -5.
                if (a[ll] > 0.0) u = -u;
                alpha = u * System.Math.Sqrt(alpha);
                // A column whose norm is negligible next to 1 counts as rank deficient, and the
                // factorisation gives up; an all-zero column gives 0/0 above, so alpha is NaN.
                if (double.IsNaN(alpha) || System.Math.Abs(alpha) + 1.0 == 1.0) return (0);
                // u is the norm of the column minus alpha on the diagonal. In the example, (8, 4)
                // has norm sqrt(2 · (-5) · (-5 - 3)) = sqrt(80), so dividing by it stores a unit
                // vector v in column l.
                u = System.Math.Sqrt(2.0 * alpha * (alpha - a[ll]));
                // When that norm is negligible, no reflection is applied for this column and its
                // entries stay as they are.
                if ((u + 1.0) != 1.0)
                {
                    a[ll] = (a[ll] - alpha) / u;
                    for (i = l + 1; i <= m - 1; i++)
                    {
                        kl = i * n + l; a[kl] = a[kl] / u;
                    }
                    // Applies I - 2vvᵀ to each column i of q, changing rows l..m-1 only, since v
                    // is zero above row l.
                    for (i = 0; i <= m - 1; i++)
                    {
                        t = 0.0;
                        for (jj = l; jj <= m - 1; jj++)
                            t = t + a[jj * n + l] * q[jj * m + i];
                        for (k = l; k <= m - 1; k++)
                        {
                            kl = k * m + i; q[kl] = q[kl] - 2.0 * t * a[k * n + l];
                        }
                    }
                    // Applies the same reflection to the remaining columns of a; this has to run
                    // while column l still holds v, before it is overwritten.
                    for (j = l + 1; j <= n - 1; j++)
                    {
                        t = 0.0;
                        for (jj = l; jj <= m - 1; jj++)
                            t = t + a[jj * n + l] * a[jj * n + j];
                        for (k = l; k <= m - 1; k++)
                        {
                            kl = k * n + j;
                            a[kl] = a[kl] - 2.0 * t * a[k * n + l];
                        }
                    }	//double_for3
                    // After reflection, column l is alpha on the diagonal and zero below, so those
                    // values are written directly in place of v.
                    a[ll] = alpha;
                    for (i = l + 1; i <= m - 1; i++) a[i * n + l] = 0.0;
                }

                l = l + 1;
            }
            //			教参1 page14,
            for (i = 0; i <= m - 2; i++)
                for (j = i + 1; j <= m - 1; j++)
                {
                    // Transposing turns the accumulated Qᵀ into Q, which is the layout Agmqr
                    // reads.
                    jj = i * m + j; kl = j * m + i;
                    t = q[jj]; q[jj] = q[kl]; q[kl] = t;
                }
            return (1);


        }
        /// <summary>
        /// Converts B, L, H to x, y, h. Below nVersion 17, ellipsoid constants are looked up in
        /// tempPar.pEllipser by index; from 17 on, SEAxis/SEOblate (source) and LEAxis/LEOblate
        /// (local) from datumPar are used, a choice repeated at every projection and conversion. B,
        /// L and H are overwritten as conversions proceed, while Bx, Lx, Hx and inputH keep the
        /// inputs for later steps. On a failed device or expiry check x, y and h are set to -9999
        /// and the method returns, so callers must test for that value. B and L are in radians,
        /// since radian grid shifts are subtracted from them.
        /// </summary>
        public static void BLHtoxyh(QUADATIADatumPar datumPar, QUADATIATempPar tempPar, double B, double L, double H, ref double x, ref double y, ref double h)
        {

            //判断是否处于网格拟合的“拟合点解算”状态
            bool IsNotShift = false;
            // The flag is copied into a class-level field, so it outlives this call.
            IsEncrypted = datumPar.IsEncrypted;
            if (IsEncrypted == 1)
            {
                //判断接收机是否有效 
                if (datumPar.IsLimitDevice == true)
                {
                    // The allowed IDs are one comma-separated string compared exactly with
                    // ReceiverID; entries are not trimmed, so a space after a comma keeps that
                    // entry from matching.
                    string[] ss = datumPar.LimitedDeviceID.Split(',');
                    bool isOK = false;
                    for (int i = 0; i < ss.Length; i++)
                    {
                        if (ss[i] == ReceiverID)
                        {
                            isOK = true;
                            break;
                        }
                    }
                    if (isOK==false)
                    {
                        x = -9999;
                        y = -9999;
                        h = -9999;
                        return;
                    }
                }


                //判断是否过期
                DateTime expirDate = new DateTime(datumPar.expirDateYear, datumPar.expirDateMonth, datumPar.expirDateDay);
                // Today's date is built from the class-level Now_Year, Now_Month and Now_Day, and
                // DateTime throws if either date is invalid. The parameters still pass on the
                // expiry day itself, since only a strictly earlier expiry fails.
                DateTime nowDate = new DateTime(Now_Year, Now_Month, Now_Day);
                if (expirDate < nowDate)
                {

                    // IsMsgBoxShowed is class-level, so the warning appears once and later expired
                    // calls return silently.
                    if (IsMsgBoxShowed == false)
                    {
                        System.Windows.Forms.MessageBox.Show("参数文件已过期!");
                        IsMsgBoxShowed = true;
                    }

                    x = -9999;
                    y = -9999;
                    h = -9999;
                    return;
                }
            }


            double xx = 0;
            double yy = 0;
            double zz = 0;
            // inputH keeps the input height; the field and geoid-grid height paths use it after H has
            // been changed.
            double inputH = H;
            //计算
            double pX = 0;
            // pX and pY receive the source-ellipsoid projection of the unconverted input, which
            // the field-mode height fit uses.
            double pY = 0;
            double Bx = B;
            double Lx = L;
            double Hx = H;
            double correctedB = 0;
            double correctedL = 0;
            // h starts as the input height and is the result wherever no later step changes it.
            h = H;
            // The latitude/longitude grid path needs both grids enabled and named. When taken, x
            // and y come from the shifted B and L projected on the local ellipsoid, and IsNotShift
            // keeps the conversion chain below from running.
            if (datumPar.IsEnableBGrid != 0 && datumPar.IsEnableLGrid != 0 && datumPar.BGridFile != "" && datumPar.LGridFile != "")
            {
                string path = GetAppPath();
                datumPar.pBFixGrid.Model = 4;
                // The grid file is searched under GeoPath and then under data, below the
                // application path; if neither exists, FilePath keeps whatever it already held.
                if (System.IO.File.Exists(System.IO.Path.Combine(path, "GeoPath", datumPar.BGridFile)))
                {
                    datumPar.pBFixGrid.FilePath = System.IO.Path.Combine(path, "GeoPath", datumPar.BGridFile);
                }
                else
                {
                    if (System.IO.File.Exists(System.IO.Path.Combine(path, "data", datumPar.BGridFile)))
                    {
                        datumPar.pBFixGrid.FilePath = System.IO.Path.Combine(path, "data", datumPar.BGridFile);
                    }
                }

                double delB = Grid.GridFixHeight(datumPar.pBFixGrid, Bx, Lx);

                // The grid value is divided by 10000, read as arc-seconds and converted to
                // radians. Example: 36000 → 3.6″ → 0.001° → about 1.745e-5 rad.
                delB = delB / 10000 / 3600 / 180 * Math.PI;
                correctedB = Bx - delB;
                datumPar.pLFixGrid.Model = 4;
                if (System.IO.File.Exists(System.IO.Path.Combine(path, "GeoPath", datumPar.LGridFile)))
                {
                    datumPar.pLFixGrid.FilePath = System.IO.Path.Combine(path, "GeoPath", datumPar.LGridFile);
                }
                else
                {
                    if (System.IO.File.Exists(System.IO.Path.Combine(path, "data", datumPar.LGridFile)))
                    {
                        datumPar.pLFixGrid.FilePath = System.IO.Path.Combine(path, "data", datumPar.LGridFile);
                    }
                }


                // Both shifts are looked up at the original Bx, Lx, not at the corrected latitude.
                double delL = Grid.GridFixHeight(datumPar.pLFixGrid, Bx, Lx);

                delL = delL / 10000 / 3600 / 180 * Math.PI;

                correctedL = Lx - delL;
                if (datumPar.nVersion >= 17)
                {
                    // H is passed by ref so Btox may change it; h was copied earlier and is not
                    // affected here.
                    Btox((ProjectionEnum)datumPar.ProjModel, datumPar.LEAxis, datumPar.LEOblate, datumPar.PPs, correctedB, correctedL, ref H, ref x, ref y, datumPar.PPs.North, datumPar.PPs.Eath);
                }
                else
                {
                    Btox((ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.LocalEllips].A, tempPar.pEllipser[datumPar.LocalEllips].F, datumPar.PPs, correctedB, correctedL, ref H, ref x, ref y, datumPar.PPs.North, datumPar.PPs.Eath);
                }

                IsNotShift = true;
            }


            //先将BL转化为平面坐标用于下面的计算
            if (datumPar.nVersion >= 17)
            {
                // This projection runs on every path, including the grid path.
                Btox((ProjectionEnum)datumPar.ProjModel, datumPar.SEAxis, datumPar.SEOblate, datumPar.PPs, B, L, ref h, ref pX, ref pY, datumPar.PPs.North, datumPar.PPs.Eath);
            }
            else
            {
                Btox((ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.SouceEllips].A, tempPar.pEllipser[datumPar.SouceEllips].F, datumPar.PPs, B, L, ref h, ref pX, ref pY, datumPar.PPs.North, datumPar.PPs.Eath);
            }

            //投影变形改正
            if (IsNotShift == false)
            {
                // ConvertModel 3 takes the final else, which projects on the source ellipsoid and
                // converts in the plane. All other values run datum conversion, plane correction
                // and height correction below.
                if (datumPar.ConvertModel != 3)
                {
                    // llx and lly hold the source projection of the original point, with their own
                    // height variable, so the field-mode plane corrections start from unconverted
                    // coordinates.
                    double lH = Hx;
                    double llx = 0;
                    double lly = 0;
                    if (datumPar.nVersion >= 17)
                    {
                        Btox((ProjectionEnum)datumPar.ProjModel, datumPar.SEAxis, datumPar.SEOblate, datumPar.PPs, Bx, Lx, ref lH, ref llx, ref lly, datumPar.PPs.North, datumPar.PPs.Eath);
                    }
                    else
                    {
                        Btox((ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.SouceEllips].A, tempPar.pEllipser[datumPar.SouceEllips].F, datumPar.PPs, Bx, Lx, ref lH, ref llx, ref lly, datumPar.PPs.North, datumPar.PPs.Eath);
                    }

                    //转换
                    if (datumPar.ConvertModel == 1 || datumPar.ConvertModel == 2 || datumPar.ConvertModel == 5)
                    {
                        if (datumPar.nVersion >= 17)
                        {
                            // Models 1, 2 and 5 go through Cartesian coordinates: the source
                            // ellipsoid to X, Y, Z, a shift by SPs, then back to B, L, H on the
                            // local ellipsoid, replacing B, L and H.
                            BtoX(datumPar.SEAxis, datumPar.SEOblate, B, L, H, ref xx, ref yy, ref zz);
                        }
                        else
                        {
                            BtoX(tempPar.pEllipser[datumPar.SouceEllips].A, tempPar.pEllipser[datumPar.SouceEllips].F, B, L, H, ref xx, ref yy, ref zz);
                        }

                        XtoX((ConvertEnum)datumPar.ConvertModel, datumPar.SPs, ref xx, ref yy, ref zz);

                        if (datumPar.nVersion >= 17)
                        {
                            XtoB(datumPar.LEAxis, datumPar.LEOblate, xx, yy, zz, ref B, ref L, ref H);
                        }
                        else
                        {
                            XtoB(tempPar.pEllipser[datumPar.LocalEllips].A, tempPar.pEllipser[datumPar.LocalEllips].F, xx, yy, zz, ref B, ref L, ref H);
                        }

                        // h takes the converted height before Btox gets a chance to change H.
                        h = H;
                        if (datumPar.nVersion >= 17)
                        {
                            Btox((ProjectionEnum)datumPar.ProjModel, datumPar.LEAxis, datumPar.LEOblate, datumPar.PPs, B, L, ref H, ref x, ref y, datumPar.PPs.North, datumPar.PPs.Eath);
                        }
                        else
                        {
                            Btox((ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.LocalEllips].A, tempPar.pEllipser[datumPar.LocalEllips].F, datumPar.PPs, B, L, ref H, ref x, ref y, datumPar.PPs.North, datumPar.PPs.Eath);
                        }

                        //只取绝对高程，UserType =3.
                        if (datumPar.UserType >= 3)
                        {
                            // Any UserType from 3 upward yields h = 0, whatever the conversion
                            // produced.
                            h = 0;
                        }
                    }
                    else if (datumPar.ConvertModel == 4)
                    {
                        //多项式
                        Malaysian.CalPolyRegForward(ref B, ref L, ref H, datumPar.PolyRegression);
                        // The polynomial replaces B, L and H directly, without a Cartesian step.
                        h = H;
                        if (datumPar.nVersion >= 17)
                        {
                            Btox((ProjectionEnum)datumPar.ProjModel, datumPar.LEAxis, datumPar.LEOblate, datumPar.PPs, B, L, ref H, ref x, ref y, datumPar.PPs.North, datumPar.PPs.Eath);
                        }
                        else
                        {
                            Btox((ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.LocalEllips].A, tempPar.pEllipser[datumPar.LocalEllips].F, datumPar.PPs, B, L, ref H, ref x, ref y, datumPar.PPs.North, datumPar.PPs.Eath);
                        }

                        //只取绝对高程，UserType =3.
                        if (datumPar.UserType >= 3)
                        {
                            h = 0;
                        }
                    }
                    else
                    {
                        //布尔沙七参数

                        if (Coord.processingmode == 1)
                        {
                            //后处理
                            QUADATIASevenPar sP = new QUADATIASevenPar();
                            // With all seven parameters zero, the Cartesian round trip only moves
                            // the point from the source ellipsoid to the local one.
                            sP.DX = 0;
                            sP.DY = 0;
                            sP.DZ = 0;
                            sP.WX = 0;
                            sP.WZ = 0;
                            sP.WY = 0;
                            sP.K = 0;
                            if (datumPar.IsEncrypted == 1)
                            {
                                sP.EncryptionPWD = datumPar.EncryptionPWD;
                                // When the parameter file is encrypted, the zero set is encrypted
                                // with the same password before XtoX uses it.
                                sP.Encrypt(datumPar.EncryptionPWD);
                            }
                            if (datumPar.nVersion >= 17)
                            {
                                BtoX(datumPar.SEAxis, datumPar.SEOblate, B, L, H, ref xx, ref yy, ref zz);
                            }
                            else
                            {
                                BtoX(tempPar.pEllipser[datumPar.SouceEllips].A, tempPar.pEllipser[datumPar.SouceEllips].F, B, L, H, ref xx, ref yy, ref zz);
                            }
                            
                            XtoX(ConvertEnum.Bursa, sP, ref xx, ref yy, ref zz);

                            if (datumPar.nVersion >= 17)
                            {
                                XtoB(datumPar.LEAxis, datumPar.LEOblate, xx, yy, zz, ref B, ref L, ref H);
                            }
                            else
                            {
                                XtoB(tempPar.pEllipser[datumPar.LocalEllips].A, tempPar.pEllipser[datumPar.LocalEllips].F, xx, yy, zz, ref B, ref L, ref H);
                            }

                            h = H;
                            if (datumPar.nVersion >= 17)
                            {
                                // Here h, not H, is passed by ref, so Btox may change h directly.
                                Btox((ProjectionEnum)datumPar.ProjModel, datumPar.LEAxis, datumPar.LEOblate, datumPar.PPs, B, L, ref h, ref x, ref y, datumPar.PPs.North, datumPar.PPs.Eath);
                            }
                            else
                            {
                                Btox((ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.LocalEllips].A, tempPar.pEllipser[datumPar.LocalEllips].F, datumPar.PPs, B, L, ref h, ref x, ref y, datumPar.PPs.North, datumPar.PPs.Eath);
                            }

                            //只取绝对高程，UserType =3.
                            if (datumPar.UserType >= 3)
                            {
                                h = 0;
                            }
                        }
                        else
                        {
                            //野外

                            if (datumPar.nVersion >= 17)
                            {
                                // Field mode projects on the source ellipsoid with no datum
                                // change; any shift then comes from the plane corrections below.
                                Btox((ProjectionEnum)datumPar.ProjModel, datumPar.SEAxis, datumPar.SEOblate, datumPar.PPs, B, L, ref H, ref x, ref y, datumPar.PPs.North, datumPar.PPs.Eath);
                            }
                            else
                            {
                                Btox((ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.SouceEllips].A, tempPar.pEllipser[datumPar.SouceEllips].F, datumPar.PPs, B, L, ref H, ref x, ref y, datumPar.PPs.North, datumPar.PPs.Eath);
                            }

                            h = H;
                        }



                    }



                    //投影变形改正
                    if (datumPar.PaneModel != 0)
                    {
                        //求X方向投影变形尺度比需用的值
                        double Xver = llx;
                        // Xver and Yver start as the source projection of the original point;
                        // where a field-mode correction transforms them, they replace x and y,
                        // discarding the conversion result above.
                        double Yver = lly;
                        // In post-processing the correction works on the converted x, y; in the
                        // field it works on Xver, Yver.
                        if (datumPar.PaneModel == 1)
                        {
                            //正常高

                            if (Coord.processingmode == 1)
                            {
                                //后处理

                                xtox(datumPar.FPs, ref x, ref y);
                            }
                            else
                            {
                                //野外
                                xtox(datumPar.FPs, ref Xver, ref Yver);
                                x = Xver;
                                y = Yver;
                            }

                        }
                        if (datumPar.PaneModel == 6)
                        {
                            //正常高一步法投影变形

                            if (Coord.processingmode == 1)
                            {
                                //后处理

                                xtox_LGOOneStep(datumPar.KPs, ref x, ref y);
                            }
                            else
                            {
                                //野外
                                xtox_LGOOneStep(datumPar.KPs, ref Xver, ref Yver);
                                x = Xver;
                                y = Yver;
                            }

                        }
                        if (datumPar.PaneModel == 5)
                        {
                            //多项式拟合
                            Malaysian.CalPolyFitForward(ref x, ref y, datumPar.PolyFit);
                        }
                        else if (datumPar.PaneModel == 2)
                        {
                            //椭球高
                            TGO_xtox(datumPar.TFPs, ref x, ref y);
                        }
                        else if (datumPar.PaneModel == 4)
                        {
                            //自由
                            Free_xtox(datumPar.FFPs, ref Xver, ref Yver);

                            // The free model uses Xver and Yver in both processing modes.
                            x = Xver;
                            y = Yver;
                        }
                        else if (datumPar.PaneModel == 3)
                        {
                            //格网
                            if (datumPar.XYGridFile != null)
                            {
                                if (System.IO.File.Exists(datumPar.pXYGrid.FilePath) == true)
                                {
                                    double dlt_x = 0;
                                    double dlt_y = 0;
                                    datumPar.pXYGrid.Model = datumPar.GridCorrectModel;
                                    // GridFixXY takes the y delta before the x delta; a return of
                                    // -1 leaves x and y unchanged. The model is copied from
                                    // GridCorrectModel on every call.
                                    double val = Grid.GridFixXY(datumPar.pXYGrid, x, y, ref dlt_y, ref dlt_x);
                                    if (val != -1)
                                    {
                                        x = x + dlt_x;
                                        y = y + dlt_y;
                                    }
                                }
                            }
                        }
                    }//end 投影变形改正

                    //高程改正
                    if (datumPar.HeightModel == 1 && datumPar.HFixModel != 0)
                    {
                        // Field mode discards the converted height, restarting from inputH and
                        // using the fitted value at the source plane position pX, pY;
                        // post-processing subtracts the value at the converted x, y from the
                        // current h.
                        if (Coord.processingmode == 0)
                        {
                            //野外

                            h = inputH;
                            h = h - HFixCalus((HFixEnum)datumPar.HFixModel, datumPar.HPs, pX, pY);
                        }
                        else
                        {
                            //后处理
                            h = h - HFixCalus((HFixEnum)datumPar.HFixModel, datumPar.HPs, x, y);
                        }
                    }
                    else if (datumPar.HeightModel == 2)
                    {
                        //椭球高
                        h = h - TGOHFixCalus(datumPar.THPs, x, y);
                    }
                    else if (datumPar.HeightModel == 4)
                    {
                        //自由
                        h = h - FreeHFixCalus(datumPar.FHPs, B, L);
                    }

                }
                else
                {
                    //只存在参数转换

                    if (datumPar.nVersion >= 17)
                    {
                        // Projection uses the source ellipsoid, and the conversion is then done on
                        // plane values only.
                        Btox((ProjectionEnum)datumPar.ProjModel, datumPar.SEAxis, datumPar.SEOblate, datumPar.PPs, B, L, ref H, ref x, ref y, datumPar.PPs.North, datumPar.PPs.Eath);
                    }
                    else
                    {
                        Btox((ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.SouceEllips].A, tempPar.pEllipser[datumPar.SouceEllips].F, datumPar.PPs, B, L, ref H, ref x, ref y, datumPar.PPs.North, datumPar.PPs.Eath);
                    }

                    h = H;
                    // XtoX receives x, y and h where the other branches pass Cartesian X, Y, Z.
                    XtoX((ConvertEnum)datumPar.ConvertModel, datumPar.SPs, ref x, ref y, ref h);
                }
            }
            // The second XY grid runs on every path, including the latitude/longitude grid path,
            // after all other plane corrections.
            if (datumPar.IsEnable2ndXYGrid != 0)
            {
                if (datumPar.XYGridFile2 != "")
                {
                    if (System.IO.File.Exists(datumPar.pXYGrid2.FilePath) == true)
                    {
                        double dlt_x = 0;
                        double dlt_y = 0;
                        datumPar.pXYGrid2.Model = datumPar.GridCorrectModel;
                        // Same call pattern as the first XY grid: the y delta comes first, and -1
                        // means no correction.
                        double val = Grid.GridFixXY(datumPar.pXYGrid2, x, y, ref dlt_y, ref dlt_x);
                        if (val != -1)
                        {
                            x = x + dlt_x;
                            y = y + dlt_y;
                        }
                    }
                }
            }
            if (datumPar.IsEnable2ndXYZGrid != 0)
            {
                if (datumPar.XYZGridFile2 != "")
                {
                    if (System.IO.File.Exists(datumPar.pXYZGrid2.FilePath) == true)
                    {
                        // The XYZ grid applies only after a Cartesian datum conversion (models 1,
                        // 2, 5); its plane deltas are added while its height delta is subtracted.
                        if (datumPar.ConvertModel == 1 || datumPar.ConvertModel == 2 || datumPar.ConvertModel == 5)
                        {
                            double dlt_x = 0;
                            double dlt_y = 0;
                            double dlt_h = 0;
                            datumPar.pXYZGrid2.Model = datumPar.GridCorrectModel;
                            double val = Grid.GridFixXYZ(datumPar.pXYZGrid2, x, y, ref dlt_y, ref dlt_x, ref dlt_h);
                            if (val != -1)
                            {
                                x = x + dlt_x;
                                y = y + dlt_y;
                                h = h - dlt_h;
                            }
                        }
                    }
                }
            }


            //用格网数据高程异常数据进一步转换

            if (datumPar.HeightModel == 3 && datumPar.UserType <= 1)
            {
                // The height grid is used only for HeightModel 3 with UserType up to 1, and the
                // length check keeps Substring inside the name. Example: "a.ggf" gives "GGF" and
                // Model 2; an unknown extension leaves Model unchanged.
                if (datumPar.HGridFile != "" && datumPar.HGridFile.Length > 3)
                {
                    string path = GetAppPath();
                    string gridExtension = datumPar.HGridFile.Substring(datumPar.HGridFile.Length - 3, 3).ToUpper();
                    switch (gridExtension)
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
                        default:
                            break;
                    }



                    if (System.IO.File.Exists(System.IO.Path.Combine(path, "GeoPath", datumPar.HGridFile)))
                    {
                        datumPar.pHFixGrid.FilePath = System.IO.Path.Combine(path, "GeoPath", datumPar.HGridFile);
                    }
                    else
                    {
                        if (System.IO.File.Exists(System.IO.Path.Combine(path, "data", datumPar.HGridFile)))
                        {
                            datumPar.pHFixGrid.FilePath = System.IO.Path.Combine(path, "data", datumPar.HGridFile);
                        }
                    }

                    // If neither folder holds the file, an earlier FilePath may still point to an
                    // existing file, and that file is used.
                    if (System.IO.File.Exists(datumPar.pHFixGrid.FilePath))
                    {
                        double dlt = Grid.GridFixHeight(datumPar.pHFixGrid, Bx, Lx);
                        // The result is inputH minus the grid value at the original Bx, Lx,
                        // replacing any height computed above.
                        h = inputH - dlt;
                    }
                }

            }
            //高斯投影三度分带带号的增减

            AddReelNumber((ProjectionEnum)datumPar.ProjModel, datumPar.PPs, ref y);

        }

    }
}
