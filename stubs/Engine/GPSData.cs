// Plain stand-in for the missing processing engine (assembly GPSData): the time and single-point result
// types that MELROTOR reads. Not the engine's code: written from the callers in 004_MELROTOR/src.
using System;
using System.Collections.Generic;

namespace GPSData
{
    /// <summary>GPS time of an epoch (calendar form, GPS time scale).</summary>
    [Serializable]
    public class GPStime
    {
        public DateTime datetime;

        public GPStime()
        {
        }

        public GPStime(DateTime dt)
        {
            datetime = dt;
        }

        public override bool Equals(object obj)
        {
            GPStime other = obj as GPStime;
            return other != null && other.datetime == datetime;
        }

        public override int GetHashCode()
        {
            return datetime.GetHashCode();
        }
    }

    /// <summary>Single point positioning result of one epoch: b, l in radians, h, clk and standard deviations in metres.</summary>
    [Serializable]
    public class EpochPosResult
    {
        public double b;
        public double l;
        public double h;
        public int usedNum;
        public double PDOP;
        public double clk;
        public double StdX;
        public double StdY;
        public double StdZ;
        public double StdClk;
    }

    /// <summary>Single point positioning of an observation file.</summary>
    [Serializable]
    public class SinglePosResult
    {
        public GPStime StartTime = new GPStime();
        public GPStime EndTime = new GPStime();
        public Dictionary<GPStime, EpochPosResult> EpochPosResultList = new Dictionary<GPStime, EpochPosResult>();
        /// <summary>1 when the system was used, in the order GPS, GLONASS, BDS, Galileo.</summary>
        public int[] UsedSystem = new int[4];
        public EpochPosResult AverageResult = new EpochPosResult();
    }
}
