// Plain stand-in for the missing processing engine (assembly PostProcess): the import of RINEX 2.11 observation
// files (*.yyO, *.OBS) and GPS navigation files (*.yyN), the stations they give, a static baseline for each
// pair of stations whose observations overlap, and for a kinematic or stop-and-go file the solved line that
// its PPK solution file (<name>.ppk beside it, PPKSolution.cs) gives. Not the engine's code, and not a GNSS
// solver: a baseline's vector is the difference of the two files' header positions, with the a priori
// precision 5 mm + 1 ppm.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using BaseObsData;
using GPSData;
using Position;
using QUADATIA.CoordLib;

namespace PostProcess
{
    public partial class PostProjectDoc
    {
        /// <summary>Folder of the project's epoch files, below ProInfo.ProMainDirect.</summary>
        public const string ObsDataFolder = "ObsData";

        /// <summary>
        /// Imports the files in the given mode (0 static, 1 kinematic, 2 stop and go): RINEX 2.11 observation files
        /// (with the navigation file of the same name beside them, or the navigation files in the list) and GPS
        /// navigation files. Other files are refused with a message. Raises PostStepMsg per file and
        /// PostProinfoMsg per file imported or refused; forms the static baselines. Returns the number of
        /// observation files imported.
        /// </summary>
        public int ImportFiles(string[] files, int mode)
        {
            KeepDataProcess = true;
            List<string> obsFiles = new List<string>();
            List<GPSEphemeris> listedEphemeris = new List<GPSEphemeris>();
            foreach (string file in files)
            {
                if (IsRinexObsFile(file))
                {
                    obsFiles.Add(file);
                }
                else if (IsRinexNavFile(file))
                {
                    try
                    {
                        listedEphemeris.AddRange(ReadRinexNav(file));
                    }
                    catch (Exception ex)
                    {
                        PostInfo("Error in navigation file " + Path.GetFileName(file) + ": " + ex.Message, file);
                    }
                }
                else
                {
                    PostInfo("File type not supported, not imported: " + Path.GetFileName(file), file);
                }
            }

            int imported = 0;
            for (int i = 0; i < obsFiles.Count && KeepDataProcess; i++)
            {
                PostStepMsg(new ProStepEventArgs(0, i, obsFiles.Count, "Importing " + Path.GetFileName(obsFiles[i])));
                try
                {
                    if (ImportRinexObs(obsFiles[i], mode, listedEphemeris))
                    {
                        imported++;
                    }
                }
                catch (Exception ex)
                {
                    PostInfo("Error in observation file " + Path.GetFileName(obsFiles[i]) + ": " + ex.Message, obsFiles[i]);
                }
            }
            PostStepMsg(new ProStepEventArgs(0, obsFiles.Count, obsFiles.Count, ""));
            FormStaticBaselines();
            return imported;
        }

        private void PostInfo(string msg, string file)
        {
            PostProinfoMsg(new ProcessInfoEventArgs(msg, ProInfoType.ImportFile, ProInfoSourceType.DataImport, file));
        }

        /// <summary>RINEX 2 observation file name: *.yyO (yy two digits) or *.OBS, any case.</summary>
        public static bool IsRinexObsFile(string path)
        {
            string ext = Path.GetExtension(path).ToUpperInvariant();
            return ext == ".OBS" || (ext.Length == 4 && char.IsDigit(ext[1]) && char.IsDigit(ext[2]) && ext[3] == 'O');
        }

        /// <summary>RINEX 2 GPS navigation file name: *.yyN, any case.</summary>
        public static bool IsRinexNavFile(string path)
        {
            string ext = Path.GetExtension(path).ToUpperInvariant();
            return ext.Length == 4 && char.IsDigit(ext[1]) && char.IsDigit(ext[2]) && ext[3] == 'N';
        }

        private static string Field(string line, int start, int length)
        {
            if (start >= line.Length)
            {
                return "";
            }
            return line.Substring(start, Math.Min(length, line.Length - start));
        }

