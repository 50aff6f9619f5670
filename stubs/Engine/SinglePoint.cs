// Plain stand-in for the missing processing engine (assembly PostProcess): the single point positioning result
// of an imported observation file. No positioning is computed: every epoch takes the file's approximate header
// position, with the number of satellites observed in it. Not the engine's code: written from the callers in
// 004_MELROTOR/src.
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using BaseObsData;
using GPSData;
using Position;

namespace PostProcess
{
    public partial class PostProjectDoc
    {
        /// <summary>
        /// The single point result of an imported observation file from its stored epochs: per epoch its time, the
        /// number of satellites and the header position; the systems seen (G, R, C, E); the times of the first and
        /// last epoch; the mean of the epochs.
        /// </summary>
        public SinglePosResult GetSinglePosResult(ObsFile obs)
        {
            SinglePosResult result = new SinglePosResult();
            GeoPosition pos = obs.ApproxPosition.ConvertToGeoPosition();
            using (FileStream fs = File.OpenRead(obs.FileProjectPath))
            {
                BinaryFormatter bin = new BinaryFormatter();
                bin.Deserialize(fs);
                int count = (int)bin.Deserialize(fs);
                for (int i = 0; i < count; i++)
                {
                    EpochObserv epoch = (EpochObserv)bin.Deserialize(fs);
                    EpochPosResult r = new EpochPosResult();
                    r.b = pos.b;
                    r.l = pos.l;
                    r.h = pos.h;
                    r.usedNum = epoch.SatList.Count;
                    foreach (SatObserv sat in epoch.SatList)
                    {
                        int system = "GRCE".IndexOf(sat.Prn[0]);
                        if (system >= 0)
                        {
                            result.UsedSystem[system] = 1;
                        }
                    }
                    if (i == 0)
                    {
                        result.StartTime = epoch.Time;
                    }
                    result.EndTime = epoch.Time;
                    result.EpochPosResultList[epoch.Time] = r;
                    result.AverageResult.b += r.b;
                    result.AverageResult.l += r.l;
                    result.AverageResult.h += r.h;
                }
                if (count > 0)
                {
                    result.AverageResult.b /= count;
                    result.AverageResult.l /= count;
                    result.AverageResult.h /= count;
                }
            }
            return result;
        }
    }
}
