/*
 * Converts plane coordinates back to latitude and longitude in radians for normal Mercator, UTM
 * north and south, Lambert conformal conic with one or two standard parallels, oblique
 * stereographic, oblique and Hotine oblique Mercator, and Web Mercator; it also has forward
 * transforms for the two oblique Mercator forms. Every method except Web Mercator takes the
 * ellipsoid as semi-major axis a and inverse flattening f, derives e² as 1−(1−1/f)², and writes
 * its results through ref parameters. Some latitudes have no closed form. The Lambert inverses
 * pass a t factor to DatKn2, which iterates datknf2 with Aitken acceleration; the stereographic
 * and Hotine inverses loop in place. The zone helpers add or strip the Gauss 3°/6° zone number on
 * an easting, decrypting the shared parameter object around the work when IsEncrypted is 1. GetJZ
 * solves a linear system in place by full-pivot Gauss–Jordan elimination.
 */
using System;

namespace QUADATIA.CoordLib
{
    public partial class Coord
    {
        #region 墨卡托正投影 X,Y至B,L

        //墨卡托正投影反解公式
        //参数:a-长半轴，f-扁率，h-大地高，Bc-中纬度，
        //x，y,B0 椭球面点X,Y,纬度，L0-中央子午线经度
        //m_B，m_L经纬度
        public static void Mercator_xtoB(double a, double f, double h, double Bc,
    double x, double y, double B0, double L0, ref double m_B, ref double m_L)
        {
            // Inverts a normal Mercator on an ellipsoid raised by a height term. x is treated as
            // the northing and y as the easting, both in the units of a. The longitude comes out
            // in closed form, and the latitude is left to Ddhrt.
            double b, e, i, j, k, N;
            // A is the result buffer for Ddhrt; only A[0] is read back.
            double[] A = new double[2];


            // e2 is the first eccentricity squared, 1-(1-1/f)^2, so f is taken as inverse
            // flattening; f near 298.26 gives 1/f near 0.00335 and e2 near 0.00669.
            double e2 = 1 - Math.Pow((1 - 1 / f), 2);
            // N is h·(1−e²sin²Bc)/√(1−e²), and adding it to a enlarges the semi-major axis for
            // height h at latitude Bc. With h = 0 the ellipsoid is unchanged.
            N = (h * (1 - e2 * Math.Pow(Math.Sin(Bc), 2)) / Math.Sqrt(1 - e2));
            a = a + N;

            // b is the first eccentricity itself, the square root of e2.
            b = Math.Sqrt(1 - Math.Pow((1 - 1 / f), 2));
            // e is the radius of the parallel at B0, a·cosB0/√(1−b²sin²B0), which is the length of
            // one radian of longitude along that parallel. At B0 = 0 it is just a, so y/e gives
            // the longitude difference in radians.
            e = a * Math.Cos(B0) / Math.Sqrt(1 - Math.Pow((b * Math.Sin(B0)), 2));
            m_L = L0 + y / e;
            // j is tan(π/4+B0/2)·((1−b sinB0)/(1+b sinB0))^(b/2). Dividing log10 of j by log10 of
            // LOGE on the next line takes its logarithm to base LOGE.
            j = Math.Tan(Math.PI / 4 + B0 / 2) * Math.Pow((1 - b * Math.Sin(B0)) / (1 + b * Math.Sin(B0)), b / 2);
            j = Math.Log10(j) / Math.Log10(LOGE);
            // k is the northing taken off x before the inverse; only the branch where |B0| is
            // below EPS sets it from −e·j.
            if (System.Math.Abs(B0) < EPS) k = -e * j;
            else k = 0;
            // i is the northing over the parallel radius. The next line turns it into LOGE^i,
            // since 10^(i·log10 LOGE) equals LOGE^i, and that power is the target passed to Ddhrt
            // with the eccentricity b.
            i = (x - k) / e;
            i = Math.Pow(10, (i * Math.Log10(LOGE)));
            // The latitude is searched on [-π/2, π/2] with step 0.2 and tolerance EPS, and the
            // result is read from A[0].
            Coord.Ddhrt(b, i, -Math.PI / 2, Math.PI / 2, 0.2, EPS, A, 1);
            m_B = A[0];
        }
        #endregion

        #region UTM正投影 X,Y至B,L
        /// <summary>
        /// Inverts a Transverse Mercator series. x is the northing counted from the meridian arc at
        /// latitude Bc, and y is the easting from the central meridian L0. No scale factor is
        /// applied. A footpoint latitude is found from the arc length, and then series in powers of
        /// y/N correct the latitude and longitude.
        /// </summary>
        public static void UTM_xtoB(double a, double f, double h, double Bc, double x, double y, double L0, ref double m_B, ref double m_L)
        {
            // Here b is the eccentricity squared, not the eccentricity, and e is the second
            // eccentricity squared, e²/(1−e²).
            double b = 1 - Math.Pow((1 - 1 / f), 2);
            double e = b / (1 - b);
            double i, j, k, l, m, n, o, p;
            double q, r;
            // s, t, u and v are the coefficients of the meridian arc series in e², so r is the arc
            // from the equator to Bc.
            double s = 1 - b / 4 - Math.Pow(b, 2) * 3 / 64 - Math.Pow(b, 3) * 5 / 256;
            double t = b * 3 / 8 + Math.Pow(b, 2) * 3 / 32 + Math.Pow(b, 3) * 45 / 1024;
            double u = Math.Pow(b, 2) * 15 / 256 + Math.Pow(b, 3) * 45 / 1024;
            double v = Math.Pow(b, 3) * 35 / 3072;

            r = a * (s * Bc - t * Math.Sin(2 * Bc) + u * Math.Sin(4 * Bc) - v * Math.Sin(6 * Bc));
            // Adding the northing to the arc to Bc gives the arc to the footpoint. Dividing that
            // by a times the same series as s gives the rectifying latitude m.
            q = r + x;
            m = q / (a * (1 - b / 4 - 3 * Math.Pow(b, 2) / 64 - 5 * Math.Pow(b, 3) / 256));
            // l is (1−√(1−e²))/(1+√(1−e²)); the four terms that follow add its sine series to m to
            // give the footpoint latitude k.
            l = (1 - Math.Sqrt(1 - b)) / (1 + Math.Sqrt(1 - b));
            k = m + (l * 3 / 2 - Math.Pow(l, 3) * 27 / 32) * Math.Sin(2 * m);
            k = k + (Math.Pow(l, 2) * 21 / 16 - Math.Pow(l, 4) * 55 / 32) * Math.Sin(4 * m);
            k = k + Math.Pow(l, 3) * 151 / 96 * Math.Sin(6 * m);
            k = k + Math.Pow(l, 4) * 1097 / 512 * Math.Sin(8 * m);
            // j and i are the meridian and prime-vertical radii at the footpoint; n is tan²k and o
            // is the second eccentricity squared times cos²k.
            j = a * (1 - b) / Math.Pow((1 - b * Math.Pow(Math.Sin(k), 2)), 1.5);
            i = a / Math.Sqrt(1 - b * Math.Pow(Math.Sin(k), 2));
            n = Math.Pow(Math.Tan(k), 2);
            o = e * Math.Pow(Math.Cos(k), 2);
            // p is the easting in prime-vertical radii. With y = 0, p is 0, so the latitude series
            // collapses to m_B = k and the longitude to L0.
            p = y / i;
            m_B = Math.Pow(p, 2) / 2 - (5 + 3 * n + 10 * o - 4 * Math.Pow(o, 2) - 9 * e) * Math.Pow(p, 4) / 24 + (61 + 90 * n + 298 * o + 45 * Math.Pow(n, 2) - 252 * e - 3 * Math.Pow(o, 2)) * Math.Pow(p, 6) / 720;
            m_B = k - i * Math.Tan(k) / j * m_B;
            m_L = p - (1 + 2 * n + o) * Math.Pow(p, 3) / 6 + (5 - 2 * o + 28 * n - 3 * Math.Pow(o, 2) + 8 * e + 24 * Math.Pow(n, 2)) * Math.Pow(p, 5) / 120;
            // The longitude series measures arc along the footpoint parallel, so dividing by cos k
            // turns it into a longitude difference; cos k tends to zero toward the poles.
            m_L = L0 + m_L / Math.Cos(k);
        }

