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
            double e2 = 1.0 - Math.Pow(1.0 - 1.0 / SpatialPosition.WGS84_F, 2.0);
            double r = SpatialPosition.WGS84_A * Math.Sqrt(1.0 - e2) / (1.0 - e2 * sinB * sinB);
            return r / (r + p.h);
        }
    }
}