        private static double ParseDouble(string s)
        {
            s = s.Trim().Replace('D', 'E').Replace('d', 'e');
            return s == "" ? 0.0 : double.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        private static int ParseInt(string s)
        {
            s = s.Trim();
            return s == "" ? 0 : int.Parse(s, CultureInfo.InvariantCulture);
        }

        private static DateTime RinexTime(string yy, string mo, string dd, string hh, string mi, string ss)
        {
            int year = ParseInt(yy);
            year += year < 80 ? 2000 : (year < 100 ? 1900 : 0);
            return new DateTime(year, ParseInt(mo), ParseInt(dd), ParseInt(hh), ParseInt(mi), 0).AddTicks((long)Math.Round(ParseDouble(ss) * 1e7));
        }

        /// <summary>Checks the first header line: RINEX version 2.x and the file type letter.</summary>
        private static void CheckRinexVersion(string line, char type)
        {
            if (line == null || !Field(line, 60, 20).StartsWith("RINEX VERSION / TYPE"))
            {
                throw new InvalidDataException("no RINEX header");
            }
            double version = ParseDouble(Field(line, 0, 9));
            if (version < 2 || version >= 3 || char.ToUpperInvariant(Field(line, 20, 1)[0]) != type)
            {
                throw new InvalidDataException("not a RINEX 2 " + (type == 'O' ? "observation" : "navigation") + " file");
            }
        }

        /// <summary>Reads the GPS records of a RINEX 2.11 navigation file.</summary>
        public static List<GPSEphemeris> ReadRinexNav(string path)
        {
            List<GPSEphemeris> list = new List<GPSEphemeris>();
            using (StreamReader sr = new StreamReader(path))
            {
                string line = sr.ReadLine();
                CheckRinexVersion(line, 'N');
                while (line != null && !Field(line, 60, 20).StartsWith("END OF HEADER"))
                {
                    line = sr.ReadLine();
                }
                while ((line = sr.ReadLine()) != null)
                {
                    if (line.Trim() == "")
                    {
                        continue;
                    }
                    double[] v = new double[32];
                    GPSEphemeris eph = new GPSEphemeris();
                    eph.PRN = ParseInt(Field(line, 0, 2));
                    eph.Toc = RinexTime(Field(line, 3, 2), Field(line, 6, 2), Field(line, 9, 2), Field(line, 12, 2), Field(line, 15, 2), Field(line, 17, 5));
                    for (int k = 0; k < 3; k++)
                    {
                        v[k] = ParseDouble(Field(line, 22 + 19 * k, 19));
                    }
                    for (int row = 0; row < 7; row++)
                    {
                        line = sr.ReadLine();
                        if (line == null)
                        {
                            throw new InvalidDataException("navigation record of PRN " + eph.PRN + " is cut short");
                        }
                        for (int k = 0; k < 4; k++)
                        {
                            v[3 + row * 4 + k] = ParseDouble(Field(line, 3 + 19 * k, 19));
                        }
                    }
                    eph.af0 = v[0]; eph.af1 = v[1]; eph.af2 = v[2];
                    eph.IODE = v[3]; eph.Crs = v[4]; eph.DeltaN = v[5]; eph.M0 = v[6];
                    eph.Cuc = v[7]; eph.e = v[8]; eph.Cus = v[9]; eph.SqrtA = v[10];
                    eph.Toe = v[11]; eph.Cic = v[12]; eph.Omega0 = v[13]; eph.Cis = v[14];
                    eph.i0 = v[15]; eph.Crc = v[16]; eph.omega = v[17]; eph.OmegaDot = v[18];
                    eph.IDOT = v[19]; eph.CodesOnL2 = v[20]; eph.Week = v[21]; eph.L2PFlag = v[22];
                    eph.SVAccuracy = v[23]; eph.SVHealth = v[24]; eph.TGD = v[25]; eph.IODC = v[26];
                    eph.TransTime = v[27]; eph.FitInterval = v[28];
                    list.Add(eph);
                }
            }
            return list;
        }

        /// <summary>
        /// Reads a RINEX 2.11 observation file: the header into obs, the epochs (flags 0 and 1) into the list.
        /// </summary>
        public static List<EpochObserv> ReadRinexObs(string path, ObsFile obs)
        {
            List<EpochObserv> epochs = new List<EpochObserv>();
            using (StreamReader sr = new StreamReader(path))
            {
                string line = sr.ReadLine();
                CheckRinexVersion(line, 'O');
                obs.RinexVersion = ParseDouble(Field(line, 0, 9));
                int typeCount = 0;
                while ((line = sr.ReadLine()) != null)
                {
                    string label = Field(line, 60, 20).Trim();
                    if (label == "END OF HEADER")
                    {
                        break;
                    }
                    switch (label)
                    {
                        case "MARKER NAME": obs.StationName = Field(line, 0, 60).Trim(); break;
                        case "MARKER NUMBER": obs.MarkerNumber = Field(line, 0, 20).Trim(); break;
                        case "OBSERVER / AGENCY": obs.Observer = Field(line, 0, 20).Trim(); obs.Agency = Field(line, 20, 40).Trim(); break;
                        case "REC # / TYPE / VERS":
                            obs.ReceiverNumber = Field(line, 0, 20).Trim(); obs.ReceiverType = Field(line, 20, 20).Trim(); obs.ReceiverVersion = Field(line, 40, 20).Trim();
                            break;
                        case "ANT # / TYPE": obs.AntennaNumber = Field(line, 0, 20).Trim(); obs.AntennaType = Field(line, 20, 20).Trim(); break;
                        case "APPROX POSITION XYZ":
                            obs.ApproxPosition = new SpatialPosition(ParseDouble(Field(line, 0, 14)), ParseDouble(Field(line, 14, 14)), ParseDouble(Field(line, 28, 14)));
                            break;
                        case "ANTENNA: DELTA H/E/N":
                            obs.AntennaHeight = ParseDouble(Field(line, 0, 14)); obs.AntennaEast = ParseDouble(Field(line, 14, 14)); obs.AntennaNorth = ParseDouble(Field(line, 28, 14));
                            break;
                        case "# / TYPES OF OBSERV":
                            if (Field(line, 0, 6).Trim() != "")
                            {
                                typeCount = ParseInt(Field(line, 0, 6));
                            }
                            for (int k = 0; k < 9 && obs.ObsTypes.Count < typeCount; k++)
                            {
                                obs.ObsTypes.Add(Field(line, 10 + 6 * k, 2).Trim());
                            }
                            break;
                        case "INTERVAL": obs.Interval = ParseDouble(Field(line, 0, 10)); break;
                    }
                }
                if (obs.ObsTypes.Count == 0)
                {
                    throw new InvalidDataException("no observation types in the header");
                }

                int lines = (obs.ObsTypes.Count + 4) / 5;
                while ((line = sr.ReadLine()) != null)
                {
                    if (line.Trim() == "")
                    {
                        continue;
                    }
                    int flag = ParseInt(Field(line, 28, 1));
                    int count = ParseInt(Field(line, 29, 3));
                    if (flag > 1)
                    {
                        // event: count special records follow
                        for (int k = 0; k < count; k++)
                        {
                            sr.ReadLine();
                        }
                        continue;
                    }
                    EpochObserv epoch = new EpochObserv();
                    epoch.Time = new GPStime(RinexTime(Field(line, 1, 2), Field(line, 4, 2), Field(line, 7, 2), Field(line, 10, 2), Field(line, 13, 2), Field(line, 15, 11)));
                    epoch.Flag = flag;
                    epoch.ClockOffset = ParseDouble(Field(line, 68, 12));
                    List<string> prns = new List<string>();
                    string satLine = line;
                    while (true)
                    {
                        for (int k = 0; k < 12 && prns.Count < count; k++)
                        {
                            string prn = Field(satLine, 32 + 3 * k, 3);
                            prns.Add((prn[0] == ' ' ? "G" : prn.Substring(0, 1)) + prn.Substring(1).Trim().PadLeft(2, '0'));
                        }
                        if (prns.Count >= count)
                        {
                            break;
                        }
                        satLine = sr.ReadLine();
                    }
                    foreach (string prn in prns)
                    {
                        SatObserv sat = new SatObserv();
                        sat.Prn = prn;
                        sat.Values = new double[obs.ObsTypes.Count];
                        sat.LLI = new byte[obs.ObsTypes.Count];
                        sat.SSI = new byte[obs.ObsTypes.Count];
                        for (int l = 0; l < lines; l++)
                        {
                            string obsLine = sr.ReadLine() ?? "";
                            for (int k = 0; k < 5 && l * 5 + k < obs.ObsTypes.Count; k++)
                            {
                                int n = l * 5 + k;
                                string value = Field(obsLine, 16 * k, 14);
                                sat.Values[n] = value.Trim() == "" ? double.NaN : ParseDouble(value);
                                sat.LLI[n] = (byte)ParseInt(Field(obsLine, 16 * k + 14, 1));
                                sat.SSI[n] = (byte)ParseInt(Field(obsLine, 16 * k + 15, 1));
                            }
                        }
                        epoch.SatList.Add(sat);
                    }
                    epochs.Add(epoch);
                }
            }
            return epochs;
        }

        /// <summary>
        /// Imports one observation file: writes its epochs to FileProjectPath, attaches its ephemerides and adds it
        /// to its station; a kinematic or stop-and-go file adds its solved line. False when it was imported before
        /// or holds no epoch.
        /// </summary>
        private bool ImportRinexObs(string path, int mode, List<GPSEphemeris> listedEphemeris)
        {
            string name = Path.GetFileName(path);
            foreach (ObsFile existing in ObsFileList)
            {
                if (string.Equals(existing.ObsFileName, name, StringComparison.OrdinalIgnoreCase))
                {
                    PostInfo("Already imported: " + name, path);
                    return false;
                }
            }
            ObsFile obs = new ObsFile();
            obs.ObsFileName = name;
            obs.SourcePath = path;
            obs.ImportMode = mode;
            List<EpochObserv> epochs = ReadRinexObs(path, obs);
            if (epochs.Count == 0)
            {
                PostInfo("No epoch in " + name + ", not imported", path);
                return false;
            }
            if (obs.StationName == "")
            {
                obs.StationName = Path.GetFileNameWithoutExtension(path).Substring(0, Math.Min(4, Path.GetFileNameWithoutExtension(path).Length)).ToUpperInvariant();
            }
            obs.StartTime = new GPStime(epochs[0].Time.datetime);
            obs.EndTime = new GPStime(epochs[epochs.Count - 1].Time.datetime);
            obs.EpochCount = epochs.Count;
            if (obs.Interval <= 0 && epochs.Count > 1)
            {
                obs.Interval = (epochs[1].Time.datetime - epochs[0].Time.datetime).TotalSeconds;
            }

            // the navigation file of the same name (last letter N), else those imported with it
            string ext = Path.GetExtension(path);
            string navPath = Path.ChangeExtension(path, ext.Substring(0, ext.Length - 1) + (char.IsLower(ext[ext.Length - 1]) ? "n" : "N"));
            if (IsRinexNavFile(navPath) && File.Exists(navPath))
            {
                obs.EphInfo.GPSEphemeris.AddRange(ReadRinexNav(navPath));
            }
            else
            {
                obs.EphInfo.GPSEphemeris.AddRange(listedEphemeris);
            }

            string dataDir = Path.Combine(ProInfo.ProMainDirect, ObsDataFolder);
            Directory.CreateDirectory(dataDir);
            obs.FileProjectPath = Path.Combine(dataDir, name + ".epo");
            using (FileStream fs = File.Create(obs.FileProjectPath))
            {
                BinaryFormatter bin = new BinaryFormatter();
                bin.Serialize(fs, obs.Interval);
                bin.Serialize(fs, epochs.Count);
                foreach (EpochObserv epoch in epochs)
                {
                    bin.Serialize(fs, epoch);
                }
            }

            Station station = StationList.Find(delegate (Station s) { return s.StationName == obs.StationName; });
            if (station == null)
            {
                station = new Station();
                station.StationName = obs.StationName;
                station.MarkerNumber = obs.MarkerNumber;
                station.AntennaHeight = obs.AntennaHeight;
                station.WGSGeoPosition = obs.ApproxPosition.ConvertToGeoPosition();
                double x = 0, y = 0, h = 0;
                Coord.BLHtoxyh(ProInfo.myDatumPar, ProInfo.myTempPar, station.WGSGeoPosition.b, station.WGSGeoPosition.l, station.WGSGeoPosition.h, ref x, ref y, ref h);
                station.LocalPlanePosition = new PlanePosition(x, y, h);
                StationList.Add(station);
            }
            station.ObsFiles.Add(name);
            ObsFileList.Add(obs);
            PostInfo("Imported " + name + ": station " + obs.StationName + ", " + epochs.Count + " epochs, " + obs.EphInfo.GPSEphemeris.Count + " ephemerides", path);

            // a kinematic or stop-and-go file takes its solution from the PPK solution file of the same name beside it
            if (mode == 1 || mode == 2)
            {
                string solution = Path.ChangeExtension(path, ".ppk");
                if (!File.Exists(solution))
                {
                    PostInfo("No solution for " + name + ": no " + Path.GetFileName(solution) + " beside it", path);
                }
                else
                {
                    DynamicLine line = AddSolvedLine(solution, mode == 1 ? DynamicSloveMode.PPK : DynamicSloveMode.STOP_AND_GO);
                    if (line != null)
                    {
                        line.EndStation = obs.StationName;
                        line.EndObsFile = name;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Adds a static baseline for each pair of static observation files of two stations whose observation
        /// spans overlap and that has none yet. Vector: end minus start header position; covariance: a priori
        /// (5 mm + 1 ppm)² on each axis.
        /// </summary>
        public void FormStaticBaselines()
        {
            for (int i = 0; i < ObsFileList.Count; i++)
            {
                for (int j = i + 1; j < ObsFileList.Count; j++)
                {
                    ObsFile a = ObsFileList[i];
                    ObsFile b = ObsFileList[j];
                    if (a.ImportMode != 0 || b.ImportMode != 0 || a.StationName == b.StationName)
                    {
                        continue;
                    }
                    DateTime start = a.StartTime.datetime > b.StartTime.datetime ? a.StartTime.datetime : b.StartTime.datetime;
                    DateTime end = a.EndTime.datetime < b.EndTime.datetime ? a.EndTime.datetime : b.EndTime.datetime;
                    if (end <= start)
                    {
                        continue;
                    }
                    bool exists = BaselineList.Exists(delegate (BaseLine l) { return l.StartObsFile == a.ObsFileName && l.EndObsFile == b.ObsFileName; });
                    if (exists)
                    {
                        continue;
                    }
                    StaticLine line = new StaticLine();
                    line.StartStation = a.StationName;
                    line.EndStation = b.StationName;
                    line.LineName = a.StationName + "-" + b.StationName;
                    line.StartObsFile = a.ObsFileName;
                    line.EndObsFile = b.ObsFileName;
                    line.StartTime = new GPStime(start);
                    line.EndTime = new GPStime(end);
                    double interval = Math.Max(Math.Max(a.Interval, b.Interval), 1.0);
                    line.CommonEpochs = (int)Math.Floor((end - start).TotalSeconds / interval) + 1;
                    line.DX = b.ApproxPosition.x - a.ApproxPosition.x;
                    line.DY = b.ApproxPosition.y - a.ApproxPosition.y;
                    line.DZ = b.ApproxPosition.z - a.ApproxPosition.z;
                    double sigma = 0.005 + 1e-6 * line.Length;
                    for (int k = 0; k < 3; k++)
                    {
                        line.Covariance[k, k] = sigma * sigma;
                    }
                    line.IsHaveSolved = true;
                    BaselineList.Add(line);
                }
            }
        }
    }
}