        /// <summary>
        /// Uses the same series as UTM_xtoB with both axes turned. The northing is subtracted from
        /// the arc to Bc instead of added, and the easting enters with its sign flipped, so a
        /// positive y gives a longitude below L0. With x = y = 0 both methods give a latitude near
        /// Bc and exactly L0.
        /// </summary>
        public static void UTM_South_xtoB(double a, double f, double h, double Bc, double x, double y, double L0, ref double m_B, ref double m_L)
        {
            double b = 1 - Math.Pow((1 - 1 / f), 2);
            double e = b / (1 - b);
            double i, j, k, l, m, n, o, p;
            double q, r;
            double s = 1 - b / 4 - Math.Pow(b, 2) * 3 / 64 - Math.Pow(b, 3) * 5 / 256;
            double t = b * 3 / 8 + Math.Pow(b, 2) * 3 / 32 + Math.Pow(b, 3) * 45 / 1024;
            double u = Math.Pow(b, 2) * 15 / 256 + Math.Pow(b, 3) * 45 / 1024;
            double v = Math.Pow(b, 3) * 35 / 3072;

            r = a * (s * Bc - t * Math.Sin(2 * Bc) + u * Math.Sin(4 * Bc) - v * Math.Sin(6 * Bc));
            q = r - x;
            m = q / (a * (1 - b / 4 - 3 * Math.Pow(b, 2) / 64 - 5 * Math.Pow(b, 3) / 256));
            l = (1 - Math.Sqrt(1 - b)) / (1 + Math.Sqrt(1 - b));
            k = m + (l * 3 / 2 - Math.Pow(l, 3) * 27 / 32) * Math.Sin(2 * m);
            k = k + (Math.Pow(l, 2) * 21 / 16 - Math.Pow(l, 4) * 55 / 32) * Math.Sin(4 * m);
            k = k + Math.Pow(l, 3) * 151 / 96 * Math.Sin(6 * m);
            k = k + Math.Pow(l, 4) * 1097 / 512 * Math.Sin(8 * m);
            j = a * (1 - b) / Math.Pow((1 - b * Math.Pow(Math.Sin(k), 2)), 1.5);
            i = a / Math.Sqrt(1 - b * Math.Pow(Math.Sin(k), 2));
            n = Math.Pow(Math.Tan(k), 2);
            o = e * Math.Pow(Math.Cos(k), 2);
            p = -y / i;
            m_B = Math.Pow(p, 2) / 2 - (5 + 3 * n + 10 * o - 4 * Math.Pow(o, 2) - 9 * e) * Math.Pow(p, 4) / 24 + (61 + 90 * n + 298 * o + 45 * Math.Pow(n, 2) - 252 * e - 3 * Math.Pow(o, 2)) * Math.Pow(p, 6) / 720;
            m_B = k - i * Math.Tan(k) / j * m_B;
            m_L = p - (1 + 2 * n + o) * Math.Pow(p, 3) / 6 + (5 - 2 * o + 28 * n - 3 * Math.Pow(o, 2) + 8 * e + 24 * Math.Pow(n, 2)) * Math.Pow(p, 5) / 120;
            m_L = L0 + m_L / Math.Cos(k);
        }
        #endregion

        #region 兰勃特正形投影 X,Y至B,L

        //兰勃特正形投影反解公式
        //参数:a-长半轴，f-扁率，B0-中纬度，L0-中央子午线经度
        //      x，y拉东坐标及偏移值,k0-投影比例因子一，CC2SP-兰勃特两条纬线投影第二条标准纬线
        //m_B，m_L经纬度

        //CC1SP-兰勃特投影
        public static void Lambert_CC1SP_xtoB(double a, double f, double B0, double L0, double k0,
            double x, double y, ref double m_B, ref double m_L)
        {
            // Inverts a Lambert conformal conic with one standard parallel B0 and scale k0, using
            // sin B0 as the cone constant. The point's radius and angle are measured from the
            // apex, which lies at m_x0 along x. The latitude is then solved by DatKn2 from the
            // ratio D, and the incoming m_B is the starting guess for that iteration.
            double b, e, h;
            double e2 = 1 - Math.Pow(1 - 1 / f, 2);
            // h is the first eccentricity and b is the parallel factor cosB0/√(1−e²sin²B0). e is
            // the t factor tan(π/4−B0/2)/((1−h sinB0)/(1+h sinB0))^(h/2).
            h = Math.Sqrt(e2);
            b = Math.Cos(B0) / Math.Sqrt(1 - e2 * Math.Pow(Math.Sin(B0), 2));
            e = Math.Tan(Math.PI / 4 - B0 / 2)
                / Math.Pow((1 - h * Math.Sin(B0)) / (1 + h * Math.Sin(B0)), h / 2);
            double sinB0 = Math.Sin(B0);
            // t is b/(sinB0·e^sinB0), so a·t·k0·e^sinB0 is the cone radius at B0. That radius is
            // left at 0 when B0 lies within EPS of π/2.
            double t = b / (sinB0 * Math.Pow(e, sinB0));
            double m_x0 = 0;
            if (Math.Abs(B0 - Math.PI / 2) > EPS)
            {
                m_x0 = a * t * Math.Pow(e, sinB0) * k0;
            }
            // gamm is the angle at the apex between the x axis and the point, and dividing it by
            // sinB0 gives the longitude from L0. At y = 0 it is 0, so m_L is L0.
            double gamm = Math.Atan(y / (m_x0 - x));
            m_L = gamm / sinB0 + L0;
            double r = Math.Sqrt(Math.Pow(y, 2) + Math.Pow((m_x0 - x), 2));
            // The radius takes the sign of sinB0, so it is negative for a southern B0. Its ratio
            // to a·t·k0, raised to 1/sinB0, gives D, the t factor at the point.
            r = Math.Abs(r) * sinB0 / Math.Abs(sinB0);
            double D = Math.Pow(r / (a * t * k0), 1 / sinB0);
            // DatKn2 refines m_B toward the latitude whose t factor is D for eccentricity h, to
            // 1e-8 in at most 20 passes; its returned count is not used. With h = 0, a single pass
            // gives π/2 − 2·atan(D).
            Coord.DatKn2(ref m_B, 1e-8, 20, D, h);
        }
        #endregion

