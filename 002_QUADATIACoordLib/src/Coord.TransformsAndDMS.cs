/*
 * Converts coordinates with seven-parameter spatial transforms and four-parameter plane similarity
 * transforms, each in a forward and an inverse form. It also fits and evaluates height-anomaly
 * surfaces, and converts angles between formatted strings and radians. Some inverses are worked
 * out directly, as XtoX_Bursa_False does with the transposed rotation. Others rebuild the forward
 * equations as a linear system and pass it to the solvers GetJZ or Agmqr, writing the solution
 * back only when the solver reports success. The static IsEncrypted flag makes most transforms
 * decrypt their parameter object before reading it and encrypt it again before returning. The
 * fitting methods return a ZHDHFixPar whose A, B, C, X0 and Y0 are the fields HFixCalus evaluates.
 */
using Algorithm;
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

namespace QUADATIA.CoordLib
{
    /// <summary>
    /// 处理不同坐标参数的坐标转换和不同大地高处理模型称合场大地高
    /// </summary>
    public partial class Coord
    {
        #region 七参数转换
        /// <summary>
        /// 矩阵转换公式
        /// </summary>
        /// <param name="sPar">七参数</param>
        /// <param name="X">待转换X坐标</param>
        /// <param name="Y">待转换Y坐标</param>
        /// <param name="Z">待转换Z坐标</param>
        public static void XtoX_Bursa_Simple_False(QUADATIASevenPar sPar, ref double X, ref double Y, ref double Z)
        {
            // When IsEncrypted is 1, the parameter fields are readable only between this Decrypt
            // and the matching Encrypt at the end of the method.
            if (IsEncrypted == 1)
                sPar.Decrypt(sPar.EncryptionPWD);
            // Undoes the forward model in reverse order: the translation comes off first, then the
            // scale, and the rotation last.
            X = X - sPar.DX;
            Y = Y - sPar.DY;
            Z = Z - sPar.DZ;
            // K is in parts per million, so K = 3 divides each component by 1.000003.
            X = X / (1 + sPar.K * Math.Pow(10, -6));
            Y = Y / (1 + sPar.K * Math.Pow(10, -6));
            Z = Z / (1 + sPar.K * Math.Pow(10, -6));
            double[] X1 =
        { X, Y, Z };

            // Small-angle rotation matrix with ones on the diagonal; the scale has already been
            // divided out above, so it does not appear here.
            double[] Rxyz =
        { 1, sPar.WZ, -1 * sPar.WY, -1 * sPar.WZ, 1, sPar.WX, sPar.WY, -1 * sPar.WX, 1 }
        ;

            // Work buffer for Agmqr, sized for a 3×3 matrix.
            double[] Rxyzinv = new double[3 * 3];

            int m = 3;
            int n = 3;
            // Agmqr solves for X1 in place. The result is taken only when info is non-zero, so on
            // failure the shifted and scaled values set above stay in X, Y, Z.
            int info = Agmqr(Rxyz, m, n, X1, Rxyzinv);



            if (info != 0)
            {
                X = X1[0];
                Y = X1[1];
                Z = X1[2];
            }

            if (IsEncrypted == 1)
                sPar.Encrypt(sPar.EncryptionPWD);
        }
        /// <summary>
        /// Inverts the linearised seven-parameter model X' = D + R·X, where R carries 1+K on its
        /// diagonal and the small rotation angles elsewhere, by solving R·X = X' − D.
        /// </summary>
        public static void XtoX_Bursa_Simple_False__(QUADATIASevenPar sPar, ref double X, ref double Y, ref double Z)
        {
            // Parameters are decrypted only for the duration of the call and re-encrypted before
            // returning.
            if (IsEncrypted == 1)
                sPar.Decrypt(sPar.EncryptionPWD);

            double K, DX, DY, DZ, WX, WY, WZ;
            // ppm to a plain factor: K = 2 gives 2e-6, so the diagonal becomes 1.000002.
            K = sPar.K * Math.Pow(10, -6);
            DX = sPar.DX;
            DY = sPar.DY;
            DZ = sPar.DZ;
            WX = sPar.WX;
            WY = sPar.WY;
            WZ = sPar.WZ;
            double[] nsRxyz = { 1 + K, WZ, -1.0 * WY, -1.0 * WZ, 1 + K, WX, WY, -1.0 * WX, 1 + K };
            // Right-hand side of the system: the target coordinates with the translation removed.
            double[] j = { X - DX, Y - DY, Z - DZ };
            int[] IP = new int[j.Length];
            // The solution is read back from j only when GetJZ returns true; otherwise X, Y, Z
            // keep their input values.
            if (GetJZ(nsRxyz, 3, j, IP))
            {
                X = j[0];
                Y = j[1];
                Z = j[2];
            }
            if (IsEncrypted == 1)
                sPar.Encrypt(sPar.EncryptionPWD);
        }
        /// <summary>
        /// Inverts a seven-parameter model whose rotation and scale act about the point (X0, Y0,
        /// Z0): it solves R·(X − O) = X' − D − O and then adds O back.
        /// </summary>
        public static void XtoX_MolodenskiBadekas_Reverse(QUADATIASevenPar sPar, ref double X, ref double Y, ref double Z)
        {
            if (IsEncrypted == 1)
                sPar.Decrypt(sPar.EncryptionPWD);

            double K, DX, DY, DZ, WX, WY, WZ, Ox, Oy, Oz;
            K = sPar.K * Math.Pow(10, -6);
            DX = sPar.DX;
            DY = sPar.DY;
            DZ = sPar.DZ;
            WX = sPar.WX;
            WY = sPar.WY;
            WZ = sPar.WZ;
            Ox = sPar.X0;
            Oy = sPar.Y0;
            Oz = sPar.Z0;
            double[] nsRxyz = { 1 + K, WZ, -1.0 * WY, -1.0 * WZ, 1 + K, WX, WY, -1.0 * WX, 1 + K };
            // The reference point is subtracted together with the translation, so the solver works
            // in coordinates centred on O.
            double[] j = { X - DX - Ox, Y - DY - Oy, Z - DZ - Oz };
            int[] IP = new int[j.Length];
            if (GetJZ(nsRxyz, 3, j, IP))
            {
                // The reference point is added back so the result is in the same frame as the
                // input; on solver failure X, Y, Z are left unchanged.
                X = j[0] + Ox;
                Y = j[1] + Oy;
                Z = j[2] + Oz;
            }
            if (IsEncrypted == 1)
                sPar.Encrypt(sPar.EncryptionPWD);
        }
        /// <summary>
        /// B-Simple转换
        /// </summary>
        /// <param name="sPar">七参数</param>
        /// <param name="X">待转换X坐标</param>
        /// <param name="Y">待转换Y坐标</param>
        /// <param name="Z">待转换Z坐标</param>
        public static void XtoX_Bursa(QUADATIASevenPar sPar, ref double X, ref double Y, ref double Z)
        {
            // Forward seven-parameter transform with the exact rotation matrix built from cosines
            // and sines, not the small-angle form.
            if (IsEncrypted == 1)
                sPar.Decrypt(sPar.EncryptionPWD);
            double tX, tY, tZ;
            // Math.Cos and Math.Sin take radians, so WX, WY, WZ must be in radians here.
            double cx = Math.Cos(sPar.WX);
            double cy = Math.Cos(sPar.WY);
            double cz = Math.Cos(sPar.WZ);
            double sx = Math.Sin(sPar.WX);
            double sy = Math.Sin(sPar.WY);
            double sz = Math.Sin(sPar.WZ);
            // Each output is translation plus (1 + K·1e-6) times one row of the rotation matrix
            // applied to (X, Y, Z); the results go to temporaries so that later rows still read
            // the original X, Y, Z.
            tX = sPar.DX + (1 + sPar.K * Math.Pow(10, -6)) * (cy * cz * X + (cx * sz + sx * sy * cz) * Y + (sx * sz - cx * sy * cz) * Z);
            tY = sPar.DY + (1 + sPar.K * Math.Pow(10, -6)) * (-cy * sz * X + (cx * cz - sx * sy * sz) * Y + (sx * cz + cx * sy * sz) * Z);
            tZ = sPar.DZ + (1 + sPar.K * Math.Pow(10, -6)) * (sy * X + -sx * cy * Y + cx * cy * Z);
            X = tX;
            Y = tY;
            Z = tZ;

            if (IsEncrypted == 1)
                sPar.Encrypt(sPar.EncryptionPWD);
        }
        /// <summary>
        /// 逆转的B-Bursa七参数法
        /// </summary>
        /// <param name="sPar">七参数</param>
        /// <param name="X">待转换X坐标</param>
        /// <param name="Y">待转换Y坐标</param>
        /// <param name="Z">待转换Z坐标</param>
        public static void XtoX_Bursa_False(QUADATIASevenPar sPar, ref double X, ref double Y, ref double Z)
        {
            // Exact inverse of XtoX_Bursa: it removes the translation, divides out the scale and
            // applies the transposed rotation.
            if (IsEncrypted == 1)
                sPar.Decrypt(sPar.EncryptionPWD);
            double tX, tY, tZ;
            double cx = Math.Cos(sPar.WX);
            double cy = Math.Cos(sPar.WY);
            double cz = Math.Cos(sPar.WZ);
            double sx = Math.Sin(sPar.WX);
            double sy = Math.Sin(sPar.WY);
            double sz = Math.Sin(sPar.WZ);
            // Reciprocal of the ppm scale: K = 5 gives 1/1.000005.
            double factor = 1.0 / (1 + sPar.K * Math.Pow(10, -6));
            double tempX = factor * (X - sPar.DX);
            double tempY = factor * (Y - sPar.DY);
            double tempZ = factor * (Z - sPar.DZ);
            // These coefficients are the columns of the matrix in XtoX_Bursa, that is, its
            // transpose; for a rotation matrix the transpose equals the inverse, so no solver is
            // needed.
            tX = cy * cz * tempX + -cy * sz * tempY + sy * tempZ;
            tY = (cx * sz + sx * sy * cz) * tempX + (cx * cz - sx * sy * sz) * tempY + -sx * cy * tempZ;
            tZ = (sx * sz - cx * sy * cz) * tempX + (sx * cz + cx * sy * sz) * tempY + cx * cy * tempZ;
            X = tX;
            Y = tY;
            Z = tZ;

            if (IsEncrypted == 1)
                sPar.Encrypt(sPar.EncryptionPWD);
        }
        #endregion
        #region 四参数转换
        /// <summary>
        /// 四参数变换公式
        /// </summary>
        /// <param name="fPar">四参数</param>
        /// <param name="x">待转换X坐标</param>
        /// <param name="y">待转换Y坐标</param>        
        public static void xtox(QUADATIAFourPar fPar, ref double x, ref double y)
        {
            // Plane similarity transform: rotate by T, scale by K (a plain factor, not ppm), then
            // translate by DX, DY.
            if (IsEncrypted == 1)
                fPar.Decrypt(fPar.EncryptionPWD);
            // Both outputs are computed from the original x and y before either is overwritten;
            // with T = 0 and K = 1 the result is a pure shift (x+DX, y+DY).
            double tempx = fPar.DX + (x * Math.Cos(fPar.T) - y * Math.Sin(fPar.T)) * fPar.K;
            double tempy = fPar.DY + (y * Math.Cos(fPar.T) + x * Math.Sin(fPar.T)) * fPar.K;
            x = tempx;
            y = tempy;
            if (IsEncrypted == 1)
                fPar.Encrypt(fPar.EncryptionPWD);
        }
        /// <summary>
        /// 高效局变换（单步）
        /// </summary>
        /// <param name="kPar">八参数</param>
        /// <param name="x">待转换x坐标</param>
        /// <param name="y">待转换y坐标</param>
        public static void xtox_LGOOneStep(QUADATIAKoreaEightPar kPar, ref double x, ref double y)
        {
            // Plane similarity transform whose rotation and scale act about (X0, Y0): the offset
            // from the origin point is rotated, scaled, and added back together with the shift.
            if (IsEncrypted == 1)
                kPar.Decrypt(kPar.EncryptionPWD);
            // Worked case: with K = 1 and T = 0 this reduces to x + DX, since the X0 terms cancel.
            double tempx = kPar.X0 + kPar.DX + kPar.K * (cos(kPar.T) * (x - kPar.X0) - sin(kPar.T) * (y - kPar.Y0));
            double tempy = kPar.Y0 + kPar.DY + kPar.K * (sin(kPar.T) * (x - kPar.X0) + cos(kPar.T) * (y - kPar.Y0));
            x = tempx;
            y = tempy;
            if (IsEncrypted == 1)
                kPar.Encrypt(kPar.EncryptionPWD);
        }
        /// <summary>
        /// Inverse of xtox_LGOOneStep: the forward equations are rearranged into a 2×2 linear
        /// system in the unknown x, y.
        /// </summary>
        public static void xtox_LGOOneStep_false(QUADATIAKoreaEightPar kPar, ref double x, ref double y)
        {
            if (IsEncrypted == 1)
                kPar.Decrypt(kPar.EncryptionPWD);

            double k = kPar.K;
            double t = kPar.T;
            double dx = kPar.DX;
            double dy = kPar.DY;
            double x0 = kPar.X0;
            double y0 = kPar.Y0;
            // Coefficients of x and y in the forward equations: k·cos t, −k·sin t / k·sin t, k·cos
            // t.
            double[] a = { k * Math.Cos(t), -k * Math.Sin(t), k * Math.Sin(t), k * Math.Cos(t) };
            // Everything in the forward equation that does not depend on the unknowns is moved to
            // the right: x' − x0 − dx + k·cos t·x0 − k·sin t·y0, and the same for y.
            double[] j = { x + k * Math.Cos(t) * x0 - k * Math.Sin(t) * y0 - dx - x0, y + k * Math.Sin(t) * x0 + k * Math.Cos(t) * y0 - dy - y0 };
            int[] ip = new int[j.Length];
            // On success GetJZ has left the solution in j.
            if (GetJZ(a, 2, j, ip))
            {
                x = j[0];
                y = j[1];
            }
            else
            {
                // When the system cannot be solved, the output is set to the shift (dx, dy)
                // instead of keeping the input.
                x = dx;
                y = dy;
            }
            if (IsEncrypted == 1)
                kPar.Encrypt(kPar.EncryptionPWD);
        }
        /// <summary>
        /// 四参数反算公式
        /// </summary>
        /// <param name="fPar">四参数</param>
        /// <param name="x">待转换X坐标</param>
        /// <param name="y">待转换Y坐标</param>
        public static void xtox_false(QUADATIAFourPar fPar, ref double x, ref double y)
        {
            // Inverse of xtox: solves [k·cos t, −k·sin t; k·sin t, k·cos t]·(x, y) = (x' − dx, y'
            // − dy).
            if (IsEncrypted == 1)
                fPar.Decrypt(fPar.EncryptionPWD);


            double k, t, dx, dy, dresulty, dresultx;
            dx = fPar.DX;
            dy = fPar.DY;
            t = fPar.T;
            k = fPar.K;
            dresultx = x;
            dresulty = y;
            double[] a = { k * Math.Cos(t), -1 * k * Math.Sin(t), k * Math.Sin(t), k * Math.Cos(t) };
            // The translation is removed first because xtox adds it after rotating and scaling.
            double[] b = { dresultx - dx, dresulty - dy };
            int[] ip = new int[b.Length];
            // On solver failure x and y keep their input values.
            if (GetJZ(a, 2, b, ip))
            {
                x = b[0];
                y = b[1];
            }
            if (IsEncrypted == 1)
                fPar.Encrypt(fPar.EncryptionPWD);
        }

