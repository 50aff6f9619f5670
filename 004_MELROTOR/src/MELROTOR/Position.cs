using System;
using QUADATIA.CoordLib;

namespace Position
{
    /// <summary>
    /// WGS-84 geodetic position: b and l in radians, h ellipsoidal height in metres.
    /// </summary>
    [Serializable]
    public class GeoPosition
    {
        public double b;
        public double l;
        public double h;

        public GeoPosition(double b, double l, double h)
        {
            this.b = b;
            this.l = l;
            this.h = h;
        }

        /// <summary>
        /// WGS-84 B, L, H to ECEF X, Y, Z.
        /// </summary>
        public SpatialPosition ConvertToSpatialPosition()
        {
            double x = 0, y = 0, z = 0;
            Coord.BtoX(SpatialPosition.WGS84_A, SpatialPosition.WGS84_F, b, l, h, ref x, ref y, ref z);
            return new SpatialPosition(x, y, z);
        }
    }

    /// <summary>
    /// WGS-84 ECEF position in metres.
    /// </summary>
    [Serializable]
    public class SpatialPosition
    {
        public const double WGS84_A = 6378137.0;
        /// <summary>Inverse flattening, as Coord.BtoX and Coord.XtoB take it.</summary>
        public const double WGS84_F = 298.257223563;

        public double x;
        public double y;
        public double z;

        public SpatialPosition(double x, double y, double z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        /// <summary>
        /// ECEF X, Y, Z to WGS-84 B, L, H.
        /// </summary>
        public GeoPosition ConvertToGeoPosition()
        {
            double b = 0, l = 0, h = 0;
            Coord.XtoB(WGS84_A, WGS84_F, x, y, z, ref b, ref l, ref h);
            return new GeoPosition(b, l, h);
        }
    }

    /// <summary>
    /// Local grid position in the project's coordinate system: n = x (north), e = y (east), u = h, in metres.
    /// </summary>
    [Serializable]
    public class PlanePosition
    {
        public double n;
        public double e;
        public double u;

        public PlanePosition()
        {
        }

        public PlanePosition(double n, double e, double u)
        {
            this.n = n;
            this.e = e;
            this.u = u;
        }
    }
}