        //CC2SP-兰勃特两条纬线投影第二条标准纬线
        public static void Lambert_CC2SP_xtoB(double a, double f, double B0, double L0, double B1, double B2, double x, double y, ref double m_B, ref double m_L)
        {
            // Two-parallel form of the same inverse. b and e are the parallel factors at B1 and
            // B2, h and i are their t factors, and j is the t factor at the origin latitude B0.
            // The cone constant t is log(b/e)/log(h/i), where the log base cancels in the ratio. u
            // is set so that a·u·h^t equals a·b/t at B1, and no separate scale factor is used.
            double b, e, h, i, j, k;
            double e2 = 1 - Math.Pow(1 - 1 / f, 2);
            k = Math.Sqrt(e2);
            b = Math.Cos(B1) / Math.Sqrt(1 - e2 * Math.Pow(Math.Sin(B1), 2));
            e = Math.Cos(B2) / Math.Sqrt(1 - e2 * Math.Pow(Math.Sin(B2), 2));
            h = Math.Tan(Math.PI / 4 - B1 / 2) / Math.Pow((1 - k * Math.Sin(B1)) / (1 + k * Math.Sin(B1)), k / 2);
            i = Math.Tan(Math.PI / 4 - B2 / 2) / Math.Pow((1 - k * Math.Sin(B2)) / (1 + k * Math.Sin(B2)), k / 2);
            j = Math.Tan(Math.PI / 4 - B0 / 2) / Math.Pow((1 - k * Math.Sin(B0)) / (1 + k * Math.Sin(B0)), k / 2);
            double t = Math.Log10(b / e) / Math.Log10(h / i);
            double u = b / (t * Math.Pow(h, t));
            double m_x0 = 0;
            if (Math.Abs(B0 - Math.PI / 2) > EPS)
            {
                m_x0 = a * u * Math.Pow(j, t);
            }
            // Works as in the one-parallel form. The apex angle over t gives the longitude from
            // L0, and the signed radius over a·u, raised to 1/t, gives D. DatKn2 then finds the
            // latitude from D, starting at the incoming m_B.
            double gamm = Math.Atan(y / (m_x0 - x));
            m_L = gamm / t + L0;
            double r = Math.Sqrt(Math.Pow(y, 2) + Math.Pow((m_x0 - x), 2));
            r = Math.Abs(r) * t / Math.Abs(t);
            double D = Math.Pow(r / (a * u), 1 / t);
            Coord.DatKn2(ref m_B, 1e-8, 20, D, k);
        }

        //斜ing
        public static void Stereo_Oblique_xtoB(double a, double f, double B0, double L0, double k0,
            double m_x, double m_y, ref double m_B, ref double m_L)
        {
            // Inverts an oblique stereographic projection through a conformal sphere of radius h =
            // √(M·N) at B0. The plane point is taken back to a sphere latitude c and longitude L.
            // The ellipsoid latitude is then recovered by Newton steps on the isometric latitude.
            double b;
            double e2 = 1 - Math.Pow((1 - 1 / f), 2);
            b = Math.Sqrt(e2);
            double h, i, j;
            // k and l are the meridian and prime-vertical radii at B0, and h is their geometric
            // mean, which is the sphere radius.
            double k = a * (1 - e2) / Math.Pow((1 - e2 * Math.Pow(Math.Sin(B0), 2)), 1.5);
            double l = a / Math.Sqrt(1 - e2 * Math.Pow(Math.Sin(B0), 2));
            h = Math.Sqrt(k * l);
            // i is the ratio of sphere to ellipsoid longitude, √(1+e²cos⁴B0/(1−e²)); it is 1 when
            // e² is 0.
            i = Math.Sqrt(1 + e2 * Math.Pow(Math.Cos(B0), 4) / (1 - e2));
            double m = (1 + Math.Sin(B0)) / (1 - Math.Sin(B0));
            double n = (1 - b * Math.Sin(B0)) / (1 + b * Math.Sin(B0));
            // w, j and g0 fix the sphere latitude c0 of the origin. j also enters the target
            // isometric latitude u further down.
            double w = Math.Pow(m * Math.Pow(n, b), i);
            double g0;

            double w_temp = (w - 1) / (w + 1);
            j = (i + Math.Sin(B0)) * (1 - w_temp) / ((i - Math.Sin(B0)) * (1 + w_temp));
            g0 = j * w;
            double c0 = Math.Asin((g0 - 1) / (g0 + 1)); // 中点(B0,L0)的等面球体纬度
            double l0 = L0;

            // r1 and r2 are scaled distances built from c0. The next lines take the scaled point
            // back to the sphere: L comes from the two arctangents, and c is c0 plus twice an
            // arctangent.
            double r1 =
    2 * h * k0 * Math.Tan(Math.PI / 4 - c0 / 2);
            double r2 = 4 * h * k0 * Math.Tan(c0) + r1;
            double ArcTan0 = Math.Atan(m_y * k0 / (r2 + m_x * k0));
            double ArcTan1 = Math.Atan(m_y * k0 / (r1 - m_x * k0)) - ArcTan0;
            double L = ArcTan1 + (2 * ArcTan0) + l0;
            double c = c0 + 2 * Math.Atan(((m_x * k0) - ((m_y * k0) * Math.Tan(ArcTan1 / 2))) / (2 * h * k0));
            // Dividing the sphere longitude difference by i gives the ellipsoid longitude from L0.
            // At m_y = 0 both arctangents are 0, so m_L is L0.
            m_L = (L - l0) / i + l0;
            // u is half the log to base LOGE of (1+sin c)/(j(1−sin c)), divided by i. The next
            // line starts m_B at 2·atan(LOGE^u) − π/2.
            double u = 0.5 * Math.Log10((1 + Math.Sin(c)) / (j * (1 - Math.Sin(c))))
                        / Math.Log10(LOGE) / i;
            m_B = 2 * Math.Atan(Math.Pow(LOGE, u)) - Math.PI / 2;
            double expression, d_curBr;
            int i1 = 0;
            // Each pass takes the isometric latitude of the current m_B and moves m_B by the
            // difference times cosB(1−e²sin²B)/(1−e²). That factor is the reciprocal of d/dB of
            // ln(tan(π/4+B/2)·((1−e sinB)/(1+e sinB))^(e/2)). The loop stops once a step is at
            // most 1e-8 or after 10 passes.
            do
            {
                expression = (Math.Log10(Math.Tan((m_B / 2) + (Math.PI / 4)) * Math.Pow(((1 - (b * Math.Sin(m_B))) / (1 + (b * Math.Sin(m_B)))), (b / 2))) / Math.Log10(LOGE));
                d_curBr = (expression - u) * Math.Cos(m_B) * (1 - e2 * Math.Pow(Math.Sin(m_B), 2)) / (1 - e2);
                m_B = m_B - d_curBr;
                i1++;

            } while (!(Math.Abs(d_curBr) <= (1E-8) || i1 >= 10));
        }
        /// <summary>
        /// 计算符号
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        private static int SIGN(double a)
        {
            // Returns 1 for a positive value, −1 for a negative one and 0 for zero. NaN also gives
            // 0, since both comparisons are false.
            int result = 0;
            if (a > 0)
                result = 1;
            else if (a < 0)
                result = -1;

            return result;
        }