        /// <summary>
        /// Same equations as xtox_LGOOneStep, rotating and scaling about (X0, Y0), but the
        /// parameter object is not decrypted or encrypted.
        /// </summary>
        public static void TGO_xtox(ZHDTGOFourPar tfPar, ref double x, ref double y)
        {
            double dresultx = tfPar.K * (Math.Cos(tfPar.T) * (x - tfPar.X0) - Math.Sin(tfPar.T) * (y - tfPar.Y0)) + tfPar.DX + tfPar.X0;
            double dresulty = tfPar.K * (Math.Sin(tfPar.T) * (x - tfPar.X0) + Math.Cos(tfPar.T) * (y - tfPar.Y0)) + tfPar.DY + tfPar.Y0;

            x = dresultx;
            y = dresulty;
        }

        /// <summary>
        /// Inverse of TGO_xtox, built the same way as xtox_LGOOneStep_false; unlike that method, a
        /// solver failure leaves x and y unchanged.
        /// </summary>
        public static void TGO_xtox_false(ZHDTGOFourPar tfPar, ref double x, ref double y)
        {
            double k = tfPar.K;
            double t = tfPar.T;
            double dx = tfPar.DX;
            double dy = tfPar.DY;
            double x0 = tfPar.X0;
            double y0 = tfPar.Y0;
            double[] a = { k * Math.Cos(t), -k * Math.Sin(t), k * Math.Sin(t), k * Math.Cos(t) };
            // Constant part of the forward equations moved to the right-hand side, leaving only
            // the k·cos t and k·sin t terms of the unknowns on the left.
            double[] j = { x + k * Math.Cos(t) * x0 - k * Math.Sin(t) * y0 - dx - x0, y + k * Math.Sin(t) * x0 + k * Math.Cos(t) * y0 - dy - y0 };
            int[] ip = new int[j.Length];
            if (GetJZ(a, 2, j, ip))
            {
                x = j[0];
                y = j[1];
            }
        }

