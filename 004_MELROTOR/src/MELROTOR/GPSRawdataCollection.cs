using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace MELROTOR
{
    /// <summary>
    /// One raw point of a Hisurvey .raw file: a point measured by the rover.
    /// </summary>
    public class GPSRawData
    {
        public string Name = "";
        /// <summary>Local time of the measurement.</summary>
        public DateTime Time;
        /// <summary>WGS-84 latitude and longitude in radians, ellipsoidal height in metres.</summary>
        public double B;
        public double L;
        public double H;
        /// <summary>Local grid coordinates in the project datum (x north, y east, h height), metres.</summary>
        public double x;
        public double y;
        public double h;
        public string Code = "";
        /// <summary>Antenna height in metres.</summary>
        public double AntHeight;
        /// <summary>Solution status (0 single, 1 DGPS, 2 float, 4 fixed ...).</summary>
        public int Status;
        public int SatNum;
        /// <summary>Horizontal and vertical precision in metres.</summary>
        public double Hrms;
        public double Vrms;
    }

    /// <summary>
    /// The raw points of a Hisurvey .raw file. The file is plain text, one point per line, fields separated by
    /// commas (invariant culture):
    /// name, local time (yyyy-MM-dd HH:mm:ss.fff), B (decimal degrees), L (decimal degrees), H (m), x (m), y (m),
    /// h (m), code, antenna height (m), status, satellites, hrms (m), vrms (m).
    /// Lines starting with '#' and blank lines are skipped; the fields after h may be left out.
    /// </summary>
    public class GPSRawdataCollection : List<GPSRawData>
    {
        public const string Header = "# name,time,B(deg),L(deg),H(m),x(m),y(m),h(m),code,antenna height(m),status,satellites,hrms(m),vrms(m)";
        public const string TimeFormat = "yyyy-MM-dd HH:mm:ss.fff";

        /// <summary>
        /// Reads the file; false (and no points) when it cannot be read or a line is not a raw point.
        /// </summary>
        public bool loadFile(string path)
        {
            this.Clear();
            try
            {
                CultureInfo inv = CultureInfo.InvariantCulture;
                foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
                {
                    string s = line.Trim();
                    if (s.Length == 0 || s.StartsWith("#"))
                    {
                        continue;
                    }
                    string[] f = s.Split(',');
                    if (f.Length < 8)
                    {
                        this.Clear();
                        return false;
                    }
                    GPSRawData p = new GPSRawData();
                    p.Name = f[0].Trim();
                    p.Time = DateTime.ParseExact(f[1].Trim(), new string[] { TimeFormat, "yyyy-MM-dd HH:mm:ss" }, inv, DateTimeStyles.None);
                    p.B = double.Parse(f[2], inv) * Math.PI / 180.0;
                    p.L = double.Parse(f[3], inv) * Math.PI / 180.0;
                    p.H = double.Parse(f[4], inv);
                    p.x = double.Parse(f[5], inv);
                    p.y = double.Parse(f[6], inv);
                    p.h = double.Parse(f[7], inv);
                    if (f.Length > 8) p.Code = f[8].Trim();
                    if (f.Length > 9) p.AntHeight = double.Parse(f[9], inv);
                    if (f.Length > 10) p.Status = int.Parse(f[10], inv);
                    if (f.Length > 11) p.SatNum = int.Parse(f[11], inv);
                    if (f.Length > 12) p.Hrms = double.Parse(f[12], inv);
                    if (f.Length > 13) p.Vrms = double.Parse(f[13], inv);
                    this.Add(p);
                }
            }
            catch (Exception)
            {
                this.Clear();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes the points in the format of loadFile; false when the file cannot be written.
        /// </summary>
        public bool saveFile(string path)
        {
            try
            {
                CultureInfo inv = CultureInfo.InvariantCulture;
                using (StreamWriter sw = new StreamWriter(path, false, new UTF8Encoding(false)))
                {
                    sw.WriteLine(Header);
                    foreach (GPSRawData p in this)
                    {
                        sw.WriteLine(string.Join(",", new string[] {
                            p.Name, p.Time.ToString(TimeFormat, inv),
                            (p.B * 180.0 / Math.PI).ToString("F10", inv), (p.L * 180.0 / Math.PI).ToString("F10", inv), p.H.ToString("F4", inv),
                            p.x.ToString("F4", inv), p.y.ToString("F4", inv), p.h.ToString("F4", inv),
                            p.Code, p.AntHeight.ToString("F4", inv), p.Status.ToString(inv), p.SatNum.ToString(inv),
                            p.Hrms.ToString("F4", inv), p.Vrms.ToString("F4", inv) }));
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
    }
}
