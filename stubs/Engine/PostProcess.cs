// Plain stand-in for the missing processing engine (assembly PostProcess): the project document with its
// stations, observation files, baselines and events. Not the engine's code: written from the callers in
// 004_MELROTOR/src. Its import (RINEX 2.11 observation and GPS navigation files) is in Import.cs.
using System;
using System.Collections.Generic;
using BaseObsData;
using GPSData;
using Position;
using QUADATIA.CoordLib;

namespace PostProcess
{
    public delegate void ProStepEvent(object sender, ProStepEventArgs e);
    public delegate void ProcessInfoEvent(object sender, ProcessInfoEventArgs e);

    /// <summary>Progress of a processing step: kind 0 per file, 1 inner progress; (0, n, n, "") means finished.</summary>
    public class ProStepEventArgs : EventArgs
    {
        public int Kind;
        public int CurrentStep;
        public int TotalSteps;
        public string StepMsg;

        public ProStepEventArgs(int kind, int current, int total, string msg)
        {
            Kind = kind;
            CurrentStep = current;
            TotalSteps = total;
            StepMsg = msg;
        }
    }

    public enum ProInfoType
    {
        CreateNewProject,
        ImportFile
    }

    public enum ProInfoSourceType
    {
        BaseStationSelect,
        DataImport
    }

    /// <summary>A message for the project's log.</summary>
    public class ProcessInfoEventArgs : EventArgs
    {
        public string Msg;
        public ProInfoType InfoType;
        public ProInfoSourceType SourceType;
        public string Source;

        public ProcessInfoEventArgs(string msg, ProInfoType infoType, ProInfoSourceType sourceType, string source)
        {
            Msg = msg;
            InfoType = infoType;
            SourceType = sourceType;
            Source = source;
        }
    }

    /// <summary>Paths and coordinate system of the project.</summary>
    public class ProjectInfo
    {
        /// <summary>Project main folder.</summary>
        public string ProMainDirect = "";
        /// <summary>Folder of reports and exports; ends with a path separator.</summary>
        public string ReportDirect = "";
        /// <summary>Name of the project's datum (.dam file without extension).</summary>
        public string datumName = "";
        public QUADATIADatumPar myDatumPar = new QUADATIADatumPar();
        /// <summary>Ellipsoid table, indexed by myDatumPar.LocalEllips.</summary>
        public QUADATIATempPar myTempPar = new QUADATIATempPar();
    }

    /// <summary>An imported observation file.</summary>
    public class ObsFile
    {
        /// <summary>File name as imported (without folder).</summary>
        public string ObsFileName = "";
        /// <summary>Path of the original file.</summary>
        public string SourcePath = "";
        /// <summary>
        /// Project copy of the epochs: BinaryFormatter records double interval, int count, then count x EpochObserv.
        /// </summary>
        public string FileProjectPath = "";
        public EphemerisInfo EphInfo = new EphemerisInfo();
        /// <summary>Import mode chosen in frmFileFilter (0 static, 1 kinematic, 2 stop and go).</summary>
        public int ImportMode;

        // RINEX 2.11 header
        public double RinexVersion = 2.11;
        public string StationName = "";
        public string MarkerNumber = "";
        public string Observer = "";
        public string Agency = "";
        public string ReceiverNumber = "";
        public string ReceiverType = "";
        public string ReceiverVersion = "";
        public string AntennaNumber = "";
        public string AntennaType = "";
        /// <summary>Approximate marker position, WGS-84 ECEF (m).</summary>
        public SpatialPosition ApproxPosition = new SpatialPosition(0, 0, 0);
        /// <summary>Antenna height above the marker and its east and north eccentricities (m).</summary>
        public double AntennaHeight;
        public double AntennaEast;
        public double AntennaNorth;
        /// <summary>Observation types of the file, e.g. C1, L1, L2, P2, S1 (order of SatObserv.Values).</summary>
        public List<string> ObsTypes = new List<string>();
        /// <summary>Observation interval in seconds (from the header, else from the epochs).</summary>
        public double Interval;
        /// <summary>GPS time of the first and last epoch.</summary>
        public GPStime StartTime = new GPStime();
        public GPStime EndTime = new GPStime();
        public int EpochCount;
    }

    /// <summary>A station (point) of the project; names are unique.</summary>
    public class Station
    {
        public string StationName = "";
        public string MarkerNumber = "";
        /// <summary>WGS-84 position, b and l in radians.</summary>
        public GeoPosition WGSGeoPosition = new GeoPosition(0, 0, 0);
        /// <summary>Local grid position in the project datum (n = x north, e = y east, u = h).</summary>
        public PlanePosition LocalPlanePosition = new PlanePosition();
        public double AntennaHeight;
        /// <summary>Names of the observation files of this station.</summary>
        public List<string> ObsFiles = new List<string>();
    }

    /// <summary>The project: what the processing engine holds for MELROTOR.</summary>
    public partial class PostProjectDoc
    {
        /// <summary>Path of the imported Hisurvey .raw file; empty in a static / project mode.</summary>
        public string rawfile = "";
        public MELROTOR.GPSRawdataCollection rawdata = new MELROTOR.GPSRawdataCollection();
        public List<BaseLine> BaselineList = new List<BaseLine>();
        public List<ObsFile> ObsFileList = new List<ObsFile>();
        public List<Station> StationList = new List<Station>();
        public ProjectInfo ProInfo = new ProjectInfo();
        /// <summary>Cancel flag of a running job: the job stops when it turns false.</summary>
        public bool KeepDataProcess = true;

        public event ProStepEvent ProStepMsg;
        public event ProcessInfoEvent ProInfoMsg;

        /// <summary>Raises the progress event (from any thread; listeners marshal to their UI thread).</summary>
        public void PostStepMsg(ProStepEventArgs e)
        {
            ProStepEvent handler = ProStepMsg;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>Raises the info event (log message).</summary>
        public void PostProinfoMsg(ProcessInfoEventArgs e)
        {
            ProcessInfoEvent handler = ProInfoMsg;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }

    /// <summary>Options of a single-baseline report.</summary>
    public class BaselineReportConfig
    {
    }
}
