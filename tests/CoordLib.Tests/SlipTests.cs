using System;
using QUADATIA.CoordLib;
using Xunit;
using static CoordLib.Tests.LibraryJobTests;

namespace CoordLib.Tests
{
    /// <summary>Slips that gave wrong numbers, each through the library's own entry point.</summary>
    public class SlipTests
    {
        public SlipTests()
        {
            ResetStatics();
        }

        static void RoundTrip(Coord.ProjectionEnum proj, double a, double f, QUADATIAProjPars par, double B, double L, double tol)
        {
            double H = 0, x = 0, y = 0, b = 0, l = 0, h = 0;
            Coord.Btox(proj, a, f, par, B, L, ref H, ref x, ref y, true, true);
            Coord.xtoB(proj, a, f, par, x, y, 0, ref b, ref l, ref h, true, true);
            Near(B, b, tol); Near(L, l, tol);
        }

        // A zone given only its central meridian: the inverse takes the zone's meridian as
        // 6 x 20 - 3 for 117 E, also where the meridian in degrees comes back from radians a hair
        // below a whole number (93 E, 120 E). With e2formula 1 the Xian 80 ellipsoid
        // (6378140, 298.257) keeps its own eccentricity.
        [Theory]
        [InlineData(Coord.ProjectionEnum.Guass6, 117, WgsA, WgsF, 0)]
        [InlineData(Coord.ProjectionEnum.Guass6, 93, WgsA, WgsF, 0)]
        [InlineData(Coord.ProjectionEnum.Guas3, 120, WgsA, WgsF, 0)]
        [InlineData(Coord.ProjectionEnum.Guass_Userdefine, 117, 6378140.0, 298.257, 1)]
        public void GaussZone_RoundTrip(Coord.ProjectionEnum proj, double lo, double a, double f, int e2formula)
        {
            Coord.e2formula = e2formula;
            QUADATIAProjPars par = new QUADATIAProjPars(true);
            par.Lo = Rad(lo); par.EF = 500000; par.Ko = 1;
            RoundTrip(proj, a, f, par, Rad(40), Rad(lo + 1), 1e-10);
        }

        // e2formula 1 gives the Xian 80 ellipsoid the geocentric point of the default formula.
        [Fact]
        public void BLH_XYZ_Xian80WithE2Formula()
        {
            double X0 = 0, Y0 = 0, Z0 = 0, X = 0, Y = 0, Z = 0, B = 0, L = 0, H = 0;
            Coord.BtoX(6378140, 298.257, Rad(40), Rad(118), 50, ref X0, ref Y0, ref Z0);
            Coord.e2formula = 1;
            Coord.BtoX(6378140, 298.257, Rad(40), Rad(118), 50, ref X, ref Y, ref Z);
            Near(1e-6, X0, X, Y0, Y, Z0, Z);
            Coord.XtoB(6378140, 298.257, X0, Y0, Z0, ref B, ref L, ref H);
            Near(1e-12, Rad(40), B, Rad(118), L);
        }

        static QUADATIAProjPars Borneo(double gamma)
        {
            QUADATIAProjPars par = new QUADATIAProjPars(true);
            par.Bo = par.Bc = Rad(4); par.Lo = Rad(115); par.Ko = 0.99984;
            par.B1 = Rad(53, 18, 56.9537); par.B2 = gamma;
            return par;
        }

        // EPSG 7-2 Hotine variant B example (Timbalai 1948 / RSO Borneo) through Btox: the grid
        // carries the scale factor kc.
        [Fact]
        public void ObliqueMercatorB_EpsgExample()
        {
            QUADATIAProjPars par = Borneo(Rad(53, 7, 48.3685));
            par.NF = par.FN = 442857.65; par.EF = par.FE = 590476.87;
            double H = 0, x = 0, y = 0;
            Coord.Btox(Coord.ProjectionEnum.Mecator_Oblique, 6377298.556, 300.8017, par, Rad(5, 23, 14.1129), Rad(115, 48, 19.8196), ref H, ref x, ref y, true, true);
            Near(0.01, 596562.78, x, 679245.73, y);
        }

        // Both oblique Mercator forms round-trip when the rectified grid angle differs from the
        // angle of the centre line (here it equals the azimuth).
        [Theory]
        [InlineData(Coord.ProjectionEnum.Mecator_Oblique)]
        [InlineData(Coord.ProjectionEnum.Mecator_Hotine_Oblique)]
        public void ObliqueMercator_RoundTripWithOwnGridAngle(Coord.ProjectionEnum proj)
        {
            RoundTrip(proj, WgsA, WgsF, Borneo(Rad(53, 18, 56.9537)), Rad(5, 23, 14.1129), Rad(115, 48, 19.8196), 1e-10);
        }

