/*
 * Converts between geodetic latitude/longitude in radians and plane coordinates (x north, y east)
 * for a set of map projections, in the partial class Coord. It also declares a native height
 * routine from Clib.dll. Btox and xtoB are the dispatchers. When Coord.IsEncrypted is 1 they
 * decrypt the parameters, then pick a projection by ProjectionEnum. Btox applies the shared
 * post-steps (Ko scale, NF/EF offsets, axis flips), and xtoB undoes them in reverse order before
 * the inverse formula. The Gauss routines can first enlarge the ellipsoid for a projection height
 * through static EllipsoidExpand, whose Init must run before its GetDelta calls.
 */
using System;
using System.Runtime.InteropServices;
namespace QUADATIA.CoordLib
{
	public partial class Coord
	{

        /// <summary>
        /// 计算函式.大地坐标转换为高程
        /// 
        /// </summary>
        /// <param name="Model">模型</param>
        /// <param name="par_A">长半径</param>
        /// <param name="par_B">扁率</param>
        /// <param name="par_C">X平移</param>
        /// <param name="par_D">Y平移</param>
        /// <param name="par_E">Z平移</param>
        /// <param name="par_F">比例尺差</param>
        /// <param name="isencrypt">是否加密</param>
        /// <param name="EncryptionPWD">加密码</param>
        /// <param name="x">N坐标</param>
        /// <param name="y">E坐标</param>
        /// <returns>高程</returns>
        [DllImport("Clib.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern double HFixCalus_Tool(int Model, double par_A, double par_B, double par_C, double par_D, double par_E, double par_F, int isencrypt, double EncryptionPWD, double x, double y);

		/// <summary>
		/// Tolerance for treating a latitude of origin as zero (Mercator) or as the pole π/2
		/// (Lambert), so small rounding in radian inputs still selects the special case.
		/// </summary>
		private const double EPS = 1e-12;

		/// <summary>
		/// Euler's number; Log10(q) / Log10(LOGE) yields the natural logarithm of q in the Mercator
		/// formula.
		/// </summary>
		private const double LOGE = 2.71828182845904;

		/// <summary>
		/// Forward projection of B, L in radians to x (north) and y (east). H is ref because the
		/// Gauss branch may shift it by the ellipsoid enlargement. bNorth or bEast false negates
		/// that axis after all offsets.
		/// </summary>
		public static void Btox(Coord.ProjectionEnum nModel, double ea, double ef, QUADATIAProjPars par, double dB, double dL, ref double H, ref double dx, ref double dy, bool bNorth, bool bEast)
		{
			// When IsEncrypted is 1, the parameters are decrypted so every field read below sees
			// plain values; the matching Encrypt call after the projection restores them.
			if (Coord.IsEncrypted == 1)
			{
				par.Decrypt(par.EncryptionPWD);
			}
			int turns;
			// Reduces the longitude to within one turn; turns counts whole multiples of 2π,
			// truncated toward zero. Example: dL = 7.0 gives turns 1 and dL ≈ 0.717; dL = -7.0
			// gives turns 1 through the negated divisor and dL ≈ -0.717.
			if (dL > 0.0)
			{
				turns = (int)(dL / 6.283185307179586);
				dL -= turns * 2.0 * Math.PI;
			}
			else
			{
				turns = (int)(dL / -6.283185307179586);
				dL += turns * 2.0 * Math.PI;
			}
			// Moves dL by one more turn toward the central meridian Lo when they are more than π
			// apart, so L - Lo stays small for the series. Example: Lo = 0.1, dL = -3.2 gives
			// |-3.3| > π, so dL ≈ 3.083.
			if (Math.Abs(dL - par.Lo) > Math.PI)
			{
				if (dL > 0.0)
				{
					dL -= 6.283185307179586;
				}
				else
				{
					dL += 6.283185307179586;
				}
			}
			// Hungarian uses its own plane transform and skips the scale, false-offset and
			// axis-flip steps below.
			if (nModel == Coord.ProjectionEnum.Hungarian)
			{
				dx = 0.0;
				dy = 0.0;
				Coord.FromGRS67toGaussstoEOVplane(dB, dL, ref dx, ref dy);
			}
			else
			{
				switch (nModel)
				{
				case Coord.ProjectionEnum.Guas3:
					// Zone number from the central meridian in degrees, truncated: Lo = 117° gives
					// 39.
					par.Add = (int)(par.Lo * 180.0 / Math.PI / 3.0);
					// Gauss receives par.Bc in its B0 slot; that latitude is the centre for the
					// ellipsoid enlargement when PH is non-zero.
					Coord.Gauss_Btox(ea, ef, par.PH, par.Bc, dB, dL, ref H, par.Lo, ref dx, ref dy);
					break;
				case Coord.ProjectionEnum.Guass6:
					// The cast happens before the integer division: Lo = 117° gives (int)120 / 6 =
					// 20.
					par.Add = (int)(par.Lo * 180.0 / Math.PI + 3.0) / 6;
					Coord.Gauss_Btox(ea, ef, par.PH, par.Bc, dB, dL, ref H, par.Lo, ref dx, ref dy);
					break;
				case Coord.ProjectionEnum.Guass_Userdefine:
					Coord.Gauss_Btox(ea, ef, par.PH, par.Bc, dB, dL, ref H, par.Lo, ref dx, ref dy);
					break;
				case Coord.ProjectionEnum.Mecator:
					Coord.Mercator_Btox(ea, ef, par.PH, par.Bc, dB, dL, par.Bo, par.Lo, ref dx, ref dy);
					break;
				case Coord.ProjectionEnum.UTM:
					Coord.UTM_Btox(ea, ef, par.PH, par.Bc, dB, dL, par.Lo, ref dx, ref dy);
					break;
				case Coord.ProjectionEnum.TM_South:
					Coord.UTM_South_Btox(ea, ef, par.PH, par.Bc, dB, dL, par.Lo, ref dx, ref dy);
					break;
				case Coord.ProjectionEnum.Lambert_1CCP:
					Coord.Lambert_CC1SP_Btox(ea, ef, par.Bo, par.Lo, par.Ko, dB, dL, ref dx, ref dy);
					break;
				case Coord.ProjectionEnum.Lambert_2CCP:
					Coord.Lambert_CC2SP_Btox(ea, ef, par.Bo, par.Lo, par.B1, par.B2, dB, dL, ref dx, ref dy);
					break;
				case Coord.ProjectionEnum.Oblique_Stereo:
				case Coord.ProjectionEnum.Double_Stereographic:
					Coord.Stereo_Oblique_Btox(ea, ef, par.Bo, par.Lo, par.Ko, dB, dL, ref dx, ref dy);
					break;
				case Coord.ProjectionEnum.Mecator_Oblique:
					Coord.Mecator_Oblique_Btox(ea, ef, par.Bo, par.Lo, par.Ko, par.B1, par.B2, dB, dL, ref dx, ref dy);
					break;
				case Coord.ProjectionEnum.Mecator_Hotine_Oblique:
					Coord.Mecator_HotineOblique_Btox(ea, ef, par.Bo, par.Lo, par.Ko, par.B1, par.B2, dB, dL, ref dx, ref dy);
					break;
				case Coord.ProjectionEnum.CassiniSoldner:
				{
					// A new CassiniSoldner is built on each call from origin Bo, Lo and the
					// ellipsoid, with ef passed before ea.
					CassiniSoldner cassiniSoldner = new CassiniSoldner(par.Bo, par.Lo, ef, ea);
					cassiniSoldner.TransformValue(dB, dL, ref dx, ref dy);
					break;
				}
				case Coord.ProjectionEnum.Web_Mecator:
					// Web Mercator is spherical with radius ea, receives 0 as B0, and adds FN/FE
					// itself.
					Coord.Web_Mecator_Btox(0.0, par.Lo, par.FN, par.FE, ea, dB, dL, ref dx, ref dy);
					break;
				}
				// Ko scales the raw output, except where Ko goes into the formula (Lambert_1CCP
				// and both oblique Mercators get par.Ko) and except Web Mercator. Scaling comes
				// before the false offsets, so NF/EF stay in final units and are not multiplied.
				if (nModel != Coord.ProjectionEnum.Mecator_Oblique && nModel != Coord.ProjectionEnum.Mecator_Hotine_Oblique && nModel != Coord.ProjectionEnum.Lambert_1CCP && nModel != Coord.ProjectionEnum.Web_Mecator)
				{
					dx *= par.Ko;
					dy *= par.Ko;
				}
				// Web Mercator already added FN/FE, so adding NF/EF as well would double the
				// offset.
				if (nModel != Coord.ProjectionEnum.Web_Mecator)
				{
					dx += par.NF;
					dy += par.EF;
				}
				// Axis flips are the last step, which is why xtoB undoes them first.
				if (!bNorth)
				{
					dx = -dx;
				}
				if (!bEast)
				{
					dy = -dy;
				}
				if (Coord.IsEncrypted == 1)
				{
					par.Encrypt(par.EncryptionPWD);
				}
			}
		}

		/// <summary>
		/// Inverse of Btox: x, y and height dh to B, L in radians and height dH. The shared steps
		/// are undone in reverse order: flip, remove the false offsets, divide by Ko, then call the
		/// projection's inverse.
		/// </summary>
		public static void xtoB(Coord.ProjectionEnum nModel, double ea, double ef, QUADATIAProjPars par, double dx, double dy, double dh, ref double dB, ref double dL, ref double dH, bool bNorth, bool bEast)
		{
			if (Coord.IsEncrypted == 1)
			{
				par.Decrypt(par.EncryptionPWD);
			}
			// Hungarian uses its own inverse transform and none of the shared steps below.
			if (nModel == Coord.ProjectionEnum.Hungarian)
			{
				dB = 0.0;
				dL = 0.0;
				Coord.FromGRS67toGaussstoEOVplane_false(dx, dy, ref dB, ref dL);
			}
			else
			{
				switch (nModel)
				{
				case Coord.ProjectionEnum.Guas3:
					// With no zone number set, derives it from Lo and snaps Lo onto that zone's
					// central meridian. Rounding to 8 decimals first keeps 116.9999999999° at zone
					// 39 instead of 38. Example: Lo = 114.3° gives Add 38 and Lo = 114°.
					if (par.Add == 0)
					{
						par.Add = (int)(Math.Round(par.Lo * 180.0 / Math.PI, 8) / 3.0);
						par.Lo = par.Add * 3.0 * Math.PI / 180.0;
					}
					break;
				case Coord.ProjectionEnum.Guass6:
					if (par.Add == 0)
					{
						// Example: Lo = 112° gives (int)115 / 6 = 19, so Lo becomes (19·6 - 3)° =
						// 111°.
						par.Add = (int)(Math.Round(par.Lo * 180.0 / Math.PI, 8) + 3.0) / 6;
						par.Lo = (par.Add * 6.0 - 3.0) * Math.PI / 180.0;
					}
					break;
				}
				// The flips are undone before the offsets are subtracted, because Btox applied
				// them after adding the offsets.
				if (!bNorth)
				{
					dx = -dx;
				}
				if (!bEast)
				{
					dy = -dy;
				}
				if (nModel != Coord.ProjectionEnum.Web_Mecator)
				{
					dx -= par.NF;
					dy -= par.EF;
				}
				// This uses the same exclusion list as Btox, so Ko is divided out only where Btox
				// multiplied it in. A Ko of zero divides by zero here.
				if (nModel != Coord.ProjectionEnum.Mecator_Oblique && nModel != Coord.ProjectionEnum.Mecator_Hotine_Oblique && nModel != Coord.ProjectionEnum.Lambert_1CCP && nModel != Coord.ProjectionEnum.Web_Mecator)
				{
					dx /= par.Ko;
					dy /= par.Ko;
				}
				switch (nModel)
				{
				case Coord.ProjectionEnum.Guas3:
					// Only the Gauss inverse writes dH, adjusting it when PH is non-zero; the
					// other branches leave dH as the caller passed it.
					Coord.Gauss_xtoB(ea, ef, par.PH, par.Bc, dx, dy, dh, par.Lo, ref dB, ref dL, ref dH);
					break;
				case Coord.ProjectionEnum.Guass6:
					Coord.Gauss_xtoB(ea, ef, par.PH, par.Bc, dx, dy, dh, par.Lo, ref dB, ref dL, ref dH);
					break;
				case Coord.ProjectionEnum.Guass_Userdefine:
					Coord.Gauss_xtoB(ea, ef, par.PH, par.Bc, dx, dy, dh, par.Lo, ref dB, ref dL, ref dH);
					break;
				case Coord.ProjectionEnum.Mecator:
					Coord.Mercator_xtoB(ea, ef, par.PH, par.Bc, dx, dy, par.Bo, par.Lo, ref dB, ref dL);
					break;
				case Coord.ProjectionEnum.UTM:
					Coord.UTM_xtoB(ea, ef, par.PH, par.Bc, dx, dy, par.Lo, ref dB, ref dL);
					break;
				case Coord.ProjectionEnum.TM_South:
					Coord.UTM_South_xtoB(ea, ef, par.PH, par.Bc, dx, dy, par.Lo, ref dB, ref dL);
					break;
				case Coord.ProjectionEnum.Lambert_1CCP:
					Coord.Lambert_CC1SP_xtoB(ea, ef, par.Bo, par.Lo, par.Ko, dx, dy, ref dB, ref dL);
					break;
				case Coord.ProjectionEnum.Lambert_2CCP:
					Coord.Lambert_CC2SP_xtoB(ea, ef, par.Bo, par.Lo, par.B1, par.B2, dx, dy, ref dB, ref dL);
					break;
				case Coord.ProjectionEnum.Oblique_Stereo:
				case Coord.ProjectionEnum.Double_Stereographic:
					Coord.Stereo_Oblique_xtoB(ea, ef, par.Bo, par.Lo, par.Ko, dx, dy, ref dB, ref dL);
					break;
				case Coord.ProjectionEnum.Mecator_Oblique:
					Coord.Mecator_Oblique_xtoB(ea, ef, par.Bo, par.Lo, par.Ko, par.B1, par.B2, dx, dy, ref dB, ref dL);
					break;
				case Coord.ProjectionEnum.Mecator_Hotine_Oblique:
					Coord.Mecator_HotineOblique_xtoB(ea, ef, par.Bo, par.Lo, par.Ko, par.B1, par.B2, dx, dy, ref dB, ref dL);
					break;
				case Coord.ProjectionEnum.CassiniSoldner:
				{
					CassiniSoldner cassiniSoldner = new CassiniSoldner(par.Bo, par.Lo, ef, ea);
					cassiniSoldner.ReverseValue(dx, dy, ref dB, ref dL);
					break;
				}
				case Coord.ProjectionEnum.Web_Mecator:
					Coord.Web_Mecator_xtoB(0.0, par.Lo, par.FN, par.FE, ea, dx, dy, ref dB, ref dL);
					break;
				}
				// Puts the parameters back into their encrypted form after the inverse has read
				// them.
				if (Coord.IsEncrypted == 1)
				{
					par.Encrypt(par.EncryptionPWD);
				}
			}
		}

		/// <summary>
		/// Gauss–Krüger forward series on the plain ellipsoid (a, inverse flattening f), without
		/// e2formula or height enlargement. The output is unscaled, with x from the equator and y
		/// from meridian L0.
		/// </summary>
		public static void Gauss_BL2xy000(double a, double f, double B, double L, double L0, ref double m_x, ref double m_y)
		{
			// f is an inverse flattening, so e2 = 1 - (1 - 1/f)². For f = 298.257 this is about
			// 0.00669.
			double e2 = 1.0 - Math.Pow(1.0 - 1.0 / f, 2.0);
			// Coefficients of the meridian-arc series in powers of e², truncated at e⁸; X
			// below is the arc length from the equator to B.
			double arcA = 1.0 + 0.75 * e2 + 0.703125 * Math.Pow(e2, 2.0) + 0.68359375 * Math.Pow(e2, 3.0) + 0.67291259765625 * Math.Pow(e2, 4.0);
			double arcB = -0.5 * (0.75 * e2 + 0.9375 * Math.Pow(e2, 2.0) + 1.025390625 * Math.Pow(e2, 3.0) + 1.07666015625 * Math.Pow(e2, 4.0));
			double arcC = 0.25 * (0.234375 * Math.Pow(e2, 2.0) + 0.41015625 * Math.Pow(e2, 3.0) + 0.538330078125 * Math.Pow(e2, 4.0));
			double arcD = -0.16666666666666666 * (0.068359375 * Math.Pow(e2, 3.0) + 0.15380859375 * Math.Pow(e2, 4.0));
			double arcE = 0.00240325927734375 * Math.Pow(e2, 4.0);
			// m = ΔL·cos B is the expansion variable. x is carried to m⁶ and y to m⁵, with
			// coefficients 1/24, 1/720, 1/6 and 1/120.
			double l = L - L0;
			double t = Math.Tan(B);
			double m = l * Math.Cos(B);
			double eta2 = e2 / (1.0 - e2) * Math.Pow(Math.Cos(B), 2.0);
			double N = a / Math.Sqrt(1.0 - e2 * Math.Pow(Math.Sin(B), 2.0));
			double X = a * (1.0 - e2) * (arcA * B + arcB * Math.Sin(2.0 * B) + arcC * Math.Sin(4.0 * B) + arcD * Math.Sin(6.0 * B) + arcE * Math.Sin(8.0 * B));
			// On the central meridian m = 0, so x equals the arc length X and y is 0.
			m_x = X + 0.5 * N * t * Math.Pow(m, 2.0) + 0.041666666666666664 * (5.0 - Math.Pow(t, 2.0) + 9.0 * eta2 + 4.0 * Math.Pow(eta2, 2.0)) * N * t * Math.Pow(m, 4.0) + 0.001388888888888889 * (61.0 - 58.0 * Math.Pow(t, 2.0) + Math.Pow(t, 4.0)) * N * t * Math.Pow(m, 6.0);
			m_y = N * m + 0.16666666666666666 * (1.0 - Math.Pow(t, 2.0) + eta2) * N * Math.Pow(m, 3.0) + 0.008333333333333333 * (5.0 - 18.0 * Math.Pow(t, 2.0) + Math.Pow(t, 4.0) + 14.0 * eta2 - 58.0 * eta2 * Math.Pow(t, 2.0)) * N * Math.Pow(m, 5.0);
		}

		/// <summary>
		/// Forward Gauss–Krüger used by Btox for Guas3, Guass6 and Guass_Userdefine. With a
		/// non-zero projection height H0, the ellipsoid is first enlarged around (B0, L0) and the
		/// point's B, L, H are moved onto it. H is written back to the caller.
		/// </summary>
		public static void Gauss_Btox(double a, double f, double H0, double B0, double B, double L, ref double H, double L0, ref double m_x, ref double m_y)
		{
			double e2 = 1.0 - Math.Pow(1.0 - 1.0 / f, 2.0);
			// With e2formula 1, the same e2 comes from the semi-minor axis b = a(f-1)/f. This is
			// algebraically equal, but the floating-point result can differ in the last digits.
			if (Coord.e2formula == 1)
			{
				double b = a * ((f - 1.0) / f);
				e2 = (a * a - b * b) / (a * a);
			}
			double deltaA = 0.0;
			double deltaF = 0.0;
			
			// EllipsoidExpand keeps the state set by Init, and the GetDelta calls below read that
			// state. The translation method passes the height negated.
			if (H0 != 0.0)
			{
				switch (Coord.expandmethod)
				{
				case ExpandMethod.expand:
					EllipsoidExpand.Init(a, f, B0, L0, H0, Coord.expandmethod);
					break;
				case ExpandMethod.translation:
					EllipsoidExpand.Init(a, f, B0, L0, -H0, Coord.expandmethod);
					break;
				case ExpandMethod.morph:
					EllipsoidExpand.Init(a, f, B0, L0, H0, Coord.expandmethod);
					break;
				case ExpandMethod.unknow:
					EllipsoidExpand.Init(a, f, B0, L0, H0, Coord.expandmethod);
					break;
				}
				deltaA = EllipsoidExpand.GetDeltaA();
				deltaF = EllipsoidExpand.GetDeltaF();
				// deltaF is added to the flattening 1/f, not to the inverse flattening. f is then
				// turned back into an inverse flattening so later formulas keep the same
				// convention.
				double flattening = 1.0 / f + deltaF;
				a += deltaA;
				f = 1.0 / flattening;
				double b = a * ((f - 1.0) / f);
				e2 = (a * a - b * b) / (a * a);
				// All three point deltas are computed from the unchanged B, L, H before any of
				// them is adjusted.
				double deltaB = EllipsoidExpand.GetDeltaB(B, L, H);
				double deltaL = EllipsoidExpand.GetDeltaL(B, L, H);
				double deltaH = EllipsoidExpand.GetDeltaH(B, L, H);
				B += deltaB;
				L += deltaL;
				H += deltaH;
			}
			// From here the series match Gauss_BL2xy000, using the adjusted a, e2, B, L.
			double arcA = 1.0 + 0.75 * e2 + 0.703125 * Math.Pow(e2, 2.0) + 0.68359375 * Math.Pow(e2, 3.0) + 0.67291259765625 * Math.Pow(e2, 4.0);
			double arcB = -0.5 * (0.75 * e2 + 0.9375 * Math.Pow(e2, 2.0) + 1.025390625 * Math.Pow(e2, 3.0) + 1.07666015625 * Math.Pow(e2, 4.0));
			double arcC = 0.25 * (0.234375 * Math.Pow(e2, 2.0) + 0.41015625 * Math.Pow(e2, 3.0) + 0.538330078125 * Math.Pow(e2, 4.0));
			double arcD = -0.16666666666666666 * (0.068359375 * Math.Pow(e2, 3.0) + 0.15380859375 * Math.Pow(e2, 4.0));
			double arcE = 0.00240325927734375 * Math.Pow(e2, 4.0);
			double l = L - L0;
			double t = Math.Tan(B);
			double m = l * Math.Cos(B);
			double eta2 = e2 / (1.0 - e2) * Math.Pow(Math.Cos(B), 2.0);
			double N = a / Math.Sqrt(1.0 - e2 * Math.Pow(Math.Sin(B), 2.0));
			double X = a * (1.0 - e2) * (arcA * B + arcB * Math.Sin(2.0 * B) + arcC * Math.Sin(4.0 * B) + arcD * Math.Sin(6.0 * B) + arcE * Math.Sin(8.0 * B));
			m_x = X + 0.5 * N * t * Math.Pow(m, 2.0) + 0.041666666666666664 * (5.0 - Math.Pow(t, 2.0) + 9.0 * eta2 + 4.0 * Math.Pow(eta2, 2.0)) * N * t * Math.Pow(m, 4.0) + 0.001388888888888889 * (61.0 - 58.0 * Math.Pow(t, 2.0) + Math.Pow(t, 4.0)) * N * t * Math.Pow(m, 6.0);
			m_y = N * m + 0.16666666666666666 * (1.0 - Math.Pow(t, 2.0) + eta2) * N * Math.Pow(m, 3.0) + 0.008333333333333333 * (5.0 - 18.0 * Math.Pow(t, 2.0) + Math.Pow(t, 4.0) + 14.0 * eta2 - 58.0 * eta2 * Math.Pow(t, 2.0)) * N * Math.Pow(m, 5.0);
		}

		/// <summary>
		/// Mercator on an ellipsoid whose semi-major axis grows with height h at latitude Bc. r0 is
		/// the radius of parallel B0, and it scales both axes.
		/// </summary>
		public static void Mercator_Btox(double a, double f, double h, double Bc, double B, double L, double B0, double L0, ref double m_x, ref double m_y)
		{
			double e2 = 1.0 - Math.Pow(1.0 - 1.0 / f, 2.0);
			// deltaA = h(1 - e2 sin²Bc)/√(1 - e2); h = 0 leaves a unchanged.
			double deltaA = h * (1.0 - e2 * Math.Pow(Math.Sin(Bc), 2.0)) / Math.Sqrt(1.0 - e2);
			a += deltaA;
			// e comes from the original f, so h changes only the size of the ellipsoid, not its
			// shape.
			double e = Math.Sqrt(1.0 - Math.Pow(1.0 - 1.0 / f, 2.0));
			double r0 = a * Math.Cos(B0) / Math.Sqrt(1.0 - Math.Pow(e * Math.Sin(B0), 2.0));
			// Isometric latitude: ln of tan(π/4 + B/2)·((1 - e sin B)/(1 + e sin B))^(e/2). It is
			// 0 at the equator.
			double q0 = Math.Tan(0.7853981633974483 + B0 / 2.0) * Math.Pow((1.0 - e * Math.Sin(B0)) / (1.0 + e * Math.Sin(B0)), e / 2.0);
			q0 = Math.Log10(q0) / Math.Log10(LOGE);
			double x0 = -r0 * q0;
			double q = Math.Tan(0.7853981633974483 + B / 2.0) * Math.Pow((1.0 - e * Math.Sin(B)) / (1.0 + e * Math.Sin(B)), e / 2.0);
			q = Math.Log10(q) / Math.Log10(LOGE);
			if (Math.Abs(B0) < EPS)
			{
				m_x = r0 * q + x0;
			}
			else
			{
				m_x = r0 * q;
			}
			// Easting is linear in the longitude difference, scaled by r0.
			m_y = r0 * (L - L0);
		}

		/// <summary>
		/// Transverse Mercator series in A = ΔL·cos B, with C and T built from e′² and tan B. x is
		/// measured from the latitude of origin Bc through M - M0. The output is unscaled; Btox
		/// applies Ko and the false offsets.
		/// </summary>
		public static void UTM_Btox(double a, double f, double h, double Bc, double B, double L, double L0, ref double m_x, ref double m_y)
		{
			double e2 = 1.0 - Math.Pow(1.0 - 1.0 / f, 2.0);
			double ep2 = e2 / (1.0 - e2);
			double C = ep2 * Math.Pow(Math.Cos(B), 2.0);
			double T = Math.Pow(Math.Tan(B), 2.0);
			double A = (L - L0) * Math.Cos(B);
			// m1..m4 are meridian-distance coefficients up to e2³; M is the arc from the equator
			// to B, and M0 the arc to Bc.
			double m1 = 1.0 - e2 / 4.0 - Math.Pow(e2, 2.0) * 3.0 / 64.0 - Math.Pow(e2, 3.0) * 5.0 / 256.0;
			double m2 = e2 * 3.0 / 8.0 + Math.Pow(e2, 2.0) * 3.0 / 32.0 + Math.Pow(e2, 3.0) * 45.0 / 1024.0;
			double m3 = Math.Pow(e2, 2.0) * 15.0 / 256.0 + Math.Pow(e2, 3.0) * 45.0 / 1024.0;
			double m4 = Math.Pow(e2, 3.0) * 35.0 / 3072.0;
			double M = a * (m1 * B - m2 * Math.Sin(2.0 * B) + m3 * Math.Sin(4.0 * B) - m4 * Math.Sin(6.0 * B));
			double M0 = a * (m1 * Bc - m2 * Math.Sin(2.0 * Bc) + m3 * Math.Sin(4.0 * Bc) - m4 * Math.Sin(6.0 * Bc));
			double N = a / Math.Sqrt(1.0 - e2 * Math.Pow(Math.Sin(B), 2.0));
			m_y = N * (A + (1.0 - T + C) * Math.Pow(A, 3.0) / 6.0 + (5.0 - 18.0 * T + Math.Pow(T, 2.0) + 72.0 * C - 58.0 * ep2) * Math.Pow(A, 5.0) / 120.0);
			m_x = Math.Pow(A, 2.0) / 2.0 + (5.0 - T + 9.0 * C + 4.0 * Math.Pow(C, 2.0)) * Math.Pow(A, 4.0) / 24.0 + (61.0 - 58.0 * T + Math.Pow(T, 2.0) + 600.0 * C - 330.0 * ep2) * Math.Pow(A, 6.0) / 720.0;
			m_x = M - M0 + N * Math.Tan(B) * m_x;
		}

		/// <summary>
		/// Same as UTM_Btox with both axes negated, so x grows southward and y westward before Btox
		/// adds offsets and applies its own flips.
		/// </summary>
		public static void UTM_South_Btox(double a, double f, double h, double Bc, double B, double L, double L0, ref double m_x, ref double m_y)
		{
			double e2 = 1.0 - Math.Pow(1.0 - 1.0 / f, 2.0);
			double ep2 = e2 / (1.0 - e2);
			double C = ep2 * Math.Pow(Math.Cos(B), 2.0);
			double T = Math.Pow(Math.Tan(B), 2.0);
			double A = (L - L0) * Math.Cos(B);
			double m1 = 1.0 - e2 / 4.0 - Math.Pow(e2, 2.0) * 3.0 / 64.0 - Math.Pow(e2, 3.0) * 5.0 / 256.0;
			double m2 = e2 * 3.0 / 8.0 + Math.Pow(e2, 2.0) * 3.0 / 32.0 + Math.Pow(e2, 3.0) * 45.0 / 1024.0;
			double m3 = Math.Pow(e2, 2.0) * 15.0 / 256.0 + Math.Pow(e2, 3.0) * 45.0 / 1024.0;
			double m4 = Math.Pow(e2, 3.0) * 35.0 / 3072.0;
			double M = a * (m1 * B - m2 * Math.Sin(2.0 * B) + m3 * Math.Sin(4.0 * B) - m4 * Math.Sin(6.0 * B));
			double M0 = a * (m1 * Bc - m2 * Math.Sin(2.0 * Bc) + m3 * Math.Sin(4.0 * Bc) - m4 * Math.Sin(6.0 * Bc));
			double N = a / Math.Sqrt(1.0 - e2 * Math.Pow(Math.Sin(B), 2.0));
			m_y = -(N * (A + (1.0 - T + C) * Math.Pow(A, 3.0) / 6.0 + (5.0 - 18.0 * T + Math.Pow(T, 2.0) + 72.0 * C - 58.0 * ep2) * Math.Pow(A, 5.0) / 120.0));
			m_x = Math.Pow(A, 2.0) / 2.0 + (5.0 - T + 9.0 * C + 4.0 * Math.Pow(C, 2.0)) * Math.Pow(A, 4.0) / 24.0 + (61.0 - 58.0 * T + Math.Pow(T, 2.0) + 600.0 * C - 330.0 * ep2) * Math.Pow(A, 6.0) / 720.0;
			m_x = -(M - M0 + N * Math.Tan(B) * m_x);
		}

		/// <summary>
		/// Lambert conformal conic with one standard parallel B0. The cone constant n is sin B0,
		/// and k0 is applied inside, which is why Btox skips its Ko step for this case.
		/// </summary>
		public static void Lambert_CC1SP_Btox(double a, double f, double B0, double L0, double k0, double B, double L, ref double x, ref double y)
		{
			double e2 = 1.0 - Math.Pow(1.0 - 1.0 / f, 2.0);
			double e = Math.Sqrt(e2);
			double m0 = Math.Cos(B0) / Math.Sqrt(1.0 - e2 * Math.Pow(Math.Sin(B0), 2.0));
			// t is tan(π/4 - B/2) divided by the eccentricity factor. It decreases toward the
			// north pole, and r is proportional to t^n.
			double t0 = Math.Tan(0.7853981633974483 - B0 / 2.0) / Math.Pow((1.0 - e * Math.Sin(B0)) / (1.0 + e * Math.Sin(B0)), e / 2.0);
			double t = Math.Tan(0.7853981633974483 - B / 2.0) / Math.Pow((1.0 - e * Math.Sin(B)) / (1.0 + e * Math.Sin(B)), e / 2.0);
			double n = Math.Sin(B0);
			double F = m0 / (n * Math.Pow(t0, n));
			double r = a * F * Math.Pow(t, n) * k0;
			double r0 = 0.0;
			// At B0 = π/2 (within EPS), r0 stays 0 and x becomes -r cos θ.
			if (Math.Abs(B0 - 1.5707963267948966) > EPS)
			{
				r0 = a * F * Math.Pow(t0, n) * k0;
			}
			// theta is the angle about the cone apex. Example: a point on the origin parallel at L
			// = L0 has t = t0, so r = r0 and θ = 0, giving x = 0 and y = 0.
			double theta = n * (L - L0);
			x = r0 - r * Math.Cos(theta);
			y = r * Math.Sin(theta);
		}

		/// <summary>
		/// Two standard parallels B1, B2 fix n and F, and B0 is the latitude of origin. There is no
		/// scale factor inside, so Btox multiplies the result by Ko afterwards.
		/// </summary>
		public static void Lambert_CC2SP_Btox(double a, double f, double B0, double L0, double B1, double B2, double B, double L, ref double x, ref double y)
		{
			double e2 = 1.0 - Math.Pow(1.0 - 1.0 / f, 2.0);
			double e = Math.Sqrt(e2);
			double m1 = Math.Cos(B1) / Math.Sqrt(1.0 - e2 * Math.Pow(Math.Sin(B1), 2.0));
			double m2 = Math.Cos(B2) / Math.Sqrt(1.0 - e2 * Math.Pow(Math.Sin(B2), 2.0));
			double t1 = Math.Tan(0.7853981633974483 - B1 / 2.0) / Math.Pow((1.0 - e * Math.Sin(B1)) / (1.0 + e * Math.Sin(B1)), e / 2.0);
			double t2 = Math.Tan(0.7853981633974483 - B2 / 2.0) / Math.Pow((1.0 - e * Math.Sin(B2)) / (1.0 + e * Math.Sin(B2)), e / 2.0);
			double t0 = Math.Tan(0.7853981633974483 - B0 / 2.0) / Math.Pow((1.0 - e * Math.Sin(B0)) / (1.0 + e * Math.Sin(B0)), e / 2.0);
			double t = Math.Tan(0.7853981633974483 - B / 2.0) / Math.Pow((1.0 - e * Math.Sin(B)) / (1.0 + e * Math.Sin(B)), e / 2.0);
			// n = ln(m1/m2)/ln(t1/t2); the log base cancels in the ratio, so Log10 gives the same
			// n. If B1 equals B2, both logs are zero and n is NaN.
			double n = Math.Log10(m1 / m2) / Math.Log10(t1 / t2);
			double F = m1 / (n * Math.Pow(t1, n));
			double r = a * F * Math.Pow(t, n);
			double r0 = 0.0;
			if (Math.Abs(B0 - 1.5707963267948966) > EPS)
			{
				r0 = a * F * Math.Pow(t0, n);
			}
			double theta = n * (L - L0);
			y = r * Math.Sin(theta);
			x = r0 - r * Math.Cos(theta);
		}

		public static void Web_Mecator_Btox(double B0, double L0, double FN, double FE, double R, double B, double L, ref double x, ref double y)
		{
			// At the equator tan(π/4) = 1, so x = FN; latitudes near ±π/2 drive x toward infinity.
			x = FN + R * Math.Log(Math.Tan(0.7853981633974483 + B / 2.0));
			y = FE + R * (L - L0);
		}

		/// <summary>
		/// Oblique stereographic through a conformal sphere of radius R = √(ρ0 N0) at the origin.
		/// The point's conformal latitude chi and stretched longitude lambda are projected about
		/// chi0. Shared by Oblique_Stereo and Double_Stereographic; Btox applies Ko afterwards.
		/// </summary>
		public static void Stereo_Oblique_Btox(double a, double f, double B0, double L0, double k0, double B, double L, ref double m_x, ref double m_y)
		{
			double e;
			double e2 = 1.0 - Math.Pow(1.0 - 1.0 / f, 2.0);
			e = Math.Sqrt(e2);
			double rho0 = a * (1.0 - e2) / Math.Pow(1.0 - e2 * Math.Pow(Math.Sin(B0), 2.0), 1.5);
			double N0 = a / Math.Sqrt(1.0 - e2 * Math.Pow(Math.Sin(B0), 2.0));
			double R = Math.Sqrt(rho0 * N0);
			// n and c tie the ellipsoid to the sphere at the origin; w1 and w2 are the origin's
			// values of the w function used for the point below.
			double n = Math.Sqrt(1.0 + e2 * Math.Pow(Math.Cos(B0), 4.0) / (1.0 - e2));
			double S1 = (1.0 + Math.Sin(B0)) / (1.0 - Math.Sin(B0));
			double S2 = (1.0 - e * Math.Sin(B0)) / (1.0 + e * Math.Sin(B0));
			double w1 = Math.Pow(S1 * Math.Pow(S2, e), n);
			double sinChi1 = (w1 - 1.0) / (w1 + 1.0);
			double c = (n + Math.Sin(B0)) * (1.0 - sinChi1) / ((n - Math.Sin(B0)) * (1.0 + sinChi1));
			double w2 = c * w1;
			double chi0 = Math.Asin((w2 - 1.0) / (w2 + 1.0));
			double lambda0 = L0;
			double Sa = (1.0 + Math.Sin(B)) / (1.0 - Math.Sin(B));
			double Sb = (1.0 - e * Math.Sin(B)) / (1.0 + e * Math.Sin(B));
			double w = c * Math.Pow(Sa * Math.Pow(Sb, e), n);
			// Longitudes are stretched by n around L0, so lambda - lambda0 = n(L - L0).
			double lambda = n * (L - lambda0) + lambda0;
			double chi = Math.Asin((w - 1.0) / (w + 1.0));
			// d is the stereographic denominator; it approaches 0 at the antipode of the origin.
			double d = 1.0 + Math.Sin(chi) * Math.Sin(chi0) + Math.Cos(chi) * Math.Cos(chi0) * Math.Cos(lambda - lambda0);
			m_x = 2.0 * R * (Math.Sin(chi) * Math.Cos(chi0) - Math.Cos(chi) * Math.Sin(chi0) * Math.Cos(lambda - lambda0)) / d;
			m_y = 2.0 * R * Math.Cos(chi) * Math.Sin(lambda - lambda0) / d;
		}

		/// <summary>
		/// Inverse Gauss–Krüger: finds the footpoint latitude Bf for x, then corrects B and ΔL with
		/// series in y/Nf. With non-zero H0, the ellipsoid is enlarged as in the forward call, and
		/// the result is moved back by the EllipsoidExpand deltas.
		/// </summary>
		public static void Gauss_xtoB(double a, double f, double H0, double Bc, double x, double y, double h, double L0, ref double m_B, ref double m_L, ref double m_H)
		{
			double e2 = 1.0 - Math.Pow(1.0 - 1.0 / f, 2.0);
			if (Coord.e2formula == 1)
			{
				// For three exact (a, f) pairs a fixed e2 is used; any other pair computes e2 from
				// b. The comparison is exact, so a and f must equal these literals bit for bit.
				if (a == 6378137.0 && f == 298.2572236)
				{
					e2 = 0.0066943799013;
				}
				else if (a == 6378245.0 && f == 298.3)
				{
					e2 = 0.006693421622966;
				}
				else if (a == 6378140.0 && f == 298.257)
				{
					e2 = 0.006694384999587974;
				}
				else
				{
					double b = a * ((f - 1.0) / f);
					e2 = (a * a - b * b) / (a * a);
				}
			}
			double deltaA = 0.0;
			double deltaF = 0.0;
			
			// The ellipsoid is enlarged as in Gauss_Btox, but with Bc as the centre latitude.
			if (H0 != 0.0)
			{
				switch (Coord.expandmethod)
				{
				case ExpandMethod.expand:
					EllipsoidExpand.Init(a, f, Bc, L0, H0, Coord.expandmethod);
					break;
				case ExpandMethod.translation:
					EllipsoidExpand.Init(a, f, Bc, L0, -H0, Coord.expandmethod);
					break;
				case ExpandMethod.morph:
					EllipsoidExpand.Init(a, f, Bc, L0, H0, Coord.expandmethod);
					break;
				case ExpandMethod.unknow:
					EllipsoidExpand.Init(a, f, Bc, L0, H0, Coord.expandmethod);
					break;
				}
				deltaA = EllipsoidExpand.GetDeltaA();
				deltaF = EllipsoidExpand.GetDeltaF();
				double flattening = 1.0 / f + deltaF;
				a += deltaA;
				f = 1.0 / flattening;
				double b = a * ((f - 1.0) / f);
				e2 = (a * a - b * b) / (a * a);
			}
			// footA..footD are the coefficients of the footpoint series in powers of sin²β.
			double footA = 0.5 * (0.75 * e2 + 0.703125 * Math.Pow(e2, 2.0) + 0.68359375 * Math.Pow(e2, 3.0) + 0.67291259765625 * Math.Pow(e2, 4.0));
			double footB = -0.3333333333333333 * (0.984375 * Math.Pow(e2, 2.0) + 2.1640625 * Math.Pow(e2, 3.0) + 3.55462646484375 * Math.Pow(e2, 4.0));
			double footC = 0.3333333333333333 * (1.1796875 * Math.Pow(e2, 3.0) + 4.179931640625 * Math.Pow(e2, 4.0));
			double footD = -0.53564453125 * Math.Pow(e2, 4.0);
			double arcA = 1.0 + 0.75 * e2 + 0.703125 * Math.Pow(e2, 2.0) + 0.68359375 * Math.Pow(e2, 3.0) + 0.67291259765625 * Math.Pow(e2, 4.0);
			// beta divides x by the meridian-arc scale a(1 - e2)·arcA. Bf then corrects it to the
			// latitude whose arc length is x.
			double beta = x / (arcA * a * (1.0 - e2));
			double Bf = beta + Math.Sin(2.0 * beta) * (footA + Math.Pow(Math.Sin(beta), 2.0) * (footB + Math.Pow(Math.Sin(beta), 2.0) * (footC + footD * Math.Pow(Math.Sin(beta), 2.0))));
			double tf = Math.Tan(Bf);
			double eta2 = e2 / (1.0 - e2) * Math.Pow(Math.Cos(Bf), 2.0);
			double Nf = a / Math.Sqrt(1.0 - e2 * Math.Pow(Math.Sin(Bf), 2.0));
			double V = Math.Sqrt(1.0 + eta2);
			// B series in even powers of y/Nf, with V² = 1 + η². On the central meridian (y = 0),
			// m_B equals Bf.
			m_B = Bf - 0.5 * Math.Pow(V, 2.0) * tf * Math.Pow(y / Nf, 2.0) + 0.041666666666666664 * (5.0 + 3.0 * Math.Pow(tf, 2.0) + eta2 - 9.0 * eta2 * Math.Pow(tf, 2.0)) * Math.Pow(V, 2.0) * tf * Math.Pow(y / Nf, 4.0) - 0.001388888888888889 * (61.0 + 90.0 * Math.Pow(tf, 2.0) + 45.0 * Math.Pow(eta2, 2.0)) * Math.Pow(V, 2.0) * tf * Math.Pow(y / Nf, 6.0);
			// ΔL series in odd powers of y/Nf, each divided by cos Bf; y = 0 gives m_L = L0.
			double l = 1.0 / Math.Cos(Bf) * y / Nf - 0.16666666666666666 * (1.0 + 2.0 * Math.Pow(tf, 2.0) + eta2) * (1.0 / Math.Cos(Bf)) * Math.Pow(y / Nf, 3.0) + 0.008333333333333333 * (5.0 + 28.0 * Math.Pow(tf, 2.0) + 24.0 * Math.Pow(tf, 4.0) + 6.0 * eta2 + 8.0 * eta2 * Math.Pow(tf, 2.0)) * (1.0 / Math.Cos(Bf)) * Math.Pow(y / Nf, 5.0);
			m_L = l + L0;
			// Removes the enlargement using deltas taken at the result and at H0 rather than at h,
			// and relies on the Init done earlier in this call. With H0 zero, the height passes
			// through unchanged.
			if (H0 != 0.0)
			{
				double deltaB = EllipsoidExpand.GetDeltaB(m_B, m_L, H0);
				double deltaL = EllipsoidExpand.GetDeltaL(m_B, m_L, H0);
				double deltaH = EllipsoidExpand.GetDeltaH(m_B, m_L, H0);
				m_B -= deltaB;
				m_L -= deltaL;
				m_H = h - deltaH;
			}
			else
			{
				m_H = h;
			}
		}
	}
}
