/*
 * Fits height-anomaly surfaces and planar coordinate transformation parameters to control points
 * by least squares, and evaluates a fitted height surface at new points. The public GetHFixPar
 * overloads route to constant, plane, quadric or one-step fits. The plane and quadric fits shift X
 * and Y so the last point is the origin, iterate a normal-equation solve, and return the
 * parameters with that origin, an RMS, a unit-weight sigma and the parameter covariance D.
 * HFixCalus takes the same model, parameters and D to compute a height anomaly and its sigma at
 * one point, so it must receive the output of the matching fit. The four-parameter routines find
 * rotation and scale in closed form from centred sums, then the translation through Agmqr, whose
 * nonzero result the code treats as success, reading the solution from the front of the
 * observation array.
 */
using System;
using System.Collections.Generic;
using Algorithm;


namespace QUADATIA.CoordLib
{
    public partial class Coord
    {
        #region ==求出最小二乘拟合正常高高程异常平面点计算法==



        /// <summary>
        /// Fits Z − H = A + B·x + C·y by iterated least squares, where x and y are measured from
        /// the last input point. rms, sigma and D receive the residual RMS, the unit-weight
        /// standard deviation and the parameter covariance from the final pass. An empty array
        /// fails on the index nNum − 1.
        /// </summary>
        private static ZHDHFixPar GetHFixParPlane(QUADATIACalusH[] iXYHh, ref double rms, ref double sigma, ref Matrix D)
        {
            int nNum = iXYHh.Length;
            
            // The last point becomes the local origin and is returned as X0 and Y0; HFixCalus
            // subtracts them again, so the slopes apply to the same shifted coordinates. Example:
            // points (100,200), (110,200), (100,210) become (0,−10), (10,−10), (0,0).
            double A0 = iXYHh[nNum - 1].X;
            double B0 = iXYHh[nNum - 1].Y;
            // The shift is written back into the caller's array elements, so after the call the
            // array no longer holds the original coordinates.
            for (int i = 0; i < nNum; i++)
            {
                iXYHh[i].X = iXYHh[i].X - A0;
                iXYHh[i].Y = iXYHh[i].Y - B0;
            }


            // Current estimates of A, B and C. The first pass starts from zero, so its correction
            // is the full solution.
            double[] nPara = new double[3];            //0,1,2
            nPara[0] = 0.0;
            nPara[1] = 0.0;
            nPara[2] = 0.0;

            Matrix XX = new Matrix(nNum, 1);            //矫正数
            Matrix Qxx = new Matrix(0, 0);            //权阵
            double dSigxy = 1.0;                    //单位权线性
            double dSigz = 100.0;                //Z的标准差

            int nCount = 0;
            double dRMS = 0.0;
            double dSigma = 1E6;      //单位权方差



            double V2 = 0.0;
            // One 1×1 weight per point, all set to 1, so the weighted sums equal the unweighted
            // ones.
            List<Matrix> qq = new List<Matrix>();              //权阵，1*1
            for (int i = 0; i < nNum; i++)
            {
                Matrix m = new Matrix(1, 1);
                m[0, 0] = 1.0;
                qq.Add(m);
            }

            long count_fix = 0;
            double V2s = 0;

            // Each pass computes misclosures against the current nPara, solves for a correction XX
            // and adds it. Because the model is linear in its parameters, the second pass normally
            // yields corrections near zero and ends the loop.
            do
            {


                // The accumulators are recreated on every pass, so sums from earlier passes do not
                // carry over into the new normal equations.
                Matrix N = new Matrix(3, 3);                //法矩阵3*3	
                Matrix W = new Matrix(3, 1);                //3*1
                Matrix WW = new Matrix(3, 1);               //常数项W3*1	
                Matrix n = new Matrix(1, 3);                //n1*3 B阵
                Matrix lb = new Matrix(1, 1);               //1*1 L阵


                V2 = 0.0;
                V2s = 0;
                for (int i = 0; i < nNum; i++)
                {
                    n[0, 0] = 1.0;
                    n[0, 1] = iXYHh[i].X;
                    n[0, 2] = iXYHh[i].Y;
                    // Misclosure of point i: observed Z − H minus the current model value at the
                    // point's shifted coordinates.
                    lb[0, 0] = iXYHh[i].Z - iXYHh[i].H - (n[0, 0] * nPara[0] + n[0, 1] * nPara[1] + n[0, 2] * nPara[2]);
                    // V2 collects the plain sum of squared misclosures and V2s the weighted sum;
                    // with unit weights the two match.
                    V2 += (lb.Transpose() * lb)[0, 0];
                    V2s += (lb.Transpose() * qq[i] * lb)[0, 0];
                    // Builds the normal matrix N = Σ nᵀqn and the right side W = Σ nᵀq·lb. WW is
                    // the unweighted counterpart, used for the RMS.
                    N += n.Transpose() * qq[i] * n;
                    W += n.Transpose() * qq[i] * lb;
                    WW += n.Transpose() * lb;
                }
                int r = N.ComputeRankGauss();

                Matrix A = new Matrix(N);
                Matrix ss = new Matrix();
                Matrix uu = new Matrix();
                Matrix vv = new Matrix();
                // Qxx is replaced only when InvertUV reports success. Otherwise the product below
                // uses the value from the previous pass, or the initial 0×0 matrix on the first
                // pass.
                if (A.InvertUV(ss, uu, vv, vv.Eps))
                {
                    Qxx = ss;
                }

                // Parameter correction XX = N⁻¹W.
                XX = Qxx * W;

                // Subtracting Wᵀ·XX from the misclosure sum of squares gives the residual sum of
                // squares after the correction.
                V2s = V2s - (W.Transpose() * XX)[0, 0];

                // With exactly three points the fit has no redundancy, so sigma is set to 0 rather
                // than dividing by zero.
                if (nNum - 3 == 0)
                {
                    V2s = 0;
                }
                else
                {
                    // Unit-weight standard deviation over nNum − 3 degrees of freedom.
                    V2s = Math.Sqrt(V2s / (nNum - 3));

                }

                V2 = V2 - (WW.Transpose() * XX)[0, 0];



                // The RMS divides by all points, not by the degrees of freedom. With 4 points and
                // a residual sum of 0.0004 it gives 0.01, while sigma gives 0.02.
                V2 = Math.Sqrt(V2 / nNum);
                dSigz = V2;
                dSigxy = V2s;
                // The parameter covariance is the cofactor matrix scaled by sigma²; HFixCalus
                // propagates it to single points.
                Matrix D1 = Qxx * (V2s * V2s);
                D = D1;
                for (int i = 0; i < 3; i++)
                {
                    nPara[i] = nPara[i] + XX[i, 0];





                }

                // Stops after 10 passes, or earlier once a pass has |ΔA| ≤ 0.005 and both |ΔB| and
                // |ΔC| ≤ 1e−7.
                count_fix++;
            } while (count_fix < 10 && (Math.Abs(XX[0, 0]) > (0.005) || Math.Abs(XX[1, 0]) > (0.0000001) || Math.Abs(XX[2, 0]) > (0.0000001)));

            // Only the values from the last pass are reported.
            rms = V2;
            sigma = V2s;



            // D, E and F keep their default values, and the plane branch of HFixCalus does not
            // read them.
            ZHDHFixPar par = new ZHDHFixPar
            {
                A = nPara[0],
                B = nPara[1],
                C = nPara[2],
                X0 = A0,
                Y0 = B0
            };
            return par;
        }