        //开平方根
        private static double sqrt(double x)
        {
            return Math.Sqrt(x);
        }

        //幂
        static double pow(double x, double y)
        {
            return Math.Pow(x, y);
        }

        //正弦
        private static double sin(double x)
        {
            return Math.Sin(x);
        }

        //余弦
        static double cos(double x)
        {
            return Math.Cos(x);
        }

        //正切
        private static double tan(double x)
        {
            return Math.Tan(x);
        }

        //反正弦
        static double asin(double x)
        {
            return Math.Asin(x);
        }

        //反正切
        private static double atan(double x)
        {
            return Math.Atan(x);
        }

        //绝对值
        static double fabs(double x)
        {
            return Math.Abs(x);
        }

        //10为底的对数
        private static double log10(double x)
        {
            return Math.Log10(x);
        }

        //反正弦
        static double arcsin(double x)
        {
            return Math.Asin(x);
        }

        //e为底的对数
        private static double ln(double x)
        {
            // ln is the natural logarithm. Elsewhere some logarithms are taken to base LOGE as
            // log10(v)/log10(LOGE).
            return Math.Log(x);
        }

        //反正切
        static double arctan(double x)
        {
            return Math.Atan(x);
        }

        #region 墨卡托正投影反解公式 B,L至X,Y
        /// <summary>
        /// 斜向墨卡托投影正算公式
        /// </summary>
        /// <param name="a">长半径</param>
        /// <param name="f">扁率</param>
        /// <param name="B0">中心点纬度</param>
        /// <param name="L0">中央经线</param>
        /// <param name="Kc">比例因子</param>
        /// <param name="B1">斜轴方位角纬度</param>
        /// <param name="B2">斜轴方位角经度</param>
        /// <param name="B">点纬度</param>
        /// <param name="L">点经度</param>
        /// <param name="x">点X坐标</param>
        /// <param name="y">点y坐标</param>
        public static void Mecator_Oblique_Btox(
            double a, double f, double B0, double L0, double Kc,
            double B1, double B2, double B, double L, ref double x, ref double y)
        {
            // Forward oblique Mercator. The point is mapped through a sphere of constant k into
            // skew coordinates: v across the centre line (IL_BcL) and u along it (JL_BcL). These
            // are then rotated by the angle B2 onto the x,y grid. Here e is the eccentricity
            // squared and b the eccentricity.
            double b;
            double e = 1 - pow((1 - 1 / f), 2);
            b = sqrt(e);

            // For this one exact pair of a and f, the computed b and e are replaced by fixed
            // values. The test is exact floating-point equality, so only bit-identical inputs
            // match.
            if (a == 6377298.556 && f == 300.8017)
            {
                b = 0.08147298100000000;
                e = 0.006637847;
            }

            double k = sqrt(1 + e * pow(cos(B0), 4) / (1 - e));      //此为b2对a2之比的平方根 
            // a_c is the sphere radius scaled by Kc, and t0 is the t factor of B0 that places the
            // centre.
            double a_c = a * k * Kc * sqrt(1 - e) / (1 - e * pow(sin(B0), 2));
            double t0 = tan(Math.PI / 4 - B0 / 2) / pow((1 - (b * sin(B0))) / (1 + (b * sin(B0))), b / 2);
            double h = k * sqrt(1 - e) / (cos(B0) * sqrt(1 - e * pow(sin(B0), 2)));
            double h_plus;
            // h_plus adds √(h²−1) with the sign of B0 only when h is at least 1; below 1 the root
            // would be NaN, so h itself is used. With B0 = 0, SIGN gives 0 and h_plus is h.
            if (h < 1)
                h_plus = h;
            else
                h_plus = h + sqrt(h * h - 1) * SIGN(B0);
            // w1 and m are constants of the centre line. B01 carries the azimuth B1 to the sphere
            // through sin(B01) = sin(B1)/h, and L0P is the reference longitude from which the
            // sphere longitude is counted.
            double w1 = h_plus * pow(t0, k);
            double m = (h_plus - 1 / h_plus) / 2;
            double B01 = asin(sin(B1) / h);
            double L0P = L0 - asin(m * tan(B01)) / k;

            double B_cur_Bc;

            // B_cur_Bc is the u distance to the centre point. It is 0 when h is below 1, and its
            // absolute value, with the sign of B0, is taken off u below.
            if (h < 1)
                B_cur_Bc = 0;
            else
                B_cur_Bc = a_c / k * atan(sqrt(h * h - 1) / cos(B1)) * SIGN(B0);

            double t_cur = tan(Math.PI / 4 - B / 2) / pow((1 - b * sin(B)) / (1 + b * sin(B)), b / 2);
            // w2, n1, n2 and f1 are the point's terms from its t factor and longitude. v is a_c/k
            // times half the log to base LOGE of (1−g)/(1+g).
            double w2 = w1 / pow(t_cur, k);
            double n1 = (w2 - 1 / w2) / 2;
            double n2 = (w2 + 1 / w2) / 2;
            double f1 = sin(k * (L - L0P));

            double g = (-1 * f1 * cos(B01) + n1 * sin(B01)) / n2;
            double IL_BcL = a_c * log10((1 - g) / (1 + g)) / (2 * k) / log10(LOGE);
            double JL_BcL = a_c * atan((n1 * cos(B01) + f1 * sin(B01)) / cos(k * (L - L0P))) / k - fabs(B_cur_Bc) * SIGN(B0);
            // Rotating (v, u) by B2 puts v·cosB2 + u·sinB2 into y and u·cosB2 − v·sinB2 into x.
            // With B2 = 0, y is v and x is u.
            y = IL_BcL * cos(B2) + JL_BcL * sin(B2);
            x = JL_BcL * cos(B2) - IL_BcL * sin(B2);
        }

