using System;

namespace MELROTOR
{
    /// <summary>
    /// A geodetic position: B, L in radians, H ellipsoidal height in metres.
    /// </summary>
    public struct BLH
    {
        public double B;
        public double L;
        public double H;
    }

    /// <summary>
    /// One PPK solution epoch of the rover, keyed by its UTC time (StoreTime).
    /// </summary>
    public class PPKData
    {
        /// <summary>WGS-84 position of the rover.</summary>
        public BLH BLH84;
        /// <summary>Solution status (0 single ... 4 fixed).</summary>
        public byte PosType;
        /// <summary>Base position: b, l in radians, h in metres.</summary>
        public double baseb;
        public double basel;
        public double baseh;
        /// <summary>Standard deviations of the position in metres.</summary>
        public double sdx;
        public double sdy;
        public double sdz;
        public int SatNum;
        /// <summary>Antenna height of the rover in metres.</summary>
        public double roverAntHeight;
        /// <summary>UTC time of the epoch.</summary>
        public DateTime StoreTime;
    }
}