        /// <summary>
        /// Same iterated scheme as the plane fit, but with the quadric model Z − H = A + Bx + Cy +
        /// Dx² + Ey² + Fxy in coordinates shifted to the last point. Six parameters need at least
        /// six points for a unique solution. The shift is again written into the caller's array.
        /// </summary>
        private static ZHDHFixPar GetHFixParCurve(QUADATIACalusH[] iXYHh, ref double rms, ref double sigma, ref Matrix D)
        {
            int nNum = iXYHh.Length;
            double[] nPara = new double[6];            //0,1,2,3,4,5
            
            // The origin is the last point, returned as X0 and Y0.
            double A0 = iXYHh[nNum - 1].X;
            double B0 = iXYHh[nNum - 1].Y;
            for (int i = 0; i < nNum; i++)
            {
                iXYHh[i].X = iXYHh[i].X - A0;
                iXYHh[i].Y = iXYHh[i].Y - B0;
            }


            Matrix XX = new Matrix(nNum, 1);            //矫正数
            Matrix Qxx = new Matrix(0, 0);            //权阵
            double dSigxy = 1.0;                    //单位权线性
            double dSigz = 100.0;                //Z的标准差

            int nCount = 0;
            double dRMS = 0.0;
            double dSigma = 1E6;      //单位权方差



            double V2 = 0.0;
            List<Matrix> qq = new List<Matrix>();              //权阵，1*1
            for (int i = 0; i < nNum; i++)
            {
                Matrix m = new Matrix(1, 1);
                m[0, 0] = 1.0;
                qq.Add(m);
            }
            long count_fix = 0;
            double V2s = 0;
            do
            {
                // Fresh 6×6 and 6×1 accumulators for each pass.
                Matrix N = new Matrix(6, 6);                //法矩阵6*6	
                Matrix W = new Matrix(6, 1);                //6*1
                Matrix WW = new Matrix(6, 1);               //常数项W6*1	
                Matrix n = new Matrix(1, 6);                //n1*6 B阵
                Matrix lb = new Matrix(1, 1);               //1*1 L阵

                V2 = 0.0;
                V2s = 0;
                for (int i = 0; i < nNum; i++)
                {
                    n[0, 0] = 1.0;
                    n[0, 1] = iXYHh[i].X;
                    n[0, 2] = iXYHh[i].Y;
                    // The quadratic columns come in the order x², y², xy, matching D, E and F in
                    // the result and the row HFixCalus builds.
                    n[0, 3] = iXYHh[i].X * iXYHh[i].X;
                    n[0, 4] = iXYHh[i].Y * iXYHh[i].Y;
                    n[0, 5] = iXYHh[i].X * iXYHh[i].Y;
                    lb[0, 0] = iXYHh[i].Z - iXYHh[i].H - (n[0, 0] * nPara[0] + n[0, 1] * nPara[1] + n[0, 2] * nPara[2] + n[0, 3] * nPara[3] + n[0, 4] * nPara[4] + n[0, 5] * nPara[5]);
                    V2 += (lb.Transpose() * lb)[0, 0];
                    V2s += (lb.Transpose() * qq[i] * lb)[0, 0];
                    N += n.Transpose() * qq[i] * n;
                    W += n.Transpose() * qq[i] * lb;
                    WW += n.Transpose() * lb;
                }
                int r = N.ComputeRankGauss();

                Matrix A = new Matrix(N);
                Matrix ss = new Matrix();
                Matrix uu = new Matrix();
                Matrix vv = new Matrix();
                if (A.InvertUV(ss, uu, vv, vv.Eps))
                {
                    Qxx = ss;
                }

                XX = Qxx * W;

                V2s = V2s - (W.Transpose() * XX)[0, 0];

                // Six points leave no redundancy, so sigma becomes 0.
                if (nNum - 6 == 0)
                {
                    V2s = 0;
                }
                else
                {
                    // Unit-weight standard deviation over nNum − 6 degrees of freedom.
                    V2s = Math.Sqrt(V2s / (nNum - 6));

                }

                V2 = V2 - (WW.Transpose() * XX)[0, 0];



                // RMS over all points, as in the plane fit.
                V2 = Math.Sqrt(V2 / nNum);
                dSigz = V2;
                dSigxy = V2s;
                Matrix D1 = Qxx * (V2s * V2s);
                D = D1;
                for (int i = 0; i < 6; i++)
                {
                    nPara[i] = nPara[i] + XX[i, 0];

                }
                // Continues while any of the six corrections exceeds its threshold (0.005 for A,
                // 1e−7 for the rest), up to 10 passes.
                count_fix++;
            } while (count_fix < 10 && (Math.Abs(XX[0, 0]) > (0.005) || Math.Abs(XX[1, 0]) > (0.0000001) || Math.Abs(XX[2, 0]) > (0.0000001)
                || Math.Abs(XX[3, 0]) > (0.0000001) || Math.Abs(XX[4, 0]) > (0.0000001) || Math.Abs(XX[5, 0]) > (0.0000001)));

            rms = V2;
            sigma = V2s;

            // The origin and all six coefficients are returned together; HFixCalus must subtract
            // X0 and Y0 before applying them.
            ZHDHFixPar par = new ZHDHFixPar
            {
                A = nPara[0],
                B = nPara[1],
                C = nPara[2],
                D = nPara[3],
                E = nPara[4],
                F = nPara[5],
                X0 = A0,
                Y0 = B0
            };
            return par;
        }