        /// <summary>
        /// 斜向墨卡托正投影反解公式
        /// </summary>
        /// <param name="a">长半径</param>
        /// <param name="f">扁率</param>
        /// <param name="B0">中心点纬度</param>
        /// <param name="L0">中央经线</param>
        /// <param name="Kc">比例因子</param>
        /// <param name="B1">斜轴方位角纬度</param>
        /// <param name="B2">斜轴方位角经度</param>
        /// <param name="x">点X坐标</param>
        /// <param name="y">点y坐标</param>
        /// <param name="B">点纬度</param>
        /// <param name="L">点经度</param>
        public static void Mecator_Oblique_xtoB(
          double a, double f, double B0, double L0, double Kc,
          double B1, double B2, double x, double y, ref double B, ref double L)
        {
            // Inverse of Mecator_Oblique_Btox, built from the same constants. x and y are rotated
            // back by B2 into v and u, and the centre offset is added back to u. The sphere terms
            // then give a conformal latitude B0P, which a fixed series turns into geodetic
            // latitude.
            double b;
            double e = 1 - pow((1 - 1 / f), 2);
            b = sqrt(e);

            if (a == 6377298.556 && f == 300.8017)
            {
                b = 0.08147298100000000;
                e = 0.006637847;
            }

            double k = sqrt(1 + e * pow(cos(B0), 4) / (1 - e));      //此为b2对a2之比的平方根 
            double a_c = a * k * Kc * sqrt(1 - e) / (1 - e * pow(sin(B0), 2));
            double t0 = tan(Math.PI / 4 - B0 / 2) / pow((1 - (b * sin(B0))) / (1 + (b * sin(B0))), b / 2);
            double h = k * sqrt(1 - e) / (cos(B0) * sqrt(1 - e * pow(sin(B0), 2)));
            double h_plus;
            if (h < 1)
                h_plus = h;
            else
                h_plus = h + sqrt(h * h - 1) * SIGN(B0);
            double w1 = h_plus * pow(t0, k);
            double m = (h_plus - 1 / h_plus) / 2;
            double B01 = asin(sin(B1) / h);
            double L0P = L0 - asin(m * tan(B01)) / k;

            double B_cur_Bc;

            if (h < 1)
                B_cur_Bc = 0;
            else
                B_cur_Bc = a_c / k * atan(sqrt(h * h - 1) / cos(B1)) * SIGN(B0);

            // With B2 = 0, BcL is y and JL_BcL is x plus the signed offset, which undoes the
            // forward rotation and offset.
            double BcL = y * cos(B2) - x * sin(B2);
            double JL_BcL = x * cos(B2) + y * sin(B2) + fabs(B_cur_Bc) * SIGN(B0);

            // w2 is LOGE raised to −k·v/a_c. m1, m2 and f1 are the hyperbolic and circular terms
            // that give t_cur, and t_temp, derived from t_cur, is the point's t factor.
            double w2 = pow(LOGE, -1 * k * BcL / a_c);
            double m1 = (w2 - 1 / w2) / 2;
            double m2 = (w2 + 1 / w2) / 2;
            double f1 = sin(k * JL_BcL / a_c);
            double t_cur = (f1 * cos(B01) + m1 * sin(B01)) / m2;
            double t_temp = pow(w1 / sqrt((1 + t_cur) / (1 - t_cur)), 1 / k);
            // B0P is the conformal latitude. The series adds terms in sin 2B0P through sin 8B0P,
            // in powers of e (the eccentricity squared here) up to e⁴, to reach geodetic latitude.
            // At B0P = 0 every sine vanishes and B is 0.
            double B0P = Math.PI / 2 - 2 * atan(t_temp);
            B = B0P + sin( (2 * B0P))
                * ( ( 0.5) * e + ( 5.0 / 24) * pow(e, 2) + ( 1.0 / 12) * pow(e, 3) + ( 13.0 / 360) * pow(e, 4))
                + sin( ( 4 * B0P)) * ( ( 7.0 / 48) * pow(e, 2) + ( 29.0 / 240) * pow(e, 3) + ( 811.0 / 11520) * pow(e, 4))
                + sin( ( 6 * B0P)) * ( ( 7.0 / 120) * pow(e, 3) + ( 81.0 / 1120) * pow(e, 4))
                + sin( ( 8 * B0P)) * ( ( 4279.0 / 161280) * pow(e, 4));
            // L is counted back from L0P. The arctangent over cos(k·u/a_c) is the sphere longitude
            // difference, and dividing it by k gives the ellipsoid one.
            L = L0P - atan((m1 * cos(B01) - f1 * sin(B01)) / cos(k * JL_BcL / a_c)) / k;

        }