        // Points turned by exactly 90 degrees, so that the dot-product sum is zero: the plane fits
        // still find the turn and the scale.
        [Fact]
        public void PlaneFits_QuarterTurn()
        {
            double[,] s = { { 0, 0 }, { 30, 0 }, { 0, 30 } }, d = { { 100, 200 }, { 100, 230 }, { 70, 200 } };
            QUADATIACalusFour[] four = new QUADATIACalusFour[3];
            ZHDLGOCalusOneStep[] one = new ZHDLGOCalusOneStep[3];
            for (int i = 0; i < 3; i++)
            {
                four[i].SX = one[i].SX = s[i, 0]; four[i].SY = one[i].SY = s[i, 1];
                four[i].DX = one[i].DX = d[i, 0]; four[i].DY = one[i].DY = d[i, 1];
            }
            QUADATIAFourPar fp = new QUADATIAFourPar();
            QUADATIAKoreaEightPar kp = new QUADATIAKoreaEightPar();
            Assert.True(Coord.GetFourPar(four, 3, ref fp));
            Assert.True(Coord.GetLGOOneStepPar(one, 3, 0, 0, ref kp));
            Near(1e-12, Math.PI / 2, fp.T, 1, fp.K, 100, fp.DX, 200, fp.DY, Math.PI / 2, kp.T, 1, kp.K);
        }

        // Points on one line along the X axis leave the X rotation open: the linear
        // seven-parameter fit reports failure.
        [Fact]
        public void SevenParameterBursa_LinePointsFail()
        {
            ZHDPT[] s = new ZHDPT[3], d = new ZHDPT[3];
            for (int i = 0; i < 3; i++)
            {
                s[i].X = 1000 * (i + 1); d[i].X = s[i].X + 10;
            }
            QUADATIASevenPar p = new QUADATIASevenPar();
            Assert.False(Coord.GetSevenPar_Bursa(3, s, d, ref p));
        }

        // Processing mode 0, plane height fit and a datum model: the inverse takes the anomaly
        // where the forward took it, at the source projection of the point, and gives the height
        // back (for the seven parameters and the polynomial regression).
        [Theory]
        [InlineData(Coord.ConvertEnum.Bursa)]
        [InlineData(Coord.ConvertEnum.PolynomialRegression)]
        public void HeightFit_ModeZeroWithDatumModel_RoundTrip(Coord.ConvertEnum model)
        {
            QUADATIADatumPar d = BursaGaussDatum();
            d.ConvertModel = (int)model;
            d.HeightModel = (int)Coord.HighEnum.HFix; d.HFixModel = (int)Coord.HFixEnum.Pane;
            d.HPs.A = 2.5; d.HPs.B = 1e-4; d.HPs.C = -2e-4; d.HPs.X0 = 4400000; d.HPs.Y0 = 500000;
            double x = 0, y = 0, h = 0, B = 0, L = 0, H = 0;
            Coord.BLHtoxyh(d, Ellipsoids(), Rad(39.9), Rad(116.4), 50, ref x, ref y, ref h);
            Coord.xyhtoBLH(d, Ellipsoids(), x, y, h, ref B, ref L, ref H);
            Near(50, H, 1e-3);
        }

        // The point conversion used by CoordTool (11 arguments): with no datum model the plane
        // (four parameters) and height fits apply; the one-step model applies its parameters to
        // the projected point and height.
        [Theory]
        [InlineData(Coord.ConvertEnum.None)]
        [InlineData(Coord.ConvertEnum.Onetouch)]
        public void PointConversion_NoDatumModelAndOneStep(Coord.ConvertEnum model)
        {
            QUADATIADatumPar d = BursaGaussDatum();
            d.ConvertModel = (int)model;
            d.SPs = Seven(12, -8, 1.5, 2, -1, 3, 4);
            d.PaneModel = (int)Coord.PaneEnum.Four;
            d.FPs.DX = 12.5; d.FPs.DY = -7.25; d.FPs.T = 1e-4; d.FPs.K = 1.00002;
            d.HeightModel = (int)Coord.HighEnum.HFix; d.HFixModel = (int)Coord.HFixEnum.Constant; d.HPs.A = 2.5;
            double B = Rad(39.9), L = Rad(116.4), H = 50, ex = 0, ey = 0, eh = H;
            Coord.Btox(Coord.ProjectionEnum.Guass_Userdefine, WgsA, WgsF, d.PPs, B, L, ref eh, ref ex, ref ey, true, true);
            eh = H;
            if (model == Coord.ConvertEnum.None)
            {
                Coord.xtox(d.FPs, ref ex, ref ey);
                eh = H - 2.5;
            }
            else
                Coord.XtoX(model, d.SPs, ref ex, ref ey, ref eh);
            double x = 0, y = 0, h = 0, B54 = 0, L54 = 0, H54 = 0;
            Coord.BLHtoxyh(d, Ellipsoids(), B, L, H, ref x, ref y, ref h, ref B54, ref L54, ref H54);
            Near(1e-6, ex, x, ey, y, eh, h);
        }

