using System;
using Position;

namespace MELROTOR
{
    /// <summary>
    /// Constants and factors of the UTM projection for the points exports.
    /// </summary>
    public class Constant
    {
        /// <summary>UTM scale factor on the central meridian.</summary>
        public const double UTM_K0 = 0.9996;
        /// <summary>WGS-84 semi-major axis (m) and first eccentricity squared.</summary>
        public const double WGS84_A = 6378137.0;
        public const double WGS84_E2 = 0.00669437999014;

        /// <summary>
        /// Point scale factor of the UTM projection at p (b, l in radians); ep2 is the second eccentricity squared
        /// of the ellipsoid, L0 the central meridian in radians.
        /// </summary>
        public static double GetUTMSacleFactor(GeoPosition p, double ep2, double L0)
        {
            double cosB = Math.Cos(p.b);
            double t = Math.Pow(Math.Tan(p.b), 2.0);
            double c = ep2 * cosB * cosB;
            double a = (p.l - L0) * cosB;
            return UTM_K0 * (1.0 + (1.0 + c) * Math.Pow(a, 2.0) / 2.0
                + (5.0 - 4.0 * t + 42.0 * c + 13.0 * c * c - 28.0 * ep2) * Math.Pow(a, 4.0) / 24.0
                + (61.0 - 148.0 * t + 16.0 * t * t) * Math.Pow(a, 6.0) / 720.0);
        }

        /// <summary>
        /// Elevation factor R / (R + h) at p, R the Gaussian mean radius of curvature of WGS-84 at p.b.
        /// </summary>
        public static double GetUTMEleFactor(GeoPosition p)
        {
            double sinB = Math.Sin(p.b);
            double r = WGS84_A * Math.Sqrt(1.0 - WGS84_E2) / (1.0 - WGS84_E2 * sinB * sinB);
            return r / (r + p.h);
        }
    }
}