        /// <summary>
        /// 斜向墨卡托投影正算公式
        /// </summary>
        /// <param name="a">长半径</param>
        /// <param name="f">扁率</param>
        /// <param name="B0">中心点纬度</param>
        /// <param name="L0">中央经线</param>
        /// <param name="Kc">比例因子</param>
        /// <param name="B1">斜轴方位角纬度</param>
        /// <param name="B2">斜轴方位角经度</param>
        /// <param name="B">点纬度</param>
        /// <param name="L">点经度</param>
        /// <param name="x">点X坐标</param>
        /// <param name="y">点y坐标</param>
        public static void Mecator_HotineOblique_Btox(
         double a, double f, double B0, double L0, double Kc,
         double B1, double B2, double B, double L, ref double x, ref double y)
        {
            // Forward oblique Mercator with two paths. When the azimuth B1 is within 1e-6 of π/2,
            // it rotates a conformal sphere and applies a normal Mercator; otherwise it follows
            // the Mecator_Oblique_Btox formulas. e2formula, when 1, changes how e is set.
            double b;

            double e = 1 - pow((1 - 1 / f), 2);
            b = sqrt(e);

            // With e2formula equal to 1, the special a,f pair takes the fixed values. Any other
            // pair recomputes e from the semi-minor axis a(f−1)/f, which is algebraically the same
            // 1−(1−1/f)², while b keeps the value already derived from f.
            if (e2formula == 1)
            {
                if (a == 6377298.556 && f == 300.8017)
                {
                    b = 0.08147298100000000;
                    e = 0.006637847;
                }
                else
                {
                    double semiMinor = a * ((f - 1) / f);       //短半径
                    e = (a * a - semiMinor * semiMinor) / (a * a);
                }
            }


            //==that is normal mercator
            if (Math.Abs(B1 - Math.PI / 2) < 0.000001)
            {
                b = sqrt(e);
                double B_cur;
                // a_c1 is the sphere radius at B0, K the sphere's longitude ratio, and B0P the
                // sphere latitude of B0. m10 is set so that at B = B0, m1 equals ln tan(π/4+B0P/2)
                // and B_cur comes out as B0P.
                double a_c1 = a * sqrt(1 - e) / (1 - e * pow(sin(B0), 2));
                double K = sqrt(1 + e * pow(cos(B0), 4) / (1 - e));
                double B0P = arcsin(sin(B0) / K);    //投影  B0 角的余角
                double m10 = ln(tan(Math.PI / 4 + B0P / 2)) - K * ln(tan(Math.PI / 4 + B0 / 2)) + K * b / 2 * ln((1 + b * sin(B0)) / (1 - b * sin(B0)));    //q(B0)
                double m1 = K * ln(tan(Math.PI / 4 + B / 2)) - K * b / 2 * ln((1 + b * sin(B)) / (1 - b * sin(B))) + m10;    //q(B)
                B_cur = 2 * (arctan(pow(Math.E, m1)) - Math.PI / 4);    //原等面球面纬度
                double l_cur = K * (L - L0);    //经差
                // The sphere point is rotated so that B0P falls on the rotated equator: L0P_normal
                // is its rotated longitude and B0P_cur its rotated latitude. At B = B0 and L = L0,
                // both are 0.
                double L0P_normal = arctan(sin(l_cur) / (sin(B0P) * tan(B_cur) + cos(B0P) * cos(l_cur)));    //投影经差
                double B0P_cur = arcsin(cos(B0P) * sin(B_cur) - sin(B0P) * cos(B_cur) * cos(l_cur));    //投影纬度
                // x1 is the arc along the rotated equator and y1 is the Mercator ordinate of the
                // rotated latitude. y takes x1 and x takes y1, and the method returns before the
                // general path.
                double x1 = a_c1 * L0P_normal;
                double y1 = a_c1 / 2 * ln((1 + sin(B0P_cur)) / (1 - sin(B0P_cur)));
                y = x1;
                x = y1;

                //========================normal mercator
                return;
            }

            // General path, using the same constants as Mecator_Oblique_Btox under the names K1,
            // a_c, h_plus, w1, m, B01 and L0P.
            double K1 = sqrt(1 + e * pow(cos(B0), 4) / (1 - e));      //此为b2对a2之比的平方根 
            double a_c = a * K1 * Kc * sqrt(1 - e) / (1 - e * pow(sin(B0), 2));
            double t0 = tan(Math.PI / 4 - B0 / 2) / pow((1 - (b * sin(B0))) / (1 + (b * sin(B0))), b / 2);
            double h = K1 * sqrt(1 - e) / (cos(B0) * sqrt(1 - e * pow(sin(B0), 2)));
            double h_plus;
            if (h < 1)
                h_plus = h;
            else
                h_plus = h + sqrt(h * h - 1) * SIGN(B0);
            double w1 = h_plus * pow(t0, K1);
            double m = (h_plus - 1 / h_plus) / 2;
            double B01 = arcsin(sin(B1) / h);
            double L0P = L0 - arcsin(m * tan(B01)) / K1;

            double t_cur = tan(Math.PI / 4 - B / 2) / pow((1 - b * sin(B)) / (1 + b * sin(B)), b / 2);
            double w2 = w1 / pow(t_cur, K1);
            double n1 = (w2 - 1 / w2) / 2;
            double n2 = (w2 + 1 / w2) / 2;
            double f1 = sin(K1 * (L - L0P));

            double g = (-1 * f1 * cos(B01) + n1 * sin(B01)) / n2;
            // Unlike the Oblique variant, no centre offset is taken off the v coordinate.
            double iL_BcL = a_c * System.Math.Log((1 - g) / (1 + g)) / (2 * K1);
            double jL_BcL = a_c / K1 * atan((n1 * cos(B01) + f1 * sin(B01)) / cos(K1 * (L - L0P)));
            y = iL_BcL * cos(B2) + jL_BcL * sin(B2);
            x = jL_BcL * cos(B2) - iL_BcL * sin(B2);
        }
        /// <summary>
        /// 斜向墨卡托投影反解公式
        /// </summary>
        /// <param name="a">长半径</param>
        /// <param name="f">扁率</param>
        /// <param name="B0">中心点纬度</param>
        /// <param name="L0">中央经线</param>
        /// <param name="Kc">比例因子</param>
        /// <param name="B1">斜轴方位角纬度</param>
        /// <param name="B2">斜轴方位角经度</param>
        /// <param name="x">点X坐标</param>
        /// <param name="y">点y坐标</param>
        /// <param name="B">点纬度</param>
        /// <param name="L">点经度</param>
        public static void Mecator_HotineOblique_xtoB(
          double a, double f, double B0, double L0, double Kc,
          double B1, double B2, double x, double y, ref double B, ref double L)
        {
            // Inverse of Mecator_HotineOblique_Btox, with the same two paths. Under e2formula
            // equal to 1, only the fixed special-pair values are applied here.
            double b;
            double e = 1 - pow((1 - 1 / f), 2);
            b = sqrt(e);
            if (e2formula == 1)
            {
                if (a == 6377298.556 && f == 300.8017)
                {
                    b = 0.08147298100000000;
                    e = 0.006637847;
                }
            }


            //==that is normal mercator
            if (Math.Abs(B1 - Math.PI / 2) < 0.000001)
            {
                double B0P_cur;
                double a_c1 = a * sqrt(1 - e) / (1 - e * pow(sin(B0), 2));
                double K = sqrt(1 + e * pow(cos(B0), 4) / (1 - e));
                double B0P_normal = arcsin(sin(B0) / K);    //投影  B0 角的余角
                double m10 = ln(tan(Math.PI / 4 + B0P_normal / 2)) - K * ln(tan(Math.PI / 4 + B0 / 2)) + K * b / 2 * ln((1 + b * sin(B0)) / (1 - b * sin(B0)));    //q(B0)
                double x1, y1, B0P_cur1, qb, l_cur;
                y1 = y;
                x1 = x;
                // The plane point is read back on the rotated sphere: l_cur is y/a_c1, and
                // B0P_cur1 comes from the inverse Mercator of x/a_c1. The next lines rotate these
                // back to the sphere latitude B0P_cur and a longitude difference that, over K,
                // gives L from L0. At x = y = 0 this yields B0P_normal and L0.
                l_cur = y1 / a_c1;    //投影经差
                B0P_cur1 = 2 * (arctan(System.Math.Exp(x1 / a_c1)) - Math.PI / 4);    //投影纬度
                B0P_cur = arcsin(cos(B0P_normal) * sin(B0P_cur1) + sin(B0P_normal) * cos(B0P_cur1) * cos(l_cur));    //等面纬度B
                L = arctan(sin(l_cur) / (cos(B0P_normal) * cos(l_cur) - sin(B0P_normal) * tan(B0P_cur1)));    //度差b
                L = L0 + L / K;
                B = B0P_cur;
                qb = 0;
                double B_temp;
                // Fixed-point loop. qb is the target isometric latitude plus b·ln tan(π/4+asin(b
                // sinB)/2), which equals b times the inverse hyperbolic tangent of b·sinB at the
                // current B. It repeats until successive values differ by at most 1e-14, with no
                // pass limit.
                do
                {
                    B_temp = B;
                    qb = (ln(tan(Math.PI / 4 + B0P_cur / 2)) - m10) / K + b * ln(tan(Math.PI / 4 + arcsin(b * sin(B_temp)) / 2));
                    B = 2 * arctan(System.Math.Exp(qb)) - Math.PI / 2;
                } while (fabs(B - B_temp) > 0.00000000000001);

                return;
            }


            // General inverse path, using the same constants as Mecator_Oblique_xtoB.
            double K1 = sqrt(1 + e * pow(cos(B0), 4) / (1 - e));      //此为b2对a2之比的平方根 
            double a_c = a * K1 * Kc * sqrt(1 - e) / (1 - e * pow(sin(B0), 2));
            double t0 = tan(Math.PI / 4 - B0 / 2) / pow((1 - (b * sin(B0))) / (1 + (b * sin(B0))), b / 2);
            double h = K1 * sqrt(1 - e) / (cos(B0) * sqrt(1 - e * pow(sin(B0), 2)));
            double h_plus;
            if (h < 1)
                h_plus = h;
            else
                h_plus = h + sqrt(h * h - 1) * SIGN(B0);
            double w1 = h_plus * pow(t0, K1);
            double m = (h_plus - 1 / h_plus) / 2;
            double B01 = arcsin(sin(B1) / h);
            double L0P = L0 - arcsin(m * tan(B01)) / K1;

            double B_cur_Bc;

            if (h < 1)
                B_cur_Bc = 0;
            else
                B_cur_Bc = a_c / K1 * atan(sqrt(h * h - 1) / cos(B1)) * SIGN(B0);

            // Unlike Mecator_Oblique_xtoB, no centre offset is added before the inverse.
            double BcL = y * cos(B2) - x * sin(B2);
            double JL_BcL = x * cos(B2) + y * sin(B2);
            double w2 = pow(LOGE, -1 * K1 * BcL / a_c);
            double m1 = (w2 - 1 / w2) / 2;
            double m2 = (w2 + 1 / w2) / 2;
            double f1 = sin(K1 * JL_BcL / a_c);
            double t_cur = (f1 * cos(B01) + m1 * sin(B01)) / m2;
            double t_temp = pow(w1 / sqrt((1 + t_cur) / (1 - t_cur)), 1 / K1);
            double B0P = Math.PI / 2 - 2 * atan(t_temp);
            // Same conformal-to-geodetic latitude series as in Mecator_Oblique_xtoB.
            B = B0P + sin( (2 * B0P))
                * ( ( 0.5) * e + ( 5.0 / 24) * pow(e, 2) + ( 1.0 / 12) * pow(e, 3) + ( 13.0 / 360) * pow(e, 4))
                + sin( ( 4 * B0P)) * ( ( 7.0 / 48) * pow(e, 2) + ( 29.0 / 240) * pow(e, 3) + ( 811.0 / 11520) * pow(e, 4))
                + sin( ( 6 * B0P)) * ( ( 7.0 / 120) * pow(e, 3) + ( 81.0 / 1120) * pow(e, 4))
                + sin( ( 8 * B0P)) * ( ( 4279.0 / 161280) * pow(e, 4));
            L = L0P - atan( (m1 * cos(B01) - f1 * sin(B01)) / cos(K1 * JL_BcL / a_c)) / K1;

        }
        #endregion