        // Processing mode 1 with no datum model moves the point to the local ellipsoid through an
        // all-zero seven-parameter set; an encrypted datum gives what its plain form gives, in
        // each of the three BLHtoxyh overloads.
        [Theory]
        [InlineData(8)]
        [InlineData(9)]
        [InlineData(11)]
        public void EncryptedDatum_ProcessingModeZeroSet(int overload)
        {
            Coord.processingmode = 1;
            double[] plain = Run(BursaGaussDatum(), overload, false), enc = Run(BursaGaussDatum(), overload, true);
            Near(1e-6, plain[0], enc[0], plain[1], enc[1], plain[2], enc[2]);
        }

        static double[] Run(QUADATIADatumPar d, int overload, bool encrypt)
        {
            d.ConvertModel = 0;
            if (encrypt)
            {
                d.IsEncrypted = 1; d.EncryptionPWD = 2024.0; d.expirDateYear = 3000;
                d.PPs.Encrypt(d.EncryptionPWD); d.PPs.EncryptionPWD = d.EncryptionPWD;
            }
            double x = 0, y = 0, h = 0, a = 0, b = 0, c = 0;
            if (overload == 8) Coord.BLHtoxyh(d, Ellipsoids(), Rad(39.9), Rad(116.4), 50, ref x, ref y, ref h);
            else if (overload == 9) Coord.BLHtoxyh(d, Ellipsoids(), Rad(39.9), Rad(116.4), 50, ref x, ref y, ref h, ref a);
            else Coord.BLHtoxyh(d, Ellipsoids(), Rad(39.9), Rad(116.4), 50, ref x, ref y, ref h, ref a, ref b, ref c);
            return new[] { x, y, h };
        }

        // CORS antenna shift with an encrypted datum: a zero base set moves the point by the
        // datum's own (decrypted) parameters.
        [Fact]
        public void CorsAntennaShift_EncryptedDatum()
        {
            QUADATIADatumPar d = BursaGaussDatum();
            double X0 = -2148744, Y0 = 4426642, Z0 = 4044657, X = X0, Y = Y0, Z = Z0, X1, Y1, Z1;
            Coord.XtoX(Coord.ConvertEnum.Bursa, d.SPs, ref X, ref Y, ref Z);
            d.IsEncrypted = 1; d.EncryptionPWD = 2024.0;
            d.SPs.Encrypt(d.EncryptionPWD); d.SPs.EncryptionPWD = d.EncryptionPWD;
            Coord.IsEncrypted = 1;
            Assert.Equal(1, CORSTrans.GetShiftedAntennaPostion(Environment.CurrentDirectory, WgsA, WgsF, 6378245, 298.3, d, X0, Y0, Z0, Rad(39.9), Rad(116.4), out X1, out Y1, out Z1, new QUADATIASevenPar()));
            Near(1e-6, X, X1, Y, Y1, Z, Z1);
        }

        // A datum of an older version (ellipsoids from the table) converts the same after Clone,
        // and keeps its grid reference type.
        [Fact]
        public void DatumClone_KeepsVersion()
        {
            QUADATIADatumPar d = BursaGaussDatum();
            d.nVersion = 16; d.LEAxis = 6378140; d.LEOblate = 298.257; d.HFixGridRefType = 1;
            QUADATIADatumPar c = (QUADATIADatumPar)d.Clone();
            double x = 0, y = 0, h = 0, cx = 0, cy = 0, ch = 0;
            Coord.BLHtoxyh(d, Ellipsoids(), Rad(39.9), Rad(116.4), 50, ref x, ref y, ref h);
            Coord.BLHtoxyh(c, Ellipsoids(), Rad(39.9), Rad(116.4), 50, ref cx, ref cy, ref ch);
            Near(1e-6, x, cx, y, cy, h, ch);
            Assert.Equal(1, c.HFixGridRefType);
        }

        // Projection sets that differ only in the zone number differ; a datum and a grid header
        // compare with null as references do.
        [Fact]
        public void ParameterComparison_ZoneNumberAndNull()
        {
            QUADATIAProjPars p = new QUADATIAProjPars(true), q = p.Clone();
            q.Add = 20;
            Assert.True(p != q);
            QUADATIADatumPar d = BursaGaussDatum();
            Assert.False(d == null); Assert.True(d != null);
            ZHDBINHead head = new ZHDBINHead();
            Assert.False(head == null); Assert.True(null != head);
        }

        // Packed DDD.MMSS: whole minutes that floating point stores just below a whole number
        // are read as printed, not a minute short.
        [Fact]
        public void PackedAngle_WholeMinutesReadAsPrinted()
        {
            string printed = Coord.RadianStrOut(5, Rad(39, 30), true);
            Assert.Equal("39.3000000000N", printed);
            Near(Rad(39, 30), Coord.DMSParser(5, printed), 1e-12);
        }
    }
}
