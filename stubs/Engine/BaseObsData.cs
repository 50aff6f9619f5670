// Plain stand-in for the missing processing engine (assembly BaseObsData): the observation epoch and the
// broadcast ephemeris records that the import writes and the RINEX export reads. Not the engine's code.
using System;
using System.Collections.Generic;
using GPSData;

namespace BaseObsData
{
    /// <summary>
    /// Observations of one satellite in one epoch. Values[i], LLI[i] and SSI[i] belong to the observation type
    /// ObsFile.ObsTypes[i] of the file (C1, L1, L2, P2, S1, ... as in the RINEX 2.11 header); a missing
    /// observation is double.NaN, a missing indicator 0.
    /// </summary>
    [Serializable]
    public class SatObserv
    {
        /// <summary>System letter and number as in RINEX 2.11, e.g. "G05" (a blank system letter is read as 'G').</summary>
        public string Prn = "";
        public double[] Values = new double[0];
        public byte[] LLI = new byte[0];
        public byte[] SSI = new byte[0];
    }

    /// <summary>One observation epoch of a file (RINEX 2.11 epoch record with its satellites).</summary>
    [Serializable]
    public class EpochObserv
    {
        /// <summary>Epoch time, GPS time scale.</summary>
        public GPStime Time = new GPStime();
        /// <summary>RINEX epoch flag (0 = OK).</summary>
        public int Flag;
        /// <summary>Receiver clock offset in seconds (0 when the file gives none).</summary>
        public double ClockOffset;
        public List<SatObserv> SatList = new List<SatObserv>();
    }

    /// <summary>
    /// GPS broadcast ephemeris, the 29 values of a RINEX 2.11 navigation record in file order (angles in
    /// radians, times in seconds of the GPS week).
    /// </summary>
    [Serializable]
    public class GPSEphemeris
    {
        public int PRN;
        /// <summary>Time of clock, GPS time.</summary>
        public DateTime Toc;
        public double af0, af1, af2;
        public double IODE, Crs, DeltaN, M0;
        public double Cuc, e, Cus, SqrtA;
        public double Toe, Cic, Omega0, Cis;
        public double i0, Crc, omega, OmegaDot;
        public double IDOT, CodesOnL2, Week, L2PFlag;
        public double SVAccuracy, SVHealth, TGD, IODC;
        public double TransTime, FitInterval;
    }

    /// <summary>BeiDou broadcast ephemeris: the same Keplerian record (IODE = AODE, IODC = AODC, TGD = TGD1).</summary>
    [Serializable]
    public class CMPEphemeris : GPSEphemeris
    {
    }

    /// <summary>Galileo broadcast ephemeris: the same Keplerian record (IODE = IODnav, TGD = BGD E5a/E1).</summary>
    [Serializable]
    public class GALEphemeris : GPSEphemeris
    {
    }

    /// <summary>GLONASS broadcast ephemeris as in a RINEX 2.11 GLONASS navigation record (km, km/s, km/s²).</summary>
    [Serializable]
    public class GLOEphemeris
    {
        public int Slot;
        /// <summary>Time of clock, UTC.</summary>
        public DateTime Toc;
        public double MinusTauN, PlusGammaN, MessageFrameTime;
        public double X, Xdot, Xacc, Health;
        public double Y, Ydot, Yacc, FreqNum;
        public double Z, Zdot, Zacc, AgeOper;
    }

    /// <summary>Broadcast ephemerides that belong to one observation file.</summary>
    [Serializable]
    public class EphemerisInfo
    {
        public List<GPSEphemeris> GPSEphemeris = new List<GPSEphemeris>();
        public List<GLOEphemeris> GLOEphemeris = new List<GLOEphemeris>();
        public List<CMPEphemeris> CMPEphemeris = new List<CMPEphemeris>();
        public List<GALEphemeris> GALEphemeris = new List<GALEphemeris>();
    }
}

namespace BaseGPSData
{
}
