/*
 * Builds small projects in memory or from sample files, then checks what ProjectReportBuilder,
 * frmExport, GisDynamicInfoExport and the workspace's tree commands write: text, HTML, Word and
 * PDF project reports, the repeated-baseline and loop report, kinematic tracks in text and binary,
 * and a single point positioning log. ProjectReportBuilder's section flags and title parts are
 * static, so tests set them and Dispose turns every flag back on and clears the name and company.
 * Reports are read back as text, and Word tables are read through Cells from the lines tagged
 * CELL.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using GPSData;
using MELROTOR;
using PostProcess;
using Position;
using Xunit;

namespace MELROTOR.Tests
{
    public class ReportTests : IDisposable
    {
        /// <summary>
        /// Radians per degree, since positions are held in radians.
        /// </summary>
        private static readonly double Deg = Math.PI / 180;
        private const string Title = "Project report";

        public void Dispose()
        {
            // All flags on is the state the other tests start from.
            SetFlags(true, true, true, true, true, true);
            ProjectReportBuilder.ProjectName = ProjectReportBuilder.Company = "";
        }

        private static void SetFlags(bool pro, bool obs, bool bs, bool loop, bool adjust, bool detail)
        {
            ProjectReportBuilder.isOutputProjectPro = pro;
            ProjectReportBuilder.isOutputObsfile = obs;
            ProjectReportBuilder.isOutputbsresult = bs;
            ProjectReportBuilder.isOutputrtbsloop = loop;
            ProjectReportBuilder.isOutputnetadjust = adjust;
            ProjectReportBuilder.isOutputAllDetailInfo = detail;
        }

        /// <summary>
        /// Builds a solved baseline with a diagonal covariance; the observation file names are the
        /// station names plus .24O, which the repeated-baseline table lists.
        /// </summary>
        private static StaticLine Line(string from, string to, double dx, double dy, double dz, double variance)
        {
            StaticLine l = new StaticLine();
            l.StartStation = from;
            l.EndStation = to;
            l.LineName = from + "-" + to;
            l.StartObsFile = from + ".24O";
            l.EndObsFile = to + ".24O";
            l.DX = dx;
            l.DY = dy;
            l.DZ = dz;
            for (int k = 0; k < 3; k++)
            {
                // Only the diagonal is set, so the three components are uncorrelated and share one
                // variance.
                l.Covariance[k, k] = variance;
            }
            l.IsHaveSolved = true;
            return l;
        }

        /// <summary>
        /// Stations A, B, C; baselines A-B, B-C, A-C (closure -3, 0, 4 mm, the worst line) and A-B again as B-A
        /// (2 mm longer); the free network adjusted.
        /// </summary>
        private static PostProjectDoc Triangle()
        {
            PostProjectDoc doc = ImportTests.NewProject();
            foreach (string name in new[] { "A", "B", "C" })
            {
                Station st = new Station();
                st.StationName = name;
                // All three stations share one position; only the baselines differ.
                st.WGSGeoPosition = new GeoPosition(30 * Deg, 114 * Deg, 50);
                doc.StationList.Add(st);
            }
            doc.BaselineList.Add(Line("A", "B", 100, 0, 0, 1e-6));
            doc.BaselineList.Add(Line("B", "C", 0, 100, 0, 1e-6));
            // A-B plus B-C gives (100, 100, 0), so A-C is off by 3 mm in x and 4 mm in z, a 5 mm
            // misclosure; its variance is 25 times the others'.
            doc.BaselineList.Add(Line("A", "C", 100.003, 100, -0.004, 2.5e-5));
            // B-A reverses A-B but is 2 mm longer, making a repeated pair whose difference is
            // 0.0020 m.
            doc.BaselineList.Add(Line("B", "A", -100.002, 0, 0, 1e-6));
            // Adjusted with the shared static adjuster, which the report calls also receive.
            Document.AjustMain.Adjust(doc);
            return doc;
        }

        /// <summary>The texts of the table cells of a document the Word stand-in saved.</summary>
        private static string[] Cells(string path)
        {
            // CELL lines are tab-separated, and their fifth field holds the cell text.
            return File.ReadAllLines(path).Where(l => l.StartsWith("CELL\t")).Select(l => l.Split('\t')[4]).ToArray();
        }

        [Theory]
        [InlineData(0, ".txt", true)]
        [InlineData(1, ".htm", false)]
        [InlineData(2, ".doc", true)]
        [InlineData(3, ".pdf", false)]
        public void ProjectReportHoldsTheSectionsTheFlagsSwitchOn(int type, string ext, bool first)
        {
            PostProjectDoc doc = Triangle();
            // In the first case project, baseline, adjustment and detail are on and observation
            // files and loops are off; the other case inverts all six.
            SetFlags(first, !first, first, !first, first, first);
            string path;
            ProjectReportBuilder.OutPutReport(type, Title, doc, Document.AjustMain, out path, Document.AjustMain.AjustConfig);

            // The path is ReportDirect followed directly by the title and the extension for the
            // type: 0 .txt, 1 .htm, 2 .doc, 3 .pdf.
            Assert.Equal(doc.ProInfo.ReportDirect + Title + ext, path);
            string text = File.ReadAllText(path);
            // Approximate positions and the loops' baseline listing are expected to be absent in
            // both cases.
            var expected = new[]
            {
                Tuple.Create("Project properties", first), Tuple.Create("WGS-84 and local grid", first),
                Tuple.Create("Observation files", !first), Tuple.Create("Approximate positions", false),
                Tuple.Create("Baseline results", first), Tuple.Create("Worst baseline: A-C", first), Tuple.Create("Baseline observations:", first),
                Tuple.Create("Repeated baselines and loops", !first), Tuple.Create("Baselines of the loops:", false),
                Tuple.Create("Network adjustment", first), Tuple.Create("Worst point: ", first), Tuple.Create("Adjusted geodetic positions", first),
            };
            foreach (var e in expected)
            {
                Assert.True(text.Contains(e.Item1) == e.Item2, e.Item1);
            }
            if (type == 3)
            {
                // The PDF is written without leaving a .doc behind in the report folder.
                Assert.StartsWith("%PDF-1.4", text);
                Assert.Empty(Directory.GetFiles(doc.ProInfo.ReportDirect, "*.doc"));
            }
        }

        [Fact]
        public void RepeatedBaselinesAndLoopsReportGivesDifferencesAndClosures()
        {
            PostProjectDoc doc = Triangle();
            using (frmExport form = new frmExport())
            {
                // Called with no arguments; the report goes to strRtbsandLoop.doc in ReportDirect.
                UiDriver.Call(form, "ExportRtBslineAndLoopsReport");
            }
            string path = doc.ProInfo.ReportDirect + Properties.Resources.strRtbsandLoop + ".doc";
            string text = File.ReadAllText(path);
            Assert.Contains("Project properties", text);
            Assert.DoesNotContain("Baseline results", text);
            Assert.DoesNotContain("Network adjustment", text);

            string[] cells = Cells(path);
            // The first Relative (ppm) header ends the repeated-baseline table's header row; the
            // cells after it are the pair, its two file orders and the 2 mm difference.
            int rep = Array.IndexOf(cells, "Relative (ppm)") + 1;
            Assert.Equal(new[] { "A - B", "A.24O / B.24O", "B.24O / A.24O", "0.0020" }, cells.Skip(rep).Take(4));
            // 0.002 m over 100 m is 2e-5, which is 20 ppm.
            Assert.Equal(new[] { "0.0020", "100.0000", "20.00" }, cells.Skip(rep + 6).Take(3));
            // loop 1 takes A-B, B-C, A-C: closure (-3, 0, 4) mm; loop 2 takes B-A instead
            int loop = Array.LastIndexOf(cells, "Relative (ppm)") + 1;
            Assert.Equal(new[] { "1", "A - B - C" }, cells.Skip(loop).Take(2));
            // Components of -3, 0 and 4 mm give a total closure of sqrt(9 + 16) = 5 mm.
            Assert.Equal(new[] { "-0.0030", "0.0000", "0.0040", "0.0050" }, cells.Skip(loop + 3).Take(4));
            // Loop 2 uses B-A reversed, (100.002, 0, 0), so its misclosure is (-1, 0, 4) mm and
            // sqrt(1 + 16) gives 0.0041 m.
            Assert.Equal(new[] { "2", "0.0041" }, new[] { cells[loop + 9], cells[loop + 15] });
            // The three flags are still on after the loops report.
            Assert.True(ProjectReportBuilder.isOutputObsfile && ProjectReportBuilder.isOutputbsresult && ProjectReportBuilder.isOutputnetadjust);
        }

        [Fact]
        public void DialogsSetTheSectionsAndTheTitlePart()
        {
            PostProjectDoc doc = Triangle();
            using (UiDriver ui = new UiDriver())
            {
                // One callback answers both dialogs: in the Word option dialog it clears the
                // network adjustment box, in the other it sets the company, and each is closed
                // with OK.
                ui.OnForm = f =>
                {
                    if (f is frmExportWordOption)
                    {
                        ((CheckBox)UiDriver.Field(f, "cbNetAdjust")).Checked = false;
                    }
                    else
                    {
                        ((TextBox)UiDriver.Field(f, "tbCompany")).Text = "ACME Survey";
                    }
                    ((Button)UiDriver.Field(f, "btOK")).PerformClick();
                };
                Assert.Equal(DialogResult.OK, new frmExportWordOption().ShowDialog());
                Assert.Equal(DialogResult.OK, new frmExportWordProjectSetting().ShowDialog());
            }
            string path;
            ProjectReportBuilder.OutPutReport(0, Title, doc, Document.AjustMain, out path, Document.AjustMain.AjustConfig);
            string text = File.ReadAllText(path);
            // The project name shown is the project folder's name; \r is stripped so the check
            // holds for either line ending.
            Assert.Contains("Project name: " + Path.GetFileName(doc.ProInfo.ProMainDirect) + "\n", text.Replace("\r", ""));
            Assert.Contains("Company: ACME Survey", text);
            Assert.Contains("Baseline results", text);
            // Clearing cbNetAdjust in the dialog drops the adjustment section from the next
            // report.
            Assert.DoesNotContain("Network adjustment", text);
        }

        [Theory]
        [InlineData("ExportProjectReport", true)]
        [InlineData("ExportRtBslineAndLoopsReport", false)]
        public void ProjectWithoutStationsOrBaselinesIsInvalid(string export, bool withStations)
        {
            // The loops export is tried on a project with neither stations nor baselines, and the
            // project report on one with stations but no baselines; both must be rejected.
            PostProjectDoc doc = withStations ? Triangle() : ImportTests.NewProject();
            doc.BaselineList.Clear();
            using (UiDriver ui = new UiDriver())
            using (frmExport form = new frmExport())
            {
                // ExportProjectReport takes the report type, 0 here; the loops export takes no
                // arguments.
                UiDriver.Call(form, export, export == "ExportProjectReport" ? new object[] { 0 } : new object[0]);
                Assert.Equal(new[] { Properties.Resources.strProjectInvalid }, ui.Messages);
            }
            // Nothing at all may be written to the report folder.
            Assert.Empty(Directory.GetFiles(doc.ProInfo.ReportDirect));
        }

        private static DynamicLine Kinematic(DynamicSloveMode mode)
        {
            // One epoch with a fixed time, position and quality; RTD puts it into the EpochResults
            // of an RTD result, and any other mode puts it into the GoResults of a PPK result.
            OneRTKResult e = new OneRTKResult();
            e.Gt = new GPStime(new DateTime(2024, 3, 5, 12, 3, 4, 250));
            // Latitude and longitude are stored in radians; the binary export writes them back
            // unchanged.
            e.b = 30.5 * Deg;
            e.l = -114.25 * Deg;
            e.h = 50.123;
            e.N = 3377000.1234;
            e.E = 500000.5678;
            e.U = 50.1234;
            e.Std_Hori = 30;
            e.Std_Ver = 40;
            e.Status = 4;
            e.Dop = 15;
            e.SateNum = 9;
            DynamicLine line = new DynamicLine();
            line.SolveResultManage.SolveMode = mode;
            if (mode == DynamicSloveMode.RTD)
            {
                DynamicSloveRTDResult rtd = new DynamicSloveRTDResult();
                rtd.EpochResults.Add(e);
                line.SolveResultManage.DynamicResultList.Add(rtd);
            }
            else
            {
                DynamicSlovePPKResult ppk = new DynamicSlovePPKResult();
                ppk.GoResults.Add(e);
                line.SolveResultManage.DynamicResultList.Add(ppk);
            }
            return line;
        }

        /// <summary>Runs the tree's context command on the node that holds item, saving to path with the filter given; returns the log.</summary>
        private static string[] TreeCommand(frmWorkSpace ws, object item, string command, string path, int filter)
        {
            TreeView tree = (TreeView)UiDriver.Field(ws, "treeViewProject");
            // Searches the tree's second level for the node whose Tag is the item itself; Single
            // throws if none or several match.
            tree.SelectedNode = tree.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).Single(n => n.Tag == item);
            using (UiDriver ui = new UiDriver())
            {
                // The save dialog the command opens is answered with this path and filter index.
                ui.FilesToChoose = new[] { path };
                ui.FilterToChoose = filter;
                UiDriver.Call(ws, command, ws, EventArgs.Empty);
            }
            // The workspace's log list, whose last entries the tests check.
            return ((ListBox)UiDriver.Field(ws, "listBoxLog")).Items.Cast<string>().ToArray();
        }

        // A kinematic (1) or stop-and-go (2) import: ROV1 with the sample PPK solution beside it, ROV2 without one.
        [Theory]
        [InlineData(1, false)]
        [InlineData(2, false)]
        [InlineData(1, true)]
        public void KinematicImportGivesASolvedLineWhoseTrackIsExported(int mode, bool binary)
        {
            PostProjectDoc doc = ImportTests.NewProject();
            string folder = UiDriver.NewFolder();
            foreach (string name in new[] { "ROV10650.24O", "rov20650.24o" })
            {
                File.Copy(Path.Combine(UiDriver.DataDir, name), Path.Combine(folder, name));
            }
            // The PPK solution is placed beside ROV1 under ROV1's base name; ROV2 gets none, which
            // the log then reports.
            File.Copy(Path.Combine(UiDriver.DataDir, "hisurvey", "Site.ppk"), Path.Combine(folder, "ROV10650.ppk"));
            frmWorkSpace ws = new frmWorkSpace();
            // Both files are imported, yet only one dynamic line results, as the Single below
            // requires.
            Assert.Equal(2, ws.ImportFiles(Directory.GetFiles(folder, "*.24?"), mode));

            DynamicLine line = doc.BaselineList.Cast<DynamicLine>().Single();
            Assert.Equal(new object[] { "ROV10650", "ROV1", mode == 1 ? DynamicSloveMode.PPK : DynamicSloveMode.STOP_AND_GO },
                new object[] { line.LineName, line.EndStation, line.SolveResultManage.SolveMode });
            Assert.IsType(mode == 1 ? typeof(DynamicSlovePPKResult) : typeof(DynamicSloveStopAndGoResult), line.SolveResultManage.DynamicResultList[0]);
            string path = Path.Combine(doc.ProInfo.ReportDirect, binary ? "track.bin" : "track.txt");
            // Filter index 2 picks the binary track format and 1 the text format.
            string[] log = TreeCommand(ws, line, "menuExportTrack_Click", path, binary ? 2 : 1);
            Assert.Contains(log, m => m.EndsWith("No solution for rov20650.24o: no rov20650.ppk beside it"));
            Assert.EndsWith("Track of ROV10650 written to " + path, log.Last());
            if (binary)
            {
                byte[] bytes = File.ReadAllBytes(path);
                int header = Encoding.ASCII.GetByteCount("Ver:1.1" + Environment.NewLine);
                // Each epoch is a 64-byte record after the ASCII header line, so the sample
                // solution's 5 epochs give header + 320 bytes.
                Assert.Equal(header + 5 * 64, bytes.Length);
                // The record opens with seven Int32 values: 1, then the epoch's year, month, day,
                // hour, minute and second.
                Assert.Equal(new[] { 1, 2024, 3, 5, 9, 59, 18 }, Enumerable.Range(0, 7).Select(i => BitConverter.ToInt32(bytes, header + 4 * i)));
                // Offset 54 lies past 7 Int32 values (28 bytes), 3 doubles (24) and a UInt16 (2),
                // where the Int16 satellite count sits.
                Assert.Equal(12, BitConverter.ToInt16(bytes, header + 54));
            }
            else
            {
                string[] rows = File.ReadAllLines(path);
                Assert.Equal(6, rows.Length);
                // The fourth row is the 10:01:48 epoch: date, time, latitude and longitude with
                // hemisphere letters, then h and the local x, y and h.
                Assert.Equal("    2,20240305,10014800,  30.00000000N, 114.00000000E,  25.000,     3320113.398,      500000.000,  25.000,   0.010,", rows[3]);
            }
        }

        [Theory]
        [InlineData(DynamicSloveMode.RTD, 3, 40, 8)]
        public void DynamicInfoHiRTKWritesFixedBinaryRecords(DynamicSloveMode mode, int type, int dop, int satellites)
        {
            string path = Path.Combine(UiDriver.NewFolder(), "line.bin");
            Assert.True(GisDynamicInfoExport.ExportDynamicInfoHiRTK(path, Kinematic(mode)));
            byte[] bytes = File.ReadAllBytes(path);
            int header = Encoding.ASCII.GetByteCount("Ver:1.1" + Environment.NewLine);
            Assert.Equal("Ver:1.1" + Environment.NewLine, Encoding.ASCII.GetString(bytes, 0, header));
            // One epoch gives exactly one 64-byte record.
            Assert.Equal(header + 64, bytes.Length);
            using (BinaryReader r = new BinaryReader(new MemoryStream(bytes, header, 64)))
            {
                Assert.Equal(type, r.ReadInt32());
                Assert.Equal(new[] { 2024, 3, 5, 12, 3, 4 }, Enumerable.Range(0, 6).Select(i => r.ReadInt32()).ToArray());
                // Latitude and longitude are written in radians as stored, with height in metres.
                Assert.Equal(new[] { 30.5 * Deg, -114.25 * Deg, 50.123 }, new[] { r.ReadDouble(), r.ReadDouble(), r.ReadDouble() });
                Assert.Equal(dop, r.ReadUInt16());
                Assert.Equal(satellites, r.ReadInt16());
                // The two floats are Std_Hori and Std_Ver, 30 and 40.
                Assert.Equal(new[] { 30f, 40f }, new[] { r.ReadSingle(), r.ReadSingle() });
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void DynamicExportThatThrowsReturnsFalse(bool binary)
        {
            // The parent folder doesn't exist, so the write throws, and both exports must catch it
            // and return false.
            string path = Path.Combine(UiDriver.NewFolder(), "missing", "line.txt");
            DynamicLine line = Kinematic(DynamicSloveMode.PPK);
            Assert.False(binary ? GisDynamicInfoExport.ExportDynamicInfoHiRTK(path, line) : GisDynamicInfoExport.ExportDynamicInfo(path, line));
        }

        // The engine stand-in's result: the header position in every epoch, the satellites observed.
        [Fact]
        public void SppLogOfAnObservationFileGivesItsEpochsTimesAndPosition()
        {
            PostProjectDoc doc = ImportTests.NewProject();
            frmWorkSpace ws = new frmWorkSpace();
            ws.ImportFiles(ImportTests.SampleObsFiles(), 0);
            ObsFile obs = doc.ObsFileList.Single(o => o.StationName == "BASE");
            string path = Path.Combine(doc.ProInfo.ReportDirect, "base.log");
            // The command's last log entry names the file it wrote.
            Assert.EndsWith("written to " + path, TreeCommand(ws, obs, "menuSppLog_Click", path, 1).Last());

            string[] lines = File.ReadAllLines(path);
            Assert.Equal(new[] { "             FileName: BASE0650.24O", "            StartTime: 2024/03/05 10:00:00",
                "              EndTime: 2024/03/05 10:04:00", "     Total Epochs num: 5", "         Used Systems:  GPS " }, lines.Take(5));
            // Coordinates use four decimals right-aligned in 14 characters and equal the
            // observation file's approximate position.
            Assert.Equal("Average Position X(m): " + obs.ApproxPosition.x.ToString("f4").PadLeft(14), lines[5]);
            Assert.Equal("Average Position Z(m): " + obs.ApproxPosition.z.ToString("f4").PadLeft(14), lines[7]);
            // The last line is the final epoch, 10:04:00, carrying the same X as the header
            // position.
            Assert.StartsWith("2024/03/05 10:04:00       4        0.0        " + obs.ApproxPosition.x.ToString("f4").PadLeft(14), lines[14]);
            Assert.Equal(15, lines.Length);

            // a file whose stored epochs are gone: the error goes to the log
            File.Delete(obs.FileProjectPath);
            // A new path is used, and the log's last entry names the file and the failure.
            Assert.Contains("Writing the single point positioning log of BASE0650.24O failed: ", TreeCommand(ws, obs, "menuSppLog_Click", path + "2", 1).Last());
        }
    }
}