        /// <summary>
        /// Adds (X0, Y0) to the point, rotates it by −T (sin T enters with the opposite sign to
        /// xtox), divides by K and then shifts by DX, DY.
        /// </summary>
        public static void Free_xtox(QUADATIAFreeFourPar fPar, ref double x, ref double y)
        {
            // 1 / fPar.K binds as (1 / K) times the rotated term; K = 2 halves the rotated offset
            // before DX is added.
            double dresultx = 1 / fPar.K * (Math.Cos(fPar.T) * (x + fPar.X0) + Math.Sin(fPar.T) * (y + fPar.Y0)) + fPar.DX;
            double dresulty = 1 / fPar.K * (-Math.Sin(fPar.T) * (x + fPar.X0) + Math.Cos(fPar.T) * (y + fPar.Y0)) + fPar.DY;
            x = dresultx;
            y = dresulty;
        }

        /// <summary>
        /// Inverse of Free_xtox: the forward map is linear in x and y, so it is solved as a 2×2
        /// system.
        /// </summary>
        public static void Free_xtox_false(QUADATIAFreeFourPar fpar, ref double x, ref double y)
        {
            double ks = 1 / fpar.K;
            double cs = Math.Cos(fpar.T);
            double ss = Math.Sin(fpar.T);
            // Coefficient matrix of the forward map: (1/K)·[cos T, sin T; −sin T, cos T].
            double[] a = { ks * cs, ks * ss, -1 * ks * ss, ks * cs };
            // The X0, Y0 terms of the forward map are constants, so they move to the right-hand
            // side along with DX, DY.
            double[] j = { x - fpar.DX - ks * cs * fpar.X0 - ks * ss * fpar.Y0, y - fpar.DY + ks * ss * fpar.X0 - ks * cs * fpar.Y0 };
            int[] ip = new int[j.Length];
            // x and y are replaced only when GetJZ succeeds.
            if (GetJZ(a, 2, j, ip))
            {
                x = j[0];
                y = j[1];
            }
        }
        #endregion

