using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using PostProcess;

namespace MELROTOR
{
    /// <summary>
    /// The exchange files of the project: baselines (COSA text, Trimble ASC), points (CSV, TXT, KML) and DXF
    /// drawings, each written into the project's report folder under the project's name.
    /// </summary>
    public class COSABaselineReportBuilder
    {
        private static readonly CultureInfo inv = CultureInfo.InvariantCulture;

        /// <summary>Name of the project: the name of its main folder.</summary>
        private static string ProjectName
        {
            get
            {
                string name = Path.GetFileName(Document.ProcessMain.ProInfo.ProMainDirect.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar));
                return name == "" ? "Project" : name;
            }
        }

        /// <summary>Path of an output file in the report folder (created when missing).</summary>
        private static string OutputPath(string fileName)
        {
            string dir = Document.ProcessMain.ProInfo.ReportDirect;
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, fileName);
        }

        /// <summary>The solved static baselines of the project.</summary>
        private static List<StaticLine> SolvedLines()
        {
            List<StaticLine> lines = new List<StaticLine>();
            foreach (BaseLine bl in Document.ProcessMain.BaselineList)
            {
                StaticLine sl = bl as StaticLine;
                if (sl != null && sl.IsHaveSolved)
                {
                    lines.Add(sl);
                }
            }
            return lines;
        }

        private static string N(double v, int decimals)
        {
            return v.ToString("F" + decimals, inv);
        }

        /// <summary>
        /// COSA exchange file of the baseline vectors (*_COSA.TXT): the number of baselines, then one line per
        /// baseline: start, end, DX, DY, DZ and their standard deviations (m, WGS-84).
        /// </summary>
        public static void OutPutReport(out string path)
        {
            List<StaticLine> lines = SolvedLines();
            path = OutputPath(ProjectName + "_COSA.TXT");
            using (StreamWriter sw = new StreamWriter(path, false, new UTF8Encoding(false)))
            {
                sw.WriteLine(lines.Count.ToString(inv));
                foreach (StaticLine l in lines)
                {
                    sw.WriteLine(string.Join(",", new string[] { l.StartStation, l.EndStation,
                        N(l.DX, 4), N(l.DY, 4), N(l.DZ, 4), N(l.StdX, 4), N(l.StdY, 4), N(l.StdZ, 4) }));
                }
            }
        }

        /// <summary>
        /// Trimble data exchange file of the baselines (*.ASC): a header, then one line per baseline with its
        /// ends, vector, standard deviations (m, WGS-84) and length.
        /// </summary>
        public static void OutPutASCfile(out string path)
        {
            List<StaticLine> lines = SolvedLines();
            path = OutputPath(ProjectName + ".ASC");
            using (StreamWriter sw = new StreamWriter(path, false, new UTF8Encoding(false)))
            {
                sw.WriteLine("Baseline data exchange");
                sw.WriteLine("Project:   " + ProjectName);
                sw.WriteLine("Created:   " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", inv));
                sw.WriteLine("Baselines: " + lines.Count.ToString(inv));
                sw.WriteLine("Datum:     WGS-84, units m");
                sw.WriteLine();
                sw.WriteLine(string.Format(inv, "{0,-16}{1,-16}{2,16}{3,16}{4,16}{5,10}{6,10}{7,10}{8,16}",
                    "From", "To", "DX", "DY", "DZ", "SdDX", "SdDY", "SdDZ", "Length"));
                foreach (StaticLine l in lines)
                {
                    sw.WriteLine(string.Format(inv, "{0,-16}{1,-16}{2,16:F4}{3,16:F4}{4,16:F4}{5,10:F4}{6,10:F4}{7,10:F4}{8,16:F4}",
                        l.StartStation, l.EndStation, l.DX, l.DY, l.DZ, l.StdX, l.StdY, l.StdZ, l.Length));
                }
            }
        }

        /// <summary>An angle in radians as decimal degrees or, with frmPointFileOption.IsDMS, as dd:mm:ss.sssss.</summary>
        private static string Angle(double radians)
        {
            double deg = radians * 180.0 / Math.PI;
            if (!frmPointFileOption.IsDMS)
            {
                return N(deg, 10);
            }
            double seconds = Math.Round(Math.Abs(deg) * 3600.0, 5);
            int d = (int)Math.Floor(seconds / 3600.0);
            int m = (int)Math.Floor((seconds - d * 3600.0) / 60.0);
            double s = seconds - d * 3600.0 - m * 60.0;
            return (deg < 0 ? "-" : "") + d.ToString(inv) + ":" + m.ToString("00", inv) + ":" + s.ToString("00.00000", inv);
        }

        /// <summary>
        /// Points file (*_Points.CSV or *_Points.TXT): name, marker, B, L (WGS-84), H, N, E, U (project datum) and,
        /// for a UTM datum, the scale, elevation and combined factors. props[i] = {name, marker}; coords[i] = {B, L
        /// (radians), H, N, E, U, factors}.
        /// </summary>
        public static void OutPutPointsFile(out string path, List<string[]> props, List<double[]> coords, string ext, bool isUtm)
        {
            path = OutputPath(ProjectName + "_Points" + ext);
            bool isCsv = ext.ToUpperInvariant() == ".CSV";
            string[] head = isUtm
                ? new string[] { "Name", "Marker", "B", "L", "H(m)", "N(m)", "E(m)", "U(m)", "ScaleFactor", "ElevationFactor", "CombinedFactor" }
                : new string[] { "Name", "Marker", "B", "L", "H(m)", "N(m)", "E(m)", "U(m)" };
            using (StreamWriter sw = new StreamWriter(path, false, new UTF8Encoding(false)))
            {
                sw.WriteLine(Row(head, isCsv));
                for (int i = 0; i < props.Count; i++)
                {
                    double[] c = coords[i];
                    List<string> row = new List<string>();
                    row.Add(props[i][0]);
                    row.Add(props[i][1]);
                    row.Add(Angle(c[0]));
                    row.Add(Angle(c[1]));
                    row.Add(N(c[2], 4));
                    row.Add(N(c[3], 4));
                    row.Add(N(c[4], 4));
                    row.Add(N(c[5], 4));
                    if (isUtm)
                    {
                        row.Add(N(c[6], 8));
                        row.Add(N(c[7], 8));
                        row.Add(N(c[8], 8));
                    }
                    sw.WriteLine(Row(row.ToArray(), isCsv));
                }
            }
        }

        /// <summary>A line of the points file: comma separated (CSV) or in columns (TXT).</summary>
        private static string Row(string[] fields, bool isCsv)
        {
            if (isCsv)
            {
                return string.Join(",", fields);
            }
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < fields.Length; i++)
            {
                sb.Append(i < 2 ? fields[i].PadRight(16) : fields[i].PadLeft(18));
            }
            return sb.ToString().TrimEnd();
        }

        /// <summary>KML file of the points (*.KML): a placemark per point, name, marker, longitude, latitude (degrees) and height.</summary>
        public static void OutPutPointsFileKML(out string path, List<string[]> props, List<double[]> coords)
        {
            path = OutputPath(ProjectName + ".KML");
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.Encoding = new UTF8Encoding(false);
            using (XmlWriter xw = XmlWriter.Create(path, settings))
            {
                xw.WriteStartDocument();
                xw.WriteStartElement("kml", "http://www.opengis.net/kml/2.2");
                xw.WriteStartElement("Document");
                xw.WriteElementString("name", ProjectName);
                for (int i = 0; i < props.Count; i++)
                {
                    double[] c = coords[i];
                    xw.WriteStartElement("Placemark");
                    xw.WriteElementString("name", props[i][0]);
                    xw.WriteElementString("description", props[i][1]);
                    xw.WriteStartElement("Point");
                    xw.WriteElementString("coordinates", N(c[1] * 180.0 / Math.PI, 10) + "," + N(c[0] * 180.0 / Math.PI, 10) + "," + N(c[2], 4));
                    xw.WriteEndElement();
                    xw.WriteEndElement();
                }
                xw.WriteEndElement();
                xw.WriteEndElement();
                xw.WriteEndDocument();
            }
        }

        /// <summary>
        /// DXF drawing of the network (*_Network.DXF) in local plane coordinates: each point with its name and each
        /// baseline of the project whose two ends are among the points as a line.
        /// </summary>
        public static void OutPutDXFFile(out string path, List<string[]> props, List<double[]> coords)
        {
            path = OutputPath(ProjectName + "_Network.DXF");
            WriteDXF(path, props, coords, true);
        }

        /// <summary>DXF drawing of the points alone (*_Stations.DXF) in local plane coordinates, each with its name.</summary>
        public static void OutPutDXFFile2(out string path, List<string[]> props, List<double[]> coords)
        {
            path = OutputPath(ProjectName + "_Stations.DXF");
            WriteDXF(path, props, coords, false);
        }

        /// <summary>
        /// Writes an ASCII DXF (R12): layer POINTS (a POINT per point), NAMES (its name, frmDXFFileOption.TextHeight
        /// high) and, with withLines, BASELINES (a LINE per baseline, once per pair of points). Drawing X = E,
        /// Y = N, Z = U.
        /// </summary>
        private static void WriteDXF(string path, List<string[]> props, List<double[]> coords, bool withLines)
        {
            Dictionary<string, double[]> points = new Dictionary<string, double[]>();
            double[] min = new double[] { double.MaxValue, double.MaxValue, double.MaxValue };
            double[] max = new double[] { double.MinValue, double.MinValue, double.MinValue };
            for (int i = 0; i < props.Count; i++)
            {
                double[] xyz = new double[] { coords[i][4], coords[i][3], coords[i][5] };
                points[props[i][0]] = xyz;
                for (int k = 0; k < 3; k++)
                {
                    min[k] = Math.Min(min[k], xyz[k]);
                    max[k] = Math.Max(max[k], xyz[k]);
                }
            }
            if (props.Count == 0)
            {
                min = new double[3];
                max = new double[3];
            }

            double height = frmDXFFileOption.TextHeight;
            using (StreamWriter sw = new StreamWriter(path, false, Encoding.ASCII))
            {
                Group(sw, 0, "SECTION");
                Group(sw, 2, "HEADER");
                Group(sw, 9, "$ACADVER");
                Group(sw, 1, "AC1009");
                Group(sw, 9, "$EXTMIN");
                Coords(sw, 10, min);
                Group(sw, 9, "$EXTMAX");
                Coords(sw, 10, max);
                Group(sw, 0, "ENDSEC");

                Group(sw, 0, "SECTION");
                Group(sw, 2, "ENTITIES");
                if (withLines)
                {
                    List<string> drawn = new List<string>();
                    foreach (BaseLine bl in Document.ProcessMain.BaselineList)
                    {
                        string key = string.CompareOrdinal(bl.StartStation, bl.EndStation) < 0 ? bl.StartStation + "\n" + bl.EndStation : bl.EndStation + "\n" + bl.StartStation;
                        if (!points.ContainsKey(bl.StartStation) || !points.ContainsKey(bl.EndStation) || drawn.Contains(key))
                        {
                            continue;
                        }
                        drawn.Add(key);
                        Group(sw, 0, "LINE");
                        Group(sw, 8, "BASELINES");
                        Coords(sw, 10, points[bl.StartStation]);
                        Coords(sw, 11, points[bl.EndStation]);
                    }
                }
                for (int i = 0; i < props.Count; i++)
                {
                    double[] xyz = points[props[i][0]];
                    Group(sw, 0, "POINT");
                    Group(sw, 8, "POINTS");
                    Coords(sw, 10, xyz);
                    Group(sw, 0, "TEXT");
                    Group(sw, 8, "NAMES");
                    Coords(sw, 10, new double[] { xyz[0] + height / 2, xyz[1] + height / 2, xyz[2] });
                    Group(sw, 40, N(height, 4));
                    Group(sw, 1, props[i][0]);
                }
                Group(sw, 0, "ENDSEC");
                Group(sw, 0, "EOF");
            }
        }

        /// <summary>A DXF group: its code line and its value line.</summary>
        private static void Group(StreamWriter sw, int code, string value)
        {
            sw.WriteLine(code.ToString(inv).PadLeft(3));
            sw.WriteLine(value);
        }

        /// <summary>The X, Y, Z groups of a point (codes code, code + 10, code + 20).</summary>
        private static void Coords(StreamWriter sw, int code, double[] xyz)
        {
            Group(sw, code, N(xyz[0], 4));
            Group(sw, code + 10, N(xyz[1], 4));
            Group(sw, code + 20, N(xyz[2], 4));
        }
    }
}
