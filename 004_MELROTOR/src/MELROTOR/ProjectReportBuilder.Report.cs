/*
 * Builds the project report as an ordered list of sections, each holding lines of text and tables,
 * and writes that list as plain text, HTML or a Word document; the PDF case is handed to
 * OutPutPDFReport. BuildSections first gathers the solved static baselines, counts the kinematic
 * ones, and fills the worstLine* and worstPt* fields. It then adds the title part and each section
 * whose isOutput* flag is on. The section builders read those worst-value fields, the project
 * detail fields and the flags, so all of them must be set before a report is built. For Word the
 * output path travels through the static myoutputPath, which OutPutReport sets and ExportWordFile
 * reads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using PostProcess;
using NetAdjust;
using Position;
using QUADATIA.CoordLib;
using Microsoft.Office.Interop.Word;

namespace MELROTOR
{
    /// <summary>
    /// The project report: a title part with the project details, then the sections that the isOutput* flags
    /// switch on (project properties, observation files, baseline results, repeated baselines and loops, network
    /// adjustment); isOutputAllDetailInfo adds the detail tables of the sections that are on.
    /// </summary>
    public partial class ProjectReportBuilder
    {
        /// <summary>
        /// Project details that the title part prints, set in frmExportWordProjectSetting; an empty project name
        /// prints the project folder's name.
        /// </summary>
        public static string ProjectName = "";
        /// <summary>
        /// Each of these details is added to the title part only when it is not empty. Remark is
        /// printed under the label "Remarks".
        /// </summary>
        public static string Company = "";
        public static string Surveyor = "";
        public static string Checker = "";
        public static string Remark = "";

        /// <summary>A part of the report: its title and its items, each a line of text or a ReportTable.</summary>
        private class ReportSection
        {
            public string Title;
            /// <summary>
            /// Every writer casts each item that is not a ReportTable to string, so an item of any
            /// other type throws InvalidCastException when the report is written.
            /// </summary>
            public List<object> Items = new List<object>();

            public ReportSection(string title)
            {
                Title = title;
            }
        }

        /// <summary>
        /// Rows must hold exactly as many cells as Head. The Word writer reads Head.Length cells
        /// from each row, and the text writer sizes its width array by Head.Length, so a row that
        /// is shorter or longer throws.
        /// </summary>
        private class ReportTable
        {
            public string[] Head;
            public List<string[]> Rows = new List<string[]>();

            public ReportTable(params string[] head)
            {
                Head = head;
            }
        }

        /// <summary>
        /// Writes the project report into ProcessMain.ProInfo.ReportDirect as title + ".txt" (type 0), ".htm" (1),
        /// ".doc" (2, through Word) or ".pdf" (3, through OutPutPDFReport); path is the file written.
        /// </summary>
        public static void OutPutReport(int type, string title, PostProjectDoc ProcessMain, NetAdjustMain AjustMain, out string path, NetAdjustConfig adjcfg)
        {
            // The title is appended to dir with no separator, so ReportDirect must end with one.
            // For example, "…\\Report\\" + "Job" + ".txt" gives "…\\Report\\Job.txt".
            string dir = ProcessMain.ProInfo.ReportDirect;
            // Creates the folder and any missing parent folders. An existing folder is left as it
            // is.
            Directory.CreateDirectory(dir);
            PrjReportArgs args = new PrjReportArgs();
            args.Title = title;
            args.ProcessMain = ProcessMain;
            args.AjustMain = AjustMain;
            args.adjcfg = adjcfg;
            switch (type)
            {
                case 0:
                    path = dir + title + ".txt";
                    // The text and HTML cases each build their sections on the spot, and that
                    // build also resets and refills the worst-line and worst-point fields.
                    WriteTextReport(path, BuildSections(args));
                    break;
                case 1:
                    path = dir + title + ".htm";
                    WriteHtmlReport(path, BuildSections(args));
                    break;
                case 2:
                    // ExportWordFile takes only args, so the target path is handed over through
                    // myoutputPath. It must be set before the call and is read back afterwards.
                    myoutputPath = dir + title + ".doc";
                    ExportWordFile(args);
                    path = myoutputPath;
                    break;
                case 3:
                    path = dir + title + ".pdf";
                    // The PDF case gets the raw arguments rather than args, and no sections are
                    // built here.
                    OutPutPDFReport(title, ProcessMain, AjustMain, path, adjcfg);
                    break;
                default:
                    // Any other type throws, but only after the report folder has been created.
                    throw new ArgumentOutOfRangeException("type");
            }
        }

        /// <summary>Writes the report with Word and saves it to myoutputPath.</summary>
        public static void ExportWordFile(PrjReportArgs args)
        {
            // The sections are built before Word is started, so an exception while building leaves
            // no Word instance open.
            List<ReportSection> sections = BuildSections(args);
            WordReportBuilder word = new WordReportBuilder();
            // CreateWord runs outside the try block, so if it throws, CloseWord is not called.
            word.CreateWord();
            try
            {
                word.AddHeader(args.Title);
                foreach (ReportSection section in sections)
                {
                    word.WriteTitleLine(section.Title);
                    foreach (object item in section.Items)
                    {
                        ReportTable t = item as ReportTable;
                        if (t == null)
                        {
                            word.WriteLine((string)item);
                            continue;
                        }
                        // The table gets one extra row for the head. Rows and cells are numbered
                        // from 1, so the head fills row 1 and data row r fills row r + 2 (r = 0
                        // gives row 2).
                        Table table = word.InsertTable(t.Rows.Count + 1, t.Head.Length);
                        for (int c = 0; c < t.Head.Length; c++)
                        {
                            // The last argument is 1 for head cells and 0 for data cells.
                            word.WriteTable(table, 1, c + 1, t.Head[c], 1);
                        }
                        for (int r = 0; r < t.Rows.Count; r++)
                        {
                            for (int c = 0; c < t.Head.Length; c++)
                            {
                                word.WriteTable(table, r + 2, c + 1, t.Rows[r][c], 0);
                            }
                        }
                        word.Move2End();
                        word.NewLine();
                    }
                }
                // Saves to myoutputPath. A caller that uses ExportWordFile directly, without going
                // through OutPutReport, has to set that field first.
                word.SaveWord(myoutputPath);
            }
            finally
            {
                // Runs whether the save succeeded or threw, so the Word instance opened by
                // CreateWord is closed in both cases.
                word.CloseWord();
            }
        }

        private static void WriteTextReport(string path, List<ReportSection> sections)
        {
            // Overwrites any existing file. Encoding.UTF8 writes a byte order mark at the start.
            using (StreamWriter sw = new StreamWriter(path, false, Encoding.UTF8))
            {
                for (int i = 0; i < sections.Count; i++)
                {
                    // Puts a blank line between sections but none before the first.
                    if (i > 0)
                    {
                        sw.WriteLine();
                    }
                    sw.WriteLine(sections[i].Title);
                    // Underlines the title with as many characters as it has: '=' for the first
                    // section (the report title) and '-' for the rest. For example, "Baseline
                    // results" is 16 characters, so it gets 16 dashes.
                    sw.WriteLine(new string(i == 0 ? '=' : '-', sections[i].Title.Length));
                    foreach (object item in sections[i].Items)
                    {
                        ReportTable t = item as ReportTable;
                        if (t == null)
                        {
                            sw.WriteLine((string)item);
                            continue;
                        }
                        int[] widths = new int[t.Head.Length];
                        // Works on a copy so that putting the head in front of the rows does not
                        // change t.Rows.
                        List<string[]> all = new List<string[]>(t.Rows);
                        all.Insert(0, t.Head);
                        foreach (string[] row in all)
                        {
                            for (int c = 0; c < row.Length; c++)
                            {
                                // Each column is as wide as its longest cell, head included.
                                widths[c] = Math.Max(widths[c], row[c].Length);
                            }
                        }
                        for (int r = 0; r < all.Count; r++)
                        {
                            StringBuilder sb = new StringBuilder();
                            for (int c = 0; c < widths.Length; c++)
                            {
                                // The first column is left-aligned. Every other column is preceded
                                // by two spaces and right-aligned, so numbers written with the
                                // same format line up. For example, with widths {5, 3}, the row
                                // {"A", "12"} becomes "A    " + "   12".
                                sb.Append(c == 0 ? all[r][c].PadRight(widths[c]) : "  " + all[r][c].PadLeft(widths[c]));
                            }
                            // TrimEnd drops the padding that a left-aligned last cell would leave,
                            // as in a table with a single column.
                            sw.WriteLine(sb.ToString().TrimEnd());
                            if (r == 0)
                            {
                                // The rule under the head uses the untrimmed length, so it spans
                                // the whole table: the sum of the widths plus two for each column
                                // after the first.
                                sw.WriteLine(new string('-', sb.Length));
                            }
                        }
                        // Puts a blank line after each table before the next item.
                        sw.WriteLine();
                    }
                }
            }
        }

        private static void WriteHtmlReport(string path, List<ReportSection> sections)
        {
            // UTF8Encoding(false) writes no byte order mark. The meta tag declares the charset
            // instead.
            using (StreamWriter sw = new StreamWriter(path, false, new UTF8Encoding(false)))
            {
                sw.WriteLine("<!DOCTYPE html>");
                // Takes the page title from the first section. BuildSections puts the title part
                // first, so the list is not empty here.
                sw.WriteLine("<html><head><meta charset=\"utf-8\"><title>" + WebUtility.HtmlEncode(sections[0].Title) + "</title>");
                // The style right-aligns every cell and left-aligns the first column, matching the
                // layout of the text report.
                sw.WriteLine("<style>body{font-family:sans-serif;font-size:10pt} table{border-collapse:collapse;margin:4px 0 12px}" +
                             " th,td{border:1px solid #888;padding:2px 6px;text-align:right} th{background:#eee} td:first-child{text-align:left}</style>");
                sw.WriteLine("</head><body>");
                for (int i = 0; i < sections.Count; i++)
                {
                    // The first section, the report title, is an h1 and every later section is an
                    // h2.
                    string h = i == 0 ? "h1" : "h2";
                    sw.WriteLine("<" + h + ">" + WebUtility.HtmlEncode(sections[i].Title) + "</" + h + ">");
                    foreach (object item in sections[i].Items)
                    {
                        ReportTable t = item as ReportTable;
                        if (t == null)
                        {
                            // Each line of text becomes its own paragraph. Encoding it makes
                            // characters such as < and & in names show up literally.
                            sw.WriteLine("<p>" + WebUtility.HtmlEncode((string)item) + "</p>");
                            continue;
                        }
                        sw.WriteLine("<table>");
                        sw.WriteLine("<tr><th>" + string.Join("</th><th>", Encode(t.Head)) + "</th></tr>");
                        foreach (string[] row in t.Rows)
                        {
                            sw.WriteLine("<tr><td>" + string.Join("</td><td>", Encode(row)) + "</td></tr>");
                        }
                        sw.WriteLine("</table>");
                    }
                }
                sw.WriteLine("</body></html>");
            }
        }

        /// <summary>
        /// Returns a new array of HTML-encoded cells and leaves the input array as it is.
        /// </summary>
        private static string[] Encode(string[] cells)
        {
            string[] result = new string[cells.Length];
            for (int i = 0; i < cells.Length; i++)
            {
                result[i] = WebUtility.HtmlEncode(cells[i]);
            }
            return result;
        }

        /// <summary>The title part and the sections the flags switch on; sets the worst line and worst point.</summary>
        private static List<ReportSection> BuildSections(PrjReportArgs args)
        {
            PostProjectDoc doc = args.ProcessMain;
            List<StaticLine> lines = new List<StaticLine>();
            int dynamicLines = 0;
            // Only solved static baselines are kept for the report. Kinematic baselines are only
            // counted, and unsolved static baselines are skipped.
            foreach (BaseLine bl in doc.BaselineList)
            {
                if (bl is StaticLine && ((StaticLine)bl).IsHaveSolved)
                {
                    lines.Add((StaticLine)bl);
                }
                else if (bl is DynamicLine)
                {
                    dynamicLines++;
                }
            }
            // The worst baseline and the worst point are found whether or not their sections are
            // on. They must be found before the sections are built, because BaselineSection and
            // AdjustSection read the fields these calls set.
            FindWorstLine(lines);
            // The adjustment results are gathered once and shared by FindWorstPoint and
            // AdjustSection.
            List<KeyValuePair<string, AdjustBaseResult>> results = AdjustResults(args.AjustMain);
            FindWorstPoint(results);

            List<ReportSection> sections = new List<ReportSection>();
            ReportSection title = new ReportSection(args.Title);
            // The trailing separator is trimmed because Path.GetFileName of a path ending in one
            // returns an empty string. For example, "…\\Site1\\" becomes "…\\Site1", which gives
            // "Site1".
            string name = ProjectName != "" ? ProjectName : Path.GetFileName(doc.ProInfo.ProMainDirect.TrimEnd(Path.DirectorySeparatorChar));
            title.Items.Add("Project name: " + name);
            // Pairs of label and value; the loop below skips pairs whose value is empty.
            string[,] details = { { "Company", Company }, { "Surveyor", Surveyor }, { "Checker", Checker }, { "Remarks", Remark } };
            for (int i = 0; i < details.GetLength(0); i++)
            {
                if (details[i, 1] != "")
                {
                    title.Items.Add(details[i, 0] + ": " + details[i, 1]);
                }
            }
            // The report time is the local clock at the moment the sections are built.
            title.Items.Add("Report time: " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            sections.Add(title);

            // Sections are added in this fixed order, whichever flags are on.
            if (isOutputProjectPro)
            {
                // Passes the number of solved static baselines, not the number of every static
                // baseline in the project.
                sections.Add(ProjectSection(doc, lines.Count, dynamicLines));
            }
            if (isOutputObsfile)
            {
                sections.Add(ObsFileSection(doc));
            }
            if (isOutputbsresult)
            {
                sections.Add(BaselineSection(lines));
            }
            if (isOutputrtbsloop)
            {
                sections.Add(RepeatAndLoopSection(lines));
            }
            if (isOutputnetadjust)
            {
                sections.Add(AdjustSection(args, results));
            }
            return sections;
        }

        private static string M(double v)
        {
            // Four decimals, formatted with the current culture. The table heads give the unit.
            return v.ToString("f4");
        }

        private static string Time(GPSData.GPStime t)
        {
            return t.datetime.ToString("yyyy-MM-dd HH:mm:ss");
        }

        private static double Std(double sx, double sy, double sz)
        {
            // The root of the sum of squares. It serves as the 3-D deviation of a line or point
            // and also as the length of a difference or misclosure vector; for example, (0.003,
            // 0.004, 0) gives 0.005.
            return Math.Sqrt(sx * sx + sy * sy + sz * sz);
        }

        /// <summary>Length over standard deviation, printed as 1:N (0 when the deviation is 0).</summary>
        private static Int64 Relative(double length, double std)
        {
            // The quotient is truncated to a whole number. For example, a 1234.5 m line with
            // deviation 0.005 gives 246900, printed as 1:246900.
            return std > 0 ? (Int64)(length / std) : 0;
        }

        private static ReportSection ProjectSection(PostProjectDoc doc, int staticLines, int dynamicLines)
        {
            ReportSection s = new ReportSection("Project properties");
            QUADATIADatumPar datum = doc.ProInfo.myDatumPar;
            QUADATIATempPar temp = doc.ProInfo.myTempPar;
            s.Items.Add("Project folder: " + doc.ProInfo.ProMainDirect);
            // An empty datum name prints as "(default)".
            s.Items.Add("Coordinate system: " + (doc.ProInfo.datumName != "" ? doc.ProInfo.datumName : "(default)"));
            // the datum is null after a failed datum read (QUADATIADatumPar's != compares contents)
            if ((object)datum != null)
            {
                // Takes the ellipsoid from the template's table when LocalEllips is a valid index
                // into it. Otherwise it falls back to the name, semi-major axis and flattening
                // stored on the datum itself.
                if (temp != null && temp.pEllipser != null && datum.LocalEllips >= 0 && datum.LocalEllips < temp.pEllipser.Length)
                {
                    QUADATIAEllipser e = temp.pEllipser[datum.LocalEllips];
                    s.Items.Add("Local ellipsoid: " + e.Name + " (a = " + e.A.ToString("f3") + " m, 1/f = " + e.F.ToString("f9") + ")");
                }
                else
                {
                    s.Items.Add("Local ellipsoid: " + datum.LocalEllipsoid + " (a = " + datum.LEAxis.ToString("f3") + " m, 1/f = " + datum.LEOblate.ToString("f9") + ")");
                }
                // Shows the projection's name when ProjModel indexes ProjectionEnumString, and
                // otherwise its number.
                string projection = datum.ProjModel >= 0 && datum.ProjModel < Coord.ProjectionEnumString.Length ? Coord.ProjectionEnumString[datum.ProjModel] : datum.ProjModel.ToString();
                s.Items.Add("Projection: " + projection + ", central meridian " + Coord.RadianStrOut((int)CoordDataTypeEnum.DMS, datum.PPs.Lo, false));
            }
            s.Items.Add("Counts: " + doc.ObsFileList.Count + " observation files, " + doc.StationList.Count + " stations, " +
                        staticLines + " solved static baselines, " + dynamicLines + " kinematic baselines");
            // The station table is added only when detail output is on.
            if (isOutputAllDetailInfo)
            {
                ReportTable t = new ReportTable("Station", "Marker", "Latitude", "Longitude", "Height (m)", "N (m)", "E (m)", "U (m)", "Antenna (m)");
                foreach (Station st in doc.StationList)
                {
                    // Each row has nine cells, one for each column of the head.
                    t.Rows.Add(new string[] { st.StationName, st.MarkerNumber,
                        Coord.RadianStrOut((int)CoordDataTypeEnum.DMS, st.WGSGeoPosition.b, true),
                        Coord.RadianStrOut((int)CoordDataTypeEnum.DMS, st.WGSGeoPosition.l, false), M(st.WGSGeoPosition.h),
                        M(st.LocalPlanePosition.n), M(st.LocalPlanePosition.e), M(st.LocalPlanePosition.u), M(st.AntennaHeight) });
                }
                s.Items.Add("Stations (WGS-84 and local grid):");
                s.Items.Add(t);
            }
            return s;
        }

        private static ReportSection ObsFileSection(PostProjectDoc doc)
        {
            ReportSection s = new ReportSection("Observation files");
            // The summary table of files is added in every case. The table of approximate
            // positions below needs the detail flag.
            ReportTable t = new ReportTable("File", "Station", "Receiver", "Antenna", "Ant. height (m)", "Start (GPS)", "End (GPS)", "Interval (s)", "Epochs");
            foreach (ObsFile f in doc.ObsFileList)
            {
                t.Rows.Add(new string[] { f.ObsFileName, f.StationName, f.ReceiverType, f.AntennaType, M(f.AntennaHeight),
                    Time(f.StartTime), Time(f.EndTime), f.Interval.ToString("f1"), f.EpochCount.ToString() });
            }
            s.Items.Add(t);
            if (isOutputAllDetailInfo)
            {
                ReportTable d = new ReportTable("File", "Approx. X (m)", "Approx. Y (m)", "Approx. Z (m)", "Observation types");
                foreach (ObsFile f in doc.ObsFileList)
                {
                    // The observation types are joined into one cell, separated by spaces.
                    d.Rows.Add(new string[] { f.ObsFileName, M(f.ApproxPosition.x), M(f.ApproxPosition.y), M(f.ApproxPosition.z),
                        string.Join(" ", f.ObsTypes.ToArray()) });
                }
                s.Items.Add("Approximate positions (WGS-84):");
                s.Items.Add(d);
            }
            return s;
        }

        private static void FindWorstLine(List<StaticLine> lines)
        {
            // Resets the fields first so that values from an earlier report do not carry over.
            // With no lines, the name stays "" and BaselineSection leaves out the worst-baseline
            // line.
            worstLineName = "";
            worstLine_xStd = worstLine_yStd = worstLine_zStd = worstLine_Std = 0;
            worstLine_Relative = 0;
            foreach (StaticLine l in lines)
            {
                double std = Std(l.StdX, l.StdY, l.StdZ);
                // The worst line is the one with the largest 3-D deviation. The strict > keeps the
                // first of equal lines, and the empty-name test makes the first line the starting
                // candidate even when its deviation is 0.
                if (worstLineName == "" || std > worstLine_Std)
                {
                    worstLineName = l.LineName;
                    worstLine_xStd = l.StdX;
                    worstLine_yStd = l.StdY;
                    worstLine_zStd = l.StdZ;
                    worstLine_Std = std;
                    worstLine_Relative = Relative(l.Length, std);
                }
            }
        }

        private static ReportSection BaselineSection(List<StaticLine> lines)
        {
            ReportSection s = new ReportSection("Baseline results");
            ReportTable t = new ReportTable("Baseline", "From", "To", "DX (m)", "DY (m)", "DZ (m)", "Length (m)", "StdX (m)", "StdY (m)", "StdZ (m)", "Relative");
            foreach (StaticLine l in lines)
            {
                // The relative precision prints as 1:0 when all three deviations are 0.
                t.Rows.Add(new string[] { l.LineName, l.StartStation, l.EndStation, M(l.DX), M(l.DY), M(l.DZ), M(l.Length),
                    M(l.StdX), M(l.StdY), M(l.StdZ), "1:" + Relative(l.Length, Std(l.StdX, l.StdY, l.StdZ)) });
            }
            s.Items.Add(t);
            // Only printed when FindWorstLine found at least one solved line.
            if (worstLineName != "")
            {
                s.Items.Add("Worst baseline: " + worstLineName + "  StdX " + M(worstLine_xStd) + " m, StdY " + M(worstLine_yStd) +
                            " m, StdZ " + M(worstLine_zStd) + " m, Std " + M(worstLine_Std) + " m, relative precision 1:" + worstLine_Relative);
            }
            if (isOutputAllDetailInfo)
            {
                ReportTable d = new ReportTable("Baseline", "Start file", "End file", "Common start (GPS)", "Common end (GPS)", "Common epochs");
                foreach (StaticLine l in lines)
                {
                    d.Rows.Add(new string[] { l.LineName, l.StartObsFile, l.EndObsFile, Time(l.StartTime), Time(l.EndTime), l.CommonEpochs.ToString() });
                }
                s.Items.Add("Baseline observations:");
                s.Items.Add(d);
            }
            return s;
        }

        /// <summary>The vector of the line from station "from" to the other end.</summary>
        private static double[] Vector(StaticLine l, string from)
        {
            // The sign is +1 only when from is the line's StartStation; any other value gives the
            // negated vector. For example, for a line A→B with DX 10, Vector(l, "B") gives DX -10.
            double sign = l.StartStation == from ? 1 : -1;
            return new double[] { sign * l.DX, sign * l.DY, sign * l.DZ };
        }

        private static string PairKey(string a, string b)
        {
            // Orders the two names ordinally so that A-B and B-A give the same key. For example,
            // PairKey("P2", "P1") gives "P1\nP2". The newline is where the key is split again in
            // RepeatAndLoopSection.
            return string.CompareOrdinal(a, b) < 0 ? a + "\n" + b : b + "\n" + a;
        }

        private static ReportSection RepeatAndLoopSection(List<StaticLine> lines)
        {
            ReportSection s = new ReportSection("Repeated baselines and loops");
            // Groups the lines by their unordered station pair and collects each station name
            // once.
            Dictionary<string, List<StaticLine>> pairs = new Dictionary<string, List<StaticLine>>();
            List<string> stations = new List<string>();
            foreach (StaticLine l in lines)
            {
                string key = PairKey(l.StartStation, l.EndStation);
                if (!pairs.ContainsKey(key))
                {
                    pairs[key] = new List<StaticLine>();
                }
                pairs[key].Add(l);
                foreach (string st in new string[] { l.StartStation, l.EndStation })
                {
                    if (!stations.Contains(st))
                    {
                        stations.Add(st);
                    }
                }
            }
            // The ordinal sort makes a < b < c in the loop search below, so each triangle of
            // stations is visited only once.
            stations.Sort(string.CompareOrdinal);

            // baselines measured more than once between the same stations: each pair of them, the difference of
            // their vectors taken in the same direction
            ReportTable rep = new ReportTable("Stations", "Baseline 1", "Baseline 2", "dX (m)", "dY (m)", "dZ (m)", "dS (m)", "Length (m)", "Relative (ppm)");
            foreach (KeyValuePair<string, List<StaticLine>> pair in pairs)
            {
                // from is the ordinally smaller station of the pair and to is the other one.
                string from = pair.Key.Substring(0, pair.Key.IndexOf('\n'));
                string to = pair.Key.Substring(from.Length + 1);
                for (int i = 0; i < pair.Value.Count; i++)
                {
                    for (int j = i + 1; j < pair.Value.Count; j++)
                    {
                        // Both vectors are taken from the same station, so lines measured in
                        // opposite directions can be compared. For example, A→B with DX 100.000
                        // and B→A with DX -100.004 become 100.000 and 100.004, so dx is 0.004.
                        double[] v1 = Vector(pair.Value[i], from), v2 = Vector(pair.Value[j], from);
                        double dx = v2[0] - v1[0], dy = v2[1] - v1[1], dz = v2[2] - v1[2];
                        double ds = Std(dx, dy, dz);
                        // The relative value is in parts per million of the first line's length.
                        // For example, a ds of 0.005 over 1000 m gives 5.00.
                        rep.Rows.Add(new string[] { from + " - " + to, Session(pair.Value[i]), Session(pair.Value[j]),
                            M(dx), M(dy), M(dz), M(ds), M(pair.Value[i].Length), (ds / pair.Value[i].Length * 1e6).ToString("f2") });
                    }
                }
            }
            s.Items.Add("Repeated baselines:");
            // Adds a line of text in place of the table when no pair was measured twice.
            s.Items.Add(rep.Rows.Count > 0 ? (object)rep : "No repeated baselines.");

            // the loops (triangles) the baselines form: one loop for each choice of a baseline on each side
            ReportTable loops = new ReportTable("Loop", "Stations", "Type", "Wx (m)", "Wy (m)", "Wz (m)", "Ws (m)", "Perimeter (m)", "Relative (ppm)");
            ReportTable used = new ReportTable("Loop", "Baseline", "Files");
            // Only station pairs that have a baseline are followed. Every combination of the lines
            // on the three sides gives its own loop.
            for (int a = 0; a < stations.Count; a++)
            {
                for (int b = a + 1; b < stations.Count; b++)
                {
                    List<StaticLine> ab;
                    if (!pairs.TryGetValue(PairKey(stations[a], stations[b]), out ab))
                    {
                        continue;
                    }
                    for (int c = b + 1; c < stations.Count; c++)
                    {
                        List<StaticLine> bc, ca;
                        if (!pairs.TryGetValue(PairKey(stations[b], stations[c]), out bc) ||
                            !pairs.TryGetValue(PairKey(stations[c], stations[a]), out ca))
                        {
                            continue;
                        }
                        foreach (StaticLine l1 in ab)
                        {
                            foreach (StaticLine l2 in bc)
                            {
                                foreach (StaticLine l3 in ca)
                                {
                                    // The vectors run a→b, b→c and c→a, so their sum is the loop's
                                    // misclosure W, which is zero for a loop that closes exactly.
                                    double[] v1 = Vector(l1, stations[a]), v2 = Vector(l2, stations[b]), v3 = Vector(l3, stations[c]);
                                    double wx = v1[0] + v2[0] + v3[0], wy = v1[1] + v2[1] + v3[1], wz = v1[2] + v2[2] + v3[2];
                                    double ws = Std(wx, wy, wz);
                                    double perimeter = l1.Length + l2.Length + l3.Length;
                                    // A loop is called synchronous when all three lines share a
                                    // time window, meaning the latest start comes before the
                                    // earliest end. For example, starts of 8:00, 8:10 and 8:05
                                    // with ends of 10:00, 9:50 and 9:55 give 8:10 < 9:50, so the
                                    // loop is synchronous.
                                    DateTime start = Max(Max(l1.StartTime.datetime, l2.StartTime.datetime), l3.StartTime.datetime);
                                    DateTime end = Min(Min(l1.EndTime.datetime, l2.EndTime.datetime), l3.EndTime.datetime);
                                    // The loop number is the row's position counted from 1. It is
                                    // repeated in the used table to tie each baseline to its loop.
                                    string no = (loops.Rows.Count + 1).ToString();
                                    loops.Rows.Add(new string[] { no, stations[a] + " - " + stations[b] + " - " + stations[c],
                                        start < end ? "synchronous" : "asynchronous", M(wx), M(wy), M(wz), M(ws), M(perimeter),
                                        (ws / perimeter * 1e6).ToString("f2") });
                                    // Adds three rows to the used table for each loop, one for
                                    // each of its baselines.
                                    foreach (StaticLine l in new StaticLine[] { l1, l2, l3 })
                                    {
                                        used.Rows.Add(new string[] { no, l.LineName, Session(l) });
                                    }
                                }
                            }
                        }
                    }
                }
            }
            s.Items.Add("Loop closures:");
            s.Items.Add(loops.Rows.Count > 0 ? (object)loops : "No loops.");
            // The list of loop baselines needs the detail flag and at least one loop.
            if (isOutputAllDetailInfo && loops.Rows.Count > 0)
            {
                s.Items.Add("Baselines of the loops:");
                s.Items.Add(used);
            }
            return s;
        }

        private static string Session(StaticLine l)
        {
            // Names the two observation files of the line, separated by " / ".
            return l.StartObsFile + " / " + l.EndObsFile;
        }

        private static DateTime Max(DateTime a, DateTime b)
        {
            return a > b ? a : b;
        }

        private static DateTime Min(DateTime a, DateTime b)
        {
            return a < b ? a : b;
        }

        private static List<KeyValuePair<string, AdjustBaseResult>> AdjustResults(NetAdjustMain adjust)
        {
            List<KeyValuePair<string, AdjustBaseResult>> results = new List<KeyValuePair<string, AdjustBaseResult>>();
            // A null adjustment or result manager gives an empty list.
            if (adjust != null && adjust.AdjustResultMa != null)
            {
                AdjustResultManage ma = adjust.AdjustResultMa;
                string[] names = { "Free network adjustment", "WGS-84 constrained adjustment", "Local constrained adjustment", "2-D adjustment" };
                AdjustBaseResult[] all = { ma.AdjustResultFree, ma.AdjustResult84Cont, ma.AdjustResultLocalCont, ma.AdjustResult2D };
                // Results are listed in a fixed order (free, WGS-84 constrained, local
                // constrained, 2-D), and the ones that are null are left out.
                for (int i = 0; i < all.Length; i++)
                {
                    if (all[i] != null)
                    {
                        results.Add(new KeyValuePair<string, AdjustBaseResult>(names[i], all[i]));
                    }
                }
            }
            return results;
        }

        private static void FindWorstPoint(List<KeyValuePair<string, AdjustBaseResult>> results)
        {
            // Resets the fields, then searches the points of every result. A point that appears in
            // several results is weighed once for each of them, and the strict > keeps the first
            // of equal values.
            worstPtName = "";
            worstPt_xStd = worstPt_yStd = worstPt_zStd = worstPt_Std = 0;
            foreach (KeyValuePair<string, AdjustBaseResult> r in results)
            {
                foreach (AdjustedPoint p in r.Value.UsedPoints)
                {
                    double std = Std(p.StdX, p.StdY, p.StdZ);
                    if (worstPtName == "" || std > worstPt_Std)
                    {
                        worstPtName = p.PName;
                        worstPt_xStd = p.StdX;
                        worstPt_yStd = p.StdY;
                        worstPt_zStd = p.StdZ;
                        worstPt_Std = std;
                    }
                }
            }
        }

        private static ReportSection AdjustSection(PrjReportArgs args, List<KeyValuePair<string, AdjustBaseResult>> results)
        {
            ReportSection s = new ReportSection("Network adjustment");
            // The fixed station is printed only when a configuration is given and its FixedStation
            // is not empty.
            if (args.adjcfg != null && args.adjcfg.FixedStation != "")
            {
                s.Items.Add("Fixed station: " + args.adjcfg.FixedStation);
            }
            if (args.AjustMain != null)
            {
                s.Items.Add("Control points: " + args.AjustMain.ControlPoints.Count);
            }
            // With no results, a line of text replaces the tables, and the worst-point line is
            // also left out because FindWorstPoint found no point.
            if (results.Count == 0)
            {
                s.Items.Add("No adjustment results.");
            }
            foreach (KeyValuePair<string, AdjustBaseResult> r in results)
            {
                // Sigma0 is printed with three decimals.
                s.Items.Add(r.Key + ": sigma0 " + r.Value.Sigma0.ToString("f3") + ", degrees of freedom " + r.Value.Freedom);
                ReportTable t = new ReportTable("Point", "X (m)", "Y (m)", "Z (m)", "StdX (m)", "StdY (m)", "StdZ (m)", "N (m)", "E (m)", "U (m)");
                ReportTable d = new ReportTable("Point", "Latitude", "Longitude", "Height (m)");
                foreach (AdjustedPoint p in r.Value.UsedPoints)
                {
                    t.Rows.Add(new string[] { p.PName, M(p.WGS84PosAjusted.x), M(p.WGS84PosAjusted.y), M(p.WGS84PosAjusted.z),
                        M(p.StdX), M(p.StdY), M(p.StdZ), M(p.LocalPosAjusted.n), M(p.LocalPosAjusted.e), M(p.LocalPosAjusted.u) });
                    // The geodetic position is derived from the adjusted WGS-84 XYZ. It is
                    // computed for each point even when the detail table is not added.
                    GeoPosition g = p.WGS84PosAjusted.ConvertToGeoPosition();
                    d.Rows.Add(new string[] { p.PName, Coord.RadianStrOut((int)CoordDataTypeEnum.DMS, g.b, true),
                        Coord.RadianStrOut((int)CoordDataTypeEnum.DMS, g.l, false), M(g.h) });
                }
                s.Items.Add(t);
                if (isOutputAllDetailInfo)
                {
                    s.Items.Add("Adjusted geodetic positions (WGS-84):");
                    s.Items.Add(d);
                }
            }
            // The worst point comes from all results together and is printed once, after the last
            // result.
            if (worstPtName != "")
            {
                s.Items.Add("Worst point: " + worstPtName + "  StdX " + M(worstPt_xStd) + " m, StdY " + M(worstPt_yStd) +
                            " m, StdZ " + M(worstPt_zStd) + " m, Std " + M(worstPt_Std) + " m");
            }
            return s;
        }
    }
}
