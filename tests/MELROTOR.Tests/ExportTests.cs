/*
 * Checks frmExport's writers end to end. A project is created, the sample observation files are
 * imported and adjusted, and private frmExport methods are called through UiDriver, whose OnForm
 * callback answers each dialog they open and which collects any messages shown. Each test reads
 * the written file back: RINEX through the project's own readers, KML as XML, DXF as group-code
 * pairs, and points or baselines by splitting the text. The result is compared with the project's
 * stations, baselines or stored epochs. Static options such as RinexBuilder.RnxPath,
 * frmPointFileOption.IsDMS and frmDXFFileOption.TextHeight are changed per test and reset in
 * finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using System.Xml.Linq;
using BaseObsData;
using MELROTOR;
using NetAdjust;
using PostProcess;
using Position;
using QUADATIA.CoordLib;
using Xunit;

namespace MELROTOR.Tests
{
    public class ExportTests
    {
        private static readonly double Deg = Math.PI / 180;
        /// <summary>
        /// Numbers in the exported files are parsed with "." as the decimal separator, regardless
        /// of the thread culture.
        /// </summary>
        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        /// <summary>A project with the sample files imported (all, or the first count) and adjusted; UTM zone 50 datum when utm.</summary>
        private static PostProjectDoc Imported(int count = 3, bool utm = false)
        {
            PostProjectDoc doc = ImportTests.NewProject();
            if (utm)
            {
                doc.ProInfo.myDatumPar.LocalEllips = 2; // WGS84 in Ellipse.csv
                doc.ProInfo.myDatumPar.PPs.Lo = 117 * Deg;
                // Projection model 4 on the 117° meridian; the points test expects UTM factors for
                // that meridian.
                doc.ProInfo.myDatumPar.ProjModel = 4;
            }
            doc.ImportFiles(ImportTests.SampleObsFiles().Take(count).ToArray(), 0);
            // Adjustment fills in the station plane positions and the baselines that the exports
            // read.
            Document.AjustMain.Adjust(doc);
            return doc;
        }

        /// <summary>
        /// Calls an export method of frmExport: the point-source dialog gets source and OK, other dialogs go to
        /// other; returns the messages shown.
        /// </summary>
        private static List<string> Export(frmExport f, string method, object[] args, int source = 0, Action<Form> other = null)
        {
            using (UiDriver ui = new UiDriver())
            {
                ui.OnForm = form =>
                {
                    // The source index picks one of five radio buttons, in the order listed, and
                    // then OK is pressed.
                    if (form is frmExportPointSource)
                    {
                        ((RadioButton)UiDriver.Field(form, new[] { "rbStation", "rbFree", "rbWGS84Cont", "rbLocalCont", "rb2D" }[source])).Checked = true;
                        ((Button)UiDriver.Field(form, "btOK")).PerformClick();
                    }
                    else if (other != null)
                    {
                        // Any other dialog goes to the caller, which can answer it or record it.
                        other(form);
                    }
                };
                UiDriver.Call(f, method, args);
                return ui.Messages;
            }
        }

        private static string Out(PostProjectDoc doc, string suffix)
        {
            // Export files are named after the project folder plus a suffix and are placed in the
            // report folder.
            return Path.Combine(doc.ProInfo.ReportDirect, Path.GetFileName(doc.ProInfo.ProMainDirect) + suffix);
        }

        private static ListView Obs(frmExport f)
        {
            return (ListView)UiDriver.Field(f, "listViewObs");
        }

        /// <summary>An epoch in one line, every value in round-trip form.</summary>
        private static string Text(EpochObserv e)
        {
            // Time ticks, flag and clock offset, then for each satellite its prn, its values, LLI
            // and SSI. Because R keeps every digit, equal strings mean exactly equal epochs.
            return e.Time.datetime.Ticks + " " + e.Flag + " " + e.ClockOffset.ToString("R", Inv) + " " + string.Join(" ", e.SatList.Select(s =>
                s.Prn + ":" + string.Join(",", s.Values.Select(v => v.ToString("R", Inv))) + "/" + string.Join("", s.LLI) + "/" + string.Join("", s.SSI)));
        }

        [Fact]
        public void RinexExportWritesFilesThatReadBackWithTheSameEpochs()
        {
            PostProjectDoc doc = Imported();
            List<ProStepEventArgs> steps = new List<ProStepEventArgs>();
            // Step events may arrive from the conversion thread, so the list is locked.
            doc.ProStepMsg += (s, e) => { lock (steps) steps.Add(e); };
            string outDir = Path.Combine(UiDriver.NewFolder(), "rnx");
            RinexBuilder.RnxPath = outDir;
            new frmImportFiles().Dispose();   // loaded before the conversion thread's 200 ms start delay runs out
            try
            {
                using (frmExport f = new frmExport())
                {
                    Assert.Empty(Export(f, "ExportRinexFile", new object[0]));
                }
            }
            finally
            {
                // After being cleared, RnxPath reads as the project's Rinex folder, as the
                // assertion after the block checks.
                RinexBuilder.RnxPath = "";
            }

            Assert.Equal(Path.Combine(doc.ProInfo.ProMainDirect, "Rinex"), RinexBuilder.RnxPath);
            foreach (ObsFile obs in doc.ObsFileList)
            {
                EpochObserv[] written;
                // The project's stored observation file is a BinaryFormatter stream: one object,
                // then the epoch count, then each epoch.
                using (FileStream fs = File.OpenRead(obs.FileProjectPath))
                {
                    BinaryFormatter bin = new BinaryFormatter();
                    // The first object is read and discarded; only the epochs are compared.
                    bin.Deserialize(fs);
                    written = new EpochObserv[(int)bin.Deserialize(fs)];
                    for (int j = 0; j < written.Length; j++)
                    {
                        written[j] = (EpochObserv)bin.Deserialize(fs);
                    }
                }
                ObsFile back = new ObsFile();
                // The output keeps the observation file's base name and uses the extension .24O.
                List<EpochObserv> read = PostProjectDoc.ReadRinexObs(Path.Combine(outDir, Path.GetFileNameWithoutExtension(obs.ObsFileName) + ".24O"), back);
                Assert.Equal(written.Select(Text), read.Select(Text));
                Assert.Equal(new object[] { obs.StationName, obs.MarkerNumber, obs.ReceiverType, obs.AntennaHeight, obs.Interval, obs.ApproxPosition.x, obs.ApproxPosition.z },
                    new object[] { back.StationName, back.MarkerNumber, back.ReceiverType, back.AntennaHeight, back.Interval, back.ApproxPosition.x, back.ApproxPosition.z });
                Assert.Equal(obs.ObsTypes, back.ObsTypes);
            }
            // Only BASE carries ephemerides, so only its navigation file is written, and ROV1 has
            // none.
            List<GPSEphemeris> nav = PostProjectDoc.ReadRinexNav(Path.Combine(outDir, "BASE0650.24N"));
            List<GPSEphemeris> eph = doc.ObsFileList.Single(o => o.StationName == "BASE").EphInfo.GPSEphemeris;
            Assert.Equal(eph.Count, nav.Count);
            for (int i = 0; i < eph.Count; i++)
            {
                Assert.Equal(eph[i].Toc, nav[i].Toc);
                foreach (var field in typeof(GPSEphemeris).GetFields().Where(fi => fi.FieldType == typeof(double)))
                {
                    double a = (double)field.GetValue(eph[i]), b = (double)field.GetValue(nav[i]);
                    // Each double field must agree to a relative 1e-12, so a field that is exactly
                    // 0 in the project must also read back as 0.
                    Assert.True(Math.Abs(a - b) <= 1e-12 * Math.Abs(a), field.Name);
                }
            }
            Assert.False(File.Exists(Path.Combine(outDir, "ROV10650.24N")));
            lock (steps)
            {
                // At least one kind-1 event reached step 5 of 5, and the last event is kind 0 at 3
                // of 3 with an empty message.
                Assert.Contains(steps, e => e.Kind == 1 && e.CurrentStep == 5 && e.TotalSteps == 5);
                ProStepEventArgs last = steps.Last();
                Assert.Equal(new object[] { 0, 3, 3, "" }, new object[] { last.Kind, last.CurrentStep, last.TotalSteps, last.StepMsg });
            }
        }

        [Fact]
        public void ProgressDialogCancelClearsKeepDataProcessAndTheEndClosesIt()
        {
            PostProjectDoc doc = ImportTests.NewProject();
            using (frmImportFiles f = new frmImportFiles())
            {
                f.Show();
                ((Button)UiDriver.Field(f, "btCancel")).PerformClick();
                Assert.False(doc.KeepDataProcess);
                // A step below the total only updates the label; step 2 of 2 then hides the
                // window.
                doc.PostStepMsg(new ProStepEventArgs(0, 1, 2, "Converting A"));
                Assert.Equal("Converting A", ((Label)UiDriver.Field(f, "lbFile")).Text);
                Assert.True(f.Visible);
                doc.PostStepMsg(new ProStepEventArgs(0, 2, 2, ""));
                Assert.False(f.Visible);
            }
        }

        [Theory]
        [InlineData(1, false, 0)] // Points file (CSV), decimal degrees, stations
        [InlineData(2, true, 1)]  // Points file (TXT), d:m:s, free network adjustment
        public void PointsFileHoldsThePointsWithTheirUtmFactors(int row, bool dms, int source)
        {
            PostProjectDoc doc = Imported(utm: true);
            // IsDMS is static, so it is reset in the finally block.
            frmPointFileOption.IsDMS = dms;
            try
            {
                using (frmExport f = new frmExport())
                using (UiDriver ui = new UiDriver())
                {
                    // Two handlers run on the same dialog: the first picks the source, the second
                    // presses OK.
                    ui.OnForm = form => ((RadioButton)UiDriver.Field(form, source == 0 ? "rbStation" : "rbFree")).Checked = true;
                    ui.OnForm += form => ((Button)UiDriver.Field(form, "btOK")).PerformClick();
                    f.Show();
                    // The selected row decides which export button1_Click runs.
                    Obs(f).Items[row].Selected = true;
                    UiDriver.Call(f, "button1_Click", f, EventArgs.Empty);
                }
            }
            finally
            {
                frmPointFileOption.IsDMS = false;
            }

            string ext = row == 1 ? ".CSV" : ".TXT";
            // CSV rows are split on commas, TXT rows on runs of spaces.
            string[][] lines = File.ReadAllLines(Out(doc, "_Points" + ext)).Select(l => row == 1 ? l.Split(',') : l.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)).ToArray();
            Assert.Equal(new[] { "Name", "Marker", "B", "L", "H(m)", "N(m)", "E(m)", "U(m)", "ScaleFactor", "ElevationFactor", "CombinedFactor" }, lines[0]);
            // The header plus one row for each of the three stations.
            Assert.Equal(4, lines.Length);
            string[] bas = lines.Single(l => l[0] == "BASE");
            Station st = doc.StationList.Single(s => s.StationName == "BASE");
            Assert.Equal("M-BASE", bas[1]);
            if (dms)
            {
                // d:m:s without a hemisphere letter.
                Assert.Equal(new[] { "30:30:00.00000", "114:18:00.00000" }, new[] { bas[2], bas[3] });
            }
            else
            {
                Assert.Equal(30.5, double.Parse(bas[2], Inv), 8);
            }
            // Skipping the name, marker, B and L leaves H, N, E and U, followed by the scale,
            // elevation and combined factors.
            double[] v = bas.Skip(4).Select(s => double.Parse(s, Inv)).ToArray();
            Assert.Equal(st.LocalPlanePosition.n, v[1], 3);
            Assert.Equal(st.LocalPlanePosition.e, v[2], 3);
            Assert.InRange(st.LocalPlanePosition.e, 240000, 241000); // 2.7° west of the zone's central meridian
            // The expected scale factor is recomputed by Constant from the station's WGS84
            // position and the 117° meridian.
            Assert.Equal(Constant.GetUTMSacleFactor(st.WGSGeoPosition, 0.0067394967422765, 117 * Deg), v[4], 8);
            Assert.Equal(Constant.GetUTMEleFactor(st.WGSGeoPosition), v[5], 8);
            // The combined factor must equal the product of the other two, to 7 decimals.
            Assert.Equal(v[4] * v[5], v[6], 7);
        }

        [Fact]
        public void KmlHasAPlacemarkPerPointInDegrees()
        {
            // Only two files are imported, so only BASE and ROV1 exist.
            PostProjectDoc doc = Imported(2);
            using (frmExport f = new frmExport())
            {
                Assert.Empty(Export(f, "ExportPointsFile", new object[] { ".KML" }));
            }

            XNamespace k = "http://www.opengis.net/kml/2.2";
            XElement[] marks = XDocument.Load(Out(doc, ".KML")).Descendants(k + "Placemark").ToArray();
            Assert.Equal(new[] { "BASE", "ROV1" }, marks.Select(m => (string)m.Element(k + "name")).OrderBy(n => n));
            XElement bas = marks.Single(m => (string)m.Element(k + "name") == "BASE");
            Assert.Equal("M-BASE", (string)bas.Element(k + "description"));
            // KML coordinates are longitude, latitude and height in degrees, so BASE reads 114.3,
            // 30.5, 25.
            double[] c = ((string)bas.Descendants(k + "coordinates").Single()).Split(',').Select(s => double.Parse(s, Inv)).ToArray();
            Assert.Equal(new[] { 114.3, 30.5, 25.0 }, c.Select(x => Math.Round(x, 3)));
        }

        [Theory]
        [InlineData("ExportDXFFile", "_Network.DXF", 3)]
        [InlineData("ExportDXFFile2", "_Stations.DXF", 0)]
        public void DxfDrawsThePointsWithNamesAndTheNetworkBaselines(string method, string suffix, int lines)
        {
            PostProjectDoc doc = Imported();
            frmDXFFileOption.TextHeight = 2.5;
            try
            {
                using (frmExport f = new frmExport())
                {
                    Export(f, method, new object[0]);
                }
            }
            finally
            {
                frmDXFFileOption.TextHeight = 1.0;
            }

            string[] t = File.ReadAllLines(Out(doc, suffix));
            List<KeyValuePair<int, string>> g = new List<KeyValuePair<int, string>>();
            // The file is a sequence of line pairs, each a group code followed by its value.
            for (int i = 0; i + 1 < t.Length; i += 2)
            {
                g.Add(new KeyValuePair<int, string>(int.Parse(t[i].Trim()), t[i + 1]));
            }
            Assert.Equal("EOF", g.Last().Value);
            // Code 0 starts an entity. The network file has one LINE per baseline and the stations
            // file has none; both have one POINT per station.
            Assert.Equal(lines, g.Count(p => p.Key == 0 && p.Value == "LINE"));
            Assert.Equal(3, g.Count(p => p.Key == 0 && p.Value == "POINT"));
            // Code-1 values are the station labels plus the header value AC1009, which is excluded
            // here.
            Assert.Equal(new[] { "BASE", "ROV1", "ROV2" }, g.Where(p => p.Key == 1 && p.Value != "AC1009").Select(p => p.Value).OrderBy(n => n));
            // Every code-40 value is the text height, written with four decimals.
            Assert.All(g.Where(p => p.Key == 40), p => Assert.Equal("2.5000", p.Value));
            // the POINT of BASE at E, N, U
            Station st = doc.StationList.Single(s => s.StationName == "BASE");
            int at = g.FindIndex(p => p.Key == 1 && p.Value == "BASE");
            // Searches backwards from BASE's label for the POINT entity before it.
            int point = g.FindLastIndex(at, p => p.Key == 0 && p.Value == "POINT");
            // Skipping two pairs past that POINT reaches E, N and U at four decimals.
            Assert.Equal(new[] { st.LocalPlanePosition.e, st.LocalPlanePosition.n, st.LocalPlanePosition.u }.Select(x => Math.Round(x, 4)),
                g.Skip(point + 2).Take(3).Select(p => double.Parse(p.Value, Inv)));
        }

        [Fact]
        public void ControlPointExportSelectsEveryPointAndSavesThem()
        {
            PostProjectDoc doc = Imported();
            string target = Path.Combine(doc.ProInfo.ReportDirect, "all.cp");
            // A fresh frmWorkSpace is installed as Instance before the export runs.
            frmWorkSpace.Instance = new frmWorkSpace();
            using (frmExport f = new frmExport())
            using (UiDriver ui = new UiDriver())
            {
                // The file dialog is answered with target.
                ui.FilesToChoose = new[] { target };
                UiDriver.Call(f, "ExportControlPointFile");
                Assert.Equal(target, UiDriver.Field(f, "OutputCPFilePath"));
            }
            // The export leaves every control point selected.
            Assert.All(Document.AjustMain.ControlPoints, c => Assert.True(c.IsSelected));
            // The first line is a header; each following row starts with a station name.
            Assert.Equal(new[] { "BASE", "ROV1", "ROV2" }, File.ReadAllLines(target).Skip(1).Select(l => l.Split(',')[0]).OrderBy(n => n));
        }

        [Theory]
        [InlineData("ExportTrimbleBaseline", ".ASC")]
        [InlineData("ExportBaselines2COSA", "_COSA.TXT")]
        public void BaselineExchangeFileHoldsEachBaselineWithItsVectorAndDeviations(string method, string suffix)
        {
            PostProjectDoc doc = Imported();
            using (frmExport f = new frmExport())
            {
                Assert.Empty(Export(f, method, new object[0]));
            }

            // Splitting on both commas and spaces lets one parser read both formats.
            string[][] rows = File.ReadAllLines(Out(doc, suffix)).Select(l => l.Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries)).ToArray();
            Assert.Contains(rows, r => r.Length > 0 && r.Last() == "3");
            foreach (StaticLine l in doc.BaselineList.Cast<StaticLine>())
            {
                string[] r = rows.Single(x => x.Length >= 8 && x[0] == l.StartStation && x[1] == l.EndStation);
                // DX, DY, DZ and their standard deviations follow the two station names, each to
                // four decimals.
                Assert.Equal(new[] { l.DX, l.DY, l.DZ, l.StdX, l.StdY, l.StdZ }.Select(x => Math.Round(x, 4)), r.Skip(2).Take(6).Select(s => double.Parse(s, Inv)));
            }
        }

        [Theory]
        [InlineData(0)] // RINEX: folder
        [InlineData(1)] // Points file (CSV): angle format
        [InlineData(4)] // Network plot (DXF): text height
        public void SettingsButtonSetsTheChoiceOfTheSelectedRowAndKeepsTheRow(int row)
        {
            ImportTests.NewProject();
            string dir = UiDriver.NewFolder();
            try
            {
                using (frmExport f = new frmExport())
                using (UiDriver ui = new UiDriver())
                {
                    ui.OnForm = form =>
                    {
                        // One callback answers whichever option dialog the row opens and then
                        // presses OK.
                        if (form is frmRinexBuilderOption) ((TextBox)UiDriver.Field(form, "tbPath")).Text = dir;
                        if (form is frmPointFileOption) ((RadioButton)UiDriver.Field(form, "rbDMS")).Checked = true;
                        if (form is frmDXFFileOption) ((NumericUpDown)UiDriver.Field(form, "numTextHeight")).Value = 2.5m;
                        ((Button)UiDriver.Field(form, "btOK")).PerformClick();
                    };
                    f.Show();
                    Obs(f).Items[row].Selected = true;
                    UiDriver.Call(f, "btSet_Click", f, EventArgs.Empty);
                    // Activated runs as it would when the window regains focus, and the row
                    // selection must survive it.
                    UiDriver.Call(f, "frmExport_Activated", f, EventArgs.Empty);
                    Assert.Equal(row, Obs(f).SelectedItems[0].Index);
                }
                // Only the chosen row's option changes; the others keep their defaults.
                Assert.Equal(new object[] { row == 0 ? dir : "", row == 1, row == 4 ? 2.5 : 1.0 },
                    new object[] { row == 0 ? RinexBuilder.RnxPath : "", frmPointFileOption.IsDMS, frmDXFFileOption.TextHeight });
            }
            finally
            {
                RinexBuilder.RnxPath = "";
                frmPointFileOption.IsDMS = false;
                frmDXFFileOption.TextHeight = 1.0;
            }
        }

        [Theory]
        [InlineData("ExportRinexFile", null, true, false)]
        [InlineData("ExportBaselines2COSA", null, true, false)]
        [InlineData("ExportDXFFile", null, true, true)]
        [InlineData("ExportDXFFile2", null, false, true)]
        [InlineData("ExportPointsFile", ".CSV", false, false)]
        [InlineData("ExportControlPointFile", null, false, false)]
        public void WithoutProjectDataOrAdjustmentNothingIsWritten(string method, string ext, bool noProject, bool says)
        {
            PostProjectDoc doc = Imported();
            if (noProject)
            {
                // With noProject the processing data is removed; otherwise only the adjustment is
                // removed.
                Document.ProcessMain = null;
            }
            else
            {
                Document.AjustMain = null;
            }
            List<Form> shown = new List<Form>();
            List<string> messages;
            using (frmExport f = new frmExport())
            {
                // Every dialog other than the point-source one is recorded in shown, which must
                // stay empty.
                messages = Export(f, method, ext == null ? new object[0] : new object[] { ext }, other: shown.Add);
            }
            // Only the cases marked says report "No data file."; the others write nothing and show
            // nothing.
            Assert.Equal(says ? new[] { "No data file." } : new string[0], messages);
            Assert.Empty(shown);
            // Neither a report file nor a Rinex folder may appear.
            Assert.Empty(Directory.GetFileSystemEntries(doc.ProInfo.ReportDirect));
            Assert.False(Directory.Exists(Path.Combine(doc.ProInfo.ProMainDirect, "Rinex")));
        }
    }
}
