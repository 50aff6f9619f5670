// Plain stand-in for the missing processing engine (assembly PostProcess): baselines and their solutions, as
// MELROTOR's exports and reports read them. Not the engine's code: written from the callers in 004_MELROTOR/src.
using System;
using System.Collections.Generic;
using GPSData;

namespace PostProcess
{
    /// <summary>A baseline between two stations: from StartStation to EndStation (base to rover).</summary>
    public abstract class BaseLine
    {
        public string LineName = "";
        public string StartStation = "";
        public string EndStation = "";
        /// <summary>Observation files of the two ends.</summary>
        public string StartObsFile = "";
        public string EndObsFile = "";
    }

    /// <summary>A static baseline with its WGS-84 vector and covariance.</summary>
    public class StaticLine : BaseLine
    {
        public bool IsHaveSolved;
        /// <summary>Common observation span of the two files, GPS time.</summary>
        public GPStime StartTime = new GPStime();
        public GPStime EndTime = new GPStime();
        public int CommonEpochs;
        /// <summary>Vector end minus start, WGS-84 ECEF (m).</summary>
        public double DX;
        public double DY;
        public double DZ;
        /// <summary>Covariance of DX, DY, DZ (m²), row and column order X, Y, Z.</summary>
        public double[,] Covariance = new double[3, 3];

        public double StdX { get { return Math.Sqrt(Covariance[0, 0]); } }
        public double StdY { get { return Math.Sqrt(Covariance[1, 1]); } }
        public double StdZ { get { return Math.Sqrt(Covariance[2, 2]); } }
        public double Length { get { return Math.Sqrt(DX * DX + DY * DY + DZ * DZ); } }
    }

    public enum DynamicSloveMode
    {
        RTD,
        STOP_AND_GO,
        PPK,
        PPK_POST
    }

    /// <summary>Base of the results of a kinematic solution.</summary>
    public abstract class DynamicSloveResult
    {
    }

    /// <summary>One differential (RTD) epoch: b, l in radians; N, E, U local grid (m); Rms, Std_* in 0.1 mm.</summary>
    public class OneEpochResult
    {
        public GPStime Gt = new GPStime();
        public double b;
        public double l;
        public double h;
        public double N;
        public double E;
        public double U;
        public float Rms;
        public float Std_Hori;
        public float Std_Ver;
    }

    /// <summary>
    /// One PPK or stop-and-go epoch: the fields of OneEpochResult, the solution status (0 single ... 4 fixed),
    /// HDOP x 10, satellites, the base position (b, l radians, h m), standard deviations (m) and the rover's
    /// antenna height (m).
    /// </summary>
    public class OneRTKResult : OneEpochResult
    {
        public byte Status;
        public ushort Dop;
        public byte SateNum;
        public double baseb;
        public double basel;
        public double baseh;
        public double sdx;
        public double sdy;
        public double sdz;
        public double roverAntHeight;
    }

    public class DynamicSloveRTDResult : DynamicSloveResult
    {
        public List<OneEpochResult> EpochResults = new List<OneEpochResult>();
    }

    public class DynamicSloveStopAndGoResult : DynamicSloveResult
    {
        public List<OneRTKResult> GoResults = new List<OneRTKResult>();
    }

    public class DynamicSlovePPKResult : DynamicSloveResult
    {
        public List<OneRTKResult> GoResults = new List<OneRTKResult>();
    }

    /// <summary>State and results of a kinematic solution; only DynamicResultList[0] is read.</summary>
    public class DynamicSolveResultManage
    {
        public bool IsHaveSolved;
        public bool IsSolveCorrect;
        public DynamicSloveMode SolveMode;
        public List<DynamicSloveResult> DynamicResultList = new List<DynamicSloveResult>();
    }

    /// <summary>A kinematic baseline (base to rover).</summary>
    public class DynamicLine : BaseLine
    {
        public DynamicSolveResultManage SolveResultManage = new DynamicSolveResultManage();
    }
}
