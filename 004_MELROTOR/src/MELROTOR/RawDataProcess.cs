using System;
using System.Collections.Generic;
using QUADATIA.CoordLib;

namespace MELROTOR
{
    /// <summary>
    /// Re-positions the raw points of a Hisurvey .raw file with the project's PPK solution.
    /// </summary>
    public class RawDataProcess
    {
        /// <summary>Largest time difference, in seconds, between a raw point and the PPK epoch it takes.</summary>
        public const double MaxTimeDifference = 0.5;

        /// <summary>
        /// Reads the raw file and gives each point the position of the PPK epoch at its time: the point's local time
        /// less tzHours is compared with the epochs' UTC times (ppk sorted by time, ascending), the nearest epoch
        /// within MaxTimeDifference is taken (B, L, H, status, satellites, precision) and the local x, y, h are
        /// computed with the datum. Points without an epoch keep their values. res is the number of points
        /// re-positioned, -1 when none could be. Returns null when the raw file cannot be read.
        /// </summary>
        public static GPSRawdataCollection update(string rawPath, double tzHours, int lang, List<PPKData> ppk, QUADATIADatumPar datumPar, QUADATIATempPar tempPar, ref int res)
        {
            GPSRawdataCollection col = new GPSRawdataCollection();
            if (!col.loadFile(rawPath))
            {
                res = -1;
                return null;
            }

            int matched = 0;
            foreach (GPSRawData p in col)
            {
                PPKData epoch = FindEpoch(ppk, p.Time.AddHours(-tzHours));
                if (epoch == null)
                {
                    continue;
                }
                p.B = epoch.BLH84.B;
                p.L = epoch.BLH84.L;
                p.H = epoch.BLH84.H;
                p.Status = epoch.PosType;
                p.SatNum = epoch.SatNum;
                p.Hrms = Math.Sqrt(epoch.sdx * epoch.sdx + epoch.sdy * epoch.sdy);
                p.Vrms = epoch.sdz;
                double x = 0, y = 0, h = 0;
                Coord.BLHtoxyh(datumPar, tempPar, p.B, p.L, p.H, ref x, ref y, ref h);
                p.x = x;
                p.y = y;
                p.h = h;
                matched++;
            }
            res = matched > 0 ? matched : -1;
            return col;
        }

        /// <summary>
        /// The epoch of the sorted list nearest to utc, null when none lies within MaxTimeDifference.
        /// </summary>
        private static PPKData FindEpoch(List<PPKData> ppk, DateTime utc)
        {
            int lo = 0, hi = ppk.Count - 1;
            while (lo <= hi)
            {
                int mid = (lo + hi) / 2;
                if (ppk[mid].StoreTime < utc)
                {
                    lo = mid + 1;
                }
                else
                {
                    hi = mid - 1;
                }
            }
            // ppk[lo] is the first epoch at or after utc, ppk[lo - 1] the last one before it
            PPKData best = null;
            double bestDiff = MaxTimeDifference;
            for (int i = lo - 1; i <= lo; i++)
            {
                if (i < 0 || i >= ppk.Count)
                {
                    continue;
                }
                double diff = Math.Abs((ppk[i].StoreTime - utc).TotalSeconds);
                if (diff <= bestDiff)
                {
                    best = ppk[i];
                    bestDiff = diff;
                }
            }
            return best;
        }
    }
}
