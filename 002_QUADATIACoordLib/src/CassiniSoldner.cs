using System;

namespace QUADATIA.CoordLib
{
    /// <summary>
    /// Cassini-Soldner projection (EPSG method 9806) about latitude of origin B0 and central
    /// meridian L0 (radians). x is northing and y easting from the origin, without scale factor or
    /// false offsets (Coord.Btox/xtoB apply those).
    /// </summary>
    public class CassiniSoldner
    {
        private double m_B0;
        private double m_L0;
        private double m_a;
        private double m_e2;
        private double m_M0;

        /// <param name="B0">latitude of origin (radians)</param>
        /// <param name="L0">central meridian (radians)</param>
        /// <param name="f">inverse flattening</param>
        /// <param name="a">semi-major axis</param>
        public CassiniSoldner(double B0, double L0, double f, double a)
        {
            m_B0 = B0;
            m_L0 = L0;
            m_a = a;
            double flat = 1.0 / f;
            m_e2 = 2.0 * flat - flat * flat;
            m_M0 = MeridianArc(B0);
        }

        private double MeridianArc(double B)
        {
            double e2 = m_e2;
            double e4 = e2 * e2;
            double e6 = e4 * e2;
            return m_a * ((1.0 - e2 / 4.0 - 3.0 * e4 / 64.0 - 5.0 * e6 / 256.0) * B
                - (3.0 * e2 / 8.0 + 3.0 * e4 / 32.0 + 45.0 * e6 / 1024.0) * Math.Sin(2.0 * B)
                + (15.0 * e4 / 256.0 + 45.0 * e6 / 1024.0) * Math.Sin(4.0 * B)
                - (35.0 * e6 / 3072.0) * Math.Sin(6.0 * B));
        }

        /// <summary>
        /// Latitude B, longitude L (radians) to northing x and easting y.
        /// </summary>
        public bool TransformValue(double B, double L, ref double x, ref double y)
        {
            double e2 = m_e2;
            double sinB = Math.Sin(B);
            double cosB = Math.Cos(B);
            double A = (L - m_L0) * cosB;
            double T = Math.Tan(B) * Math.Tan(B);
            double C = e2 * cosB * cosB / (1.0 - e2);
            double nu = m_a / Math.Sqrt(1.0 - e2 * sinB * sinB);
            double M = MeridianArc(B);
            double A2 = A * A;
            y = nu * (A - T * A * A2 / 6.0 - (8.0 - T + 8.0 * C) * T * A * A2 * A2 / 120.0);
            x = M - m_M0 + nu * Math.Tan(B) * (A2 / 2.0 + (5.0 - T + 6.0 * C) * A2 * A2 / 24.0);
            return true;
        }

        /// <summary>
        /// Northing x and easting y back to latitude B and longitude L (radians), through the
        /// footpoint latitude.
        /// </summary>
        public bool ReverseValue(double x, double y, ref double B, ref double L)
        {
            double e2 = m_e2;
            double e4 = e2 * e2;
            double e6 = e4 * e2;
            double M1 = m_M0 + x;
            double mu1 = M1 / (m_a * (1.0 - e2 / 4.0 - 3.0 * e4 / 64.0 - 5.0 * e6 / 256.0));
            double s = Math.Sqrt(1.0 - e2);
            double e1 = (1.0 - s) / (1.0 + s);
            double B1 = mu1 + (3.0 * e1 / 2.0 - 27.0 * Math.Pow(e1, 3.0) / 32.0) * Math.Sin(2.0 * mu1)
                + (21.0 * e1 * e1 / 16.0 - 55.0 * Math.Pow(e1, 4.0) / 32.0) * Math.Sin(4.0 * mu1)
                + (151.0 * Math.Pow(e1, 3.0) / 96.0) * Math.Sin(6.0 * mu1)
                + (1097.0 * Math.Pow(e1, 4.0) / 512.0) * Math.Sin(8.0 * mu1);
            double sinB1 = Math.Sin(B1);
            double tanB1 = Math.Tan(B1);
            double T1 = tanB1 * tanB1;
            double w = 1.0 - e2 * sinB1 * sinB1;
            double nu1 = m_a / Math.Sqrt(w);
            double rho1 = m_a * (1.0 - e2) / Math.Pow(w, 1.5);
            double D = y / nu1;
            double D2 = D * D;
            B = B1 - (nu1 * tanB1 / rho1) * (D2 / 2.0 - (1.0 + 3.0 * T1) * D2 * D2 / 24.0);
            L = m_L0 + (D - T1 * D * D2 / 3.0 + (1.0 + 3.0 * T1) * T1 * D * D2 * D2 / 15.0) / Math.Cos(B1);
            return true;
        }
    }
}