        #endregion END

        #region ==外部接口部分==


        /// <summary>
        /// Fits height-anomaly parameters for the chosen model and reports through par, D, rms and
        /// sigma. It returns false when any coefficient is NaN, in which case par is reset to its
        /// default. It also returns false on any exception, such as the out-of-range index the
        /// plane or quadric fit hits on an empty array.
        /// </summary>
        public static bool GetHFixPar(QUADATIACalusH[] pXYZArray, HFixEnum Model, ref ZHDHFixPar par, ref Matrix D, ref double rms, ref double sigma)
        {
            try
            {
                // Two points cannot fix a plane, so a third point is built beside them, giving the
                // fit three non-collinear points.
                if (Model == HFixEnum.Pane && pXYZArray.Length == 2)
                {
                    //求出两个计算点的垂足点
                    QUADATIACalusH p1 = pXYZArray[0];
                    QUADATIACalusH p2 = pXYZArray[1];
                    double deltx = p2.X - p1.X;
                    double delty = p2.Y - p1.Y;
                    // Direction angle of p1→p2 measured from the X axis, brought into [0, 2π) by
                    // quadrant.
                    double h = Math.Atan(Math.Abs(delty) / Math.Abs(deltx));
                    if (deltx >= 0 && delty >= 0) h = h;
                    else if (deltx <= 0 && delty >= 0) h = Math.PI - h;
                    else if (deltx >= 0 && delty <= 0) h = Math.PI * 2 - h;
                    else if (deltx <= 0 && delty <= 0) h = Math.PI + h;
                    if (h >= 2 * Math.PI) h = h - 2 * Math.PI;
                    if (h < 0) h = h + 2 * Math.PI;
                    // t1 equals h + π/2, the direction turned a quarter turn counter-clockwise
                    // from p1→p2, then normalised to [0, 2π).
                    double t1 = h - Math.PI / 2 + Math.PI;
                    if (t1 >= Math.PI * 2) t1 = t1 - Math.PI * 2;
                    if (t1 < 0) t1 = t1 + Math.PI * 2;
                    // p3 lies at distance |p1p2| from p1 along t1. Example: p1 (0,0) and p2 (3,4)
                    // give h ≈ 0.927, m = 5 and p3 ≈ (−4, 3).
                    double m = Math.Sqrt(delty * delty + deltx * deltx);
                    double xf = p1.X + m * Math.Cos(t1);
                    double yf = p1.Y + m * Math.Sin(t1);

                    QUADATIACalusH p3 = new QUADATIACalusH();
                    p3.X = xf;
                    p3.Y = yf;
                    // The new point takes the mean Z and the mean H of the two given points.
                    p3.Z = (p1.Z + p2.Z) / 2;
                    p3.H = (p1.H + p2.H) / 2;

                    // The fit then runs on this three-point array, which leaves no redundancy, so
                    // sigma comes back as 0.
                    pXYZArray = new QUADATIACalusH[3] { p1, p2, p3 };
                }

                // Models without a case here, such as None, leave par as the caller passed it
                // before the NaN check.
                switch (Model)
                {

                    
                    case HFixEnum.Constant://常数拟合法
                        par = GetHFixParConstant(pXYZArray, ref rms, ref sigma, ref D);
                        break;
                    case HFixEnum.Pane: //平面拟合法
                        // The plane fit shifts the coordinates in pXYZArray in place.
                        par = GetHFixParPlane(pXYZArray, ref rms, ref sigma, ref D); ;
                        break;
                    case HFixEnum.Curve://二次曲面拟合法
                        par = GetHFixParCurve(pXYZArray, ref rms, ref sigma, ref D); ;
                        break;
                    case HFixEnum.OneStep://二次曲面拟合法（一步法）
                        par = par = GetHFixParOneStep(pXYZArray, ref rms, ref sigma, ref D);
                        break;
                }

                // A NaN in any of the six coefficients counts as failure. For the plane fit, D, E
                // and F are left at their defaults, so only A, B and C can trip this check.
                if (double.IsNaN(par.A) || double.IsNaN(par.B) || double.IsNaN(par.C) || double.IsNaN(par.D) || double.IsNaN(par.E) || double.IsNaN(par.F))
                {
                    par = new ZHDHFixPar();
                    return false;
                }

            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 计算单一点H
        /// </summary>
        /// <param name="Model">拟合方法</param>
        /// <param name="par">拟合参数</param>
        /// <param name="x">X</param>
        /// <param name="y">Y</param>
        /// <param name="D">参数协因数</param>
        /// <param name="sigma">当前点的精度</param>
        /// <returns>高程异常值</returns>
        public static double HFixCalus(HFixEnum Model, ZHDHFixPar par, double x, double y, Matrix D, ref double sigma)
        {
            // When IsEncrypted is 1, the parameters are decrypted with par's own EncryptionPWD
            // before use and encrypted again before returning.
            if (IsEncrypted == 1)
            {
                par.Decrypt(par.EncryptionPWD); ;
            }
            double xx = x;
            double yy = y;
            // Moves the point into the same local frame the fit used, so X0 and Y0 must come from
            // the same fit as the coefficients.
            x = x - par.X0;
            y = y - par.Y0;
            double h = 0;
            double[] tempB = new double[] { };
            Matrix B = new Matrix(0, 0);
            Matrix TempD = new Matrix(0, 0);
            // Each case builds the design row B for the point and propagates D to sigma =
            // √(B·D·Bᵀ). Models without a case here return 0 and leave sigma as passed.
            switch (Model)
            {
                case HFixEnum.None:
                    h = 0;
                    break;
                case HFixEnum.Constant://常数拟合法
                    tempB = new double[1];
                    tempB[0] = 1.0;
                    B = new Matrix(1, 1, tempB);
                    // For the constant model B is [1], so sigma equals √D[0,0] at every point.
                    TempD = B * D * B.Transpose();
                    sigma = Math.Sqrt(TempD[0, 0]);
                    // processingmode selects the sign of the returned constant.
                    if (processingmode == 0)
                    {
                        h = par.A;
                    }
                    else
                    {
                        h = -par.A;
                    }
                    break;
                case HFixEnum.Pane: //平面拟合法
                    tempB = new double[3];
                    tempB[0] = 1.0;
                    tempB[1] = x;
                    tempB[2] = y;
                    B = new Matrix(1, 3, tempB);
                    TempD = B * D * B.Transpose();
                    sigma = Math.Sqrt(TempD[0, 0]);
                    // Example: A = 2, B = 0.001, C = −0.002, X0 = 100, Y0 = 210 and the point
                    // (150, 200) give x = 50, y = −10 and h = 2 + 0.05 + 0.02 = 2.07.
                    h = par.A + par.B * x + par.C * y;
                    break;
                case HFixEnum.Curve://二次曲面拟合法
                    tempB = new double[6];
                    tempB[0] = 1.0;
                    tempB[1] = x;
                    tempB[2] = y;
                    tempB[3] = x * x;
                    tempB[4] = y * y;
                    tempB[5] = x * y;
                    // The row order 1, x, y, x², y², xy must match the columns used in
                    // GetHFixParCurve, or D would be paired with the wrong terms.
                    B = new Matrix(1, 6, tempB);
                    TempD = B * D * B.Transpose();
                    sigma = Math.Sqrt(TempD[0, 0]);
                    h = par.A + par.B * x + par.C * y + par.D * System.Math.Pow(x, 2) + par.E * System.Math.Pow(y, 2) + par.F * x * y;
                    break;
            }
            if (IsEncrypted == 1)
            {
                par.Encrypt(par.EncryptionPWD); ;
            }
            return h;
        }

        #region 老的计算方式
        /// <summary>
        /// Older entry point that creates its own rms, sigma and D and does not return them. nUsed
        /// must lie between 1 and the array length, or the method returns false.
        /// </summary>
        public static bool GetHFixPar(QUADATIACalusH[] pXYZArray, int nUsed, HFixEnum Model, ref ZHDHFixPar par)
        {
            double rms = 0;
            double sigma = 0;
            Matrix D = new Matrix(0, 0);
            try
            {
                if (nUsed > pXYZArray.Length || nUsed < 1) return false;

                // The parameter count for each model sizes the design matrix; other models leave
                // it at 0.
                int nParam = 0;
                switch (Model)
                {
                    case HFixEnum.Constant:
                        nParam = 1;
                        break;
                    case HFixEnum.Pane:
                        nParam = 3;
                        break;
                    case HFixEnum.Curve:
                        nParam = 6;
                        break;

                }
                // nA holds the design matrix row by row, with nUsed rows of nParam columns; nL
                // holds one observation per row.
                double[] nA = new double[nUsed * nParam];
                double[] nL = new double[nUsed];
                double[] nP = new double[nUsed * nUsed];
                int iRow = nUsed;
                int iCol = nParam;
                int info = 0;
                switch (Model)
                {
                    case HFixEnum.Constant:
                        // Constant model: every design row is the single value 1, so one constant
                        // is fitted to the observations of the first nUsed points.
                        for (int i = 0; i < nUsed; i++)
                        {
                            nA[i * nParam] = 1.0;

                            // processingmode 0 observes Z − H; otherwise the constant is fitted to
                            // H − Z, and HFixCalus negates it in that mode, so both modes return a
                            // value of Z − H.
                            if (processingmode == 0)
                            {                                
                                nL[i] = pXYZArray[i].Z - pXYZArray[i].H; //改正数                                
                            }
                            else
                            {
                                nL[i] = pXYZArray[i].H - pXYZArray[i].Z; //改正数                                
                            }                            
                        }
                        //没有异常数,最小二乘估计参数
                        info = Agmqr(nA, iRow, iCol, nL, nP);
                        // On success the solution is read from nL[0]. When info is 0, par.A keeps
                        // its previous value.
                        if (info != 0)
                        {
                            par.A = nL[0];
                        }
                        break;

                    case HFixEnum.Pane: //平面
                        // The plane and quadric models go to the iterative fits with the whole
                        // array, not just the first nUsed points, and shift its coordinates in
                        // place.
                        par = GetHFixParPlane(pXYZArray, ref rms, ref sigma, ref D);
                        break;

                    case HFixEnum.Curve://二次曲面
                        par = GetHFixParCurve(pXYZArray, ref rms, ref sigma, ref D);
                        break;

                }

                // Same NaN rejection as the newer overload.
                if (double.IsNaN(par.A) || double.IsNaN(par.B) || double.IsNaN(par.C) || double.IsNaN(par.D) || double.IsNaN(par.E) || double.IsNaN(par.F))
                {
                    par = new ZHDHFixPar();
                    return false;
                }

            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
        #endregion

        /// <summary>
        /// Fits H − Z = H0 + a·(X − N0) + b·(Y − E0) about the centroid of the first nUsed points.
        /// The two slopes are stored multiplied by 1e6, as Kb and Kl.
        /// </summary>
        private static bool GetTGOHFixPar(QUADATIACalusH[] pXYZArray, int nUsed, ref ZHDTGOHFixPar par)
        {
            if (nUsed > pXYZArray.Length || nUsed < 1) return false;

            int nParam = 3;
            double[] nA = new double[nUsed * nParam];
            double[] nL = new double[nUsed];
            double[] nP = new double[nUsed * nUsed];
            int iRow = nUsed;
            int iCol = nParam;
            int info = 0;
            double n = 0, e = 0;

            // Centroid of the first nUsed points.
            for (int i = 0; i < nUsed; i++)
            {
                n += pXYZArray[i].X;
                e += pXYZArray[i].Y;

            }
            n /= nUsed;
            e /= nUsed;

            for (int i = 0; i < nUsed; i++)
            {

                //设计矩阵
                nA[i * nParam] = 1.0;
                // Centring makes the slope columns sum to zero, so they are orthogonal to the
                // constant column.
                nA[i * nParam + 1] = pXYZArray[i].X-n;
                nA[i * nParam + 2] = pXYZArray[i].Y - e;


                //常数项
                nL[i] = pXYZArray[i].H - pXYZArray[i].Z;

            }

            //没有异常数,最小二乘估计参数
            info = Agmqr(nA, iRow, iCol, nL, nP);
            // When info is 0, par is left unchanged and the method still returns true.
            if (info != 0)
            {
                par.H0 = nL[0];
                // Example: a fitted slope of 2.5e−6 per unit of X is stored as Kb = 2.5.
                par.Kb = nL[1] * 1E6;

                par.Kl = nL[2] * 1E6;
                par.N0 = n;
                par.E0 = e;
            }

            return true;
        }
        /// <summary>
        /// Fits the same plane as GetTGOHFixPar, but about a reference point B0, L0 rounded from
        /// the mean of X and Y, and stores negated coefficients. It returns whether Agmqr
        /// succeeded. The caller must pass nUsed between 1 and the array length, because the method
        /// reads that many points and divides by nUsed.
        /// </summary>
        private static bool GetFreeHFixPar(QUADATIACalusH[] pXYZArray, int nUsed, ref QUADATIAFreeHFixPar par)
        {

            double a = 0;
            double b = 0;

            for (int i = 0; i < nUsed; i++)
            {
                a += pXYZArray[i].X;
                b += pXYZArray[i].Y;
            }
            // 3437.7467707849396 equals 10800/π, the reciprocal of the π/(60·180) factor applied
            // afterwards. The mean is therefore rounded to the nearest whole multiple of π/10800,
            // and adding 0.5 before truncating rounds half up for positive means.
            par.B0 = ((int)((a * 3437.7467707849396) / nUsed + 0.5)) * Math.PI / (60 * 180);
            par.L0 = ((int)((b * 3437.7467707849396) / nUsed + 0.5)) * Math.PI / (60 * 180);


            int nParam = 3;
            double[] nA = new double[nUsed * nParam];
            double[] nL = new double[nUsed];
            double[] nP = new double[nUsed * nUsed];

            for (int i = 0; i < nUsed; i++)
            {

                //设计矩阵
                nA[i * nParam] = 1.0;
                // Observations are centred on the rounded means, so the slope columns sum only
                // approximately to zero.
                nA[i * nParam + 1] = pXYZArray[i].X - par.B0;
                nA[i * nParam + 2] = pXYZArray[i].Y - par.L0;


                //常数项
                nL[i] = pXYZArray[i].H - pXYZArray[i].Z;

            }
            //没有异常数,最小二乘估计参数
            int info = Agmqr(nA, nUsed, nParam, nL, nP);
            if (info != 0)
            {
                // Negating turns the fit of H − Z into coefficients for Z − H.
                par.H0 = -nL[0];
                par.Kb = -nL[1];
                par.Kl = -nL[2];
                return true;

            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Estimates a four-parameter similarity transform (shifts DX and DY, rotation T, scale K)
        /// from source SX, SY to destination DX, DY. It needs at least two point pairs; fewer
        /// return false.
        /// </summary>
        public static bool GetFourPar(QUADATIACalusFour[] pFourArray, int nNum, ref QUADATIAFourPar fPar)
        {
            int tNum = nNum;
            if (tNum < 2) return false;

            //添加重心化
            QUADATIACalusFour[] pTempFour = new QUADATIACalusFour[nNum];
            double tempSX = 0.0;
            double tempSY = 0.0;
            double tempDX = 0.0;
            double tempDY = 0.0;
            for (int i = 0; i < tNum; i++)
            {
                tempSX = tempSX + pFourArray[i].SX;
                tempSY = tempSY + pFourArray[i].SY;
                tempDX = tempDX + pFourArray[i].DX;
                tempDY = tempDY + pFourArray[i].DY;
            }
            tempSX = tempSX / tNum;
            tempSY = tempSY / tNum;
            tempDX = tempDX / tNum;
            tempDY = tempDY / tNum;

            for (int i = 0; i < tNum; i++)
            {
                pTempFour[i].SX = pFourArray[i].SX - tempSX;
                pTempFour[i].SY = pFourArray[i].SY - tempSY;
                pTempFour[i].DX = pFourArray[i].DX - tempDX;
                pTempFour[i].DY = pFourArray[i].DY - tempDY;
            }

            double fangle, a0, b0, f;
            double tempA = 0.0;
            double tempB = 0.0;
            double tempC = 0.0;
            double tempD = 0.0;
            double tempE = 0.0;
            double tempF = 0.0;
            double tempS = 0.0;
            double tempG = 0.0;
            double tempH = 0.0;
            // On centred coordinates the least-squares similarity fit has a closed form. With G =
            // Σ(dy·sx − sy·dx), H = Σ(sx·dx + sy·dy) and S = Σ(sx² + sy²), K·cos T = H/S and K·sin
            // T = G/S.
            for (int i = 0; i < tNum; i++)
            {
                tempA = tempA + pTempFour[i].DY * pTempFour[i].SX;
                tempB = tempB + pTempFour[i].SY * pTempFour[i].DX;
                tempC = tempC + pTempFour[i].SX * pTempFour[i].DX;
                tempD = tempD + pTempFour[i].SY * pTempFour[i].DY;
                tempE = tempE + pTempFour[i].SX * pTempFour[i].SX;
                tempF = tempF + pTempFour[i].SY * pTempFour[i].SY;

            }
            tempG = tempA - tempB;
            tempH = tempC + tempD;
            tempS = tempE + tempF;
            // For degenerate input, with no spread or with both sums zero, the method returns
            // true without writing anything to fPar.
            if ((tempH == 0.0 && tempG == 0.0) || tempS == 0.0)
            {
                fangle = 0.0;
                a0 = 0.0;
                b0 = 0.0;
                f = 0.0;
                return true;
            }
            // Example: source (0,0), (1,0) and destination (10,20), (10,22) centre to (−0.5,0),
            // (0.5,0) and (0,−1), (0,1). That gives G = 1, H = 0 and S = 0.5, so T = π/2 and K =
            // 2.
            fangle = Math.Atan2(tempG, tempH);
            f = Math.Sqrt(tempG * tempG + tempH * tempH) / tempS;

            // Each point contributes two rows, [1 0] for X and [0 1] for Y, so only the two shifts
            // remain as unknowns.
            double[] nA = new double[tNum * 2 * 2];
            double[] nL = new double[tNum * 2];
            double[] nP = new double[tNum * 2 * tNum * 2];
            for (int i = 0; i < tNum; i++)
            {

                int k = 0;
                nA[i * 4 + k * 2] = 1.0;
                nA[i * 4 + 1 + k * 2] = 0.0;
                k++;
                nA[i * 4 + k * 2] = 0.0;
                nA[i * 4 + 1 + k * 2] = 1.0;

                // Each observation is the destination minus the rotated and scaled source, using
                // uncentred coordinates so the shift is absolute. In the example both points give
                // (10, 20), so DX = 10 and DY = 20.
                nL[i * 2] = pFourArray[i].DX - pFourArray[i].SX * Math.Cos(fangle) * f + pFourArray[i].SY * Math.Sin(fangle) * f;
                nL[i * 2 + 1] = pFourArray[i].DY - pFourArray[i].SY * Math.Cos(fangle) * f - pFourArray[i].SX * Math.Sin(fangle) * f;
            }
            int iRow = tNum * 2;
            int iCol = 2;

            int info = Agmqr(nA, iRow, iCol, nL, nP);
            // When Agmqr returns 0, fPar keeps whatever the caller passed, and only the NaN check
            // below decides the result.
            if (info != 0)
            {
                fPar.DX = nL[0];
                fPar.DY = nL[1];
                fPar.T = fangle;
                fPar.K = f;
            }
            if (double.IsNaN(fPar.DX) || double.IsNaN(fPar.DY) || double.IsNaN(fPar.T) || double.IsNaN(fPar.K))
            {
                fPar = new QUADATIAFourPar();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Estimates a shift, rotation and scale about the source centroid, passing Lat0 and Lon0
        /// through unchanged. One or two points give a shift with no rotation and unit scale; zero
        /// points return false.
        /// </summary>
        public static bool GetLGOOneStepPar(ZHDLGOCalusOneStep[] pKoreaEightArray, int nNum, double Lat0, double Lon0, ref QUADATIAKoreaEightPar kPar)
        {
            double DX, DY, T, K, X0, Y0, Lat0_f, Lon0_f;

            int tNum = nNum;
            if (tNum == 0)
            {
                return false;
            }
            else if (tNum == 1)
            {
                // One point: the shift is destination minus source, and the origin is the source
                // point itself.
                DX = pKoreaEightArray[0].DX - pKoreaEightArray[0].SX;
                DY = pKoreaEightArray[0].DY - pKoreaEightArray[0].SY;
                T = 0;
                K = 1;
                X0 = pKoreaEightArray[0].SX;
                Y0 = pKoreaEightArray[0].SY;
                Lat0_f = Lat0;
                Lon0_f = Lon0;

                kPar.DX = DX;
                kPar.DY = DY;
                kPar.T = T;
                kPar.K = K;
                kPar.X0 = X0;
                kPar.Y0 = Y0;
                kPar.Lat0 = Lat0_f;
                kPar.Lon0 = Lon0_f;
                if (
                    double.IsNaN(kPar.DX) ||
                    double.IsNaN(kPar.DY) ||
                    double.IsNaN(kPar.T) ||
                    double.IsNaN(kPar.K) ||
                    double.IsNaN(kPar.X0) ||
                    double.IsNaN(kPar.Y0) ||
                    double.IsNaN(kPar.Lat0) ||
                    double.IsNaN(kPar.Lon0)
                    )
                {
                    kPar = new QUADATIAKoreaEightPar();
                    return false;
                }

                return true;
            }
            else if (tNum == 2)
            {
                // Two points: the shift is the mean of both differences and the origin is the
                // source midpoint. Example: (0,0)→(10,20) and (1,0)→(10,22) give DX = 9.5, DY =
                // 21, X0 = 0.5.
                DX = (pKoreaEightArray[0].DX - pKoreaEightArray[0].SX + (pKoreaEightArray[1].DX - pKoreaEightArray[1].SX)) / 2;
                DY = (pKoreaEightArray[0].DY - pKoreaEightArray[0].SY + (pKoreaEightArray[1].DY - pKoreaEightArray[1].SY)) / 2;
                T = 0;
                K = 1;
                X0 = (pKoreaEightArray[0].SX + pKoreaEightArray[1].SX) / 2.0;
                Y0 = (pKoreaEightArray[0].SY + pKoreaEightArray[1].SY) / 2.0;
                Lat0_f = Lat0;
                Lon0_f = Lon0;

                kPar.DX = DX;
                kPar.DY = DY;
                kPar.T = T;
                kPar.K = K;
                kPar.X0 = X0;
                kPar.Y0 = Y0;
                kPar.Lat0 = Lat0_f;
                kPar.Lon0 = Lon0_f;
                if (
                 double.IsNaN(kPar.DX) ||
                 double.IsNaN(kPar.DY) ||
                 double.IsNaN(kPar.T) ||
                 double.IsNaN(kPar.K) ||
                 double.IsNaN(kPar.X0) ||
                 double.IsNaN(kPar.Y0) ||
                 double.IsNaN(kPar.Lat0) ||
                 double.IsNaN(kPar.Lon0)
                 )
                {
                    kPar = new QUADATIAKoreaEightPar();
                    return false;
                }
                return true;
            }


            //添加重心化
            ZHDLGOCalusOneStep[] pTempEight = new ZHDLGOCalusOneStep[nNum];
            X0 = 0;
            Y0 = 0;
            Lat0_f = Lat0;
            Lon0_f = Lon0;
            for (int i = 0; i < tNum; i++)
            {
                X0 = X0 + pKoreaEightArray[i].SX;
                Y0 = Y0 + pKoreaEightArray[i].SY;
            }
            X0 = X0 / tNum;
            Y0 = Y0 / tNum;
            Lat0_f = Lat0;
            Lon0_f = Lon0;

            // The origin and the reference latitude and longitude are written before the fit, so
            // they are set even on the degenerate return below.
            kPar.X0 = X0;
            kPar.Y0 = Y0;
            kPar.Lat0 = Lat0_f;
            kPar.Lon0 = Lon0_f;

            for (int i = 0; i < tNum; i++)
            {
                // Both source and destination are shifted by the source centroid in the caller's
                // array. The array is therefore altered after the call, and the fitted shift is
                // expressed relative to X0, Y0.
                pKoreaEightArray[i].SX = pKoreaEightArray[i].SX - X0;
                pKoreaEightArray[i].SY = pKoreaEightArray[i].SY - Y0;
                pKoreaEightArray[i].DX = pKoreaEightArray[i].DX - X0;
                pKoreaEightArray[i].DY = pKoreaEightArray[i].DY - Y0;
            }

            double tempSX = 0.0;
            double tempSY = 0.0;
            double tempDX = 0.0;
            double tempDY = 0.0;
            for (int i = 0; i < tNum; i++)
            {
                tempSX = tempSX + pKoreaEightArray[i].SX;
                tempSY = tempSY + pKoreaEightArray[i].SY;
                tempDX = tempDX + pKoreaEightArray[i].DX;
                tempDY = tempDY + pKoreaEightArray[i].DY;
            }
            tempSX = tempSX / tNum;
            tempSY = tempSY / tNum;
            tempDX = tempDX / tNum;
            tempDY = tempDY / tNum;

            // The source is already zero-mean here; the destination is centred on its own mean.
            // These copies feed only the closed-form rotation and scale.
            for (int i = 0; i < tNum; i++)
            {
                pTempEight[i].SX = pKoreaEightArray[i].SX - tempSX;
                pTempEight[i].SY = pKoreaEightArray[i].SY - tempSY;
                pTempEight[i].DX = pKoreaEightArray[i].DX - tempDX;
                pTempEight[i].DY = pKoreaEightArray[i].DY - tempDY;
            }

            double tempA = 0.0;
            double tempB = 0.0;
            double tempC = 0.0;
            double tempD = 0.0;
            double tempE = 0.0;
            double tempF = 0.0;
            double tempS = 0.0;
            double tempG = 0.0;
            double tempH = 0.0;
            for (int i = 0; i < tNum; i++)
            {
                tempA = tempA + pTempEight[i].DY * pTempEight[i].SX;
                tempB = tempB + pTempEight[i].SY * pTempEight[i].DX;
                tempC = tempC + pTempEight[i].SX * pTempEight[i].DX;
                tempD = tempD + pTempEight[i].SY * pTempEight[i].DY;
                tempE = tempE + pTempEight[i].SX * pTempEight[i].SX;
                tempF = tempF + pTempEight[i].SY * pTempEight[i].SY;

            }
            tempG = tempA - tempB;
            tempH = tempC + tempD;
            tempS = tempE + tempF;
            // T, DX, DY and K are set only locally here, so kPar keeps those fields from the
            // caller while X0, Y0, Lat0 and Lon0 are already updated.
            if ((tempH == 0.0 && tempG == 0.0) || tempS == 0.0)
            {
                T = 0;
                DX = 0;
                DY = 0;
                K = 0;
                return true;
            }
            T = Math.Atan2(tempG, tempH);
            K = Math.Sqrt(tempG * tempG + tempH * tempH) / tempS;

            double[] nA = new double[tNum * 2 * 2];
            double[] nL = new double[tNum * 2];
            double[] nP = new double[tNum * 2 * tNum * 2];
            for (int i = 0; i < tNum; i++)
            {

                int k = 0;
                nA[i * 4 + k * 2] = 1.0;
                nA[i * 4 + 1 + k * 2] = 0.0;
                k++;
                nA[i * 4 + k * 2] = 0.0;
                nA[i * 4 + 1 + k * 2] = 1.0;

                // Same shift observations as in GetFourPar, but taken on the centroid-shifted
                // coordinates.
                nL[i * 2] = pKoreaEightArray[i].DX - pKoreaEightArray[i].SX * Math.Cos(T) * K + pKoreaEightArray[i].SY * Math.Sin(T) * K;
                nL[i * 2 + 1] = pKoreaEightArray[i].DY - pKoreaEightArray[i].SY * Math.Cos(T) * K - pKoreaEightArray[i].SX * Math.Sin(T) * K;
            }
            int iRow = tNum * 2;
            int iCol = 2;

            int info = Agmqr(nA, iRow, iCol, nL, nP);
            if (info != 0)
            {
                kPar.DX = nL[0];
                kPar.DY = nL[1];
                kPar.T = T;
                kPar.K = K;
            }
            if (double.IsNaN(kPar.DX) ||
                double.IsNaN(kPar.DY) ||
                double.IsNaN(kPar.T) ||
                double.IsNaN(kPar.K) ||
                double.IsNaN(kPar.X0) ||
                double.IsNaN(kPar.Y0) ||
                double.IsNaN(kPar.Lat0) ||
                double.IsNaN(kPar.Lon0))
            {
                kPar = new QUADATIAKoreaEightPar();
                return false;
            }
            return true;

        }

        /// <summary>
        /// Builds matching source and destination point lists from each entry (X0, Y0, H and x, y,
        /// h) and solves them with GetPara7NLE_Guass_Newton. The results are copied into DX, DY,
        /// DZ, K, WX, WY and WZ of OSSevenPar; a NaN in any of them resets OSSevenPar and returns
        /// false.
        /// </summary>
        public static bool GetLGOOneStepSevenPar(ZHDLGOCalusOneStepSeven[] pOneStepSevenArray, ref ZHDLGOOneStepSeven OSSevenPar)
        {
            QUADATIASevenPar Seven_par = new QUADATIASevenPar();

            // Every entry of the array is used; there is no count parameter.
            int tNum = pOneStepSevenArray.GetLength(0);
            bool isCalResult = false;
            ZHDPT[] pBL_base = new ZHDPT[tNum];
            ZHDPT[] pXY_base = new ZHDPT[tNum];
            for (int i = 0; i < tNum; i++)
            {
                pBL_base[i].X = pOneStepSevenArray[i].X0;
                pBL_base[i].Y = pOneStepSevenArray[i].Y0;
                pBL_base[i].Z = pOneStepSevenArray[i].H;
                pXY_base[i].X = pOneStepSevenArray[i].x;
                pXY_base[i].Y = pOneStepSevenArray[i].y;
                pXY_base[i].Z = pOneStepSevenArray[i].h;
            }

            QUADATIASevenPar Temp_par = new QUADATIASevenPar();
            ZHDLGOOneStepSeven Temp_s_p = new ZHDLGOOneStepSeven();

            // Exceptions thrown here are not caught in this method and reach the caller.
            GetPara7NLE_Guass_Newton GPN = new GetPara7NLE_Guass_Newton(pBL_base, pXY_base);
            Seven_par = GPN.Solve();
            OSSevenPar.DX = Seven_par.DX;
            OSSevenPar.DY = Seven_par.DY;
            OSSevenPar.DZ = Seven_par.DZ;
            OSSevenPar.K = Seven_par.K;
            OSSevenPar.WX = Seven_par.WX;
            OSSevenPar.WY = Seven_par.WY;
            OSSevenPar.WZ = Seven_par.WZ;
            isCalResult = true;
            if (
                double.IsNaN(OSSevenPar.DX) ||
                double.IsNaN(OSSevenPar.DY) ||
                double.IsNaN(OSSevenPar.DZ) ||
                double.IsNaN(OSSevenPar.WX) ||
                double.IsNaN(OSSevenPar.WY) ||
                double.IsNaN(OSSevenPar.WZ) ||
                double.IsNaN(OSSevenPar.K)
                )
            {
                isCalResult = false;
                OSSevenPar = new ZHDLGOOneStepSeven();
            }

            return isCalResult;
        }

        /// <summary>
        /// 边坡修正算出修正四参数
        /// </summary>
        /// <param name="pFourArray">计算点</param>
        /// <param name="nNum">计算数量</param>
        /// <param name="fPar">返回ZHDTGOFourPar结构类型的计算结果</param>
        /// <returns></returns>
        private static bool GetTGOFourPar(QUADATIACalusFour[] pFourArray, int nNum, ref ZHDTGOFourPar fPar)
        {
            double a0, b0, fangle, f, x0, y0, dx, dy;

            int tNum = nNum;
            if (tNum < 2) return false;

            //添加重心化
            QUADATIACalusFour[] pTempFour = new QUADATIACalusFour[nNum];
            double tempSX = 0.0;
            double tempSY = 0.0;
            double tempDX = 0.0;
            double tempDY = 0.0;
            for (int i = 0; i < tNum; i++)
            {
                tempSX = tempSX + pFourArray[i].SX;
                tempSY = tempSY + pFourArray[i].SY;
                tempDX = tempDX + pFourArray[i].DX;
                tempDY = tempDY + pFourArray[i].DY;
            }
            tempSX = tempSX / tNum;
            tempSY = tempSY / tNum;
            tempDX = tempDX / tNum;
            tempDY = tempDY / tNum;
            // The origin is the source centroid, and the shift is the destination centroid minus
            // the source centroid. With the two-point data from GetFourPar this gives X0 = 0.5, Y0
            // = 0, dx = 9.5 and dy = 21.
            x0 = tempSX;
            y0 = tempSY;
            dx = tempDX - tempSX;
            dy = tempDY - tempSY;

            for (int i = 0; i < tNum; i++)
            {
                pTempFour[i].SX = pFourArray[i].SX - tempSX;
                pTempFour[i].SY = pFourArray[i].SY - tempSY;
                pTempFour[i].DX = pFourArray[i].DX - tempDX;
                pTempFour[i].DY = pFourArray[i].DY - tempDY;
            }

            double tempA = 0.0;
            double tempB = 0.0;
            double tempC = 0.0;
            double tempD = 0.0;
            double tempE = 0.0;
            double tempF = 0.0;
            double tempS = 0.0;
            double tempG = 0.0;
            double tempH = 0.0;
            for (int i = 0; i < tNum; i++)
            {
                tempA = tempA + pTempFour[i].DY * pTempFour[i].SX;
                tempB = tempB + pTempFour[i].SY * pTempFour[i].DX;
                tempC = tempC + pTempFour[i].SX * pTempFour[i].DX;
                tempD = tempD + pTempFour[i].SY * pTempFour[i].DY;
                tempE = tempE + pTempFour[i].SX * pTempFour[i].SX;
                tempF = tempF + pTempFour[i].SY * pTempFour[i].SY;

            }
            tempG = tempA - tempB;
            tempH = tempC + tempD;
            tempS = tempE + tempF;
            // Degenerate input returns true and leaves fPar untouched.
            if ((tempH == 0.0 && tempG == 0.0) || tempS == 0.0)
            {
                fangle = 0.0;
                a0 = 0.0;
                b0 = 0.0;
                f = 0.0;
                return true;
            }
            // Same closed-form rotation and scale as in GetFourPar.
            fangle = Math.Atan2(tempG, tempH);
            f = Math.Sqrt(tempG * tempG + tempH * tempH) / tempS;

            double[] nA = new double[tNum * 2 * 2];
            double[] nL = new double[tNum * 2];
            double[] nP = new double[tNum * 2 * tNum * 2];
            for (int i = 0; i < tNum; i++)
            {

                int k = 0;
                nA[i * 4 + k * 2] = 1.0;
                nA[i * 4 + 1 + k * 2] = 0.0;
                k++;
                nA[i * 4 + k * 2] = 0.0;
                nA[i * 4 + 1 + k * 2] = 1.0;

                nL[i * 2] = pFourArray[i].DX - pFourArray[i].SX * Math.Cos(fangle) * f + pFourArray[i].SY * Math.Sin(fangle) * f;
                nL[i * 2 + 1] = pFourArray[i].DY - pFourArray[i].SY * Math.Cos(fangle) * f - pFourArray[i].SX * Math.Sin(fangle) * f;
            }
            int iRow = tNum * 2;
            int iCol = 2;

            int info = Agmqr(nA, iRow, iCol, nL, nP);
            // The least-squares result in nL is not used. fPar takes the centroid shift and
            // origin once Agmqr succeeds.
            if (info != 0)
            {
                fPar.DX = dx;
                fPar.DY = dy;
                fPar.T = fangle;
                fPar.K = f;
                fPar.X0 = x0;
                fPar.Y0 = y0;
            }
            // Returns true whether or not Agmqr succeeded.
            return true;
        }
        #endregion

    }

}
