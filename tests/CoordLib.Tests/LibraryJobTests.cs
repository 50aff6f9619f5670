using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Algorithm;
using QUADATIA.CoordLib;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CoordLib.Tests
{
    /// <summary>One test per library job, through the library's own entry points.</summary>
    public class LibraryJobTests : IDisposable
    {
        internal const double WgsA = 6378137.0, WgsF = 298.257223563;
        readonly string dir;

        public LibraryJobTests()
        {
            ResetStatics();
            dir = Path.Combine(Path.GetTempPath(), "coordlib-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        /// <summary>The library keeps its settings in statics; every test starts from the defaults.</summary>
        internal static void ResetStatics()
        {
            Coord.IsEncrypted = 0; Coord.helmertformula = 0; Coord.e2formula = 0; Coord.processingmode = 0;
            Coord.expandmethod = ExpandMethod.unknow; Coord.ReceiverID = ""; Coord.IsMsgBoxShowed = false;
            Coord.Now_Year = 2000; Coord.Now_Month = 7; Coord.Now_Day = 6;
        }

        internal static double Rad(double d, double m = 0, double s = 0)
        {
            double sign = d < 0 || m < 0 || s < 0 ? -1 : 1;
            return sign * (Math.Abs(d) + Math.Abs(m) / 60.0 + Math.Abs(s) / 3600.0) * Math.PI / 180.0;
        }

        internal static void Near(double expected, double actual, double tol)
        {
            Assert.True(Math.Abs(expected - actual) <= tol, string.Format("expected {0} got {1} (tolerance {2})", expected, actual, tol));
        }

        /// <summary>Pairs of expected, actual values, all within tol.</summary>
        internal static void Near(double tol, params double[] pairs)
        {
            for (int i = 0; i < pairs.Length; i += 2)
                Near(pairs[i], pairs[i + 1], tol);
        }

        // EPSG Guidance Note 7-2 geographic/geocentric example (WGS 84).
        [Fact]
        public void BLH_XYZ_EpsgExample()
        {
            double X = 0, Y = 0, Z = 0, B = 0, L = 0, H = 0;
            Coord.BtoX(WgsA, WgsF, Rad(53, 48, 33.82), Rad(2, 7, 46.38), 73.0, ref X, ref Y, ref Z);
            Assert.Equal(3771793.968, X, 3);
            Assert.Equal(140253.342, Y, 3);
            Assert.Equal(5124304.349, Z, 3);
            Coord.XtoB(WgsA, WgsF, 3771793.968, 140253.342, 5124304.349, ref B, ref L, ref H);
            Near(1e-8, Rad(53, 48, 33.82), B, Rad(2, 7, 46.38), L);
            Assert.Equal(73.0, H, 3);
        }

        // EPSG Guidance Note 7-2 worked examples, through the Btox/xtoB dispatcher (Ko, false
        // offsets) and back. Angles in decimal degrees; lat0 goes to both Bo and Bc. Gauss counts x
        // from the equator, so its false northing takes in the meridian arc to 49 N (EPSG M0); 2.5
        // degrees off the meridian its inverse needs the 9 eta^2 t^2 term. Mercator is variant A,
        // south of the equator. EPSG's own TM series is 1 cm off an exact Krueger series here,
        // hence the 15 mm.
        [Theory]
        [InlineData(Coord.ProjectionEnum.UTM, 6377563.396, 299.3249646, 49.0, -2.0, 0, 0, 0.9996012717, -100000.0, 400000.0, 50.5, 0.5, 69740.50, 577274.99)]
        [InlineData(Coord.ProjectionEnum.Guass_Userdefine, 6377563.396, 299.3249646, 49.0, -2.0, 0, 0, 0.9996012717, -5527063.8152, 400000.0, 50.5, 0.5, 69740.50, 577274.99)]
        [InlineData(Coord.ProjectionEnum.TM_South, 6378137.0, 298.257223563, 0.0, 29.0, 0, 0, 1.0, 0.0, 0.0, -25.732028333, 28.282633056, 2847342.74, 71984.49)]
        [InlineData(Coord.ProjectionEnum.Mecator, 6377397.155, 299.15281, 0.0, 110.0, 0, 0, 0.997, 900000.0, 3900000.0, -3.0, 120.0, 569150.82, 5009726.58)]
        [InlineData(Coord.ProjectionEnum.Lambert_1CCP, 6378206.4, 294.9786982, 18.0, -77.0, 0, 0, 1.0, 150000.0, 250000.0, 17.932166667, -76.943683333, 142493.51, 255966.58)]
        [InlineData(Coord.ProjectionEnum.Lambert_2CCP, 6378206.4, 294.9786982, 27.833333333, -99.0, 28.383333333, 30.283333333, 1.0, 0.0, 609601.2192, 28.5, -96.0, 77650.94, 903277.80)]
        [InlineData(Coord.ProjectionEnum.Oblique_Stereo, 6377397.155, 299.1528128, 52.156160556, 5.387638889, 0, 0, 0.9999079, 463000.0, 155000.0, 53.0, 6.0, 557057.739, 196105.283)]
        [InlineData(Coord.ProjectionEnum.Web_Mecator, 6378137.0, 298.257223563, 0.0, 0.0, 0, 0, 1.0, 0.0, 0.0, 24.381786944, -100.333333333, 2800000.00, -11169055.58)]
        [InlineData(Coord.ProjectionEnum.CassiniSoldner, 31706587.88, 294.2606764, 10.441666667, -61.333333333, 0, 0, 1.0, 325000.0, 430000.0, 10.0, -62.0, 82536.22, 66644.94)]
        public void Projection_EpsgExample_ForwardAndInverse(Coord.ProjectionEnum proj, double a, double f, double lat0, double lon0,
            double lat1, double lat2, double k0, double fn, double fe, double lat, double lon, double north, double east)
        {
            QUADATIAProjPars par = new QUADATIAProjPars(true);
            par.Bo = par.Bc = lat0 * Math.PI / 180; par.Lo = lon0 * Math.PI / 180;
            par.B1 = lat1 * Math.PI / 180; par.B2 = lat2 * Math.PI / 180;
            par.Ko = k0; par.NF = fn; par.EF = fe; par.FN = fn; par.FE = fe; par.PH = 0;
            double H = 0, x = 0, y = 0, B = 0, L = 0, h = 0;
            Coord.Btox(proj, a, f, par, lat * Math.PI / 180, lon * Math.PI / 180, ref H, ref x, ref y, true, true);
            Near(0.015, north, x, east, y);
            Coord.xtoB(proj, a, f, par, x, y, 0, ref B, ref L, ref h, true, true);
            Near(1e-8, lat, B * 180 / Math.PI, lon, L * 180 / Math.PI);
        }

        // EPSG 7-2 oblique Mercator example (Timbalai 1948 / RSO Borneo): variant A measures from the
        // natural origin, so the point minus the projection centre must give the variant B offsets
        // (679245.73 - 590476.87, 596562.78 - 442857.65).
        [Fact]
        public void HotineObliqueMercator_EpsgExample()
        {
            double a = 6377298.556, f = 300.8017, B0 = Rad(4), L0 = Rad(115), az = Rad(53, 18, 56.9537), gamma = Rad(53, 7, 48.3685);
            double xc = 0, yc = 0, x = 0, y = 0;
            Coord.Mecator_HotineOblique_Btox(a, f, B0, L0, 0.99984, az, gamma, B0, L0, ref xc, ref yc);
            Coord.Mecator_HotineOblique_Btox(a, f, B0, L0, 0.99984, az, gamma, Rad(5, 23, 14.1129), Rad(115, 48, 19.8196), ref x, ref y);
            Near(0.01, 596562.78 - 442857.65, x - xc, 679245.73 - 590476.87, y - yc);
        }

        // EOV (HD72, GRS 67): the projection centre maps to X 200000, Y 650000; a point round-trips.
        [Fact]
        public void HungarianEov_CentreAndRoundTrip()
        {
            QUADATIAProjPars par = new QUADATIAProjPars(true);
            double H = 0, x = 0, y = 0, B = 0, L = 0, h = 0;
            Coord.Btox(Coord.ProjectionEnum.Hungarian, 6378160.0, 298.247167427, par, Rad(47, 8, 39.8174), Rad(19, 2, 54.8584), ref H, ref x, ref y, true, true);
            Near(0.01, 200000.0, x, 650000.0, y);
            Coord.Btox(Coord.ProjectionEnum.Hungarian, 6378160.0, 298.247167427, par, Rad(47.5), Rad(18.2), ref H, ref x, ref y, true, true);
            Coord.xtoB(Coord.ProjectionEnum.Hungarian, 6378160.0, 298.247167427, par, x, y, 0, ref B, ref L, ref h, true, true);
            Near(1e-8, Rad(47.5), B, Rad(18.2), L);
        }

        // 3-degree Gauss zone prefix: central meridian 117 E is zone 39, 120 E (a hair below 120
        // degrees once in radians) zone 40.
        [Theory]
        [InlineData(117, 39500000.12345)]
        [InlineData(120, 40500000.12345)]
        public void ReelNumber_AddedAndRemoved(double lo, double withZone)
        {
            QUADATIAProjPars par = new QUADATIAProjPars(true);
            par.Lo = Rad(lo); par.bAdd = true;
            double y = 500000.12345;
            Coord.AddReelNumber(Coord.ProjectionEnum.Guas3, par, ref y);
            Assert.Equal(withZone, y, 5);
            Coord.DeleteReelNumber(Coord.ProjectionEnum.Guas3, par, ref y);
            Assert.Equal(500000.12345, y, 5);
        }

        internal static QUADATIASevenPar Seven(double dx, double dy, double dz, double rx, double ry, double rz, double ppm)
        {
            QUADATIASevenPar p = new QUADATIASevenPar();
            p.DX = dx; p.DY = dy; p.DZ = dz; p.sWX = rx; p.sWY = ry; p.sWZ = rz; p.K = ppm;
            return p;
        }

        // EPSG 7-2 coordinate frame example (WGS 72 to WGS 84, rZ -0.554", dS 0.219 ppm) through XtoX,
        // small-angle (helmertformula 0) and rigorous (1) forms, and each form's inverse.
        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        public void SevenParameterBursa_EpsgExample(int helmert)
        {
            Coord.helmertformula = helmert;
            QUADATIASevenPar p = Seven(0, 0, 4.5, 0, 0, -0.554, 0.219);
            double X = 3657660.66, Y = 255768.55, Z = 5201382.11;
            Coord.XtoX(Coord.ConvertEnum.Bursa, p, ref X, ref Y, ref Z);
            Near(0.01, 3657660.78, X, 255778.43, Y, 5201387.75, Z);
            if (helmert == 0) Coord.XtoX_Bursa_Simple_False__(p, ref X, ref Y, ref Z);
            else Coord.X2XBursa_Inverse(p, ref X, ref Y, ref Z);
            Near(1e-4, 3657660.66, X, 255768.55, Y, 5201382.11, Z);
        }

        // EPSG 7-2 Molodensky-Badekas example (La Canoa to REGVEN) and its reverse.
        [Fact]
        public void MolodenskiBadekas_EpsgExample()
        {
            QUADATIASevenPar p = Seven(-270.933, 115.599, -360.226, -5.266, -1.238, 2.381, -5.109);
            p.X0 = 2464351.59; p.Y0 = -5783466.61; p.Z0 = 974809.81;
            double X = 2550408.96, Y = -5749912.26, Z = 1054891.11;
            Coord.XtoX(Coord.ConvertEnum.MolodenskiBadekas, p, ref X, ref Y, ref Z);
            Near(0.01, 2550138.46, X, -5749799.87, Y, 1054530.82, Z);
            Coord.XtoX_MolodenskiBadekas_Reverse(p, ref X, ref Y, ref Z);
            Near(1e-3, 2550408.96, X, -5749912.26, Y, 1054891.11, Z);
        }

        static ZHDPT Pt(double x, double y, double z)
        {
            ZHDPT p = new ZHDPT(); p.X = x; p.Y = y; p.Z = z; return p;
        }

        // Seven parameters estimated back from points moved by known ones: Gauss-Newton through the
        // generalised inverse (rigorous rotation), and the linear small-angle least squares.
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void SevenParameterEstimation_RecoversParameters(bool gaussNewton)
        {
            QUADATIASevenPar known = Seven(100, -50, 30, 1.5, -2.5, 3.5, 4);
            double[,] src = { { -2148744, 4426642, 4044657 }, { -2160000, 4410000, 4060000 }, { -2130000, 4440000, 4030000 },
                              { -2155000, 4435000, 4035000 }, { -2140000, 4415000, 4055000 } };
            ZHDPT[] s = new ZHDPT[5], d = new ZHDPT[5];
            for (int i = 0; i < 5; i++)
            {
                double X = src[i, 0], Y = src[i, 1], Z = src[i, 2];
                s[i] = Pt(X, Y, Z);
                if (gaussNewton) Coord.X2XBursa(known, ref X, ref Y, ref Z);
                else Coord.XtoX_Bursa_Simple__(known, ref X, ref Y, ref Z);
                d[i] = Pt(X, Y, Z);
            }
            QUADATIASevenPar got = new QUADATIASevenPar();
            Assert.True(gaussNewton ? Coord.GetSevenPar(s, d, ref got) : Coord.GetSevenPar_Bursa(5, s, d, ref got));
            Near(0.01, 100, got.DX, -50, got.DY, 30, got.DZ);
            Near(1e-3, 1.5, got.sWX, -2.5, got.sWY, 3.5, got.sWZ, 4, got.K);
        }

        // Four parameters fitted from points moved by known ones; xtox reproduces them and
        // xtox_false undoes it.
        [Fact]
        public void FourParameter_FitForwardAndInverse()
        {
            QUADATIAFourPar known = new QUADATIAFourPar();
            known.DX = 120.5; known.DY = -80.25; known.T = 0.001; known.K = 1.00002;
            double[,] src = { { 3500000, 400000 }, { 3502000, 401500 }, { 3499000, 403000 }, { 3501500, 398500 } };
            QUADATIACalusFour[] pts = new QUADATIACalusFour[4];
            for (int i = 0; i < 4; i++)
            {
                double x = src[i, 0], y = src[i, 1];
                Coord.xtox(known, ref x, ref y);
                pts[i].SX = src[i, 0]; pts[i].SY = src[i, 1]; pts[i].DX = x; pts[i].DY = y;
            }
            QUADATIAFourPar got = new QUADATIAFourPar();
            Assert.True(Coord.GetFourPar(pts, 4, ref got));
            Near(1e-9, 0.001, got.T, 1.00002, got.K);
            double px = 3500500, py = 401000, qx = px, qy = py;
            Coord.xtox(got, ref px, ref py);
            Coord.xtox(known, ref qx, ref qy);
            Near(1e-3, qx, px, qy, py);
            Coord.xtox_false(got, ref px, ref py);
            Near(1e-6, 3500500, px, 401000, py);
        }

        // TGO turns about (X0, Y0): 90 degrees, scale 2, shift 10 takes (101, 100) to (110, 112).
        // The free-station form divides by K and turns the other way. One-step (LGO) parameters
        // fitted from three points reproduce them. Each inverse undoes its forward.
        [Fact]
        public void PlaneTransforms_TgoFreeOneStep()
        {
            ZHDTGOFourPar t = new ZHDTGOFourPar();
            t.DX = 10; t.DY = 10; t.T = Math.PI / 2; t.K = 2; t.X0 = 100; t.Y0 = 100;
            double x = 101, y = 100;
            Coord.TGO_xtox(t, ref x, ref y);
            Near(1e-9, 110, x, 112, y);
            Coord.TGO_xtox_false(t, ref x, ref y);
            Near(1e-9, 101, x, 100, y);

            QUADATIAFreeFourPar fr = new QUADATIAFreeFourPar();
            fr.DX = 10; fr.DY = 10; fr.T = Math.PI / 2; fr.K = 2; fr.X0 = 100; fr.Y0 = 100;
            x = 1; y = 0;
            Coord.Free_xtox(fr, ref x, ref y);
            Near(1e-9, 60, x, -40.5, y);
            Coord.Free_xtox_false(fr, ref x, ref y);
            Near(1e-9, 1, x, 0, y);

            ZHDLGOCalusOneStep[] pts = new ZHDLGOCalusOneStep[3];
            double[,] src = { { 1000, 2000 }, { 1500, 2100 }, { 1200, 2600 } };
            for (int i = 0; i < 3; i++)
            {
                x = src[i, 0]; y = src[i, 1];
                Coord.TGO_xtox(t, ref x, ref y);
                pts[i].SX = src[i, 0]; pts[i].SY = src[i, 1]; pts[i].DX = x; pts[i].DY = y;
            }
            QUADATIAKoreaEightPar k = new QUADATIAKoreaEightPar();
            Assert.True(Coord.GetLGOOneStepPar(pts, 3, Rad(30), Rad(120), ref k));
            x = 1100; y = 2300;
            double ex = x, ey = y;
            Coord.TGO_xtox(t, ref ex, ref ey);
            Coord.xtox_LGOOneStep(k, ref x, ref y);
            Near(1e-6, ex, x, ey, y);
            Coord.xtox_LGOOneStep_false(k, ref x, ref y);
            Near(1e-6, 1100, x, 2300, y);
        }

        // Height anomaly (Z - H) fitted on control points and evaluated at a new point, for each
        // model of the matrix fitter; the fitted surface is the one the points were made from.
        [Theory]
        [InlineData(Coord.HFixEnum.Constant, 0, 0, 0)]
        [InlineData(Coord.HFixEnum.Pane, 2e-5, -3e-5, 0)]
        [InlineData(Coord.HFixEnum.Curve, 2e-5, -3e-5, 1e-9)]
        [InlineData(Coord.HFixEnum.OneStep, 2e-5, -3e-5, 0)]
        public void HeightFitting_ReproducesSurface(Coord.HFixEnum model, double b, double c, double d)
        {
            Func<double, double, double> zeta = (x, y) => 5.0 + b * (x - 3500000) + c * (y - 400000) + d * (x - 3500000) * (y - 400000);
            double[,] xy = { { 3500000, 400000 }, { 3503000, 401000 }, { 3498000, 402500 }, { 3501000, 397000 },
                             { 3496500, 399000 }, { 3504000, 398000 }, { 3500500, 403500 } };
            QUADATIACalusH[] pts = new QUADATIACalusH[7];
            for (int i = 0; i < 7; i++)
            {
                pts[i].X = xy[i, 0]; pts[i].Y = xy[i, 1]; pts[i].H = 100 + i; pts[i].Z = pts[i].H + zeta(xy[i, 0], xy[i, 1]);
            }
            ZHDHFixPar par = new ZHDHFixPar();
            Matrix D = new Matrix(0, 0);
            double rms = 0, sigma = 0;
            Assert.True(Coord.GetHFixPar(pts, model, ref par, ref D, ref rms, ref sigma));
            Near(1e-4, 0, rms, zeta(3501200, 400700), Coord.HFixCalus(model, par, 3501200, 400700));
        }

        // Malaysian polynomial fit (RSO to Cassini, in chains) with a constant term, and the
        // polynomial regression (B, L in 1/30", H in m); each backward undoes its forward.
        [Fact]
        public void MalaysianPolynomials_FitAndRegression()
        {
            const double chain = 20.11678249;
            ParaPolyFit fit = new ParaPolyFit();
            fit.N.OriRso = 30000; fit.N.OriCsni = 10000; fit.N.R = 1.5;
            fit.E.OriRso = 20000; fit.E.OriCsni = 5000; fit.E.R = -2;
            double N = 700000, E = 500000;
            Malaysian.CalPolyFitForward(ref N, ref E, fit);
            Near(1e-6, 700000 + (10000 - 30000 - 1.5) * chain, N, 500000 + (5000 - 20000 + 2) * chain, E);
            Malaysian.CalPolyFitBackward(ref N, ref E, fit);
            Near(1e-6, 700000, N, 500000, E);

            ParaPolyRegression reg = new ParaPolyRegression();
            reg.N.A00 = 30; reg.E.A10 = 0.3; reg.U.A11 = 0.01;
            double B = Rad(4), L = Rad(102), H = 50;
            Malaysian.CalPolyRegForward(ref B, ref L, ref H, reg);
            Near(1e-12, Rad(4, 0, 1), B, Rad(102, 0, 1.02), L);
            Near(50 + 4.08, H, 1e-9);
            Malaysian.CalPolyRegBackward(ref B, ref L, ref H, reg);
            Near(Rad(4), B, 1e-10); Near(Rad(102), L, 1e-10); Near(50, H, 1e-3);
        }

        // The bicubic patch of a 4x4 neighbourhood reproduces a quadratic surface inside the cell.
        [Fact]
        public void BSpline_ReproducesQuadraticSurface()
        {
            Func<double, double, double> z = (u, v) => 1 + 2 * u + 3 * v + 4 * u * v + u * u + 0.5 * v * v;
            double[] az = new double[17], ff = new double[17];
            for (int r = 0; r < 4; r++)
                for (int c = 0; c < 4; c++)
                    az[4 * r + c + 1] = z(c - 1, r - 1);
            double du = 0.3, dv = 0.6;
            for (int j = 0; j < 4; j++)
                for (int i = 0; i < 4; i++)
                    ff[4 * j + i + 1] = Math.Pow(du, i) * Math.Pow(dv, j);
            BSplineInterpolation bs = new BSplineInterpolation();
            bs.doBSInterpolation(ff, az);
            Near(z(du, dv), bs.getShift_value(), 1e-12);
        }

        // Ellipsoid enlargement for a projection height of 500 m, by a larger axis (expand) or a
        // larger axis and changed flattening (morph): the latitude and height changes match
        // re-expressing the point on the changed ellipsoid.
        [Theory]
        [InlineData(ExpandMethod.expand)]
        [InlineData(ExpandMethod.morph)]
        public void EllipsoidExpand_MatchesRigorousReprojection(ExpandMethod method)
        {
            double B = Rad(35.2), L = Rad(113.5), H = 120;
            EllipsoidExpand.Init(WgsA, WgsF, Rad(35), Rad(113), 500, method);
            double dA = EllipsoidExpand.GetDeltaA(), f = 1 / (1 / WgsF + EllipsoidExpand.GetDeltaF());
            if (method == ExpandMethod.expand)
                Near(500 * (1 - 0.00669438 * Math.Pow(Math.Sin(Rad(35)), 2)) / Math.Sqrt(1 - 0.00669438), dA, 1e-3);
            double X = 0, Y = 0, Z = 0, B2 = 0, L2 = 0, H2 = 0;
            Coord.BtoX(WgsA, WgsF, B, L, H, ref X, ref Y, ref Z);
            Coord.XtoB(WgsA + dA, f, X, Y, Z, ref B2, ref L2, ref H2);
            Near(B2 - B, EllipsoidExpand.GetDeltaB(B, L, H), 1e-9);
            Near(0, EllipsoidExpand.GetDeltaL(B, L, H), 0);
            Near(H2 - H, EllipsoidExpand.GetDeltaH(B, L, H), 1e-3);
        }

        // Angle text: each format parses to the same angle, S/W or '-' make it negative, and the
        // printed form parses back.
        [Theory]
        [InlineData(1, "40.504305556")]
        [InlineData(3, "40:30:15.5")]
        [InlineData(3, "40：30：15.5N")]
        [InlineData(4, "40:30.258333333")]
        [InlineData(5, "40.30155")]
        [InlineData(6, "4030.258333333")]
        [InlineData(7, "40°30′15.5″")]
        [InlineData(8, "0.706933493178")]
        public void Angles_ParseAndPrint(int type, string text)
        {
            double expected = Rad(40, 30, 15.5);
            Near(expected, Coord.DMSParser(type, text), 1e-9);
            Near(-expected, Coord.GetRadian(type, text.TrimEnd('N') + "S", true), 1e-9);
            Near(-expected, Coord.DMSParser(type, "-" + text.TrimEnd('N')), 1e-9);
            if (type == 5 || type == 6 || type == 8)
                return;
            string printed = Coord.RadianStrOut(type, -expected, true);
            Assert.EndsWith("S", printed);
            Near(-expected, Coord.GetRadian(type, printed, true), 1e-9);
        }

        // The generator is the LCG r = (2053 r + 13849) mod 65536; text and parameter sets come
        // back from their encrypted form.
        [Fact]
        public void Rand_EncryptsAndDecrypts()
        {
            rand.r = 0;
            Assert.Equal(13849 / 65536.0, rand.Nextdouble());
            Assert.Equal(3222 / 65536.0, rand.Nextdouble());
            string secret = rand.Encrypt("    123.456000    ", 3.1415926);
            Assert.NotEqual("    123.456000    ", secret);
            Assert.Equal("    123.456000    ", rand.Decrypt(secret, 3.1415926));
            QUADATIASevenPar p = Seven(100, -50, 30, 1.5, -2.5, 3.5, 4);
            p.Encrypt(1234.5);
            Assert.NotEqual(100, p.DX);
            p.Decrypt(1234.5);
            Near(1e-9, 100, p.DX, 3.5, p.sWZ, 4, p.K);
        }

        internal static QUADATIATempPar Ellipsoids()
        {
            QUADATIATempPar t = new QUADATIATempPar();
            t.pEllipser = new QUADATIAEllipser[2];
            t.pEllipser[0] = new QUADATIAEllipser(); t.pEllipser[0].Name = "Krassovsky"; t.pEllipser[0].A = 6378245; t.pEllipser[0].F = 298.3;
            t.pEllipser[1] = new QUADATIAEllipser(); t.pEllipser[1].Name = "WGS84"; t.pEllipser[1].A = WgsA; t.pEllipser[1].F = WgsF;
            return t;
        }

        // WGS 84 to Krassovsky by Bursa, Gauss projection about 117 E.
        internal static QUADATIADatumPar BursaGaussDatum()
        {
            QUADATIADatumPar d = new QUADATIADatumPar();
            d.SouceEllips = 1; d.LocalEllips = 0;
            d.SEAxis = WgsA; d.SEOblate = WgsF; d.LEAxis = 6378245; d.LEOblate = 298.3;
            d.ProjModel = (int)Coord.ProjectionEnum.Guass_Userdefine;
            d.PPs.Lo = Rad(117); d.PPs.EF = 500000;
            d.ConvertModel = (int)Coord.ConvertEnum.Bursa;
            d.SPs = Seven(-15.5, 150.2, 85.1, 1.2, -0.8, 2.5, 3.1);
            return d;
        }

        // Datum pipeline: WGS 84 BLH to local xyh equals the chain BtoX, XtoX, XtoB, Btox; the
        // three BLHtoxyh overloads agree (leaving no trace file) and xyhtoBLH brings the point back.
        [Fact]
        public void DatumPipeline_ForwardAndInverse()
        {
            QUADATIADatumPar d = BursaGaussDatum();
            QUADATIATempPar t = Ellipsoids();
            double B = Rad(39.9), L = Rad(116.4), H = 50;
            double X = 0, Y = 0, Z = 0, b = 0, l = 0, hh = 0, ex = 0, ey = 0;
            Coord.BtoX(WgsA, WgsF, B, L, H, ref X, ref Y, ref Z);
            Coord.XtoX(Coord.ConvertEnum.Bursa, d.SPs, ref X, ref Y, ref Z);
            Coord.XtoB(6378245, 298.3, X, Y, Z, ref b, ref l, ref hh);
            double eh = hh;
            Coord.Btox(Coord.ProjectionEnum.Guass_Userdefine, 6378245, 298.3, d.PPs, b, l, ref hh, ref ex, ref ey, true, true);

            double x = 0, y = 0, h = 0, x2 = 0, y2 = 0, h2 = 0, x3 = 0, y3 = 0, h3 = 0, he = 0, B54 = 0, L54 = 0, H54 = 0;
            Coord.BLHtoxyh(d, t, B, L, H, ref x, ref y, ref h);
            Near(1e-6, ex, x, ey, y, eh, h);
            Coord.BLHtoxyh(d, t, B, L, H, ref x2, ref y2, ref h2, ref he);
            Coord.BLHtoxyh(d, t, B, L, H, ref x3, ref y3, ref h3, ref B54, ref L54, ref H54);
            Assert.Empty(Directory.GetFiles(Environment.CurrentDirectory, "*XtoX*"));
            Near(1e-6, x, x2, y, y2, h, h2);
            Near(1e-6, x, x3, y, y3, h, h3);

            double rb = 0, rl = 0, rh = 0;
            Coord.xyhtoBLH(d, t, x, y, h, ref rb, ref rl, ref rh);
            Near(B, rb, 1e-9); Near(L, rl, 1e-9); Near(H, rh, 1e-3);
        }

        // Height model 3: the geoid grid is found in the GeoPath folder beside the library and
        // the local height is the ellipsoidal height minus the anomaly; the inverse of a datum read
        // from its .dam adds it back, whatever the grid format.
        [Theory]
        [InlineData(4, ".grd")]
        [InlineData(3, ".bin")]
        public void DatumPipeline_GeoidGridFromGeoPath(int format, string ext)
        {
            string geo = Path.Combine(Coord.GetAppPath(), "GeoPath");
            bool made = !Directory.Exists(geo);
            Directory.CreateDirectory(geo);
            string file = Path.Combine(geo, "test-geoid-" + Guid.NewGuid().ToString("N") + ext);
            string dam = Path.ChangeExtension(file, ".dam");
            try
            {
                GridTests.WriteHeightGrid(file, format);
                QUADATIADatumPar d = BursaGaussDatum();
                d.ConvertModel = 0; d.HeightModel = (int)Coord.HighEnum.Grid; d.HGridFile = Path.GetFileName(file);
                double x = 0, y = 0, h = 0, B54 = 0, L54 = 0, H54 = 0;
                Coord.BLHtoxyh(d, Ellipsoids(), Rad(31.2), Rad(101.3), 100, ref x, ref y, ref h);
                Near(100 - GridTests.Zeta(31.2, 101.3), h, 1e-4);
                Coord.BLHtoxyh(d, Ellipsoids(), Rad(31.2), Rad(101.3), 100, ref x, ref y, ref h, ref B54, ref L54, ref H54);
                Near(100 - GridTests.Zeta(31.2, 101.3), h, 1e-4);
                Assert.Equal(file, d.pHFixGrid.FilePath);

                WriteDam(d, dam);
                bool ok = false;
                QUADATIADatumPar read = DatumReader.ReadDatumPar(dam, ref ok, geo);
                double rb = 0, rl = 0, rh = 0;
                Coord.xyhtoBLH(read, Ellipsoids(), x, y, h, ref rb, ref rl, ref rh);
                Near(100, rh, 0.01);
            }
            finally
            {
                File.Delete(file);
                File.Delete(dam);
                if (made) Directory.Delete(geo);
            }
        }

        // An encrypted datum converts as its plain form does; one that has expired or that names
        // other receivers gives -9999. (The password is one whose draws divide by no zero.)
        [Theory]
        [InlineData(3000, false, 0)]
        [InlineData(1999, false, -9999)]
        [InlineData(3000, true, -9999)]
        public void EncryptedDatum_ConvertsOrRefuses(int expiryYear, bool otherReceiver, double expected)
        {
            QUADATIADatumPar plain = BursaGaussDatum();
            double px = 0, py = 0, ph = 0;
            Coord.BLHtoxyh(plain, Ellipsoids(), Rad(39.9), Rad(116.4), 50, ref px, ref py, ref ph);

            QUADATIADatumPar d = BursaGaussDatum();
            d.IsEncrypted = 1; d.EncryptionPWD = 2024.0; d.expirDateYear = expiryYear;
            d.SPs.Encrypt(d.EncryptionPWD); d.SPs.EncryptionPWD = d.EncryptionPWD;
            d.PPs.Encrypt(d.EncryptionPWD); d.PPs.EncryptionPWD = d.EncryptionPWD;
            d.IsLimitDevice = true; d.LimitedDeviceID = "R100,R200";
            Coord.ReceiverID = otherReceiver ? "R300" : "R200";
            Coord.IsMsgBoxShowed = true;
            double x = 0, y = 0, h = 0;
            Coord.BLHtoxyh(d, Ellipsoids(), Rad(39.9), Rad(116.4), 50, ref x, ref y, ref h);
            if (expected == -9999)
            {
                Assert.Equal(-9999, x); Assert.Equal(-9999, y); Assert.Equal(-9999, h);
                return;
            }
            Near(1e-6, px, x, py, y, ph, h);
        }

        static void WriteDam(QUADATIADatumPar d, string file)
        {
            using (StreamWriter sw = new StreamWriter(file))
                Assert.Equal(0, d.DataTextOut(sw, null, true));
        }

        // Rows carry two columns past the four that are read (year, semi-minor axis).
        static void WriteEllipseCsv(string file)
        {
            File.WriteAllText(file, "中文名,Name,a,1/f,年份,b,\r\n克拉索夫斯基,Krassovsky,6378245,298.3,1940,6356863.019,\r\nWGS84,WGS84,6378137,298.257223563,1984,6356752.314,\r\n",
                System.Text.Encoding.GetEncoding(936));
        }

        // .dam written by DataTextOut and read by ReadProjectDatumPar: the parameters come back and
        // the height grid header is read from GeoPath. Parse takes the same text, not a cut one.
        [Fact]
        public void DatumFile_WriteAndRead()
        {
            QUADATIADatumPar d = BursaGaussDatum();
            d.HeightModel = 3; d.HGridFile = "g.grd"; d.processingmode = 0; d.UserType = 1;
            d.FPs.DX = 12.5; d.FPs.T = 0.001; d.FPs.K = 1.00001;
            GridTests.WriteHeightGrid(Path.Combine(dir, "g.grd"), 4);
            Directory.CreateDirectory(Path.Combine(dir, "proj"));
            WriteDam(d, Path.Combine(dir, "proj", "beijing.dam"));
            bool ok = false;
            QUADATIADatumPar r = DatumReader.ReadProjectDatumPar(dir, Path.Combine(dir, "proj"), "beijing", ref ok);
            Assert.True(ok);
            Assert.Equal(17, r.nVersion);
            Assert.Equal(d.ProjModel, r.ProjModel); Assert.Equal(1, r.ConvertModel); Assert.Equal(3, r.HeightModel);
            Near(d.PPs.Lo, r.PPs.Lo, 1e-12); Near(500000, r.PPs.EF, 1e-9);
            Near(1e-9, -15.5, r.SPs.DX, 2.5, r.SPs.sWZ, 3.1, r.SPs.K);
            Near(12.5, r.FPs.DX, 1e-9); Near(1.00001, r.FPs.K, 1e-12);
            Near(6378245, r.LEAxis, 1e-9); Near(298.3, r.LEOblate, 1e-12);
            Assert.Equal(Path.Combine(dir, "g.grd"), r.pHFixGrid.FilePath);
            Assert.Equal(5, r.pHFixGrid.NLA); Assert.Equal(7, r.pHFixGrid.NLO);
            string text = File.ReadAllText(Path.Combine(dir, "proj", "beijing.dam"));
            Assert.True(new QUADATIADatumPar().Parse(text));
            Assert.False(new QUADATIADatumPar().Parse(text.Substring(0, text.Length / 2)));
        }

        // Older files take their ellipsoids from GeoPath/Ellipse.csv and fail without it; a
        // version above 17 is rejected.
        [Theory]
        [InlineData(16, true, true)]
        [InlineData(16, false, false)]
        [InlineData(18, true, false)]
        public void DatumFile_VersionAndEllipseTable(int version, bool withTable, bool readable)
        {
            QUADATIADatumPar d = BursaGaussDatum();
            d.LEAxis = 1; d.LEOblate = 1;
            d.nVersion = Math.Min(version, 17);
            string file = Path.Combine(dir, "old.dam");
            WriteDam(d, file);
            if (version > 17)
            {
                string[] lines = File.ReadAllLines(file);
                lines[0] = version.ToString();
                File.WriteAllLines(file, lines);
            }
            if (withTable)
                WriteEllipseCsv(Path.Combine(dir, "Ellipse.csv"));
            bool ok = true;
            QUADATIADatumPar r = DatumReader.ReadDatumPar(file, ref ok, dir);
            Assert.Equal(readable, ok);
            Assert.Equal(readable, !ReferenceEquals(r, null));
            if (readable)
            {
                Assert.Equal("Krassovsky", r.LocalEllipsoid);
                Near(0, 6378245, r.LEAxis, 298.3, r.LEOblate);
            }
        }

        // Ellipse table (code page 936, header skipped, English names outside a Chinese UI) and
        // the country list.
        [Fact]
        public void EllipseTableAndCountryList()
        {
            string csv = Path.Combine(dir, "Ellipse.csv");
            WriteEllipseCsv(csv);
            QUADATIAEllipser[] e = DatumReader.ReadEllipses(csv);
            Assert.Equal(new[] { "Krassovsky", "WGS84" }, e.Select(v => v.Name).ToArray());
            Near(0, 6378137, e[1].A, 298.257223563, e[1].F);
            Assert.Null(DatumReader.ReadEllipses(Path.Combine(dir, "none.csv")));

            string countries = Path.Combine(dir, "Country.txt");
            File.WriteAllText(countries, "China,中国\r\nMalaysia,马来西亚\r\n", System.Text.Encoding.GetEncoding(936));
            Assert.Equal(new[] { "China", "Malaysia" }, DatumReader.ReadCountry(countries));
        }

        static string Fields(params double[] v)
        {
            return string.Concat(v.Select(x => x.ToString("R").PadLeft(16)));
        }

        // Trimble DC records: projection (64TM), ellipsoid (65TM), seven parameters (49TM),
        // plane adjustment (50TM) and vertical adjustment (81TM).
        [Fact]
        public void TrimbleDcImport()
        {
            string file = Path.Combine(dir, "job.dc");
            File.WriteAllLines(file, new[] {
                "64TM4" + Fields(0, 117, 0, 10, 500000, 45, 0.9999, 0, 0),
                "65TM" + Fields(6378245, 298.3),
                "C8TM",
                "49TM2" + Fields(0, 0, 0.0001, -0.0002, 0.0003, 10, -20, 30, 1.000002),
                "50TM" + Fields(1000, 2000, 5, -6, 0.01, 1.00003),
                "81TM1" + Fields(3500000, 400000, 1.5, 0.2, -0.3) });
            QUADATIATempPar t = Ellipsoids();
            QUADATIADatumPar d = DatumReader.ReadDC2Datum(file, t);
            Near(Rad(117), d.PPs.Lo, 1e-12); Near(0, d.PPs.Bo, 0); Near(10, d.PPs.NF, 0); Near(500000, d.PPs.EF, 0);
            Near(0, 45, d.PPs.PH, 0.9999, d.PPs.Ko);
            Assert.Equal(0, d.LocalEllips);
            Assert.Equal(1, d.ConvertModel);
            Near(1e-9, 0.36, d.SPs.sWX, -0.72, d.SPs.sWY, 1.08, d.SPs.sWZ);
            Near(10, d.SPs.DX, 0); Near(-20, d.SPs.DY, 0); Near(30, d.SPs.DZ, 0); Near(2, d.SPs.K, 1e-6);
            Assert.Equal(2, d.PaneModel);
            Near(0, 1000, d.TFPs.X0, 2000, d.TFPs.Y0, 5, d.TFPs.DX, -6, d.TFPs.DY);
            Near(Rad(0.01), d.TFPs.T, 1e-15); Near(1.00003, d.TFPs.K, 0);
            Assert.Equal(2, d.HeightModel);
            Near(0, 3500000, d.THPs.N0, 400000, d.THPs.E0, 1.5, d.THPs.H0);
            Near(1e-6, 0.2e6, d.THPs.Kb, -0.3e6, d.THPs.Kl);
            // Method 4 is a Gauss (transverse Mercator) projection with the record's own parameters:
            // without the transforms and the projection height, 30N 117.5E is projected on the
            // source ellipsoid (WGS 84) where Krueger's series puts it.
            Assert.Equal((int)Coord.ProjectionEnum.Guass_Userdefine, d.ProjModel);
            d.ConvertModel = d.PaneModel = d.HeightModel = 0; d.PPs.PH = 0;
            double x = 0, y = 0, hh = 0;
            Coord.BLHtoxyh(d, t, Rad(30), Rad(117.5), 0, ref x, ref y, ref hh);
            Near(0.01, 3319896.629, x, 548238.624, y);
        }

        // CORS antenna shift: the datum's and the base's seven parameters are merged into one
        // step (Y = A2^-1 A1 X + A2^-1 (DX1 - DX2)), so with the base's set equal to the datum's
        // the point stays and with a zero base set it moves by the datum's set.
        [Fact]
        public void CorsAntennaShift_MergesParameters()
        {
            QUADATIADatumPar d = BursaGaussDatum();
            double X0 = -2148744, Y0 = 4426642, Z0 = 4044657, X1, Y1, Z1;
            Assert.Equal(1, CORSTrans.GetShiftedAntennaPostion(dir, WgsA, WgsF, 6378245, 298.3, d, X0, Y0, Z0, Rad(39.9), Rad(116.4), out X1, out Y1, out Z1, d.SPs));
            Near(1e-6, X0, X1, Y0, Y1, Z0, Z1);
            Assert.Equal(1, CORSTrans.GetShiftedAntennaPostion(dir, WgsA, WgsF, 6378245, 298.3, d, X0, Y0, Z0, Rad(39.9), Rad(116.4), out X1, out Y1, out Z1, new QUADATIASevenPar()));
            double X = X0, Y = Y0, Z = Z0;
            Coord.XtoX(Coord.ConvertEnum.Bursa, d.SPs, ref X, ref Y, ref Z);
            Near(1e-6, X, X1, Y, Y1, Z, Z1);
            // Any base set: the merged step lands where the base set takes the shifted point.
            QUADATIASevenPar b = Seven(4800, -3000, 2500, 2, -1.5, 2.2, -6);
            Assert.Equal(1, CORSTrans.GetShiftedAntennaPostion(dir, WgsA, WgsF, 6378245, 298.3, d, X0, Y0, Z0, Rad(39.9), Rad(116.4), out X1, out Y1, out Z1, b));
            Coord.XtoX(Coord.ConvertEnum.Bursa, b, ref X1, ref Y1, ref Z1);
            Near(2e-3, X, X1, Y, Y1, Z, Z1);
        }

        static T Box<T>(Control c, string name) where T : Control
        {
            return (T)c.Controls.Find(name, true).Single();
        }

        // The three parameter editors show their parameters and save an edited box back; a box
        // that holds no number fails the save.
        [Fact]
        public void ParameterEditors_ShowAndSave()
        {
            using (ctl7ParaEditor ed = new ctl7ParaEditor())
            {
                ed.SPs = Seven(1.5, 2, 3, 0.5, 0, 0, 4);
                ed.Show2UI();
                Assert.Equal(1.5.ToString(), Box<TextBox>(ed, "tbdx").Text);
                Box<TextBox>(ed, "tbrz").Text = (-2.25).ToString();
                ed.SaveFromUI();
                Near(-2.25, ed.SPs.sWZ, 1e-12); Near(0.5, ed.SPs.sWX, 1e-12); Near(4, ed.SPs.K, 0);
                Box<TextBox>(ed, "tbk").Text = "x";
                Assert.Throws<FormatException>(() => ed.SaveFromUI());
            }
            using (ctlParaPolyFitEditor ed = new ctlParaPolyFitEditor())
            {
                ed.PolyFit.N.OriRso = 30000; ed.PolyFit.E.A5 = 0.125;
                ed.Show2UI();
                Assert.Equal(0.125.ToString(), Box<TextBox>(ed, "tbea5").Text);
                Box<TextBox>(ed, "tbnr").Text = (1.5).ToString();
                ed.SaveFromUI();
                Near(0, 1.5, ed.PolyFit.N.R, 30000, ed.PolyFit.N.OriRso, 0.125, ed.PolyFit.E.A5);
                Box<TextBox>(ed, "tbea5").Text = "x";
                Assert.Throws<FormatException>(() => ed.SaveFromUI());
            }
            using (ctlParaPolyRegressionEditor ed = new ctlParaPolyRegressionEditor())
            {
                ed.PolyRegression.U.A11 = 0.01;
                ed.Show2UI();
                Assert.Equal(0.01.ToString(), Box<TextBox>(ed, "tbua11").Text);
                Box<TextBox>(ed, "tbna00").Text = "30";
                ed.SaveFromUI();
                Near(0, 30, ed.PolyRegression.N.A00, 0.01, ed.PolyRegression.U.A11);
                Box<TextBox>(ed, "tbua11").Text = "x";
                Assert.Throws<FormatException>(() => ed.SaveFromUI());
            }
        }
    }
}