        #region Web墨卡托投影 X,Y至B,L

        /// <summary>
        /// Inverts a spherical Mercator of radius R with false northing FN and false easting FE,
        /// where x is the northing and y the easting.
        /// </summary>
        public static void Web_Mecator_xtoB(double B0, double L0,
         double FN, double FE,
         double R,
         double x, double y,
         ref double B, ref double L
       )
        {
            // B = π/2 − 2·atan(exp(a)) is the sphere's inverse Mercator. At x = FN, a is 0 and B
            // is 0, and at y = FE, L is L0.
            double a = (FN - x) / R;
            B = Math.PI / 2 - 2 * Math.Atan(Math.Exp(a));
            L = (y - FE) / R + L0;

        }
        #endregion

        #region 自动添加带号
        /// <summary>
        /// 自动添加带号
        /// </summary>
        /// <param name="nModel">投影方式</param>
        /// <param name="par"></param>
        /// <param name="dy"></param>
        public static void AddReelNumber(Coord.ProjectionEnum nModel, QUADATIAProjPars par, ref double dy)
        {
            // When IsEncrypted is 1, par is decrypted in place with its own EncryptionPWD and
            // encrypted again at the end, so its fields are read between those two calls.
            if (IsEncrypted == 1)
            {
                par.Decrypt(par.EncryptionPWD);
            }
            bool isGaussZone = false;
            // par.Add is recomputed for both Gauss models even when bAdd is false. Other models
            // leave both par.Add and dy unchanged.
            switch (nModel)
            {
                case ProjectionEnum.Guas3:
                    isGaussZone = true;
                    // For a 3° zone the number is the central meridian in degrees over 3, cut to
                    // an integer; Lo = 117° gives 39. The degrees are first rounded to 1e-8°, as
                    // 120° in radians comes back as 119.99999999999999°.
                    par.Add = (int)(Math.Round(par.Lo * 180 / Math.PI, 8) / 3);
                    break;
                case ProjectionEnum.Guass6:
                    isGaussZone = true;
                    // For a 6° zone, the number is (central meridian in degrees + 3) / 6 in
                    // integer division, so Lo = 117° gives 120 / 6 = 20.
                    par.Add = (int)(Math.Round(par.Lo * 180 / Math.PI, 8) + 3) / 6;
                    break;
            }
            if (isGaussZone && par.bAdd) //3度带和6度带自动添加带号
            {
                // The zone number is joined as text in front of |dy| written with five decimals,
                // then parsed back and given dy's sign. Add = 39 and dy = −500000.123456 give "39"
                // + "500000.12346", so dy becomes −39500000.12346 and the easting is rounded to
                // 1e-5.
                string strDy = Math.Abs(dy).ToString("f5");
                strDy = par.Add.ToString() + strDy;
                double Y = double.Parse(strDy); //写成G(d,m,s)/dy的分带的Y形式
                if (dy < 0)
                {
                    dy = 0 - Y;
                }
                else
                {
                    dy = Y;
                }
            }
            if (IsEncrypted == 1)
            {
                par.Encrypt(par.EncryptionPWD);
            }
        }
        #endregion

        #region 去带号，各带坐标
        /// <summary>
        /// 去带号，各带坐标
        /// </summary>
        /// <param name="nModel">投影方式</param>
        /// <param name="par"></param>
        /// <param name="dy"></param>
        public static void DeleteReelNumber(Coord.ProjectionEnum nModel, QUADATIAProjPars par, ref double dy)
        {
            if (IsEncrypted == 1)
            {
                par.Decrypt(par.EncryptionPWD);
            }
            bool isGaussZone = false;
            switch (nModel)
            {
                case ProjectionEnum.Guas3:
                    isGaussZone = true;
                    par.Add = (int)(Math.Round(par.Lo * 180 / Math.PI, 8) / 3);
                    break;
                case ProjectionEnum.Guass6:
                    isGaussZone = true;
                    par.Add = (int)(Math.Round(par.Lo * 180 / Math.PI, 8) + 3) / 6;
                    break;
            }
            if (isGaussZone && par.bAdd) //3度带和6度带去带号
            {
                // Nothing is removed when the zone number is 0.
                if (par.Add != 0)
                {
                    // As many leading characters as Add has digits are cut from |dy| written with
                    // five decimals, with no check that they match Add. Add = 39 and dy =
                    // 39500000.12345 leave "500000.12345". dy must already carry the prefix: a
                    // shorter text would lose easting digits or make Substring throw.
                    string strDy = Math.Abs(dy).ToString("f5");
                    string str = par.Add.ToString();
                    string ret = strDy.Substring(str.Length, strDy.Length - str.Length);
                    if (dy < 0)
                    {
                        dy = 0 - double.Parse(ret);
                    }
                    else
                    {
                        dy = double.Parse(ret);
                    }
                }
            }
            if (IsEncrypted == 1)
            {
                par.Encrypt(par.EncryptionPWD);
            }
        }
        #endregion