        #region 高程异常计算

        /// <summary>
        /// 非简单平移得到的T-O高程异常计算
        /// </summary>
        /// <param name="Model">高程异常模型</param>
        /// <param name="par">变换参数</param>
        /// <param name="x">当前点x坐标</param>
        /// <param name="y">当前点y坐标</param>
        /// <returns>当前点处高程异常</returns>
        public static double HFixCalus(HFixEnum Model, ZHDHFixPar par, double x, double y)
        {
            // Evaluates the chosen height-anomaly model at a point; the coordinates are first made
            // relative to the model origin (X0, Y0).
            if (IsEncrypted == 1)
                par.Decrypt(par.EncryptionPWD);
            double ox = x;
            double oy = y;
            // Slopes are defined in coordinates relative to X0, Y0: with A = 0.5, B = 1e-5 and x −
            // X0 = 1000, the Pane model gives 0.51.
            x -= par.X0;
            y -= par.Y0;
            double h = 0;
            // Models not listed in the switch leave h at 0.
            switch (Model)
            {
                case HFixEnum.None:
                    h = 0;
                    break;
                case HFixEnum.Constant:
                    // The static processingmode decides the sign: 0 returns A, any other value
                    // returns −A.
                    if (processingmode == 0)
                        h = par.A;
                    else
                        h = -par.A;
                    break;
                case HFixEnum.Pane:
                    // Plane: a constant plus linear terms in the shifted x and y.
                    h = par.A + par.B * x + par.C * y;
                    break;
                case HFixEnum.Curve:
                    // Quadratic surface: the plane terms plus x², y² and a cross term x·y, all in
                    // shifted coordinates.
                    h = par.A + par.B * x + par.C * y + par.D * Math.Pow(x, 2) + par.E * Math.Pow(y, 2) + par.F * x * y;
                    break;
                case HFixEnum.OneStep:
                    // OneStep uses the same plane formula as Pane.
                    h = par.A + par.B * x + par.C * y;
                    break;
            }
            if (IsEncrypted == 1)
                par.Encrypt(par.EncryptionPWD);

            return h;
        }
        /// <summary>
        /// 非简单平移得到的TO-高程异常计算
        /// </summary>
        /// <param name="par">模型参数</param>
        /// <param name="x">当前点x坐标</param>
        /// <param name="y">当前点y坐标</param>
        /// <returns>当前点处高程异常</returns>
        public static double TGOHFixCalus(ZHDTGOHFixPar par, double x, double y)
        {
            // Inclined plane about (N0, E0) with slopes Kb and Kl in ppm, returned with its sign
            // flipped.
            double h = 0;
            // Example: H0 = 10, Kb = 2 and x − N0 = 1000 give 10 + 0.002, so −10.002 is returned.
            h = -(par.H0 + par.Kb * Math.Pow(10, -6) * (x - par.N0) + par.Kl * Math.Pow(10, -6) * (y - par.E0));
            return h;
        }

        public static double FreeHFixCalus(QUADATIAFreeHFixPar par, double dB, double dL)
        {
            // Plane in B and L about (B0, L0); unlike TGOHFixCalus the slopes are not scaled by
            // 1e-6 and the result is not negated.
            return par.H0 + par.Kb * (dB - par.B0) + par.Kl * (dL - par.L0);
        }
        #endregion
        #region 角度和坐标转换(类似Tools)
        #region 字符转数值
        /// <summary>
        /// 自己写的解析double类型的程序 像BD09，GCJ02坐标转换，数值太大转换不好
        /// </summary>
        /// <param name="str">坐标字符串</param>
        /// <returns>坐标数值</returns>
        public static double MyDoubleParser(string str)
        {
            // Parses with the current culture; empty input, and any input that Double.Parse
            // rejects, including null, yields 0.0 instead of an exception.
            try
            {
                if (str == "")
                    return 0.0;
                else
                    return Double.Parse(str);
            }
            catch
            {
                return 0.0;
            }
        }

