// Plain stand-in for the missing processing engine (assembly NetAdjust): a free network adjustment of the
// project's static baselines and the control points from its stations. Not the engine's code: a plain weighted
// least squares of the baseline vectors with the first connected station held at its header position.
using System;
using System.Collections.Generic;
using Algorithm;
using PostProcess;
using Position;
using QUADATIA.CoordLib;

namespace NetAdjust
{
    public partial class NetAdjustMain
    {
        /// <summary>
        /// Control points from the project's stations (none selected); the free network result from its static
        /// baselines (null when there are none).
        /// </summary>
        public void Adjust(PostProjectDoc doc)
        {
            ControlPoints.Clear();
            foreach (Station st in doc.StationList)
            {
                ControlPoint cp = new ControlPoint();
                cp.Name = st.StationName;
                cp.WGS84Pos = new GeoPosition(st.WGSGeoPosition.b, st.WGSGeoPosition.l, st.WGSGeoPosition.h);
                cp.LocalPos = new PlanePosition(st.LocalPlanePosition.n, st.LocalPlanePosition.e, st.LocalPlanePosition.u);
                ControlPoints.Add(cp);
            }
            AdjustResultMa = new AdjustResultManage();
            AdjustResultMa.AdjustResultFree = FreeNetwork(doc);
        }

        private AdjustBaseResult FreeNetwork(PostProjectDoc doc)
        {
            List<StaticLine> lines = new List<StaticLine>();
            foreach (BaseLine bl in doc.BaselineList)
            {
                if (bl is StaticLine && ((StaticLine)bl).IsHaveSolved)
                {
                    lines.Add((StaticLine)bl);
                }
            }
            if (lines.Count == 0)
            {
                return null;
            }

            // the stations connected to the first line's start, which is held fixed
            List<string> names = new List<string>();
            names.Add(lines[0].StartStation);
            bool grown = true;
            while (grown)
            {
                grown = false;
                foreach (StaticLine l in lines)
                {
                    bool hasStart = names.Contains(l.StartStation), hasEnd = names.Contains(l.EndStation);
                    if (hasStart != hasEnd)
                    {
                        names.Add(hasStart ? l.EndStation : l.StartStation);
                        grown = true;
                    }
                }
            }
            lines.RemoveAll(delegate (StaticLine l) { return !names.Contains(l.StartStation); });
            Station fixedStation = doc.StationList.Find(delegate (Station s) { return s.StationName == names[0]; });
            SpatialPosition fixedXYZ = fixedStation.WGSGeoPosition.ConvertToSpatialPosition();
            AjustConfig.FixedStation = names[0];

            // unknowns: X, Y, Z of names[1..]; the three axes are independent (diagonal covariances)
            int u = names.Count - 1;
            double[][] coord = new double[3][];
            double[][] q = new double[3][];
            double vpv = 0;
            for (int axis = 0; axis < 3; axis++)
            {
                double fixedValue = axis == 0 ? fixedXYZ.x : (axis == 1 ? fixedXYZ.y : fixedXYZ.z);
                double[,] n = new double[u, u];
                double[] w = new double[u];
                foreach (StaticLine l in lines)
                {
                    int i = names.IndexOf(l.StartStation) - 1, j = names.IndexOf(l.EndStation) - 1;
                    double p = 1.0 / l.Covariance[axis, axis];
                    double d = axis == 0 ? l.DX : (axis == 1 ? l.DY : l.DZ);
                    // observation: x_j - x_i = d, a fixed end moves to the right side
                    double rhs = d + (i < 0 ? fixedValue : 0) - (j < 0 ? fixedValue : 0);
                    if (i >= 0) { n[i, i] += p; w[i] -= p * rhs; }
                    if (j >= 0) { n[j, j] += p; w[j] += p * rhs; }
                    if (i >= 0 && j >= 0) { n[i, j] -= p; n[j, i] -= p; }
                }
                Matrix inv = new Matrix(n).InvertGaussJordan();
                coord[axis] = new double[u];
                q[axis] = new double[u];
                for (int i = 0; i < u; i++)
                {
                    for (int k = 0; k < u; k++)
                    {
                        coord[axis][i] += inv[i, k] * w[k];
                    }
                    q[axis][i] = inv[i, i];
                }
                foreach (StaticLine l in lines)
                {
                    int i = names.IndexOf(l.StartStation) - 1, j = names.IndexOf(l.EndStation) - 1;
                    double xi = i < 0 ? fixedValue : coord[axis][i], xj = j < 0 ? fixedValue : coord[axis][j];
                    double d = axis == 0 ? l.DX : (axis == 1 ? l.DY : l.DZ);
                    double v = xj - xi - d;
                    vpv += v * v / l.Covariance[axis, axis];
                }
            }

            AdjustBaseResult result = new AdjustBaseResult();
            result.Freedom = 3 * (lines.Count - u);
            result.Sigma0 = result.Freedom > 0 ? Math.Sqrt(vpv / result.Freedom) : 1.0;
            for (int k = 0; k <= u; k++)
            {
                AdjustedPoint pt = new AdjustedPoint();
                pt.PName = names[k];
                if (k == 0)
                {
                    pt.WGS84PosAjusted = new SpatialPosition(fixedXYZ.x, fixedXYZ.y, fixedXYZ.z);
                }
                else
                {
                    pt.WGS84PosAjusted = new SpatialPosition(coord[0][k - 1], coord[1][k - 1], coord[2][k - 1]);
                    // from the a priori precision of the baselines (weights 1/variance in m2): the stand-in's vectors
                    // come from header positions, so the a posteriori sigma0 is only rounding noise
                    pt.StdX = Math.Sqrt(q[0][k - 1]);
                    pt.StdY = Math.Sqrt(q[1][k - 1]);
                    pt.StdZ = Math.Sqrt(q[2][k - 1]);
                }
                GeoPosition geo = pt.WGS84PosAjusted.ConvertToGeoPosition();
                double x = 0, y = 0, h = 0;
                Coord.BLHtoxyh(doc.ProInfo.myDatumPar, doc.ProInfo.myTempPar, geo.b, geo.l, geo.h, ref x, ref y, ref h);
                pt.LocalPosAjusted = new PlanePosition(x, y, h);
                result.UsedPoints.Add(pt);
            }
            return result;
        }
    }
}
