/*
 * Shifts coordinates by polynomial correction surfaces. The regression pair works on geodetic
 * latitude, longitude and height, and the fit pair works on planar N/E values. Each public method
 * shares encryption state with its parameter object. When Coord.IsEncrypted is 1, it decrypts the
 * parameters before use and encrypts them again before returning.
 */
using System;

namespace QUADATIA.CoordLib
{
	public  class Malaysian
	{
        /// <summary>
        /// Callers pass latitude then longitude in degrees, so A01 scales latitude and A10 scales
        /// longitude.
        /// </summary>
        private static double CalZ(ParaPolyRegressionOne p, double N, double E)
        {
            return p.A00 + p.A01 * N + p.A10 * E + p.A11 * E * N;
        }

        /// <summary>
        /// Inputs arrive already divided by 10000, so an offset of 5000 enters as 0.5.
        /// </summary>
        private static double Forward(ParaPolyFitOne p, double N, double E)
        {
            return p.R + N * p.A1 + E * p.A2 + N * E * p.A3 + N * N * p.A4 + E * E * p.A5;
        }

        /// <summary>
        /// Evaluates the same quadratic as Forward, once, at the unshifted point.
        /// </summary>
        private static double Backward(ParaPolyFitOne p, double N, double E)
        {
            return p.R + N * p.A1 + E * p.A2 + N * E * p.A3 + N * N * p.A4 + E * E * p.A5;
        }
        /// <param name="B">纬度：弧度；地理，大地</param>
        /// <param name="L">经度：弧度；地理，大地</param>
        /// <param name="H">大地高：米</param>
        public static void CalPolyRegForward(ref double B, ref double L, ref double H, ParaPolyRegression reg)
        {
            if (Coord.IsEncrypted == 1)
            {
                reg.Decrypt(reg.EncryptionPWD);
            }
            double latDeg = B / Math.PI * 180.0;
            double lonDeg = L / Math.PI * 180.0;
            double dN = CalZ(reg.N, latDeg, lonDeg);
            double dE = CalZ(reg.E, latDeg, lonDeg);
            double dU = CalZ(reg.U, latDeg, lonDeg);

            // A correction of 30 moves B by one arcsecond, about 4.848e-6 rad.
            B += dN / 30.0 / 3600.0 / 180.0 * Math.PI;
            L += dE / 30.0 / 3600.0 / 180.0 * Math.PI;
            H += dU;

            if (Coord.IsEncrypted == 1)
            {
                reg.Encrypt(reg.EncryptionPWD);
            }
        }
        /// <param name="B">纬度：弧度；地理，大地</param>
        /// <param name="L">经度：弧度；地理，大地</param>
        /// <param name="H">大地高：米</param>
        public static void CalPolyRegBackward(ref double B, ref double L, ref double H, ParaPolyRegression reg)
        {
            if (Coord.IsEncrypted == 1)
            {
                reg.Decrypt(reg.EncryptionPWD);
            }
            double latDeg = B / Math.PI * 180.0;
            double lonDeg = L / Math.PI * 180.0;
            double dN = CalZ(reg.N, latDeg, lonDeg);
            double dE = CalZ(reg.E, latDeg, lonDeg);
            double dU = CalZ(reg.U, latDeg, lonDeg);

            // Subtracts the correction at the given point, while the forward method evaluated it
            // at the uncorrected point, so the round trip is approximate.
            B -= dN / 30.0 / 3600.0 / 180.0 * Math.PI;
            L -= dE / 30.0 / 3600.0 / 180.0 * Math.PI;
            H -= dU;

            if (Coord.IsEncrypted == 1)
            {
                reg.Encrypt(reg.EncryptionPWD);
            }
        }

        public static void CalPolyFitForward(ref double N, ref double E, ParaPolyFit fit)
        {
            if (Coord.IsEncrypted == 1)
            {
                fit.Decrypt(fit.EncryptionPWD);
            }

            double t = 20.11678249;
            // Removes scale t and origin OriRso, then divides by 10000 to get the polynomial's
            // input range.
            double x0_afterCsni = (N / t - fit.N.OriRso) / 10000.0;
            double y0_afterCsni = (E / t - fit.E.OriRso) / 10000.0; 

            // First pass estimates the corrected position; the second pass below evaluates
            // the polynomial there, which is a single fixed-point iteration.
            double x1 = x0_afterCsni * 10000.0 - Forward(fit.N, x0_afterCsni, y0_afterCsni);
            double y1 = y0_afterCsni * 10000.0 - Forward(fit.E, x0_afterCsni, y0_afterCsni);
            x0_afterCsni = x1;
            y0_afterCsni = y1;


            // The correction is subtracted here, the opposite sign from CalPolyFitBackward.
            N = N / t - fit.N.OriRso - Forward(fit.N, x0_afterCsni / 10000.0, y0_afterCsni / 10000.0);
            E = E / t - fit.E.OriRso - Forward(fit.E, x0_afterCsni / 10000.0, y0_afterCsni / 10000.0);
            
            // Moves the result into the OriCsni origin and restores scale t. The backward method
            // reverses exactly these two steps first.
            N = (N + fit.N.OriCsni) * t;
            E = (E + fit.E.OriCsni) * t;

            if (Coord.IsEncrypted == 1)
            {
                fit.Encrypt(fit.EncryptionPWD);
            }			
        }

        public static void CalPolyFitBackward(ref double N, ref double E, ParaPolyFit fit)
        {
            if (Coord.IsEncrypted == 1)
            {
                fit.Decrypt(fit.EncryptionPWD);
            }

            double t = 20.11678249;
            double x0 = (N / t - fit.N.OriCsni) / 10000.0;
            double y0 = (E / t - fit.E.OriCsni) / 10000.0;
            // A direct single evaluation with no iteration: the correction is added and the OriRso
            // origin restored.
            double nChains = x0 * 10000.0 + fit.N.OriRso + Backward(fit.N, x0, y0);
            double eChains = y0 * 10000.0 + fit.E.OriRso + Backward(fit.E, x0, y0);
            N = nChains * t;
            E = eChains * t;

            if (Coord.IsEncrypted == 1)
            {
                fit.Encrypt(fit.EncryptionPWD);
            }
        }
    }
}
