// Plain stand-in for the missing processing engine (assembly NetAdjust): the network adjustment as MELROTOR
// reads it. Not the engine's code: written from the callers in 004_MELROTOR/src. The adjustment itself
// (a free network from the project's static baselines) is in Adjust.cs.
using System;
using System.Collections.Generic;
using Position;

namespace NetAdjust
{
    /// <summary>Settings of the adjustment that a report prints.</summary>
    public class NetAdjustConfig
    {
        /// <summary>Name of the station held fixed in the free network.</summary>
        public string FixedStation = "";
    }

    /// <summary>A control point: a station with known coordinates.</summary>
    public class ControlPoint
    {
        public string Name = "";
        public bool IsSelected;
        /// <summary>WGS-84 position, b and l in radians.</summary>
        public GeoPosition WGS84Pos = new GeoPosition(0, 0, 0);
        /// <summary>Local grid position in the project datum.</summary>
        public PlanePosition LocalPos = new PlanePosition();
    }

    /// <summary>An adjusted point with its standard deviations (m).</summary>
    public class AdjustedPoint
    {
        public string PName = "";
        public SpatialPosition WGS84PosAjusted = new SpatialPosition(0, 0, 0);
        public PlanePosition LocalPosAjusted = new PlanePosition();
        public double StdX;
        public double StdY;
        public double StdZ;
    }

    /// <summary>The result of one adjustment.</summary>
    public class AdjustBaseResult
    {
        public List<AdjustedPoint> UsedPoints = new List<AdjustedPoint>();
        /// <summary>A posteriori unit weight standard deviation and degrees of freedom.</summary>
        public double Sigma0;
        public int Freedom;
    }

    /// <summary>Results of the four adjustments; null when not computed.</summary>
    public class AdjustResultManage
    {
        public AdjustBaseResult AdjustResultFree;
        public AdjustBaseResult AdjustResult84Cont;
        public AdjustBaseResult AdjustResultLocalCont;
        public AdjustBaseResult AdjustResult2D;
    }

    public partial class NetAdjustMain
    {
        public List<ControlPoint> ControlPoints = new List<ControlPoint>();
        public AdjustResultManage AdjustResultMa = new AdjustResultManage();
        public NetAdjustConfig AjustConfig = new NetAdjustConfig();
    }
}