        #region 方程组求解函数 联立线性方程组求解

        //方程组求解函数 联立线性方程组求解
        //方程个数n
        //矩阵a由亏格式A=[I|B]变换为A=[B|I]，JS一二以保存调换元素
        private static bool GetJZ(double[] A, int n, double[] B, int[] JS)
        {
            // Solves A·x = B for an n×n system stored row by row in A, by Gauss–Jordan elimination
            // with full pivoting. The solution replaces B, A is overwritten, and JS needs n
            // entries. It returns false when the largest remaining entry is 0, leaving A and B
            // partly reduced. With n = 1, A = {2} and B = {4}, B becomes {2}.
            double f = 0;
            int i0 = 0;
            int j0 = 0;
            int k;
            int h = 0;

            k = 0;
            while (k <= n - 1)
            {
                // Each step scans rows and columns from k onward for the entry of largest
                // magnitude, recording its column in JS[k] and its row in h.
                double s = 0;
                i0 = k;
                while (i0 <= n - 1)
                {
                    j0 = k;
                    while (j0 <= n - 1)
                    {
                        if (Math.Abs(A[i0 * n + j0]) > s)
                        {
                            s = Math.Abs(A[i0 * n + j0]);
                            JS[k] = j0;
                            h = i0;
                        }
                        j0 = j0 + 1;
                    }//LOOP
                    i0 = i0 + 1;
                }//LOOP
                if (s <= 0)
                {
                    return false;
                }
                // Swapping columns k and JS[k] across all rows reorders the unknowns, which the
                // final loop undoes on B. Swapping rows needs only columns from k on, as earlier
                // columns are not read again.
                if (!(JS[k] == k)) //调换元素
                {
                    i0 = 0;
                    while (i0 <= n - 1)
                    {
                        f = A[i0 * n + k];
                        A[i0 * n + k] = A[i0 * n + JS[k]];
                        A[i0 * n + JS[k]] = f;
                        i0 = i0 + 1;
                    }
                }
                if (!(h == k))
                {
                    j0 = k;
                    while (j0 <= n - 1)
                    {
                        f = A[k * n + j0];
                        A[k * n + j0] = A[h * n + j0];
                        A[h * n + j0] = f;
                        j0 = j0 + 1;
                    }
                    f = B[k];
                    B[k] = B[h];
                    B[h] = f;
                }

                // The pivot row right of the pivot, and B[k], are divided by the pivot. Each other
                // row then loses its column-k multiple of the pivot row, so after n steps B holds
                // the unknowns in swapped order.
                j0 = k + 1;
                while (j0 <= n - 1) //对应元素除,为方便计算，先计算上三角形
                {
                    A[k * n + j0] = 1 * A[k * n + j0] / A[k * n + k];
                    j0 = j0 + 1;
                }//LOOP
                B[k] = B[k] * 1 / A[k * n + k];

                i0 = 0;
                while (i0 <= n - 1)
                {
                    if (!(i0 == k))
                    {
                        j0 = k + 1;
                        while (j0 <= n - 1)
                        {
                            A[i0 * n + j0] = A[i0 * n + j0] - A[i0 * n + k] * A[k * n + j0];
                            j0 = j0 + 1;
                        }//LOOP
                        B[i0] = B[i0] - A[i0 * n + k] * B[k];
                    }
                    i0 = i0 + 1;
                }//LOOP
                k = k + 1;
            }

            // Column swaps are undone in reverse order of the steps, k from n−1 down to 0, because
            // each swap was made after the earlier ones.
            k = n - 1;
            while (k >= 0) //调换元素
            {
                if (!(JS[k] == k))
                {
                    f = B[k];
                    B[k] = B[JS[k]];
                    B[JS[k]] = f;
                }
                k = k - 1;
            }
            return true;
        }

        #endregion

        #region 牛顿法迭代求解底部纬度数值解


        //迭代求解纬度数值解
        //参数js为迭代次数   //x、eps返回值和迭代精度通过址引用

        //x初始值一，eps-精度
        //a0,a1-投影参数
        private static int DatKn2(ref double x, double eps, int js, double a0, double a1)
        {
            // Applies Steffensen's acceleration to the map datknf2. From x2 it takes two steps, x0
            // and x1, and stops with x1 when they differ by less than eps; otherwise it jumps with
            // Aitken's Δ² formula. x carries the start value in and the result out. The return is
            // js minus the passes made, and 0 when all js passes ran.
            int n;
            int m = 0;
            double x0, x1;
            double x2 = x;

            n = 0;
            while ((n == 0) && (!(m == js)))
            {
                m++;
                //计算x0,x1
                x0 = datknf2(a0, a1, x2);
                x1 = datknf2(a0, a1, x0);

                if (Math.Abs((x0 - x1)) < eps)
                {
                    x2 = x1;
                    n = 1;
                }
                else x2 = x1 - (x1 - x0) * (x1 - x0) / (x1 - 2 * x0 + x2);
            }
            x = x2;
            m = js - m;

            return m;
        }

        //牛顿法迭代求解拉东函数解
        //a0,a1-投影参数
        //x -初始值
        private static double datknf2(double a0, double a1, double x)
        {
            // Returns π/2 − 2·atan(a0·((1−a1 sinx)/(1+a1 sinx))^(a1/2)). Its fixed point is the x
            // where tan(π/4−x/2) equals a0·((1−a1 sinx)/(1+a1 sinx))^(a1/2). With a1 = 0 the map
            // is constant, and a0 = 1 then gives 0.
            double datknf2 = Math.PI / 2 - 2 * Math.Atan(a0 * System.Math.Pow((1 - a1 * Math.Sin(x)) / (1 + a1 * Math.Sin(x)), a1 / 2));

            return datknf2;
        }

        //牛顿法迭代求解拉东函数解
        //a0,a1-投影参数
        //x -初始值
        private static double ddhrtf(double a0, double a1, double x)
        {
            // Residual tan(π/4+x/2)·((1−a0 sinx)/(1+a0 sinx))^(a0/2) − a1, with a0 as the
            // eccentricity and a1 as the target value. It is 0 where that factor equals a1, and at
            // x = 0 it equals 1 − a1.
            double ddhr = Math.Tan(Math.PI / 4 + x / 2) * System.Math.Pow(((1 - a0 * Math.Sin(x)) / (1 + a0 * Math.Sin(x))), a0 / 2) - a1;
            return ddhr;
        }

        #endregion
    }
}