        /// <summary>
        /// 角度字符串转换为弧度
        /// </summary>
        /// <param name="DMStype">格式类型</param>
        /// <param name="strDMS">字符</param>
        /// <returns>弧度</returns>
        public static double DMSParser(int DMStype, String strDMS)
        {
            // Parses an angle string in the format chosen by DMStype into radians; a leading '+'
            // or '-' and a trailing N/S/E/W letter are handled before the numeric part is read.
            double dD, dM, dS;
            String[] strs;
            //多了符号的处理,负号提到前面，不在考虑采用正负号，2010-11-25
            int Symbol = 1;
            // These lines run outside the try block, so strDMS must be non-null and at least one
            // character long.
            String str = strDMS.Substring(strDMS.Length - 1);
            // A leading minus and an S/W suffix each flip Symbol, so the sign is the product of
            // the two.
            if (strDMS.Substring(0, 1) == "-")
                Symbol = -Symbol;
            if (str == "S" || str == "s" || str == "W" || str == "w")
                Symbol = -Symbol;
            // The hemisphere letter is removed so that only digits and separators reach the
            // parsers below.
            if (str == "S" || str == "N" || str == "W" || str == "E"
                || str == "s" || str == "n" || str == "w" || str == "e")
                strDMS = strDMS.Substring(0, strDMS.Length - 1);
            // The sign is stripped because Symbol already records it.
            if (strDMS.Substring(0, 1) == "-" || strDMS.Substring(0, 1) == "+")
                strDMS = strDMS.Substring(1, strDMS.Length - 1);
            // Any parse failure or missing part in the cases below is caught and returns 0.0.
            try
            {
                switch (DMStype)
                {
                    // Decimal degrees: "30.5" becomes 30.5° and then radians.
                    case 1://DDD.dddddd
                        dD = double.Parse(strDMS);
                        dD = dD;
                        return Symbol * dD / 180 * Math.PI;

                    // "30:15:36" gives 30 + 15/60 + 36/3600 = 30.26°; the split also accepts the
                    // full-width colon and '\0'.
                    case 3://DDD:MM:SS.sssss
                        strs = strDMS.Split(new Char[3] { '：', ':', '\0' });//2012-11-26 修改    处理出现全角冒号情况
                        dD = double.Parse(strs[0]);
                        dM = double.Parse(strs[1]);
                        dS = double.Parse(strs[2]);
                        dD = dD + dM / 60.0 + dS / 3600.0;
                        return Symbol * dD / 180 * Math.PI;

                    // "30:15.6" gives 30 + 15.6/60 = 30.26°.
                    case 4://DDD:MM.mmmmmmm
                        strs = strDMS.Split(new Char[3] { '：', ':', '\0' });//2012-11-26 修改    处理出现全角冒号情况
                        dD = double.Parse(strs[0]);
                        dM = double.Parse(strs[1]);
                        dD += dM / 60.0;
                        return Symbol * dD / 180 * Math.PI;

                    case 5://DDD.MMSSssss
                        // Packed DDD.MMSS: for 12.3045, 12 is the degrees, 30 the minutes, and
                        // 0.45·100 = 45 seconds.
                        dD = (int)decimal.Parse(strDMS);
                        // decimal.Parse keeps the input digits exact, so 12.3045 × 100 is exactly
                        // 1230.45 before the int cast; dM = 1230 − 1200 = 30.
                        dM = ((int)((decimal.Parse(strDMS)) * 100)) - (dD * 100);
                        // Fractional part left after ×100: 1230.45 − 1230 = 0.45, which is scaled
                        // to 45 seconds on the next line.
                        dS = (double)((decimal.Parse(strDMS) * 100) - ((int)((decimal.Parse(strDMS)) * 100)));
                        dS *= 100;
                        dD = dD + dM / 60.0 + dS / 3600.0;
                        return Symbol * dD / 180 * Math.PI;

                    // Degrees followed by two minute digits: "12030.5" gives degrees "120" and
                    // minutes "30.5", so 120 + 30.5/60 ≈ 120.50833°.
                    case 6://DDDmm.mm   
                        String[] sArr;
                        String s2;
                        String s3;
                        String s4;
                        String s5;
                        // Input without a '.' has no sArr[1], which throws and is caught,
                        // returning 0.0.
                        sArr = strDMS.Split(new Char[] { '.' });
                        s2 = sArr[1];
                        s3 = sArr[0];
                        // The last two digits before the point are the whole minutes; everything
                        // before them is degrees.
                        s4 = s3.Substring(s3.Length - 2, 2);
                        s3 = s3.Substring(0, s3.Length - 2);
                        s5 = s4 + "." + s2;
                        dD = double.Parse(s3) + double.Parse(s5) / 60;
                        return Symbol * dD / 180 * Math.PI;
                    // Degree, minute and second marks split the string in turn: "30°15′36″" gives
                    // 30 + 15/60 + 36/3600.
                    case 7://DDD°MM′SS.ssss″
                        strs = strDMS.Split(new Char[] { '°', '°' });
                        dD = double.Parse(strs[0]);
                        // The minute mark may be an ASCII apostrophe or a prime; the second mark
                        // may be an ASCII double quote or a double prime.
                        strs = strs[1].Split(new Char[] { '\'', '′', '′' });
                        dM = double.Parse(strs[0]);
                        strs = strs[1].Split(new Char[] { '"', '″', '″' });
                        dS = double.Parse(strs[0]);
                        dD = dD + dM / 60.0 + dS / 3600.0;
                        return Symbol * dD / 180 * Math.PI;
                    // The string already holds radians; only the sign is applied.
                    case 8:
                        return Symbol * double.Parse(strDMS);
                    // Format numbers not handled here, 2 among them, give 0.0.
                    default:
                        return 0.0;
                }
            }
            catch
            {
                return 0.0;
            }
        }
        #endregion
        #region 弧度转字符串
        /// <summary>
        /// 弧度转角度值字符串
        /// </summary>
        /// <param name="DMStype">格式类型</param>
        /// <param name="Radian">弧度</param>
        /// <param name="IsbuildExtention">是否创建'SN'</param>
        /// <param name="IsLat">是否为维度</param>
        /// <returns>字符串</returns>
        public static string Radian2DMS(int DMStype, double Radian, bool IsbuildExtention, bool IsLat)
        {
            // Formats a radian value as an angle string in the layout chosen by DMStype; either a
            // hemisphere letter or a minus sign carries the sign, never both.
            String cExtention = "";
            String cSignal = "";
            StringBuilder sRtnDMS = new StringBuilder();
            int dd, mm, ss, sss;
            double d;
            // With the extension, the sign becomes S/N for latitude or W/E for longitude; without
            // it, a leading '-' is used.
            if (IsbuildExtention)
            {
                if (IsLat)
                {
                    if (Radian < 0)
                        cExtention = "S";
                    else
                        cExtention = "N";
                }
                else
                {
                    if (Radian < 0)
                        cExtention = "W";
                    else
                        cExtention = "E";
                }
            }
            else
            {
                if (Radian < 0)
                    cSignal = "-";
            }
            double dsecond;
            int int_minute;
            int int_second;
            switch (DMStype)
            {
                // Decimal degrees from the absolute value, written with the default double
                // ToString.
                case 1:
                    Radian = Math.Abs(Radian);
                    d = Radian * 180.0 / Math.PI;
                    return cSignal + d.ToString() + cExtention;
                case 3:
                    if (Radian < 0) Radian = -Radian;
                    d = Radian * 180.0 / Math.PI;
                    dd = (int)d;
                    mm = (int)((d - dd) * 60);
                    ss = (int)(((d - dd) * 60 - mm) * 60);
                    // Seconds are rounded to five decimals by adding 0.5 before truncating.
                    sss = (int)(((((d - dd) * 60 - mm) * 60 - ss) * Math.Pow(10, 5)) + 0.5);
                    // Carry when rounding reaches 100000: seconds 59.999996 give sss = 100000,
                    // which becomes 0, then ss = 60 becomes 0 and mm is incremented, which in turn
                    // can carry into degrees.
                    if (sss > (Math.Pow(10, 5) - 1))
                    {
                        sss = 0;
                        ss = ss + 1;
                        if (ss >= 60)
                        {
                            ss = ss - 60;
                            mm = mm + 1;
                        }
                        if (mm >= 60)
                        {
                            mm = mm - 60;
                            dd = dd + 1;
                        }
                    }
                    // Fixed-width layout: degrees padded to three digits, minutes and seconds to
                    // two, then five decimal digits, e.g. "030:15:36.00000N".
                    sRtnDMS.Append(string.Format("{0}{1:d3}:{2:d2}:{3:d2}.{4:d5}{5}", cSignal, dd, mm, ss, sss, cExtention));
                    return sRtnDMS.ToString();
                case 4:
                    if (Radian < 0) Radian = -Radian;
                    d = Radian * 180.0 / Math.PI;
                    dd = (int)d;
                    dsecond = (d - dd) * 60;
                    int_minute = (int)dsecond;
                    // The minute fraction is truncated to eight digits, not rounded, so no carry
                    // is needed here.
                    int_second = (int)((dsecond - int_minute) * 1E8);
                    sRtnDMS.Append(string.Format("{0}{1:d3}:{2:d2}.{3:d8}{4}", cSignal, dd, int_minute, int_second, cExtention));
                    return sRtnDMS.ToString();
                // Packed layout DD.MMSS followed by six more second digits, the inverse of
                // DMSParser type 5; d2 sets a minimum width, so 120° still prints as "120".
                case 5:
                    if (Radian < 0) Radian = -Radian;
                    d = Radian * 180.0 / Math.PI;
                    dd = (int)d;
                    mm = (int)((d - dd) * 60);
                    ss = (int)(((d - dd) * 60 - mm) * 60);
                    sss = (int)(((((d - dd) * 60 - mm) * 60 - ss) * Math.Pow(10, 6)) + 0.5);
                    // Here a rounded value of 999999 or more is carried into the seconds.
                    if (sss >= (Math.Pow(10, 6) - 1))
                    {
                        sss = 0;
                        ss = ss + 1;
                        if (ss >= 60)
                        {
                            ss = ss - 60;
                            mm = mm + 1;
                        }
                        if (mm >= 60)
                        {
                            mm = mm - 60;
                            dd = dd + 1;
                        }
                    }
                    sRtnDMS.Append(string.Format("{0}{1:d2}.{2:d2}{3:d2}{4:d6}{5}", cSignal, dd, mm, ss, sss, cExtention));
                    return sRtnDMS.ToString();
                // Same rounding and carry as type 5, written with degree, prime and double-prime
                // marks.
                case 7:
                    if (Radian < 0) Radian = -Radian;
                    d = Radian * 180.0 / Math.PI;
                    dd = (int)d;
                    mm = (int)((d - dd) * 60);
                    ss = (int)(((d - dd) * 60 - mm) * 60);
                    sss = (int)(((((d - dd) * 60 - mm) * 60 - ss) * Math.Pow(10, 6)) + 0.5);
                    if (sss >= (Math.Pow(10, 6) - 1))
                    {
                        sss = 0;
                        ss = ss + 1;
                        if (ss >= 60)
                        {
                            ss = ss - 60;
                            mm = mm + 1;
                        }
                        if (mm >= 60)
                        {
                            mm = mm - 60;
                            dd = dd + 1;
                        }
                    }
                    sRtnDMS.Append(string.Format("{0}{1:d3}°{2:d2}′{3:d2}.{4:d6}″{5}", cSignal, dd, mm, ss, sss, cExtention));
                    return sRtnDMS.ToString();
                // Returns the signed radian value itself, with neither the minus prefix nor the
                // hemisphere letter added.
                case 8:
                    return Radian.ToString();
                // Format numbers with no case here, 6 among them, give an empty string.
                default:
                    return "";
            }
        }
        #endregion
        /// <summary>
        /// 对角度值和弧度值得转换
        /// </summary>
        /// <param name="nMode">格式类型</param>
        /// <param name="str">字符串</param>
        /// <param name="bLat">是否为维度</param>
        /// <returns>弧度</returns>
        public static double GetRadian(int nMode, String str, Boolean bLat)
        {
            // Delegates to DMSParser with nMode as the format type.
            return DMSParser(nMode, str);
        }
        /// <summary>
        /// 弧度转字符串
        /// </summary>
        /// <param name="nMode">格式类型</param>
        /// <param name="hu">弧度</param>
        /// <param name="bLat">是否为维度</param>
        /// <returns>字符串</returns>
        public static String RadianStrOut(int nMode, double hu, Boolean bLat)
        {
            // Always writes the hemisphere letter, choosing N/S or E/W by bLat.
            return Radian2DMS(nMode, hu, true, bLat);
        }
        #endregion
        #region 通过已知点求取高程异常
        /// <summary>
        /// 已知点校正--单点检验处理模型，得到高程异常参数
        /// </summary>
        /// <param name="iXYHh">已知点坐标</param>
        /// <param name="rms"></param>
        /// <param name="sigma"></param>
        /// <param name="D"></param>
        /// <returns></returns>
        private static ZHDHFixPar GetHFixParOneStep(QUADATIACalusH[] iXYHh, ref double rms, ref double sigma, ref Matrix D)
        {
            // Fits the plane model A + B·(x − X0) + C·(y − Y0) to the Z − H differences of the
            // known points.
            ZHDHFixPar par = new ZHDHFixPar();
            int nn = iXYHh.Length;
            double[] xyhh = new double[5];

            // With one point the model is a constant: A = Z − H and the origin is the point
            // itself; for example Z − H = 1.2 gives A = 1.2 with zero slopes.
            if (nn == 1)
            {
                xyhh[0] = iXYHh[0].Z - iXYHh[0].H;
                xyhh[1] = 0;
                xyhh[2] = 0;
                xyhh[3] = iXYHh[0].X;
                xyhh[4] = iXYHh[0].Y;
                par.A = xyhh[0];
                par.B = xyhh[1];
                par.C = xyhh[2];
                par.X0 = xyhh[3];
                par.Y0 = xyhh[4];
                return par;
            }
            // With two points A is the mean of the two differences and the origin is their
            // midpoint: 1.2 and 1.4 give A = 1.3.
            if (nn == 2)
            {
                xyhh[0] = (iXYHh[0].Z - iXYHh[0].H + iXYHh[1].Z - iXYHh[1].H) / 2.0;
                xyhh[1] = 0;
                xyhh[2] = 0;
                xyhh[3] = (iXYHh[0].X + iXYHh[1].X) / 2.0;
                xyhh[4] = (iXYHh[0].Y + iXYHh[1].Y) / 2.0;
                par.A = xyhh[0];
                par.B = xyhh[1];
                par.C = xyhh[2];
                par.X0 = xyhh[3];
                par.Y0 = xyhh[4];
                return par;
            }
            // From three points on, the origin is the centroid, so the slopes are fitted on small,
            // centred coordinates.
            double X0 = 0;
            double Y0 = 0;
            for (int i = 0; i < nn; i++)
            {
                X0 += iXYHh[i].X;
                Y0 += iXYHh[i].Y;
            }
            X0 /= nn;
            Y0 /= nn;
            par.X0 = X0;
            par.Y0 = Y0;

            // Design matrix rows are [1, x − X0, y − Y0], and each observation is Z − H.
            Matrix Hdt = new Matrix(nn, 3);
            Matrix Hx = new Matrix(3, 1);
            Matrix L = new Matrix(nn, 1);
            for (int i = 0; i < nn; i++)
            {
                Hdt[i, 0] = 1;
                Hdt[i, 1] = iXYHh[i].X - X0;
                Hdt[i, 2] = iXYHh[i].Y - Y0;
                L[i, 0] = iXYHh[i].Z - iXYHh[i].H;
            }
            Matrix HdtT = new Matrix(3, nn);
            Matrix NN = new Matrix(3, 3);
            // Least squares through the normal equations: (HᵀH)⁻¹·Hᵀ·L gives A, B, C in that
            // order.
            HdtT = Hdt.Transpose();
            NN = HdtT.Multiply(Hdt);
            NN = NN.InvertGaussJordan();
            Hx = NN.Multiply(HdtT.Multiply(L));
            xyhh[0] = Hx[0, 0];
            xyhh[1] = Hx[1, 0];
            xyhh[2] = Hx[2, 0];

            par.A = xyhh[0];
            par.B = xyhh[1];
            par.C = xyhh[2];
            return par;
        }
        /// <summary>
        /// 得到常数模型高程异常参数
        /// </summary>
        /// <param name="iXYHh">已知点坐标</param>
        /// <param name="rms"></param>
        /// <param name="sigma"></param>
        /// <param name="D"></param>
        /// <returns></returns>
        private static ZHDHFixPar GetHFixParConstant(QUADATIACalusH[] iXYHh, ref double rms, ref double sigma, ref Matrix D)
        {
            // Iteratively fits a single constant anomaly A to the Z − H values of all points, with
            // every weight set to 1.
            int nn = iXYHh.Length;
            double[] xp = new double[1];
            xp[0] = 0.0;
            Matrix x = new Matrix(nn, 1);
            Matrix Qxx = new Matrix(0, 0);
            double d0 = 1;
            double d0i = 100;
            int i = 0;
            double vtpv = 0;
            double dRMS = 10e5;
            double dSigma = 0.0;
            List<Matrix> P = new List<Matrix>();
            // One 1×1 unit weight matrix per point.
            for (i = 0; i < nn; i++)
            {
                Matrix p = new Matrix(1, 1);
                p[0, 0] = 1;
                P.Add(p);
            }

            long ncycleTime = 0;
            do
            {
                Matrix BPB = new Matrix(1, 1);
                Matrix BPl = new Matrix(1, 1);
                Matrix lPl = new Matrix(1, 1);
                Matrix B = new Matrix(1, 1);
                Matrix l = new Matrix(1, 1);
                vtpv = 0;
                dSigma = 0.0;
                // Each pass rebuilds the sums from residuals l = (Z − H) − current A; BPB ends up
                // as n and BPl as the sum of the residuals.
                for (i = 0; i < nn; i++)
                {
                    B[0, 0] = 1;
                    l[0, 0] = iXYHh[i].Z - iXYHh[i].H - xp[0];
                    vtpv += (l.Transpose() * l)[0, 0];
                    dSigma += (l.Transpose() * P[i] * l)[0, 0];
                    BPB += B.Transpose() * P[i] * B;
                    BPl += B.Transpose() * P[i] * l;
                    lPl += B.Transpose() * l;
                }
                // The rank is computed but not used to gate the inversion.
                int rankB = BPB.ComputeRankGauss();
                Qxx = BPB.InvertGaussJordan();
                x = Qxx * BPl;
                // Residual sum of squares after the correction: Σl² − (Σl)·x, with n − 1 degrees
                // of freedom; a single point gives sigma 0.
                dSigma -= (BPl.Transpose() * x)[0, 0];
                if (nn - 1 == 0)
                    dSigma = 0.0;
                else
                    dSigma = Math.Sqrt(dSigma / (nn - 1));
                // RMS uses the same reduced sum but divides by n; with unit weights lPl equals
                // BPl.
                vtpv -= (lPl.Transpose() * x)[0, 0];
                vtpv = Math.Sqrt(vtpv / nn);
                d0i = vtpv;
                d0 = dSigma;
                // Parameter covariance: Qxx scaled by sigma², for three points (1/3)·sigma².
                Matrix result = Qxx * (dSigma * dSigma);
                D = result;

                // The correction is added to the running estimate; since the model is linear, the
                // first pass already lands on the mean.
                for (i = 0; i < 1; i++)
                {
                    xp[i] = xp[i] + x[i, 0];
                }
                // The loop stops after 10 passes or once the correction is at most 0.005. Example:
                // Z − H of 1.0, 1.2, 1.4 gives A = 1.2 on pass one; pass two has residuals −0.2,
                // 0, 0.2, a correction of 0, sigma 0.2 and rms ≈ 0.163.
                ncycleTime++;
            } while (ncycleTime < 10 && Math.Abs(x[0, 0]) > 0.005);
            // rms, sigma and D come from the last pass, whose residuals were taken against the
            // estimate held before its final correction.
            rms = vtpv;
            sigma = dSigma;
            ZHDHFixPar par = new ZHDHFixPar();
            par.A = xp[0];
            return par;
        }
        /// <summary>
        /// 获取多项式曲面模型高程异常
        /// </summary>
        /// <param name="iXYHh">已知点坐标</param>
        /// <param name="rms"></param>
        /// <param name="sigma"></param>
        /// <param name="D"></param>
        /// <returns></returns>
        public static ZHDHFixPar GetHFixParPolyCurve(QUADATIACalusH[] iXYHh, ref double rms, ref double sigma, ref Matrix D)
        {
            // Fits Z − H = a + b·r + c·r², where r is each point's distance from the centroid of
            // all points.
            int nn = iXYHh.Length;
            double cx = 0;
            double cy = 0;
            //计算质心
            for (int i = 0; i < nn; i++)
            {
                // Centroid of the known points, returned as X0, Y0.
                cx += iXYHh[i].X;
                cy += iXYHh[i].Y;
            }
            cx /= nn;
            cy /= nn;
            //计算方程系数
            for (int i = 0; i < nn; i++)
            {
                // The caller's array is changed in place: X becomes the distance r to the centroid
                // and the next line sets Y to r². Point (4, 5) with centroid (1, 1) becomes X = 5,
                // Y = 25. The order matters because r² is computed from the new X.
                iXYHh[i].X = Math.Sqrt((iXYHh[i].X - cx) * (iXYHh[i].X - cx) + (iXYHh[i].Y - cy) * (iXYHh[i].Y - cy));
                iXYHh[i].Y = iXYHh[i].X * iXYHh[i].X;
            }
            //参数矩阵(非简单平移计算高程时采用)

            double[] xp = new double[3];
            // Unknowns a, b, c start at zero; each pass solves for corrections to them.
            xp[0] = 0.0;
            xp[1] = 0.0;
            xp[2] = 0.0;
            Matrix x = new Matrix(nn, 1);
            Matrix Qxx = new Matrix(0, 0);
            double d0i = 100;
            double vtpv = 0;
            double dRMS = 10e5;
            double dSigma = 0.0;
            //每个点定权P=【1】
            List<Matrix> P = new List<Matrix>();
            // Unit weights, one 1×1 matrix per point.
            for (int i = 0; i < nn; i++)
            {
                Matrix p = new Matrix(1, 1);
                p[0, 0] = 1;
                P.Add(p);
            }

            long ncycleTime = 0;
            // Each pass builds normal equations from the rows [1, r, r²] and the residuals of the
            // current estimate.
            do
            {
                Matrix BPB = new Matrix(3, 3);
                Matrix BPl = new Matrix(3, 1);
                Matrix t = new Matrix(3, 1);
                Matrix B = new Matrix(1, 3);
                Matrix l = new Matrix(1, 1);
                vtpv = 0;
                dSigma = 0.0;
                for (int i = 0; i < nn; i++)
                {
                    B[0, 0] = 1;
                    B[0, 1] = iXYHh[i].X;
                    B[0, 2] = iXYHh[i].Y;
                    // Residual against the current surface: (Z − H) − (a + b·r + c·r²).
                    l[0, 0] = iXYHh[i].Z - iXYHh[i].H - (B[0, 0] * xp[0] + B[0, 1] * xp[1] + B[0, 2] * xp[2]);

                    vtpv += (l.Transpose() * l)[0, 0];
                    dSigma += (l.Transpose() * P[i] * l)[0, 0];
                    BPB += B.Transpose() * P[i] * B;
                    BPl += B.Transpose() * P[i] * l;
                    // t collects Bᵀl, the same sum as BPl under unit weights, and is used for the
                    // RMS below.
                    t += B.Transpose() * l;
                }
                int rankB = BPB.ComputeRankGauss();
                Matrix A = new Matrix(BPB);
                Matrix U = new Matrix();
                Matrix QL = new Matrix();
                Matrix QR = new Matrix();
                // The normal matrix is inverted into U; only when InvertUV reports success does U
                // replace Qxx.
                if (A.InvertUV(U, QL, QR, QR.Eps))
                    Qxx = U;
                x = Qxx * BPl;
                dSigma -= (BPl.Transpose() * x)[0, 0];
                // Three unknowns leave n − 3 degrees of freedom; exactly three points give sigma
                // 0.
                if (nn - 3 == 0)
                    dSigma = 0.0;
                else
                    dSigma = Math.Sqrt(dSigma / (nn - 3));
                // RMS over all n points from the sum reduced by the correction, as in the constant
                // fit.
                vtpv -= (t.Transpose() * x)[0, 0];
                vtpv = Math.Sqrt(vtpv / nn);
                d0i = vtpv;
                Matrix result = Qxx * (dSigma * dSigma);
                D = result;
                // Corrections are added to a, b, c; the loop ends after 10 passes or when the a
                // correction is at most 0.005 and the b and c corrections are at most 1e-7.
                for (int i = 0; i < 3; i++)
                {
                    xp[i] = xp[i] + x[i, 0];
                }
                ncycleTime++;
            } while (ncycleTime < 10 && (Math.Abs(x[0, 0]) > 0.005 || Math.Abs(x[1, 0]) > 0.0000001 || Math.Abs(x[2, 0]) > 0.0000001));
            // Outputs come from the last pass, before its final correction was applied.
            rms = vtpv;
            sigma = dSigma;
            ZHDHFixPar par = new ZHDHFixPar();
            par.A = xp[0];
            par.B = xp[1];
            par.C = xp[2];
            // The origin is the centroid, the point that the distances r were measured from.
            par.X0 = cx;
            par.Y0 = cy;
            return par;
        }
        #endregion
    }
}
